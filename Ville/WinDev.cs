/*
 * Native entry points into WD110ICS: APPELWD sends a comma-separated command string, and
 * Ville.Main calls the WD* getters afterwards to read back a status or key.
 */
using System.Runtime.InteropServices;
public class WinDev
{
	[DllImport("WD110ICS")]
	public static extern int WDEntier();
	[DllImport("WD110ICS")]
	public static extern int WDLong();
	[DllImport("WD110ICS")]
	public static extern double WDReelD();
	[DllImport("WD110ICS")]
	public static extern float WDReel();
	[DllImport("WD110ICS")]
	public static extern string WDChaine();
	[DllImport("WD110ICS")]
	public static extern string WDNom();
	[DllImport("WD110ICS")]
	public static extern int WDIndice();
	[DllImport("WD110ICS")]
	public static extern string WDTouche();
	[DllImport("WD110ICS")]
	public static extern string WDTexteLong();
	[DllImport("WD110ICS")]
	public static extern void APPELWD(string szCommande);
	[DllImport("WD110ICS")]
	public static extern void WDTermine();
	[DllImport("WD110ICS")]
	public static extern void AfficheTexteLong(ref string szChamp, ref string szTexte, short nTaille);
}
