/*
 * Checks that a project calls functions registered with Module1.ChargeFonction under a pair of
 * numbers, and returns their raw results as WL values. It also checks that an unregistered pair,
 * or a project whose VM has been unloaded, raises InvalidOperationException.
 */
using System;
using WL;
using Xunit;

public class TestsProjet
{
    // Classe de projet, comme le code généré en dérive
    private class ProjetTest : WDProjet
    {
        /// <summary>
        /// Calls the protected _DechargeVM, so a test can unload the VM and then call again.
        /// </summary>
        public void Decharge()
        {
            _DechargeVM();
        }
    }

    [Fact]
    public void AppelComposanteRendValeurWL()
    {
        // The test expects "Lot " and 12 to come back as a WDChaine.
        Module1.ChargeFonction(typeof(ProjetTest).Assembly, 1, 2, tabParam => (String)tabParam[0] + tabParam[1]);
        ProjetTest clProjet = new ProjetTest();
        WDObjet pclResultat = clProjet.AppelComposante(1, 2, new object[] { "Lot ", 12 });
        Assert.IsType<WDChaine>(pclResultat);
        Assert.Equal("Lot 12", (String)(WDChaine)pclResultat);
        Module1.ChargeFonction(typeof(ProjetTest).Assembly, 1, 3, tabParam => (long)tabParam[0] * 2);
        // A single WDEntier is passed instead of an array. The lambda reads it as a long, so 21
        // doubles to 42.
        pclResultat = clProjet.AppelComposante(1, 3, new WDEntier(21));
        Assert.IsType<WDEntier>(pclResultat);
        Assert.Equal(42, (Int32)(WDEntier)pclResultat);
    }

    [Fact]
    public void FonctionInconnueEtVMDechargeeLeventErreurWL()
    {
        Module1.ChargeFonction(typeof(ProjetTest).Assembly, 2, 1, tabParam => 1.5);
        ProjetTest clProjet = new ProjetTest();
        // The pair 9,9 was never registered.
        Assert.Throws<InvalidOperationException>(() => clProjet.AppelComposante(9, 9, null));
        Assert.IsType<WDReel>(clProjet.AppelComposante(2, 1, null));
        clProjet.Decharge();
        // Once the VM is unloaded, even the registered pair 2,1 must fail.
        Assert.Throws<InvalidOperationException>(() => clProjet.AppelComposante(2, 1, null));
    }
}
