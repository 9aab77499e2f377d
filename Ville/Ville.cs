/// <summary>
/// Loads a WinDev library, opens a menu window and loops on entry screens, reading the returned key
/// code to open search, list or print windows until ESC or FQ ends the loop, then closes the menu;
/// WDTermine runs on both the success and the failure path.
/// </summary>
public class Ville
{
	public static void Main(string[] args)
	{
		bool running = true;
		WinDev.APPELWD("BIBLI,Disque,ville.wdl /CR");
		// A zero result from WDEntier after the library load counts as success; any other value
		// goes to the error branch.
		if(WinDev.WDEntier() == 0)
		{
			WinDev.APPELWD("OUVRE,menufc.wdw");
			while(running)
			{
				WinDev.APPELWD("Ecran,Saisie");
				if(WinDev.WDTouche() == "ESC")
				{
					running = false;
				}
				// WDTouche is read a second time here, and this value drives every dispatch below.
				string key = WinDev.WDTouche();
				if(key == "FQ")
				{
					running = false;
				}
				if(key == "RN")
				{
					WinDev.APPELWD("Ouvre,recherfc.wdw");
					WinDev.APPELWD("Ecran,Selection,+,VILLE");
					WinDev.APPELWD("Ecran,Premier,VILLE");
					WinDev.APPELWD("Ecran,Saisie");
					WinDev.APPELWD("Ferme");
				}
				if(key == "RD")
				{
					// Same sequence as the RN case, differing only in selecting and positioning on
					// CODEP instead of VILLE.
					WinDev.APPELWD("Ouvre,recherfc.wdw");
					WinDev.APPELWD("Ecran,Selection,+,CODEP");
					WinDev.APPELWD("Ecran,Premier,CODEP");
					WinDev.APPELWD("Ecran,Saisie");
					WinDev.APPELWD("Ferme");
				}
				if(key == "DD")
				{
					WinDev.APPELWD("Ouvre,lstdepfc.wdw");
					WinDev.APPELWD("Ecran,Saisie");
					WinDev.APPELWD("Ferme");
				}
				if(key == "DI")
				{
					WinDev.APPELWD("Ouvre,impdep.wdw");
				}
			}
			WinDev.APPELWD("FERME");
		}
		else
		{
			WinDev.APPELWD("Erreur, Bibliothèque non trouvée");
		}
		WinDev.WDTermine();
	}
}
