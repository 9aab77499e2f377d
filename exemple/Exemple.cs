/*
 * Runs the cEuro converter from French franc to euro, printing the currency list, the rate, the
 * label and 100 units converted each way, then prints the WL sum 12.5 + 3 as text.
 */
namespace WL
{
	using System;
	
	public class Exemple
	{
		public static void Main()
		{
			// Du franc français (2) vers l'euro (1)
			cEuro clEuro = new cEuro(2, 1);
			Console.WriteLine(clEuro.ListeDevise());
			Console.WriteLine("Taux de la devise 2 pour un euro : " + clEuro.EuroTauxChange(2));
			Console.WriteLine("Libellé de la devise 2 : " + clEuro.EuroLibelle(2));
			Console.WriteLine("100 francs = " + clEuro.ConvertMonnaie(100, 1) + " euros");
			// Sens 2 converts target to source: 100 × 6.55957 = 655.957, shown as 655.96.
			Console.WriteLine("100 euros = " + clEuro.ConvertMonnaie(100, 2) + " francs");
			
			WDObjet pclSomme = new WDMonetaire(12.5).opPlus(new WDEntier(3));
			Console.WriteLine("12.5 + 3 = " + (String)new WDChaine(pclSomme));
		}
	}
}
