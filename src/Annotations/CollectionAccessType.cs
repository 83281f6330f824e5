/*
 * Flag values; UpdatedContent equals 6, ModifyExistingContent plus the 4 bit.
 */
using System;

namespace InformacniSystemBak.Annotations
{
    [Flags]
    public enum CollectionAccessType : int
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = ModifyExistingContent | 4,
    }
}
