#pragma warning disable 1591
namespace WL
{
	using System;
	
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class cEuro : WDClasse
	{
		
		// Identifiant de la classe C#
		#region PDWDMETADATA
		// Section réservée à WinDev : ne pas modifier
		protected internal static int m_nIdentifier;
		
		// Chargement du WDL
		static cEuro()
		{
			// The identifier holds -1 until the library load below returns, so it never keeps a
			// stale value from an earlier attempt.
			m_nIdentifier = -1;
			m_nIdentifier = WL.CClasseWDL.nInitWDL("WD110VM.DLL", "cEuro.WDL", 0, -1);
		}
		#endregion
		
		// Classe d'accès aux méthodes WDL
		#region PDWDMETADATA
		// Section réservée à WinDev : ne pas modifier
		protected internal WL.CClasseWDL m_clClasseWDL = new WL.CClasseWDL();
		#endregion
		
		// Constructeur d'après les informations du descriptif
		#region PDWDMETADATA
		// Section réservée à WinDev : ne pas modifier
		
		// Constructeur de la classe cEuro
		public cEuro()
		{
			// Every call starts with PrepareAppel so that parameters pushed by a previous call do
			// not carry over into this one.
			WL.CClasseWDL.PrepareAppel();
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cEuro");
		}

		// Constructeur avec paramètre
		public cEuro(int _DeviseSource)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_DeviseSource);
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cEuro");
		}

		// Constructeur avec paramètre multiple
		public cEuro(int _DeviseSource, int _DeviseCible)
		{
			WL.CClasseWDL.PrepareAppel();
			// Parameters are passed by position, so the source currency must be pushed before the
			// target currency.
			WL.CClasseWDL.AddParam(_DeviseSource);
			WL.CClasseWDL.AddParam(_DeviseCible);
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cEuro");
		}
		#endregion
		
		// Mécanisme permettant de maintenir la bonne identité de l'objet sous-jacent
		protected internal cEuro(WL.CClasseWDL clWDL)
		{
		}
		
		// Méthodes reflétant les méthodes définies en WLangage
		#region PDWDMETADATA
		// Section réservée à WinDev : ne pas modifier
		
		// Méthode cEuro.EuroTauxChange
		public double EuroTauxChange(int _Devise)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_Devise);
			// The second argument is 1 for methods whose return value is read afterwards and 0 for
			// the void methods below.
			m_clClasseWDL.AppelMethodeInstance("EuroTauxChange", 1);
			object __vRet = WL.CClasseWDL.pGetReturnedValue();
			// If the runtime returns null or a value that cannot be converted to double,
			// ChangeType throws instead of returning zero.
			return ((double) System.Convert.ChangeType(__vRet, typeof(double)));
		}

		// Méthode cEuro.EuroLibelle
		public string EuroLibelle(int _Devise)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_Devise);
			m_clClasseWDL.AppelMethodeInstance("EuroLibelle", 1);
			object __vRet = WL.CClasseWDL.pGetReturnedValue();
			// When the returned value is null, ChangeType gives null here rather than an empty
			// string.
			return ((string) System.Convert.ChangeType(__vRet, typeof(string)));
		}

		// Méthode cEuro.ListeDevise
		public string ListeDevise()
		{
			WL.CClasseWDL.PrepareAppel();
			m_clClasseWDL.AppelMethodeInstance("ListeDevise", 1);
			object __vRet = WL.CClasseWDL.pGetReturnedValue();
			return ((string) System.Convert.ChangeType(__vRet, typeof(string)));
		}

		// Méthode cEuro.ConvertMonnaie
		public double ConvertMonnaie(double _Val, int Sens)
		{
			WL.CClasseWDL.PrepareAppel();
			// The amount is pushed before the direction; swapping them would pass the direction as
			// the amount.
			WL.CClasseWDL.AddParam(_Val);
			WL.CClasseWDL.AddParam(Sens);
			m_clClasseWDL.AppelMethodeInstance("ConvertMonnaie", 1);
			object __vRet = WL.CClasseWDL.pGetReturnedValue();
			return ((double) System.Convert.ChangeType(__vRet, typeof(double)));
		}
		
		// Méthode cEuro.FixeNbDecimales
		public void FixeNbDecimales(int _Decimales)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_Decimales);
			m_clClasseWDL.AppelMethodeInstance("FixeNbDecimales", 0);
		}
		
		// Méthode cEuro.FixeDeviseSource
		public void FixeDeviseSource(int _Source)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_Source);
			m_clClasseWDL.AppelMethodeInstance("FixeDeviseSource", 0);
		}
		
		// Méthode cEuro.FixeDeviseCible
		public void FixeDeviseCible(int _Cible)
		{
			WL.CClasseWDL.PrepareAppel();
			WL.CClasseWDL.AddParam(_Cible);
			m_clClasseWDL.AppelMethodeInstance("FixeDeviseCible", 0);
		}
		#endregion
	}
}
#pragma warning restore 1591
