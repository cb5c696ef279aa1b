/*
 * Copies language rows to Language entities and back, field for field, with the row's LanguageId
 * becoming the entity's Id. Map and ReverseMap create a fresh object and delegate to the instance
 * methods. A new column therefore only needs adding to MapToInstance and ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps LanguagesRecord rows to Language entities and back.
    /// </summary>
    public class LanguagesRecordDALToBLLMapper : BaseMapper<LanguagesRecord, Language>
    {

        public override Language Map(LanguagesRecord source)
        {
            var target = new Language();
            MapToInstance(source, target);
            return target;
        }

        public override LanguagesRecord ReverseMap(Language source)
        {
            var target = new LanguagesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Overwrites every mapped property of an existing target, so it can also refresh an entity
        /// already in use.
        /// </summary>
        public override void MapToInstance(LanguagesRecord source, Language target)
        {
            target.Id = source.LanguageId;
            target.EnglishName = source.EnglishName;
            target.NativeName = source.NativeName;
            target.LCID = source.LCID;
            target.ISOName = source.ISOName;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.DisplayOrder = source.DisplayOrder;
            target.IsDefault = source.IsDefault;
            target.IsVisible = source.IsVisible;
        }

        public override void ReverseMapToInstance(Language source, LanguagesRecord target)
        {
            // Only an assigned Id overwrites the key. For a new entity the record keeps its
            // current LanguageId, which is the default when called from ReverseMap.
            if (source.Id.HasValue)
            {
                target.LanguageId = source.Id.Value;
            }

            target.EnglishName = source.EnglishName;
            target.NativeName = source.NativeName;
            target.LCID = source.LCID;
            target.ISOName = source.ISOName;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.DisplayOrder = source.DisplayOrder;
            target.IsDefault = source.IsDefault;
            target.IsVisible = source.IsVisible;
        }
    }
}
