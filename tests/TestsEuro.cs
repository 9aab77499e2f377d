/*
 * xUnit checks of cEuro: the rates and labels, the 13-line currency list, range errors for unknown
 * currency numbers, and conversion in both directions with 2 and then 4 decimals.
 */
using System;
using WL;
using Xunit;

public class TestsEuro
{
    [Fact]
    public void ConvertisseurParLeProxy()
    {
        cEuro clEuro = new cEuro(2, 1);
        Assert.Equal(6.55957, clEuro.EuroTauxChange(2));
        Assert.Equal("Mark allemand", clEuro.EuroLibelle(3));
        String[] tabDevise = clEuro.ListeDevise().Split(new[] { "\r\n" }, StringSplitOptions.None);
        Assert.Equal(13, tabDevise.Length);
        Assert.Equal("Euro", tabDevise[0]);
        Assert.Equal("Drachme grecque", tabDevise[12]);
        // 100 / 6.55957 = 15.2449…, which rounds to 15.24 with the default 2 decimals.
        Assert.Equal(15.24, clEuro.ConvertMonnaie(100, 1));
    }

    [Fact]
    public void DeviseInconnueLeveErreur()
    {
        // Fourteen is one past the 13 currencies, and zero is below the first.
        Assert.Throws<ArgumentOutOfRangeException>(() => new cEuro(14));
        Assert.Throws<ArgumentOutOfRangeException>(() => new cEuro().EuroLibelle(0));
    }

    [Fact]
    public void SensEtDecimales()
    {
        cEuro clEuro = new cEuro();
        clEuro.FixeDeviseSource(3);
        clEuro.FixeDeviseCible(2);
        // Mark to franc: 10 / 1.95583 × 6.55957 = 33.53854…, which gives 33.54, and the reverse
        // direction gives 2.98164…, which gives 2.98.
        Assert.Equal(33.54, clEuro.ConvertMonnaie(10, 1));
        Assert.Equal(2.98, clEuro.ConvertMonnaie(10, 2));
        clEuro.FixeNbDecimales(4);
        Assert.Equal(33.5385, clEuro.ConvertMonnaie(10, 1));
        // Any Sens other than 1 converts from the target to the source, so 0 behaves like 2 and
        // gives 2.9816 at 4 decimals.
        Assert.Equal(2.9816, clEuro.ConvertMonnaie(10, 0));
    }
}
