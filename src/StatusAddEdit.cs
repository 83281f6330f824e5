/*
 * Three states: None (0), New (1) and Edit (2), internal to the assembly.
 */
namespace InformacniSystemBak
{
    enum StatusAddEdit
    {
        None,
        New,
        Edit
    }
}
