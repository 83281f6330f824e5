/*
 * Lists order states, with None as value 0 and Vse as value 4.
 */
namespace InformacniSystemBak
{
    public enum StatusOrderEnum
    {
        None,
        Prijata,
        Stornovana,
        Vyrizena,
        Vse
    }
}
