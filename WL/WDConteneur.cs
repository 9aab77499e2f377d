using System;

namespace WL
{
    /// <summary>
    /// Seconde moitié de WDConteneur : création de la machine virtuelle et appel des composantes
    /// </summary>
    public partial class WDConteneur
    {
        public unsafe WDConteneur(object Object, WDConteneur pclConteneurParent, System.Reflection.Assembly pclCallingAssembly)
        {
            m_Object = Object;
            m_pclConteneurParent = pclConteneurParent;
            m_pclCallingAssembly = pclCallingAssembly;
            if (pclConteneurParent != null)
                m_pclVMNet = pclConteneurParent._pclGetVMNetChild();
            else
                m_pclVMNet = Module1.pclCreeVM(pclCallingAssembly);
        }
        /// <summary>
        /// Appel d'une fonction d'une composante
        /// </summary>
        /// <param name="nModule">Numéro du module</param>
        /// <param name="nFonction">Numéro de la méthode</param>
        /// <param name="pParam">Paramètre de la méthode, ou tableau de ses paramètres</param>
        /// <returns>Valeur de retour, dans la classe WL de son type</returns>
        public unsafe WDObjet AppelComposante(int nModule, int nFonction, object pParam)
        {
            int nParamNbr = _nDetermineParamNbr(pParam);
            System.Array Tvalue = pParam as System.Array;
            WDObjet[] tabParam = new WDObjet[nParamNbr];
            CAny*[] tabAny = new CAny*[nParamNbr];
            for (int i = 0; i < nParamNbr; i++)
            {
                tabParam[i] = _pclValeurWL(Tvalue != null ? Tvalue.GetValue(i) : pParam);
                tabAny[i] = tabParam[i]._pclGetInternalValue();
            }
            WDEntier pclResultat = new WDEntier();
            int iErreur = Module1.nAppelle(m_pclVMNet, nModule, nFonction, tabAny, pclResultat._pclGetInternalValue());
            GC.KeepAlive(tabParam);
            if (iErreur != 0)
                Module1.LeveErreur(iErreur, 0, 0);
            WDObjet pclRetour = pclResultat;
            switch (Module1.eGetType(pclResultat._pclGetInternalValue()))
            {
                case 1: pclRetour = new WDBooleen(pclResultat); break;
                case 10: pclRetour = new WDMonetaire(pclResultat); break;
                case 12: pclRetour = new WDReel(pclResultat); break;
                case 19: pclRetour = new WDChaine(pclResultat); break;
                case 24: pclRetour = new WDDate(pclResultat); break;
                case 25: pclRetour = new WDHeure(pclResultat); break;
                case 26: pclRetour = new WDDateHeure(pclResultat); break;
            }
            return pclRetour;
        }
        // Un paramètre .NET passe par la classe WL de son type
        private static WDObjet _pclValeurWL(object oParam)
        {
            if (oParam is WDObjet)
                return (WDObjet)oParam;
            if (oParam is Int32)
                return new WDEntier((Int32)oParam);
            if (oParam is Int64)
                return new WDEntier((Int64)oParam);
            if (oParam is Double)
                return new WDReel((Double)oParam);
            if (oParam is Boolean)
                return new WDBooleen((Boolean)oParam);
            if (oParam is DateTime)
                return new WDDateHeure((DateTime)oParam);
            return new WDChaine((String)oParam);
        }
    }
}
