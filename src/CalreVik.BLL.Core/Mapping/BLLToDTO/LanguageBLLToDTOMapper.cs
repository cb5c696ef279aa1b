/*
 * Copies languages between the Language entity and LanguageDTO in both directions, using identical
 * property names. Map and ReverseMap create the target object and hand off to the ...ToInstance
 * methods. Those methods write the same ten properties: identity, English and native names, LCID
 * and ISO name, picture and style keys, display order, and the default and visible flags. The
 * mapper keeps no state, so one instance can serve any number of calls.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class LanguageBLLToDTOMapper : BaseMapper<Entities.Globalization.Language, LanguageDTO>
    {
        public override LanguageDTO Map(Entities.Globalization.Language source)
        {
            var ret = new LanguageDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Globalization.Language ReverseMap(LanguageDTO source)
        {
            var ret = new Entities.Globalization.Language();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Globalization.Language source, LanguageDTO target)
        {
            target.Id = source.Id;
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

        /// <summary>
        /// Writes back the same ten properties, so a language mapped to a DTO and back keeps every
        /// value, including IsDefault and IsVisible.
        /// </summary>
        public override void ReverseMapToInstance(LanguageDTO source, Entities.Globalization.Language target)
        {
            target.Id = source.Id;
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
