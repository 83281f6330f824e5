/*
 * Roles numbered from None (0) up to Admin (3), in declared order.
 */
namespace InformacniSystemBak
{
    public enum UserRoleEnum
    {
        None,
        Prodavac,
        Manager,
        Admin
    }
}
