namespace InformacniSystemBak
{
    /// <summary>
    /// The employee logged in, set at login.
    /// </summary>
    public static class Prihlaseny
    {
        public static Zamestnanci PrihlasenyZamestnanec { get; set; }
    }
}
