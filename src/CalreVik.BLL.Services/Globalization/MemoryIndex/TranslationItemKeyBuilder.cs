/*
 * Turns translation items and search arguments into the composite group/element keys used by
 * TranslationItemIndexStore. Stored keys and search keys both pass through the three-argument
 * CreateSearchKey. It rejects a blank group key, requires exactly one of element key or element
 * id, and lower-cases the strings, so a lookup matches a stored item regardless of letter case.
 */
using System;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Globalization.MemoryIndex.IndexKeyTypes;
using CalreVik.Framework.Exceptions.Technical;
using static CalreVik.Framework.Exceptions.Technical.TechnicalExceptionCodesEnum;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex
{
    /// <summary>
    /// Key transform for <see cref="TranslationItemIndexStore"/>
    /// </summary>
    internal class TranslationItemKeyBuilder
    {
        public GroupKeyItemElementKeyOrIdKey CreateGroupKeyItemElementKeyOrIdKey(TranslationItem element)
        {
            // An item failing IsValid is rejected before its group, key or id is read.
            if (!element.IsValid())
            {
                throw new InvalidOperationOnElementException(InvalidElementState,
                    element.PrintableIdentifier,
                    "Unable to index this element because it's in invalid state");
            }
            return CreateSearchKey(element.TranslationGroup.TranslationGroupKey, element.ElementStringKey, element.ElementId);
        }
    
        public GroupKeyItemElementKeyOrIdKey CreateSearchKey(string translationGroupKey, string translationElementKey)
        {
            return CreateSearchKey(translationGroupKey, translationElementKey, null);
        }
               
        public GroupKeyItemElementKeyOrIdKey CreateSearchKey(string translationGroupKey, long? elementId)
        {
            return CreateSearchKey(translationGroupKey, null, elementId);
        }
        
        public GroupKeyItemElementKeyOrIdKey CreateSearchKey(string translationGroupKey, string translationElementKey, long? elementId)
        {
            if (string.IsNullOrWhiteSpace(translationGroupKey))
            {
                throw new ArgumentException("Unable to perform translation search with null/empty translationGroupKey", nameof(translationGroupKey));
            }
            // Throws when both or neither are supplied. ("grp", "title", null) gives true == false
            // and passes; ("grp", "title", 7) gives true == true and ("grp", null, null) gives
            // false == false, and both throw. A whitespace-only element key counts as absent here.
            if (!string.IsNullOrWhiteSpace(translationElementKey) == elementId.HasValue)
            {
                throw new InvalidOperationOnElementException(InvalidElementState, null, "Unable to create requested search key because either elementId or ElementKey must be != null");
            }

            // Invariant lower-casing keeps stored and search keys comparable under the key's
            // ordinal string equality.
            return new GroupKeyItemElementKeyOrIdKey(translationGroupKey.ToLowerInvariant(), translationElementKey?.ToLowerInvariant(), elementId);
        }
    }
}
