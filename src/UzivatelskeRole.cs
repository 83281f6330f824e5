/*
 * Role names as string constants, plus pipe-joined combinations of them.
 */
namespace InformacniSystemBak
{
    public static class UzivatelskeRole
    {
        public static readonly string Administrator = "Administrator";
        public static readonly string Vedouci = "Vedoucí";
        public static readonly string Prodavac = "Prodavač";

        /// <summary>
        /// Initializers run in declaration order, so the parts must stay above; otherwise they are
        /// null here and this becomes "|".
        /// </summary>
        public static readonly string AdminVedouci = Administrator 
                                                    + "|" + Vedouci;

        public static readonly string AdminVedouciProdavac = Administrator
                                                     + "|" + Vedouci
                                                        + "|" + Prodavac;
    }
}
