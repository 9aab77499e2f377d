// Remplaçant (stand-in) de la moitié native du runtime WL (WD110VM.DLL) : ses fonctions de valeurs
// (affectation, conversion, calcul, comparaison, erreur) et sa machine virtuelle, qui exécute ici les
// fonctions .NET qu'on lui charge à la place du p-code des composantes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace WL
{
    public static unsafe class Module1
    {
        public const int nErreurConversion = 1;
        public const int nErreurDivisionParZero = 2;
        public const int nErreurOperation = 3;
        public const int nErreurFonctionInconnue = 4;
        public const int nErreurVMDechargee = 5;
        private static readonly String[] s_tabLibelleErreur = { "", "conversion impossible", "division par zéro", "opération impossible sur ce type", "fonction inconnue", "machine virtuelle déchargée" };

        // Types : 1 Booleen, 8 Entier, 10 Monetaire, 12 Reel, 19 Chaine, 24 Date, 25 Heure, 26 DateHeure
        private static bool _bReel(ushort eType) { return eType == 10 || eType == 12; }
        private static bool _bDate(ushort eType) { return eType >= 24 && eType <= 26; }
        private static bool _bTexte(ushort eType) { return eType == 19 || _bDate(eType); }

        public static CAny* pclAlloue()
        {
            CAny* pclAny = (CAny*)Marshal.AllocHGlobal(sizeof(CAny));
            *pclAny = new CAny();
            return pclAny;
        }
        public static void Libere(CAny* pclAny)
        {
            if (pclAny == null)
                return;
            Marshal.FreeHGlobal(pclAny->pszChaine);
            Marshal.FreeHGlobal((IntPtr)pclAny);
        }

        public static void EcritChaine(CAny* pclAny, sbyte* pszChaine) { _Ecrit(pclAny, 19, _sDepuisNatif(pszChaine)); }
        public static void EcritReel(CAny* pclAny, double dReel) { _Ecrit(pclAny, 12, dReel); }
        public static void EcritBooleen(CAny* pclAny, int bBooleen) { _Ecrit(pclAny, 1, (long)bBooleen); }
        public static void EcritEntier(CAny* pclAny, long nEntier) { _Ecrit(pclAny, 8, nEntier); }
        public static void Copie(CAny* pclAny, CAny* pclSource) { _Ecrit(pclAny, pclSource->eType, _oLit(pclSource)); }
        public static ushort eGetType(CAny* pclAny) { return pclAny->eType; }

        // Convertit sur place la valeur dans le type eType
        public static int nConvertit(CAny* pclAny, ushort eType)
        {
            object oValeur;
            int iErreur = _nConvertit(_oLit(pclAny), eType, out oValeur);
            if (iErreur == 0)
                _Ecrit(pclAny, eType, oValeur);
            return iErreur;
        }
        // Lit la valeur convertie dans le type eType, sans la modifier : long, double ou String
        public static int nLit(CAny* pclAny, ushort eType, out object oValeur)
        {
            return _nConvertit(_oLit(pclAny), eType, out oValeur);
        }

        public static int nAjoute(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat)
        {
            if (pclGauche->eType != 19)
                return _nCalcule(pclGauche, pclDroite, pclResultat, '+');
            _Ecrit(pclResultat, 19, _sTexte(pclGauche) + _sTexte(pclDroite));
            return 0;
        }
        public static int nSoustrait(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat) { return _nCalcule(pclGauche, pclDroite, pclResultat, '-'); }
        public static int nMultiplie(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat) { return _nCalcule(pclGauche, pclDroite, pclResultat, '*'); }
        public static int nDivise(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat) { return _nCalcule(pclGauche, pclDroite, pclResultat, '/'); }
        public static int nModulo(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat) { return _nCalcule(pclGauche, pclDroite, pclResultat, '%'); }
        public static int nNegatif(CAny* pclAny, CAny* pclResultat)
        {
            CAny stZero = new CAny { eType = 8 };
            return _nCalcule(&stZero, pclAny, pclResultat, '-');
        }
        public static int nIncremente(CAny* pclAny)
        {
            CAny stUn = new CAny { eType = 8, nEntier = 1 };
            return _nCalcule(pclAny, &stUn, pclAny, '+');
        }
        public static int nDecremente(CAny* pclAny)
        {
            CAny stUn = new CAny { eType = 8, nEntier = 1 };
            return _nCalcule(pclAny, &stUn, pclAny, '-');
        }

        // nOrdre : négatif, nul ou positif ; nSouplesse : 0 stricte, 1 souple, 2 très souple
        public static int nCompare(CAny* pclGauche, CAny* pclDroite, int nSouplesse, out int nOrdre)
        {
            ushort eGauche = pclGauche->eType, eDroite = pclDroite->eType;
            object oGauche, oDroite;
            if (nSouplesse == 0 && !_bDate(eGauche) && !_bDate(eDroite) && !(eGauche == 19 && eDroite == 19)
                && _bNombre(_oLit(pclGauche), out oGauche) && _bNombre(_oLit(pclDroite), out oDroite))
                nOrdre = Convert.ToDouble(oGauche).CompareTo(Convert.ToDouble(oDroite));
            else
                nOrdre = String.CompareOrdinal(_sNormalise(_sTexte(pclGauche), nSouplesse), _sNormalise(_sTexte(pclDroite), nSouplesse));
            return 0;
        }
        public static int nCommencePar(CAny* pclGauche, CAny* pclDroite, out bool bResultat)
        {
            bResultat = _sTexte(pclGauche).StartsWith(_sTexte(pclDroite), StringComparison.Ordinal);
            return 0;
        }

        // Lève l'erreur WL
        public static void LeveErreur(int nErreur, int eType1, int eType2)
        {
            throw new InvalidOperationException(String.Format("Erreur WL {0} : {1} (types {2} et {3})", nErreur, s_tabLibelleErreur[nErreur], eType1, eType2));
        }
        public static void exit(int nCode)
        {
            Environment.Exit(nCode);
        }

        private static readonly List<Assembly> s_tabComposante = new List<Assembly>();
        private static readonly Dictionary<String, Func<object[], object>> s_tabFonction = new Dictionary<String, Func<object[], object>>();

        // Crée la machine virtuelle de la composante d'un assembly appelant
        public static CVMNet* pclCreeVM(Assembly pclAssembly)
        {
            CVMNet* pclVMNet = (CVMNet*)Marshal.AllocHGlobal(sizeof(CVMNet));
            *pclVMNet = new CVMNet { nComposante = _nComposante(pclAssembly) };
            return pclVMNet;
        }
        // Machine virtuelle enfant : elle atteint la même composante
        public static CVMNet* pclCreeVMEnfant(CVMNet* pclVMNet)
        {
            CVMNet* pclEnfant = (CVMNet*)Marshal.AllocHGlobal(sizeof(CVMNet));
            *pclEnfant = *pclVMNet;
            return pclEnfant;
        }
        public static void DechargeVM(CVMNet* pclVMNet)
        {
            pclVMNet->bDechargee = 1;
        }
        // Part de l'hôte qui charge une composante : met une fonction .NET sous (nModule, nFonction).
        // Appelé seulement par un test ou l'exemple.
        public static void ChargeFonction(Assembly pclComposante, int nModule, int nFonction, Func<object[], object> fonction)
        {
            s_tabFonction[_nComposante(pclComposante) + "/" + nModule + "/" + nFonction] = fonction;
        }
        public static int nAppelle(CVMNet* pclVMNet, int nModule, int nFonction, CAny*[] tabParam, CAny* pclResultat)
        {
            Func<object[], object> fonction;
            if (pclVMNet->bDechargee != 0)
                return nErreurVMDechargee;
            if (!s_tabFonction.TryGetValue(pclVMNet->nComposante + "/" + nModule + "/" + nFonction, out fonction))
                return nErreurFonctionInconnue;
            object[] tabValeur = new object[tabParam.Length];
            for (int i = 0; i < tabParam.Length; i++)
                tabValeur[i] = _oLit(tabParam[i]);
            object oResultat = fonction(tabValeur);
            if (oResultat is String)
                _Ecrit(pclResultat, 19, oResultat);
            else if (oResultat is double)
                _Ecrit(pclResultat, 12, oResultat);
            else if (oResultat is bool)
                _Ecrit(pclResultat, 1, (bool)oResultat ? 1L : 0L);
            else
                _Ecrit(pclResultat, 8, Convert.ToInt64(oResultat));
            return 0;
        }

        private static int _nComposante(Assembly pclAssembly)
        {
            if (!s_tabComposante.Contains(pclAssembly))
                s_tabComposante.Add(pclAssembly);
            return s_tabComposante.IndexOf(pclAssembly);
        }

        // Valeur tenue : String pour les textes et les dates, double pour les réels, long sinon
        private static object _oLit(CAny* pclAny)
        {
            if (_bTexte(pclAny->eType))
                return _sDepuisNatif((sbyte*)pclAny->pszChaine);
            if (_bReel(pclAny->eType))
                return pclAny->dReel;
            return pclAny->nEntier;
        }
        private static void _Ecrit(CAny* pclAny, ushort eType, object oValeur)
        {
            Marshal.FreeHGlobal(pclAny->pszChaine);
            *pclAny = new CAny { eType = eType };
            if (_bTexte(eType))
            {
                byte[] tabOctets = Encoding.UTF8.GetBytes((String)oValeur + "\0");
                pclAny->pszChaine = Marshal.AllocHGlobal(tabOctets.Length);
                Marshal.Copy(tabOctets, 0, pclAny->pszChaine, tabOctets.Length);
            }
            else if (_bReel(eType))
                pclAny->dReel = (double)oValeur;
            else
                pclAny->nEntier = (long)oValeur;
        }
        private static String _sDepuisNatif(sbyte* pszChaine)
        {
            int nLongueur = 0;
            while (pszChaine[nLongueur] != 0)
                nLongueur++;
            return new String(pszChaine, 0, nLongueur, Encoding.UTF8);
        }
        private static String _sTexte(CAny* pclAny)
        {
            object oTexte;
            _nConvertit(_oLit(pclAny), 19, out oTexte);
            return (String)oTexte;
        }

        // Un long ou un double, ou une chaîne qui en contient un (culture invariante, espaces ôtés)
        private static bool _bNombre(object oValeur, out object oNombre)
        {
            long nEntier;
            double dReel;
            oNombre = oValeur;
            String sValeur = oValeur as String;
            if (sValeur == null)
                return true;
            if (Int64.TryParse(sValeur.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nEntier))
                oNombre = nEntier;
            else if (Double.TryParse(sValeur.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dReel))
                oNombre = dReel;
            else
                return false;
            return true;
        }
        private static int _nConvertit(object oValeur, ushort eType, out object oResultat)
        {
            object oNombre;
            oResultat = oValeur as String;
            if (eType == 19 && oResultat == null)
                oResultat = oValeur is double ? ((double)oValeur).ToString("0.###############", CultureInfo.InvariantCulture) : ((long)oValeur).ToString(CultureInfo.InvariantCulture);
            if (eType == 19)
                return 0;
            if (!_bNombre(oValeur, out oNombre))
                return nErreurConversion;
            double dNombre = Convert.ToDouble(oNombre);
            long nNombre = oNombre is long ? (long)oNombre : (long)Math.Truncate(dNombre);
            if (eType == 1)
                oResultat = dNombre != 0 ? 1L : 0L;
            else if (_bReel(eType))
                oResultat = dNombre;
            else if (!_bDate(eType))
                oResultat = nNombre;
            else if (nNombre < 0 || nNombre != dNombre)
                return nErreurConversion;
            else
                oResultat = nNombre.ToString(eType == 24 ? "D8" : eType == 25 ? "D4" : "D17");
            return 0;
        }
        private static int _nCalcule(CAny* pclGauche, CAny* pclDroite, CAny* pclResultat, char cOperation)
        {
            ushort eGauche = pclGauche->eType, eDroite = pclDroite->eType;
            object oGauche, oDroite;
            if (_bDate(eGauche) || _bDate(eDroite))
                return nErreurOperation;
            if (!_bNombre(_oLit(pclGauche), out oGauche) || !_bNombre(_oLit(pclDroite), out oDroite))
                return nErreurConversion;
            if ((cOperation == '/' || cOperation == '%') && Convert.ToDouble(oDroite) == 0)
                return nErreurDivisionParZero;
            ushort eType = _bReel(eGauche) ? eGauche : _bReel(eDroite) ? eDroite : (oGauche is double || oDroite is double || cOperation == '/') ? (ushort)12 : (ushort)8;
            if (eType == 8)
            {
                long nGauche = (long)oGauche, nDroite = (long)oDroite;
                _Ecrit(pclResultat, 8, cOperation == '+' ? nGauche + nDroite : cOperation == '-' ? nGauche - nDroite : cOperation == '*' ? nGauche * nDroite : nGauche % nDroite);
            }
            else
            {
                double dGauche = Convert.ToDouble(oGauche), dDroite = Convert.ToDouble(oDroite);
                _Ecrit(pclResultat, eType, cOperation == '+' ? dGauche + dDroite : cOperation == '-' ? dGauche - dDroite : cOperation == '*' ? dGauche * dDroite : cOperation == '/' ? dGauche / dDroite : dGauche % dDroite);
            }
            return 0;
        }
        private static String _sNormalise(String sTexte, int nSouplesse)
        {
            if (nSouplesse == 0)
                return sTexte;
            if (nSouplesse == 1)
                return sTexte.Trim().ToUpperInvariant();
            StringBuilder sbTexte = new StringBuilder();
            foreach (char c in sTexte.Normalize(NormalizationForm.FormD))
                if (!Char.IsWhiteSpace(c) && !Char.IsPunctuation(c) && CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sbTexte.Append(c);
            return sbTexte.ToString().ToUpperInvariant();
        }
    }
}
