using System.Linq;

namespace InformacniSystemBak
{
    public class AutentifikaceZamestnanec
    {
        /// <summary>
        /// True when the logged-in employee's role is one of the roles joined by "|", as
        /// UzivatelskeRole joins them.
        /// </summary>
        public bool IsInRole(string roles)
        {
            var zamestnanec = Prihlaseny.PrihlasenyZamestnanec;
            return zamestnanec != null && roles.Split('|').Contains(zamestnanec.Role.nazev);
        }
    }
}
