/*
 * Exercises the WL value types with mixed operands: arithmetic and comparison operators,
 * conversions through constructors and casts, strict and loose string equality, and date and time
 * string formats. It also covers the InvalidOperationException expected on unparsable text, on
 * zero divisors and on operands that have no arithmetic.
 */
using System;
using WL;
using Xunit;

public class TestsValeur
{
    [Fact]
    public void CalculsEtConversionsEntreTypes()
    {
        Assert.Equal(12, (Int32)new WDEntier(new WDEntier(7).opPlus(new WDEntier(5))));
        // Integer division yields a real, so 7 / 2 gives 3.5.
        Assert.Equal(3.5, (Double)new WDReel(new WDEntier(7).opDiv(new WDEntier(2))));
        Assert.Equal(10.5, (Double)new WDReel(new WDEntier(7).opMult(new WDReel(1.5))));
        // A money value of 12.5 plus 3 prints as "15.5", with a dot.
        Assert.Equal("15.5", (String)new WDChaine(new WDMonetaire(12.5).opPlus(new WDEntier(3))));
        // With a string on the left, opPlus concatenates rather than adds.
        Assert.Equal("N°3", (String)new WDChaine(new WDChaine("N°").opPlus(new WDEntier(3))));
        // opMoins parses the string "10" as a number, so 10 - 3 gives 7.
        Assert.Equal(7, (Int32)new WDEntier(new WDChaine("10").opMoins(new WDEntier(3))));
        // The string operand "5" is converted, so 12 mod 5 gives 2.
        Assert.Equal(2, (Int32)new WDEntier(new WDEntier(12).opMod("5")));
        Assert.Equal(-4, (Int32)new WDEntier(new WDEntier(4).opMoinsUnaire()));
        // Surrounding spaces are accepted when parsing, and getString drops them.
        WDEntier pclCompteur = new WDEntier(" 41 ");
        Assert.Equal("41", pclCompteur.getString());
        // The test expects 41 + 1 + 1 - 1 = 42 on the counter.
        pclCompteur.opInc().opInc().opDec();
        Assert.Equal("42", pclCompteur.getString());
        // A non-zero integer converts to true, and true converts to the string "1".
        Assert.True((Boolean)new WDBooleen(new WDEntier(2)));
        Assert.Equal("1", (String)new WDChaine(true));
        Assert.Equal(2.25, (Double)new WDReel("2.25"));
        // Equals accepts both a raw string and a WDChaine.
        Assert.True(new WDChaine("abc").Equals("abc"));
        Assert.True(new WDChaine("abc").Equals(new WDChaine("abc")));
    }

    [Fact]
    public void ErreursWL()
    {
        Assert.Throws<InvalidOperationException>(() => new WDEntier("abc"));
        Assert.Throws<InvalidOperationException>(() => new WDEntier(1).opMoins("abc"));
        Assert.Throws<InvalidOperationException>(() => new WDEntier(1).opDiv(new WDEntier(0)));
        Assert.Throws<InvalidOperationException>(() => new WDReel(1.5).opMod("0"));
        // An empty WDDate has no addition with an integer.
        Assert.Throws<InvalidOperationException>(() => new WDDate().opPlus(new WDEntier(1)));
        Assert.Throws<InvalidOperationException>(() => new WDClasse().opPlus("x"));
    }

    [Fact]
    public void Comparaisons()
    {
        Assert.True(new WDEntier(10).opSup(new WDReel(9.5)));
        // A string compared with a number compares as numbers (10 > 9). Two strings compare as
        // text, so "10" sorts before "9".
        Assert.True(new WDChaine("10").opSup(new WDEntier(9)));
        Assert.True(new WDChaine("10").opInf(new WDChaine("9")));
        Assert.True(new WDEntier(3).opEgal("3"));
        Assert.True(new WDEntier(3).opDiff(new WDEntier(4)));
        Assert.True(new WDEntier(3).opInfEgal(new WDEntier(3)) && new WDEntier(3).opSupEgal(new WDEntier(3)));
        Assert.True(new WDChaine("Bonjour").opCommencePar("Bon"));
        // opCommencePar is case-sensitive.
        Assert.False(new WDChaine("Bonjour").opCommencePar("bon"));
    }

    [Fact]
    public void EgalitesSouples()
    {
        // opEgal is strict. opEgalSouple ignores surrounding spaces and case, but not accents or
        // the apostrophe. Only opEgalTresSouple also ignores accents and punctuation.
        Assert.False(new WDChaine(" bonjour ").opEgal("BONJOUR"));
        Assert.True(new WDChaine(" bonjour ").opEgalSouple("BONJOUR"));
        Assert.False(new WDChaine("L'élève").opEgalSouple("leleve"));
        Assert.True(new WDChaine("L'élève, à l'école").opEgalTresSouple("leleve a lecole"));
    }

    [Fact]
    public void FormatsDateHeure()
    {
        DateTime stDate = new DateTime(2024, 1, 15, 9, 30, 5, 123);
        // Date, time and date-time become yyyyMMdd, HHmm and yyyyMMddHHmmssfff. An empty WDDate
        // gives eight zeros.
        Assert.Equal("20240115", (String)new WDChaine(new WDDate(stDate)));
        Assert.Equal("0930", (String)new WDChaine(new WDHeure(stDate)));
        Assert.Equal("20240115093005123", (String)new WDChaine(new WDDateHeure(stDate)));
        Assert.Equal("00000000", (String)new WDChaine(new WDDate()));
    }
}
