namespace WL
{
	using System;
	
	// Classe WL cEuro, convertisseur de l'euro et des monnaies qu'il a remplacées ;
	// compilée dans la bibliothèque cEuro.WDL que charge le proxy cEuro.cs
	public class cEuro
	{
		// Taux fixes pour un euro et libellés, par numéro de devise (1 : l'euro)
		private static readonly double[] s_tabTaux = { 1, 6.55957, 1.95583, 40.3399, 166.386, 1936.27, 13.7603, 2.20371, 0.787564, 5.94573, 200.482, 40.3399, 340.750 };
		private static readonly string[] s_tabLibelle = { "Euro", "Franc français", "Mark allemand", "Franc belge", "Peseta espagnole", "Lire italienne", "Schilling autrichien", "Florin néerlandais", "Livre irlandaise", "Mark finlandais", "Escudo portugais", "Franc luxembourgeois", "Drachme grecque" };
		
		protected int m_nDeviseSource = 1;
		protected int m_nDeviseCible = 1;
		protected int m_nNbDecimales = 2;
		
		public cEuro()
		{
		}
		
		public cEuro(int _DeviseSource)
		{
			FixeDeviseSource(_DeviseSource);
		}
		
		public cEuro(int _DeviseSource, int _DeviseCible)
		{
			FixeDeviseSource(_DeviseSource);
			FixeDeviseCible(_DeviseCible);
		}
		
		// Taux de la devise pour un euro
		public double EuroTauxChange(int _Devise)
		{
			return s_tabTaux[_nIndice(_Devise)];
		}
		
		public string EuroLibelle(int _Devise)
		{
			return s_tabLibelle[_nIndice(_Devise)];
		}
		
		// Libellés par numéro de devise, un par ligne
		public string ListeDevise()
		{
			return string.Join("\r\n", s_tabLibelle);
		}
		
		// Sens 1 : de la source vers la cible ; autre sens : de la cible vers la source, en passant par l'euro
		public double ConvertMonnaie(double _Val, int Sens)
		{
			int nDepart = Sens == 1 ? m_nDeviseSource : m_nDeviseCible;
			int nArrivee = Sens == 1 ? m_nDeviseCible : m_nDeviseSource;
			double dEuro = _Val / EuroTauxChange(nDepart);
			return Math.Round(dEuro * EuroTauxChange(nArrivee), m_nNbDecimales, MidpointRounding.AwayFromZero);
		}
		
		public void FixeNbDecimales(int _Decimales)
		{
			m_nNbDecimales = _Decimales;
		}
		
		public void FixeDeviseSource(int _Source)
		{
			_nIndice(_Source);
			m_nDeviseSource = _Source;
		}
		
		public void FixeDeviseCible(int _Cible)
		{
			_nIndice(_Cible);
			m_nDeviseCible = _Cible;
		}
		
		// Indice de la devise dans les tables ; une devise hors de la table est une erreur
		private static int _nIndice(int _Devise)
		{
			if (_Devise < 1 || _Devise > s_tabTaux.Length)
				throw new ArgumentOutOfRangeException("_Devise", _Devise, "Devise inconnue");
			return _Devise - 1;
		}
	}
}
