/*
 * Fills a serializable domain view from an IDomain, with the label resolved for the given
 * language; IsCommon is both copied and emitted only in Standard mode.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Api;

namespace CalreVik.Front.UI.Areas.Api.Models.Domain
{
    public class ApiDomainModel : ApiModelBase
    {
        public bool IsCommon { get; set; }

        public bool ShouldSerializeIsCommon()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Standard;
        }

        public void Load(IDomain domain, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode)
        {
            // Stored first so the ShouldSerialize check, which the serializer runs later, sees the
            // mode this model was loaded with.
            base.SerializePropertyModeEnum = serializePropertyMode;
            base.Id = domain.Id;
            base.InternalName = domain.InternalName;
            base.Label = domain.GetLabel(language);
            if (serializePropertyMode == ApiSerializePropertyModeEnum.Standard)
            {
                IsCommon = domain.IsCommon;
            }
        }
    }
}
