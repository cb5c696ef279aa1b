/*
 * Schedule-level setting that adds owner ids and a value to the shared setting base and extends
 * its validation. After the base errors, exactly one of ScheduleId or ConnectorId must be set.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using System.Collections.Generic;
using System.Diagnostics;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Represents the ScheduleSetting entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleSetting Id={Id}")]
    public  class ScheduleSetting : SettingBase, IIdentifiable, IValidatable
    {
        public long? ScheduleId { get; set; }
        /// <summary>
        /// ScheduleGroup - field 'Connector'
        /// </summary>
        public long? ConnectorId { get; set; }

        public string SettingValue { get; set; }

        public override string PrintableIdentifier => "ScheduleSetting:" + Id.SafeToString("null");

        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)

        {
            // Base errors are yielded first, so callers see them before the ownership checks.
            foreach (var baseError in base.Validate(modelAnomalyFactory))
            {
                yield return baseError;
            }

            // If neither id is set, one PropertyMandatory error names both properties, for example
            // when ScheduleId and ConnectorId are both null.
            if (!ScheduleId.HasValue)
            {
                if (!ConnectorId.HasValue)
                {
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.PropertyMandatory , nameof(ScheduleId) +" and " + nameof(ConnectorId) +" ");
                }
            }
            // If both ids are set, one XeXclusiveProperty error is yielded. For example,
            // ScheduleId 5 with ConnectorId 2 fails here, while ScheduleId 5 alone passes both
            // checks.
            if (ScheduleId.HasValue)
            {
                if (ConnectorId.HasValue)
                {
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.XeXclusiveProperty, nameof(ScheduleId) + " and " + nameof(ConnectorId) + " "  );

                }
            }


        }
        /// <summary>
        /// The definition service is only handed on to the base class.
        /// </summary>
        public ScheduleSetting(ISettingDefinitionService settingDefinitionService) : base(settingDefinitionService)
        {
        }
    }
}
