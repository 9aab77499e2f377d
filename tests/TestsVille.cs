/*
 * Runs Ville.exe under mono as a child process, feeds it key codes one per line on standard input,
 * and checks the trace it writes. One test expects the window open, select and close lines for
 * each menu key, in order. The other runs in an empty temporary folder and expects a
 * missing-library error on standard error, no window opened, and a normal session end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

public class TestsVille
{
    /// <summary>
    /// Read once for the class. First throws if the assembly carries no DossierVille metadata.
    /// </summary>
    private static readonly String s_sDossierVille = typeof(TestsVille).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "DossierVille").Value;

    // Lance Ville.exe sous mono dans sDossier, tape les touches une par ligne ; rend sa sortie et son erreur
    private static String[] _tabLanceVille(String sDossier, params String[] tabTouche)
    {
        ProcessStartInfo stDemarrage = new ProcessStartInfo("mono", "\"" + Path.Combine(s_sDossierVille, "Ville.exe") + "\"")
        {
            WorkingDirectory = sDossier,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8,
        };
        using (Process clVille = Process.Start(stDemarrage))
        {
            foreach (String sTouche in tabTouche)
                clVille.StandardInput.WriteLine(sTouche);
            // Closing standard input lets the program see end of input after the last key.
            clVille.StandardInput.Close();
            String sErreur = clVille.StandardError.ReadToEndAsync().Result;
            String sSortie = clVille.StandardOutput.ReadToEnd();
            clVille.WaitForExit();
            return new[] { sSortie, sErreur };
        }
    }

    [Fact]
    public void MenuOuvreChaqueFenetreSurSaCle()
    {
        // RN, RD and DD are each followed by ESC, which closes the window just opened, and FQ
        // quits.
        String sSortie = _tabLanceVille(s_sDossierVille, "RN", "ESC", "RD", "ESC", "DD", "ESC", "DI", "FQ")[0];
        int nPosition = 0;
        foreach (String sLigne in new[] { "OUVRE menufc.wdw", "touche RN", "OUVRE recherfc.wdw", "SELECTION recherfc.wdw + VILLE", "PREMIER recherfc.wdw VILLE", "FERME recherfc.wdw",
            "touche RD", "OUVRE recherfc.wdw", "SELECTION recherfc.wdw + CODEP", "PREMIER recherfc.wdw CODEP", "FERME recherfc.wdw",
            "touche DD", "OUVRE lstdepfc.wdw", "FERME lstdepfc.wdw", "touche DI", "OUVRE impdep.wdw", "touche FQ", "FERME", "FIN DE SESSION" })
        {
            // Each line is searched from where the previous one was found. The lines must appear
            // in this order, though other output may fall between them.
            nPosition = sSortie.IndexOf(sLigne, nPosition, StringComparison.Ordinal);
            Assert.True(nPosition >= 0, sLigne + " manque, dans cet ordre, dans :\n" + sSortie);
        }
    }

    [Fact]
    public void SansBibliothequeAfficheErreur()
    {
        String sDossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(sDossier);
        String[] tabResultat = _tabLanceVille(sDossier, "RN");
        // The folder is deleted before asserting. Without the recursive flag, Delete expects the
        // folder to still be empty.
        Directory.Delete(sDossier);
        Assert.Contains("Bibliothèque non trouvée", tabResultat[1]);
        // No window may open without the library, yet the session still ends.
        Assert.DoesNotContain("OUVRE", tabResultat[0]);
        Assert.Contains("FIN DE SESSION", tabResultat[0]);
    }
}
