/*
 * Models an application-level setting value. The setting definition service is passed to the
 * SettingBase parent, and Validate reads the SettingDefinition that parent exposes. Validation
 * first runs the base rules and then adds one rule: the definition must belong to the usage keyed
 * "ApplicationSettings".
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Settings;
using CalreVik.Contracts.Constants.Security;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Helpers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using LinqKit;
using NLog;

namespace CalreVik.BLL.Core.Entities.Settings
{
    /// <summary>
    /// ApplicationSetting object modelling. Setting collections values (ie., 'collection' type parameter), are accessed with dedicated methods 
    /// which should be carefully named on a by setting basis. This must be published in interfaces.
    /// </summary>
    [DebuggerDisplay("ApplicationSetting : Id={Id}, Key={SettingKey}, Value={SettingRawValue}")]
    public class ApplicationSetting : SettingBase
    {
        public ApplicationSetting(ISettingDefinitionService settingDefinitionService): base(settingDefinitionService)
        { }

        #region Entity properties

        #endregion

        #region Entity metadata

        public override string PrintableIdentifier
        {
            get { return "ApplicationSetting:" + this.Id.SafeToString("null"); }
        }
        #endregion

        #region Validation and business rules
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Base errors are passed through first. Because this is an iterator, the usage check
            // below runs only if the caller keeps enumerating past them.
            foreach(var e in base.Validate(modelAnomalyFactory))
                yield return e;

            // Three cases each produce one ForeignKeyError on SettingUsage: a missing definition,
            // a definition with no usage, or a usage whose Is("ApplicationSettings") is false. The
            // ?. combined with != true turns a null usage into a failure instead of an exception.
            if ((this.SettingDefinition == null) || (this.SettingDefinition.SettingUsage?.Is("ApplicationSettings") != true))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.ForeignKeyError, "SettingUsage");
        }
        #endregion
    }
}
