/*
 * Specializes the shared setting base for settings owned by one user. It adds a nullable UserId
 * and a UserId check on top of the base validation.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Users.UserSettings
{
    [DebuggerDisplay("UserSetting : Id={Id}, User={UserId}, Key={SettingKey}, Value={SettingRawValue}")]
    public class UserSetting : SettingBase
    {
        public UserSetting(ISettingDefinitionService settingDefinitionService) : base(settingDefinitionService)
        {
        }

        public override string PrintableIdentifier => "UserSetting:" + (Id.SafeToString("null"));
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Errors from SettingBase come first, in its own order. A setting without a UserId
            // then gets one more Invalid error.
            foreach (var error in base.Validate(modelAnomalyFactory))
            {
                yield return error;
            }
            if (!this.UserId.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Invalid, "UserId");
        }
        public long? UserId { get; set; }
    }
}
