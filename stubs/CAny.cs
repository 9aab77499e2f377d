// Remplaçant (stand-in) des structures natives du runtime WL (WD110VM.DLL) : une valeur WL (CAny)
// et une machine virtuelle (CVMNet), allouées en mémoire native par Module1.
using System;

namespace WL
{
    /// <summary>
    /// Valeur WL : son code de type et sa valeur (entier, réel, ou copie native UTF-8 d'une chaîne)
    /// </summary>
    public struct CAny
    {
        public ushort eType;
        public long nEntier;
        public double dReel;
        public IntPtr pszChaine;
    }

    /// <summary>
    /// Machine virtuelle : la composante qu'elle atteint et si elle est déchargée
    /// </summary>
    public struct CVMNet
    {
        public int nComposante;
        public int bDechargee;
    }
}
