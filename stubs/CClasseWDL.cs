// Remplaçant (stand-in) du pont vers le runtime natif WD110VM.DLL, qui exécute les classes WL des
// bibliothèques (.WDL). Ici, une bibliothèque est un assembly .NET dont les classes publiques sont
// les classes WL de la bibliothèque.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace WL
{
    public class CClasseWDL
    {
        private static readonly List<Assembly> s_tabBibliotheque = new List<Assembly>();
        private static readonly List<object> s_tabParam = new List<object>();
        private static object s_pValeurRetour;
        private object m_pclInstance;

        // Charge la bibliothèque depuis le dossier du programme ; rend son identifiant, -1 si elle ne se charge pas
        public static int nInitWDL(String sRuntime, String sBibliotheque, int nOption, int nIdentifiant)
        {
            try
            {
                s_tabBibliotheque.Add(Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sBibliotheque)));
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException)
            {
                return -1;
            }
            return s_tabBibliotheque.Count - 1;
        }
        public static void PrepareAppel()
        {
            s_tabParam.Clear();
        }
        public static void AddParam(object pParam)
        {
            s_tabParam.Add(pParam);
        }
        public static object pGetReturnedValue()
        {
            return s_pValeurRetour;
        }

        public void AlloueInstance(int nIdentifiant, String sClasse)
        {
            if (nIdentifiant < 0 || nIdentifiant >= s_tabBibliotheque.Count)
                throw new InvalidOperationException("Bibliothèque WDL inconnue : " + nIdentifiant);
            foreach (Type type in s_tabBibliotheque[nIdentifiant].GetExportedTypes())
                if (type.Name == sClasse)
                    m_pclInstance = _oAppelle(() => Activator.CreateInstance(type, s_tabParam.ToArray()));
            if (m_pclInstance == null)
                throw new InvalidOperationException("Classe WL inconnue : " + sClasse);
        }
        public void AppelMethodeInstance(String sMethode, int bRetour)
        {
            object oRetour = _oAppelle(() => m_pclInstance.GetType().InvokeMember(sMethode, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, m_pclInstance, s_tabParam.ToArray()));
            if (bRetour == 1)
                s_pValeurRetour = oRetour;
        }
        // L'exception que lève la classe WL parvient à l'appelant telle quelle
        private static object _oAppelle(Func<object> appel)
        {
            try
            {
                return appel();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
