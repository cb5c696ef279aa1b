/*
 * Maps a domain to an API model, filling and serializing IsCommon only in COMPLETE mode.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Front.BLL.Api;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.UI.Areas.Api.Models.Domain
{
    public class ApiDomainModel : ApiModelBase
    {
        public bool IsCommon { get; set; }

        /// <summary>
        /// Follows the ShouldSerialize naming convention, so serializers that honor it leave
        /// IsCommon out unless the mode is COMPLETE.
        /// </summary>
        public bool ShouldSerializeIsCommon()
        {
            return SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public ApiDomainModel()
        {
        }

        /// <summary>
        /// The mode is stored first so that ShouldSerializeIsCommon sees it; any other mode leaves
        /// IsCommon false.
        /// </summary>
        public void Load(IDomain domain, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode)
        {
            this.SerializePropertyModeEnum = serializePropertyMode;
            this.Id = domain.Id;
            this.InternalName = domain.InternalName;
            this.Label = domain.GetLabel(language);
            if (serializePropertyMode == ApiSerializePropertyModeEnum.COMPLETE)
            {
                this.IsCommon = domain.IsCommon;
            }
        }
    }
}
