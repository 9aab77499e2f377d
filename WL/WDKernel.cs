/*
 * Wraps WLangage values, held natively as CAny pointers, in managed classes that each fix one type
 * code through eGetTypeWL. Every setValeur overload writes through Module1 into m_pclAny, then
 * _OnSetValeur converts the native value to the class's type code and raises a Module1 error if
 * that fails. Binary arithmetic clones the left operand and has the native routine write the
 * result into the clone, while opInc and opDec change the value in place. Each constructor assigns
 * under a success flag and, if the assignment throws, runs the object's finaliser at once through
 * reflection on Object.Finalize. WDConteneur and WDProjet hold a native VM handle and forward
 * component calls and unloading, and WDAPINet asks the user whether to go on after a generation
 * error.
 */
using System;
using System.Windows.Forms;

namespace WL
{
    /// <summary>
    /// Runs an object's finaliser on demand; every Finalise* method below calls it right after
    /// suppressing GC finalisation, so the finaliser runs once, now, instead of later on the
    /// finaliser thread.
    /// </summary>
    internal static class WDFinalisation
    {
        /// <summary>
        /// Object.Finalize is protected, so it is only reachable through reflection with NonPublic
        /// and Instance; the lookup is done once and shared by every call.
        /// </summary>
        private static readonly System.Reflection.MethodInfo s_miFinalize = typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        public static void Finaliser(object obj)
        {
            // MethodInfo.Invoke on a virtual method dispatches to the runtime type's override, so
            // the most-derived finaliser of obj runs rather than the empty one on object; an
            // exception thrown inside it reaches the caller wrapped in a
            // TargetInvocationException.
            s_miFinalize.Invoke(obj, null);
        }
    }

    public abstract partial class WDValue : WDObjet
    {
        /// <summary>
        /// Native value that every setValeur, operator and conversion in this class reads or writes
        /// through Module1; _pclGetInternalValue hands it to other objects when this value is their
        /// operand.
        /// </summary>
        protected unsafe CAny* m_pclAny;
        /// <summary>
        /// Reset to null after every change to the native value (in _OnSetValeur, opInc and opDec),
        /// so no string held for an earlier value outlives the change.
        /// </summary>
        protected String m_sString;

        /// <summary>
        /// Each subclass returns a fixed code: _OnSetValeur converts every assignment to it, and
        /// setValeur(DateTime) picks its text layout from it.
        /// </summary>
        public override abstract ushort eGetTypeWL();
        /// <summary>
        /// Subclasses return a new instance of their own class built from this one, which copies
        /// the native value through setValeur(WDObjet) and converts it to their type.
        /// </summary>
        public override abstract WDObjet pclGetClone();
        /// <summary>
        /// Obtient un clone en casrtant le type WDObjet en type WDValue
        /// </summary>
        /// <remarks>
        /// Cette méthode est indispensable pour tout ce qui s'appui sur les tableaux
        /// en effet, le tableau appelle pclGetClone qui retourne un WDObjet
        /// il ne peut pas le convertir en WDValue du fait de la covariance
        /// </remarks>
        public virtual WDValue pclGetCloneValue()
        {
            // The cast throws InvalidCastException if an override ever returns an object that is
            // not a WDValue.
            return (WDValue)pclGetClone();
        }

        /// <summary>
        /// Turns the DateTime into digit text whose layout follows this object's type code, then
        /// assigns that text through the String overload, so the native side parses it and
        /// _OnSetValeur converts it like any other string.
        /// </summary>
        public override void setValeur(System.DateTime stDateTime)
        {
            String sResult = null;
            int iType = this.eGetTypeWL();
            // 24 is the code WDDate returns and 25 the code WDHeure returns; every other type,
            // WDDateHeure's 26 included, falls to the full stamp.
            switch (iType)
            { 
		        case 24:
                    // Eight digits, year then month then day, with no separators; the time of day
                    // is dropped before the native side sees the value.
                    sResult = stDateTime.ToString("yyyyMMdd");
                    break;
		        case 25:
                    // Four digits on a 24-hour clock with seconds dropped: a quarter past two in
                    // the afternoon becomes "1415".
                    sResult = stDateTime.ToString("HHmm");
                    break;
                default:
                    // 17 characters: the eight date digits, then two each for hours, minutes and
                    // seconds, then three for milliseconds.
                    sResult = stDateTime.ToString("yyyyMMddHHmmssfff");
                    break;
            }
            setValeur(sResult);
        }

        /// <summary>
        /// Writes the byte string into the native value, then converts it to this object's type, so
        /// a WDEntier given digit text ends up holding an integer.
        /// </summary>
        public override unsafe void setValeur(sbyte* pszChaine)
        {
            Module1.EcritChaine(m_pclAny, pszChaine);
            _OnSetValeur();
        }
        public override unsafe void setValeur(Double dDouble)
        {
            Module1.EcritReel(m_pclAny, dDouble);
            _OnSetValeur();
        }
        /// <summary>
        /// The native writer takes an int, so the Boolean is passed as 1 or 0.
        /// </summary>
        public override unsafe void setValeur([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean bBooleen)
        {
            Module1.EcritBooleen(m_pclAny, bBooleen ? 1 : 0);
            _OnSetValeur();
        }
        public override unsafe void setValeur(Int64 nEntier)
        {
            Module1.EcritEntier(m_pclAny, nEntier);
            _OnSetValeur();
        }
        /// <summary>
        /// The parameterless constructors come here through setValeur(0), so each type starts from
        /// integer 0 converted to its own code.
        /// </summary>
        public override unsafe void setValeur(Int32 nEntier)
        {
            Module1.EcritEntier(m_pclAny, nEntier);
            _OnSetValeur();
        }
        public override unsafe void setValeur(WDObjet obj)
        {
            // Copies the other object's native value into this one; conversion to this object's
            // type happens afterwards, so a WDChaine holding digits assigned to a WDEntier is
            // converted to type 8 there. obj is dereferenced, so it must not be null.
            Module1.Copie(m_pclAny, obj._pclGetInternalValue());
            _OnSetValeur();
        }
        public override WDObjet opPlus(String strChaine)
        {
            // String operands are wrapped in a temporary WDChaine, so they always take part as
            // type 19 values; every String overload below follows this pattern.
            return this.opPlus(new WDChaine(strChaine));
        }
        public override unsafe WDObjet opPlus(WDObjet obj)
        {
            // Passes the operand's native pointer to _opPlus, which leaves both operands unchanged
            // and returns a new object.
            return this._opPlus(obj._pclGetInternalValue());
        }
        public override WDObjet opMoins(String strChaine)
        {
            return this.opMoins(new WDChaine(strChaine));
        }
        public override unsafe WDObjet opMoins(WDObjet obj)
        {
            return this._opMoins(obj._pclGetInternalValue());
        }
        public override WDObjet opMult(String strChaine)
        {
            return this.opMult(new WDChaine(strChaine));
        }
        public override unsafe WDObjet opMult(WDObjet obj)
        {
            return this._opMult(obj._pclGetInternalValue());
        }
        public override WDObjet opDiv(String strChaine)
        {
            return this.opDiv(new WDChaine(strChaine));
        }
        public override unsafe WDObjet opDiv(WDObjet obj)
        {
            return this._opDiv(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opSup(String strChaine)
        {
            return this.opSup(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opSup(WDObjet obj)
        {
            // Compares the two native values directly; neither operand is changed and no clone is
            // made.
            return this._opSup(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opSupEgal(String strChaine)
        {
            return this.opSupEgal(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opSupEgal(WDObjet obj)
        {
            return this._opSupEgal(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opInf(String strChaine)
        {
            return this.opInf(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opInf(WDObjet obj)
        {
            return this._opInf(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opInfEgal(String strChaine)
        {
            return this.opInfEgal(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opInfEgal(WDObjet obj)
        {
            return this._opInfEgal(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opEgal(String strChaine)
        {
            return this.opEgal(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opEgal(WDObjet obj)
        {
            // WDChaine.Equals relies on this overload when both sides are WDChaine objects of the
            // same runtime type.
            return this._opEgal(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opDiff(String strChaine)
        {
            return this.opDiff(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opDiff(WDObjet obj)
        {
            return this._opDiff(obj._pclGetInternalValue());
        }
        /// <summary>
        /// Changes this value in place and returns the same object, unlike the binary operators,
        /// which return a clone; no _OnSetValeur conversion follows the native increment.
        /// </summary>
        public override unsafe WDObjet opInc()
        {
            int iErreur = Module1.nIncremente(m_pclAny);
            // Any nonzero native code is reported with both type arguments set to 0, since there
            // is no second operand to name.
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, 0, 0);
            // The native value has changed, so the stored string form is reset.
            m_sString = null;
            return this;
        }
        public override unsafe WDObjet opDec()
        {
            // Mirror of opInc: native decrement in place, same error reporting and the same reset
            // of the stored string.
            int iErreur = Module1.nDecremente(m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, 0, 0);
            m_sString = null;
            return this;
        }
        /// <summary>
        /// Negates into a clone so this object keeps its sign; the clone already holds a copy of
        /// this value and serves only as the destination.
        /// </summary>
        public override unsafe WDObjet opMoinsUnaire()
        {
            WDValue pclWDValue = pclGetCloneValue();
            // Source is this object's native value and destination the clone's, which is what gets
            // returned.
            int iErreur = Module1.nNegatif(m_pclAny, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, 0, 0);
            return pclWDValue;
        }
        public override WDObjet opMod(String strChaine)
        {
            return this.opMod(new WDChaine(strChaine));
        }
        public override unsafe WDObjet opMod(WDObjet obj)
        {
            return this._opMod(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opCommencePar(String strChaine)
        {
            return this.opCommencePar(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opCommencePar(WDObjet obj)
        {
            // Same delegation as the comparisons above, for a starts-with test on the native
            // values.
            return this._opCommencePar(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opEgalSouple(String strChaine)
        {
            return this.opEgalSouple(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opEgalSouple(WDObjet obj)
        {
            // Looser equality, decided entirely by the native side on the two native values.
            return this._opEgalSouple(obj._pclGetInternalValue());
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean opEgalTresSouple(String strChaine)
        {
            return this.opEgalTresSouple(new WDChaine(strChaine));
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override unsafe Boolean opEgalTresSouple(WDObjet obj)
        {
            // Loosest of the three equality tests; like the others it hands both native values
            // over and returns the native answer.
            return this._opEgalTresSouple(obj._pclGetInternalValue());
        }
        /// <summary>
        /// Called after every native write in setValeur: on success the native value's type matches
        /// eGetTypeWL, so a WDEntier keeps holding an integer even after being given text or a
        /// real.
        /// </summary>
        protected unsafe void _OnSetValeur()
        {
            m_sString = null;
            // A zero code means success; otherwise the error names the type the native value holds
            // now and the type it should have become.
            int iErreur = Module1.nConvertit(m_pclAny, this.eGetTypeWL());
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), this.eGetTypeWL());
        }
        /// <summary>
        /// Pattern for all five arithmetic helpers: clone this object, let the native routine
        /// compute this value combined with pclVal into the clone, and return the clone, so the
        /// result always has this object's class, e.g. WDEntier plus WDReel yields a WDEntier.
        /// </summary>
        protected unsafe WDObjet _opPlus(CAny* pclVal)
        {
            WDValue pclWDValue = pclGetCloneValue();
            // The clone's copied value only serves as the destination; the native routine reads
            // this object's value and pclVal.
            int iErreur = Module1.nAjoute(m_pclAny, pclVal, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return pclWDValue;
        }
        /// <summary>
        /// Subtraction, with the same clone, compute, check and return steps as _opPlus.
        /// </summary>
        protected unsafe WDObjet _opMoins(CAny* pclVal)
        {
            WDValue pclWDValue = pclGetCloneValue();
            int iErreur = Module1.nSoustrait(m_pclAny, pclVal, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return pclWDValue;
        }
        /// <summary>
        /// Multiplication, same steps as _opPlus.
        /// </summary>
        protected unsafe WDObjet _opMult(CAny* pclVal)
        {
            WDValue pclWDValue = pclGetCloneValue();
            int iErreur = Module1.nMultiplie(m_pclAny, pclVal, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return pclWDValue;
        }
        /// <summary>
        /// Division, same steps; any nonzero code from nDivise is raised with both operand types.
        /// </summary>
        protected unsafe WDObjet _opDiv(CAny* pclVal)
        {
            WDValue pclWDValue = pclGetCloneValue();
            int iErreur = Module1.nDivise(m_pclAny, pclVal, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return pclWDValue;
        }
        /// <summary>
        /// Remainder, same steps as _opPlus.
        /// </summary>
        protected unsafe WDObjet _opMod(CAny* pclVal)
        {
            WDValue pclWDValue = pclGetCloneValue();
            int iErreur = Module1.nModulo(m_pclAny, pclVal, pclWDValue.m_pclAny);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return pclWDValue;
        }
        /// <summary>
        /// Gives other objects this native value so their operators and setValeur(WDObjet) can read
        /// it as an operand.
        /// </summary>
        public override unsafe CAny* _pclGetInternalValue() { return m_pclAny; }
     /// <summary>
     /// Stops the GC from finalising this object later, then runs its finaliser immediately; the
     /// constructors call it when their setValeur throws, so a partly built object is finalised at
     /// once.
     /// </summary>
     public void FinaliseValeur() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }

    /// <summary>
    /// Encapsule une valeur Entier WLangages
    /// </summary>
    public class WDEntier : WDValue
    {
        /// <summary>
        /// Every constructor follows one pattern: assign through setValeur and, if that throws,
        /// finalise the object before the exception leaves the constructor. Type 8 is neither 24
        /// nor 25, so a date arrives as the 17-character stamp and is converted natively.
        /// </summary>
        public WDEntier(System.DateTime val)
        {
            // Stays false until setValeur returns, so the finally block can tell failure from
            // success without catching and rethrowing the exception.
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                // Only on failure; an object whose assignment succeeded is left to the normal GC
                // life cycle.
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Used by pclGetClone: native copy of val, then conversion to type 8.
        /// </summary>
        public WDEntier(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Text is written natively then converted to an integer; if LeveErreur throws on a failed
        /// conversion, the finally block finalises the object.
        /// </summary>
        public WDEntier(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// A Boolean is written as 1 or 0 and then converted to type 8.
        /// </summary>
        public WDEntier([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDEntier(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDEntier(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDEntier(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Starts at integer 0 through the Int32 overload.
        /// </summary>
        public WDEntier()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        /// <summary>
        /// Returns a separate WDEntier holding a copy of this native value, which the arithmetic
        /// helpers then overwrite with their result without touching this one.
        /// </summary>
        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDEntier(this);
            return pclWD;
        }

        /// <summary>
        /// The code _OnSetValeur converts every WDEntier assignment to.
        /// </summary>
        public override ushort eGetTypeWL()
        {
            ushort type = 8;
            return type;
        }

        /// <summary>
        /// (WDEntier)5 builds a new object holding 5.
        /// </summary>
        public static explicit operator WDEntier(Int32 Val)
        {
            return new WDEntier(Val);
        }
        public static explicit operator Int32(WDEntier pclObj)
        {
            // Reads through getInt; a null argument throws NullReferenceException.
            return pclObj.getInt();
        }
     /// <summary>
     /// Same steps as FinaliseValeur: suppress GC finalisation, then run the finaliser once.
     /// </summary>
     public void FinaliseEntier() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Chaine WLangages
    /// </summary>
    public class WDChaine : WDValue
    {
        /// <summary>
        /// Type 19 is neither 24 nor 25, so a date becomes the full 17-character stamp text.
        /// </summary>
        public WDChaine(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Copies val natively and converts it to text.
        /// </summary>
        public WDChaine(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// The constructor the String operator overloads use to wrap their operand.
        /// </summary>
        public WDChaine(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDChaine([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDChaine(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDChaine(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDChaine(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            // Copy constructor path, so the clone holds its own native text.
            WDObjet pclWD = new WDChaine(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The code every String operand carries once the String operator overloads have
            // wrapped it.
            ushort type = 19;
            return type;
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override Boolean Equals(Object pclObject)
        {
            Boolean bResult;
            Type type = null;
            WDChaine pclWDChaine;
            Type typeThis;
            String sRes = null;
            // null gives a null type, which is neither String nor this object's type, so
            // Equals(null) returns false.
            type = pclObject == null ? null : pclObject.GetType();
            // Exact type check; String is sealed, so no subclass of it can take this branch.
            if (type == typeof(String))
            {
                sRes = pclObject as String;
                // Ordinal String.Equals against this object's text, so a WDChaine holding "abc"
                // equals "abc" but not "ABC".
                bResult = sRes.Equals(this.getString());
            }
            else
            {
                typeThis = this.GetType();
                // Exact runtime type, not assignability: a WDChaine and an instance of a class
                // derived from it are unequal here even with the same text.
                if (typeThis != type)
                    bResult = false;
                else
                {
                    pclWDChaine = (WDChaine)pclObject;
                    // Native comparison through opEgal(WDObjet).
                    bResult = this.opEgal(pclWDChaine);
                }
            }
            return bResult;
        }
        public static explicit operator WDChaine(String Val)
        {
            // (WDChaine)"abc" builds a new object holding that text.
            return new WDChaine(Val);
        }
        public static explicit operator String(WDChaine pclObj)
        {
            // Reads through getString; a null argument throws NullReferenceException.
            return pclObj.getString();
        }
     public void FinaliseChaine() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Reel WLangages
    /// </summary>
    public class WDReel : WDValue
    {
        /// <summary>
        /// Type 12 is neither 24 nor 25, so a date is assigned as the full stamp text and converted
        /// to a real natively.
        /// </summary>
        public WDReel(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDReel(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDReel(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDReel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Also chosen for Int64 arguments, because this class has no Int64 constructor and Int64
        /// converts implicitly to Double.
        /// </summary>
        public WDReel(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDReel(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Starts at integer 0, converted to type 12.
        /// </summary>
        public WDReel()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            // Copy constructor path, so the clone holds its own native real.
            WDObjet pclWD = new WDReel(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The code every WDReel assignment is converted to.
            ushort type = 12;
            return type;
        }
        public static explicit operator WDReel(Double Val)
        {
            return new WDReel(Val);
        }
        public static explicit operator Double(WDReel pclObj)
        {
            // Reads through getDouble; a null argument throws NullReferenceException.
            return pclObj.getDouble();
        }
     public void FinaliseReel() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Booleen WLangages
    /// </summary>
    public class WDBooleen : WDValue
    {
        /// <summary>
        /// Type 1 is neither 24 nor 25, so a date becomes the full stamp text before conversion.
        /// </summary>
        public WDBooleen(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDBooleen(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDBooleen(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Written natively as 1 or 0, then converted to type 1.
        /// </summary>
        public WDBooleen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDBooleen(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDBooleen(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDBooleen(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Starts from integer 0, converted to type 1.
        /// </summary>
        public WDBooleen()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDBooleen(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The code every WDBooleen assignment is converted to.
            ushort type = 1;
            return type;
        }
        public static explicit operator WDBooleen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean Val)
        {
            return new WDBooleen(Val);
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static explicit operator Boolean(WDBooleen pclObj)
        {
            // Reads through getBoolean; a null argument throws NullReferenceException.
            return pclObj.getBoolean();
        }
     public void FinaliseBooleen() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Date WLangages
    /// </summary>
    public class WDDate : WDValue
    {
        /// <summary>
        /// Type 24 selects the date-only layout, so only year, month and day reach the native side.
        /// </summary>
        public WDDate(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDate(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        /// <summary>
        /// Starts from integer 0 converted to type 24; the resulting date is whatever the native
        /// conversion makes of 0.
        /// </summary>
        public WDDate()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDDate(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The case setValeur(DateTime) matches for the eight-digit date layout.
            ushort type = 24;
            return type;
        }
     public void FinaliseDate() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur DateHeure WLangages
    /// </summary>
    public class WDDateHeure : WDValue
    {
        /// <summary>
        /// Type 26 falls to the default case, so the full stamp down to milliseconds is assigned.
        /// </summary>
        public WDDateHeure(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDDateHeure()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDDateHeure(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // Not special-cased in setValeur(DateTime), so dates keep their time down to
            // milliseconds.
            ushort type = 26;
            return type;
        }
     public void FinaliseDateHeure() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Heure WLangages
    /// </summary>
    public class WDHeure : WDValue
    {
        /// <summary>
        /// Type 25 selects the four-digit hour-minute layout, so seconds and milliseconds are
        /// dropped.
        /// </summary>
        public WDHeure(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDHeure()
        {
            bool bReussite = false;
            try
            {
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDHeure(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The case setValeur(DateTime) matches for the HHmm layout.
            ushort type = 25;
            return type;
        }
     public void FinaliseHeure() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Encapsule une valeur Monetaire WLangages
    /// </summary>
    public class WDMonetaire : WDValue
    {
        /// <summary>
        /// Type 10 is neither 24 nor 25, so a date arrives as the full stamp text and is converted
        /// natively.
        /// </summary>
        public WDMonetaire(System.DateTime val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire(WDObjet val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire(String val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] Boolean val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire(Double val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire(Int64 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire(Int32 val)
        {
            bool bReussite = false;
            try
            {
                this.setValeur(val);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }
        public WDMonetaire()
        {
            bool bReussite = false;
            try
            {
                // Starts from integer 0, converted to type 10.
                this.setValeur(0);
                bReussite = true;
            }
            finally
            {
                if (!bReussite)
                    this.FinaliseValeur();
            }
        }

        public override WDObjet pclGetClone()
        {
            WDObjet pclWD = new WDMonetaire(this);
            return pclWD;
        }

        public override ushort eGetTypeWL()
        {
            // The code every WDMonetaire assignment is converted to.
            ushort type = 10;
            return type;
        }
     public void FinaliseMonetaire() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    public class WDAPINet
    {
        /// <summary>
        /// Shows the message with a question appended, Yes and No buttons and a stop icon; Yes
        /// returns to the caller, No ends the process through Module1.exit(-1).
        /// </summary>
        public static void erreurGeneration(String sMessageErreur)
        {
            // CRLF puts the question on its own line under the caller's message.
            String sMessage = sMessageErreur + "\r\nVoulez-vous continuer ?";
            DialogResult res = System.Windows.Forms.MessageBox.Show(sMessage, "Erreur de génération", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand);
            if (res == System.Windows.Forms.DialogResult.No)
                Module1.exit(-1);
        }
    }
    public class WDClasse : WDObjet
    {
        /// <summary>
        /// Fixed code 37 for this object kind, reported the same way the value classes report
        /// theirs.
        /// </summary>
        public override ushort eGetTypeWL()
        {
            ushort type = 37;
            return type;
        }
        public override WDObjet pclGetClone()
        {
            // Returns null instead of a copy, so callers cloning a WDClasse get null back.
            return null;
        }
    }
    /// <summary>
    /// Conteneur de composant logique (Wlangage)
    /// </summary>
    public partial class WDConteneur
    {
        /// <summary>
        /// Native VM handle that DechargeVM unloads and _pclGetVMNetChild derives child VMs from.
        /// </summary>
        protected unsafe CVMNet* m_pclVMNet;
        protected object m_Object;
        protected WDConteneur m_pclConteneurParent;
        protected System.Reflection.Assembly m_pclCallingAssembly;
        public WDObjet ExecutePCode(WDChaine sNomObjet, WDChaine sNomMethode, object pParam)
        {
            return null;
        }
        public unsafe void DechargeVM()
        {
            // Hands the handle to the native unload routine; the field itself is not reset here.
            Module1.DechargeVM(m_pclVMNet);
        }
        protected unsafe CVMNet* _pclGetVMNetChild()
        {
            // Asks the native module for a VM derived from this container's VM and returns its
            // pointer; nothing here keeps or unloads that child.
            return Module1.pclCreeVMEnfant(m_pclVMNet);
        }
        /// <summary>
        /// Counts parameters passed as one object: null is none, an array contributes its length
        /// and any other value counts as one, e.g. new object[] { 1, "a" } gives 2, "abc" gives 1
        /// and an empty array gives 0.
        /// </summary>
        protected int _nDetermineParamNbr(object pParam)
        {
            int nParamNbr;
            System.Array Tvalue;
            System.Type typeParam = null;
            if (pParam == null)
                nParamNbr = 0;
            else
            {
                typeParam = pParam.GetType();
                // Any array, whatever its element type, is read as a list of parameters rather
                // than as a single parameter.
                if (typeParam.IsArray == false)
                    nParamNbr = 1;
                else
                {
                    Tvalue = (System.Array)pParam;
                    nParamNbr = Tvalue.Length;
                }
            }
            return nParamNbr;
        }
     public void FinaliseConteneur() { System.GC.SuppressFinalize(this); WDFinalisation.Finaliser(this); }
    }
    /// <summary>
    /// Conteneur de projet (Wlangage)
    /// </summary>
    public class WDProjet : WDObjet
    {
        /// <summary>
        /// Container created in the constructor; every call on this project goes through it.
        /// </summary>
        protected WDConteneur m_clConteneur;
        public WDProjet()
        {
            // Taken inside the constructor, so it names the assembly whose code created the
            // project, not the one holding this class.
            System.Reflection.Assembly pclCallingAssembly = System.Reflection.Assembly.GetCallingAssembly();
            // The project passes itself, no parent container and that calling assembly.
            m_clConteneur = new WDConteneur(this, null, pclCallingAssembly);
        }
        /// <summary>
        /// Appel d'une fonction d'une composante
        /// </summary>
        /// <param name="nModule">Numéro du module</param>
        /// <param name="nFonction">Numéro de la méthode</param>
        /// <param name="pParam">Paramètres de la méthode</param>
        /// <returns>Valeur de retour</returns>
        public WDObjet AppelComposante(int nModule, int nFonction, object pParam)
        {
            // Forwards unchanged; the container interprets the module number, the function number
            // and pParam.
            return m_clConteneur.AppelComposante(nModule, nFonction, pParam);
        }
        protected void _DechargeVM()
        {
            // Unloads the container's native VM.
            m_clConteneur.DechargeVM();
        }
    }
}
