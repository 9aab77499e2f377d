/*
 * Base of the WL value hierarchy, where every operation by default reports the WL error
 * nErreurOperation through Module1.LeveErreur. A subclass overrides only the members it supports,
 * and each call it leaves alone lands in _ErreurOperation. Arithmetic and comparison come in
 * pairs, one taking a String and one taking another WDObjet. _pclGetInternalValue is what
 * WDConteneur.AppelComposante uses to reach a native CAny for each argument, so a WDObjet that
 * does not override it cannot be passed to a component.
 */
using System;

namespace WL
{
    /// <summary>
    /// Base de tout objet WLangage (valeurs, classes, projets)
    /// </summary>
    /// <remarks>
    /// Chaque opération est virtuelle : les valeurs (WDValue) les redéfinissent toutes ;
    /// sur un objet qui n'est pas une valeur, elles lèvent l'erreur WL.
    /// </remarks>
    public abstract class WDObjet
    {
        /// <summary>
        /// Type code 0 is what _ErreurOperation reports as the first type for any object that does
        /// not override this.
        /// </summary>
        public virtual ushort eGetTypeWL() { return 0; }
        public virtual WDObjet pclGetClone() { _ErreurOperation(); return null; }
        public virtual void setValeur(System.DateTime stDateTime) { _ErreurOperation(); }
        /// <summary>
        /// WDValue's String overload encodes the text as null-terminated UTF-8 and forwards it
        /// here, so a value that accepts strings must override this pointer overload.
        /// </summary>
        public virtual unsafe void setValeur(sbyte* pszChaine) { _ErreurOperation(); }
        public virtual void setValeur(String sChaine) { _ErreurOperation(); }
        public virtual void setValeur(Double dDouble) { _ErreurOperation(); }
        public virtual void setValeur(Boolean bBooleen) { _ErreurOperation(); }
        public virtual void setValeur(Int64 nEntier) { _ErreurOperation(); }
        public virtual void setValeur(Int32 nEntier) { _ErreurOperation(); }
        public virtual void setValeur(WDObjet obj) { _ErreurOperation(); }
        /// <summary>
        /// Each operator has a String form and a WDObjet form, and a subclass overrides either one
        /// independently of the other.
        /// </summary>
        public virtual WDObjet opPlus(String strChaine) { _ErreurOperation(); return null; }
        public virtual WDObjet opPlus(WDObjet obj) { _ErreurOperation(); return null; }
        public virtual WDObjet opMoins(String strChaine) { _ErreurOperation(); return null; }
        public virtual WDObjet opMoins(WDObjet obj) { _ErreurOperation(); return null; }
        public virtual WDObjet opMult(String strChaine) { _ErreurOperation(); return null; }
        public virtual WDObjet opMult(WDObjet obj) { _ErreurOperation(); return null; }
        public virtual WDObjet opDiv(String strChaine) { _ErreurOperation(); return null; }
        public virtual WDObjet opDiv(WDObjet obj) { _ErreurOperation(); return null; }
        public virtual WDObjet opMod(String strChaine) { _ErreurOperation(); return null; }
        public virtual WDObjet opMod(WDObjet obj) { _ErreurOperation(); return null; }
        /// <summary>
        /// WDValue supplies _opSup and the other protected helpers, which take a CAny* and turn the
        /// sign of a comparison into these Boolean results.
        /// </summary>
        public virtual Boolean opSup(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opSup(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opSupEgal(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opSupEgal(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opInf(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opInf(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opInfEgal(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opInfEgal(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opEgal(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opEgal(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opDiff(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opDiff(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opCommencePar(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opCommencePar(WDObjet obj) { _ErreurOperation(); return false; }
        /// <summary>
        /// In WDValue, the loose and very loose equalities pass flexibility levels 1 and 2 to the
        /// comparison, where the strict operators pass 0.
        /// </summary>
        public virtual Boolean opEgalSouple(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opEgalSouple(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual Boolean opEgalTresSouple(String strChaine) { _ErreurOperation(); return false; }
        public virtual Boolean opEgalTresSouple(WDObjet obj) { _ErreurOperation(); return false; }
        public virtual WDObjet opInc() { _ErreurOperation(); return null; }
        public virtual WDObjet opDec() { _ErreurOperation(); return null; }
        public virtual WDObjet opMoinsUnaire() { _ErreurOperation(); return null; }
        /// <summary>
        /// AppelComposante calls this on each argument and on its result holder, so on a non-value
        /// object the call raises the WL error before anything is sent to the virtual machine.
        /// </summary>
        public virtual unsafe CAny* _pclGetInternalValue() { _ErreurOperation(); return null; }

        /// <summary>
        /// This is private, so a subclass can only reach this error by leaving a member
        /// un-overridden.
        /// </summary>
        private void _ErreurOperation()
        {
            // eGetTypeWL is virtual, so the error names the concrete type's code, and the second
            // type is always 0.
            Module1.LeveErreur(Module1.nErreurOperation, this.eGetTypeWL(), 0);
        }
    }
}
