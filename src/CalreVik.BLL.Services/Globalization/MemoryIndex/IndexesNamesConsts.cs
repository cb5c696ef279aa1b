/*
 * Names the in-memory equality indexes. The label and item index stores register each index under
 * one of these strings in Build, then find it again by the same string when queried.
 */
namespace CalreVik.BLL.Services.Globalization.MemoryIndex
{
    /// <summary>
    /// contains all key index names collections
    /// </summary>
    internal class IndexesNamesConsts
    {
        internal const string LabelIndexOnItemIdLanguageIdKey = "LabelIndexOnItemIdLanguageIdKey";
        internal const string LabelIndexOnGroupKeyLanguageId = "LabelIndexOnGroupKeyLanguageId";
        internal const string LabelIndexOnItemId = "LabelIndexOnItemId";

        internal const string ItemIndexOnGroupKeyItemElementKeyOrId = "ItemIndexOnGroupKeyItemElementKeyOrId";
    }
}
