/*
 * Manages the native CAny behind a WL value: it is allocated when the object is built, and the
 * finalizer releases it. Reads go through _oLit, which asks Module1.nLit for the held value
 * converted to a type code without changing it, and raises the WL error with both type codes on
 * failure. Comparisons go through _nCompare or Module1.nCommencePar and return Booleans for the
 * subclasses' operators.
 */
using System;

namespace WL
{
    /// <summary>
    /// Seconde moitié de WDValue : cycle de vie du CAny, lecture et comparaisons
    /// </summary>
    public abstract partial class WDValue
    {
        protected unsafe WDValue()
        {
            m_pclAny = Module1.pclAlloue();
        }
        /// <summary>
        /// The memory is freed only when the garbage collector finalizes the object, which is why
        /// AppelComposante keeps its parameter objects alive with GC.KeepAlive while native code
        /// holds their pointers.
        /// </summary>
        unsafe ~WDValue()
        {
            Module1.Libere(m_pclAny);
            m_pclAny = null;
        }

        public override unsafe void setValeur(String sChaine)
        {
            // The appended "\0" terminates the buffer for the sbyte* overload, and fixed pins the
            // array only during that call, so the callee must copy the bytes.
            byte[] tabOctets = System.Text.Encoding.UTF8.GetBytes(sChaine + "\0");
            fixed (byte* pOctets = tabOctets)
                setValeur((sbyte*)pOctets);
        }

        public Int32 getInt()
        {
            // The value comes back boxed as Int64, so it must be unboxed as Int64 before
            // narrowing, because a direct (Int32) cast of the box would throw
            // InvalidCastException.
            return (Int32)(Int64)_oLit(8);
        }
        public Double getDouble()
        {
            return (Double)_oLit(12);
        }
        public Boolean getBoolean()
        {
            // The value is read as type 1 and comes back as an Int64, where any non-zero value
            // means true.
            return (Int64)_oLit(1) != 0;
        }
        public String getString()
        {
            // After the first read the text is cached in m_sString, so anything that changes the
            // value must clear m_sString for getString to see the change.
            if (m_sString == null)
                m_sString = (String)_oLit(19);
            return m_sString;
        }

        protected unsafe Boolean _opSup(CAny* pclVal) { return _nCompare(pclVal, 0) > 0; }
        protected unsafe Boolean _opSupEgal(CAny* pclVal) { return _nCompare(pclVal, 0) >= 0; }
        protected unsafe Boolean _opInf(CAny* pclVal) { return _nCompare(pclVal, 0) < 0; }
        protected unsafe Boolean _opInfEgal(CAny* pclVal) { return _nCompare(pclVal, 0) <= 0; }
        protected unsafe Boolean _opEgal(CAny* pclVal) { return _nCompare(pclVal, 0) == 0; }
        protected unsafe Boolean _opDiff(CAny* pclVal) { return _nCompare(pclVal, 0) != 0; }
        /// <summary>
        /// The loose equality variants differ from _opEgal only in the flexibility level they pass:
        /// 1 or 2 instead of 0.
        /// </summary>
        protected unsafe Boolean _opEgalSouple(CAny* pclVal) { return _nCompare(pclVal, 1) == 0; }
        protected unsafe Boolean _opEgalTresSouple(CAny* pclVal) { return _nCompare(pclVal, 2) == 0; }
        protected unsafe Boolean _opCommencePar(CAny* pclVal)
        {
            Boolean bResult;
            int iErreur = Module1.nCommencePar(m_pclAny, pclVal, out bResult);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return bResult;
        }

        // Ordre de la valeur par rapport à pclVal (négatif, nul ou positif) ; nSouplesse : 0 stricte, 1 souple, 2 très souple
        private unsafe int _nCompare(CAny* pclVal, int nSouplesse)
        {
            int nOrdre;
            int iErreur = Module1.nCompare(m_pclAny, pclVal, nSouplesse, out nOrdre);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), Module1.eGetType(pclVal));
            return nOrdre;
        }
        // Valeur tenue, convertie dans le type eType sans la modifier
        private unsafe object _oLit(ushort eType)
        {
            object oValeur;
            int iErreur = Module1.nLit(m_pclAny, eType, out oValeur);
            // The error reports the held type and the requested one, for example 19 and 8 when
            // text is read as an integer.
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, Module1.eGetType(m_pclAny), eType);
            return oValeur;
        }
    }
}
