/* Remplaçant (stand-in) du runtime d'écran natif WD110ICS : il n'a pas de fenêtres ; chaque commande
   d'APPELWD écrit une ligne qui dit ce que l'écran a fait, et la saisie lit une ligne de l'entrée
   standard, qui est la touche qui la termine. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>

static int nEntier = 0;           /* résultat de la dernière commande (WDEntier) */
static char szTouche[256] = "";   /* touche qui a terminé la dernière saisie (WDTouche) */
static char tabFenetre[32][256];  /* fenêtres ouvertes, la dernière au-dessus */
static int nFenetre = 0;

static void Affiche(const char *szFormat, ...)
{
	va_list args;
	va_start(args, szFormat);
	vprintf(szFormat, args);
	va_end(args);
	fflush(stdout);
}

/* Partie suivante de la commande, jusqu'à la virgule, sans les espaces autour */
static char *Partie(char **pszReste)
{
	char *szPartie = *pszReste, *szFin;
	char *szVirgule = strchr(szPartie, ',');
	*pszReste = szVirgule ? szVirgule + 1 : szPartie + strlen(szPartie);
	if (szVirgule)
		*szVirgule = 0;
	while (isspace((unsigned char)*szPartie))
		szPartie++;
	szFin = szPartie + strlen(szPartie);
	while (szFin > szPartie && isspace((unsigned char)szFin[-1]))
		*--szFin = 0;
	return szPartie;
}

static const char *Dessus(void)
{
	return nFenetre > 0 ? tabFenetre[nFenetre - 1] : "";
}

void APPELWD(const char *szCommande)
{
	char szCopie[1024], *szReste = szCopie, *szMot, *szEcran, *szLigne = szTouche;
	snprintf(szCopie, sizeof(szCopie), "%s", szCommande);
	szMot = Partie(&szReste);
	szEcran = !strcasecmp(szMot, "ECRAN") ? Partie(&szReste) : "";
	nEntier = 0;
	if (!strcasecmp(szMot, "BIBLI"))
	{
		Partie(&szReste);
		szMot = strtok(Partie(&szReste), " ");
		nEntier = szMot && access(szMot, F_OK) == 0 ? 0 : 1;
		Affiche("BIBLI %s : %s\n", szMot ? szMot : "", nEntier ? "non trouvée" : "chargée");
	}
	else if (!strcasecmp(szMot, "OUVRE") && nFenetre < 32)
	{
		snprintf(tabFenetre[nFenetre++], sizeof(tabFenetre[0]), "%s", Partie(&szReste));
		Affiche("OUVRE %s\n", Dessus());
	}
	else if (!strcasecmp(szMot, "FERME") && nFenetre > 0)
		Affiche("FERME %s\n", tabFenetre[--nFenetre]);
	else if (!strcasecmp(szMot, "ERREUR"))
	{
		fprintf(stderr, "Erreur : %s\n", szReste + strspn(szReste, " "));
		Affiche("ERREUR\n");
	}
	else if (!strcasecmp(szEcran, "SAISIE"))
	{
		Affiche("SAISIE %s > ", Dessus());
		if (fgets(szTouche, sizeof(szTouche), stdin) == NULL)
			strcpy(szTouche, "ESC");
		szMot = Partie(&szLigne);
		memmove(szTouche, szMot, strlen(szMot) + 1);
		Affiche("touche %s\n", szTouche);
	}
	else if (!strcasecmp(szEcran, "SELECTION"))
	{
		szMot = Partie(&szReste);
		Affiche("SELECTION %s %s %s\n", Dessus(), szMot, Partie(&szReste));
	}
	else if (!strcasecmp(szEcran, "PREMIER"))
		Affiche("PREMIER %s %s\n", Dessus(), Partie(&szReste));
	else
	{
		nEntier = 1;
		Affiche("commande refusée : %s\n", szCommande);
	}
}

int WDEntier(void)
{
	return nEntier;
}

/* Copie allouée par malloc : le marshaller libère la chaîne rendue */
char *WDTouche(void)
{
	return strdup(szTouche);
}

void WDTermine(void)
{
	Affiche("FIN DE SESSION\n");
}
