using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Contracts.Constants.Settings;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Settings
{
    /// <summary>
    /// ParameterDefinition object modelling. The model definition is composed of instancable classe(s) and associated features are dynamic properties.
    /// </summary>
    [DebuggerDisplay("SettingDefinition Id={Id}")]
    public class SettingDefinition : ISettingDefinition
    {
        static Logger Logger = LogManager.GetCurrentClassLogger();

        #region Dependency injection

        private readonly IEntityTranslationProvider _entityTranslationProvider = null;

        private readonly IDataTypeService _dataTypeService = null;

        private readonly ISettingCategoryService _settingCategoryService = null;

        private readonly ISettingUsageService _settingUsageService = null;

        /// <summary>
        /// Every service is mandatory. A null argument throws right away, so the navigation
        /// properties below never meet a null service.
        /// </summary>
        public SettingDefinition(IDataTypeService dataTypeService, ISettingCategoryService settingCategoryService, ISettingUsageService settingUsageService, IEntityTranslationProvider entityTranslationProvider)
        {
            _dataTypeService = dataTypeService ?? throw new ArgumentNullException("dataTypeService");
            _settingCategoryService = settingCategoryService ?? throw new ArgumentNullException("settingCategoryService");
            _settingUsageService = settingUsageService ?? throw new ArgumentNullException("settingUsageService");
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException("_entityTranslationProvider");
        }
        #endregion

        #region IWritableEntity implemnentation

        /// <summary>
        /// States that the current entity as been persisted or not yet.
        /// </summary>
        public bool IsNew
        {
            // An entity counts as new until an Id is assigned.
            get { return !this.Id.HasValue; }
        }
        #endregion

        #region IIdentifiable implementation

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public string PrintableIdentifier
        {
            get { return "SettingDefinition:" + this.Id.SafeToString("null") + " with key " + this.SettingKey; }
        }

        /// <summary>
        /// Primary Key (PK) that identifies the entity, in an auto-incremental fashion.
        /// </summary>
        public long? Id { get; set; }
        #endregion

        #region ISettingDefinition implementation

        public long? SettingCategoryId { get; set; }

        public long? SettingUsageId { get; set; }

        public long? DataTypeId { get; set; }

        public bool OnlyForTechnicalAdmin { get; set; }

        public string SettingKey { get; set; }

        public bool AllowNullValue { get; set; }

        public string DefaultValue { get; set; }

        public string InternalDescription { get; set; }

        public int? DisplayOrder { get; set; }

        public bool IsScheduleIdentifier { get; set; }

        public long? ConditionSettingDefinitionId { get; set; }

        public string ConditionSettingDefinitionValue { get; set; }

        public bool IsMandatory { get; set; }
        #endregion

        #region Validation and business rules

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        /// <param name="modelAnomalyFactory">The factory to generate validation errors</param>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException("modelAnomalyFactory");

            // An empty key is also passed to the format check below, so a blank key can yield two
            // errors.
            if (String.IsNullOrWhiteSpace(this.SettingKey))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyValue, "SettingKey");

            // This format rule is applied on every call, independent of the emptiness check above.
            if (!StringTools.IsValid(this.SettingKey, true, false, false, false, false))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.FormatError, "SettingKey", "Setting key \"" + this.SettingKey + "\" does not meet requirement");

            // SettingUsageId and DataTypeId are mandatory. SettingCategoryId may stay null, in
            // which case SettingCategory returns null.
            if (!this.SettingUsageId.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MandatoryFieldIsMissing, "SettingUsageId");

            if (!this.DataTypeId.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MandatoryFieldIsMissing, "DataTypeId");
        }

        /// <summary>
        /// Check if the current entity's field set is valid : the only check is done at the entity level, and relation do not play any role in assessing the result.
        /// </summary>
        public bool IsValid()
        {
            var validationFactory = new SimpleEntityModelErrorFactory();
            return (!Validate(validationFactory).Any());
        }
        #endregion

        #region Foreign entities

        /// <summary>
        /// Link to the expected parameter's DataType.
        /// </summary>
        public DataType DataType
        {
            // Each read calls the service again. Nothing is cached on the entity, so repeated
            // reads cost one lookup each.
            get { return this.DataTypeId.HasValue ? _dataTypeService.GetById(this.DataTypeId.Value) : null; }
        }

        /// <summary>
        /// Link to the related ParameterUsage.
        /// </summary>
        public SettingUsage SettingUsage
        {
            // Like DataType, this is resolved on every read. A null SettingUsageId gives null
            // without calling the service.
            get { return this.SettingUsageId.HasValue ? _settingUsageService.GetById(this.SettingUsageId.Value) : null; }
        }
        #endregion

        #region IEntityTranslatable implementation

        /// <summary>
        /// Used to get the group key that defines the translation group related to the entity. Note that application's model using the translation reader 
        /// should translate this particular group
        /// </summary>
        /// <returns></returns>
        public string TranslationGroupKey
        {
            get { return "Entities.SettingDefinitions"; }
        }

        /// <summary>
        /// Informational method that returns a string representation of the entity.
        /// </summary>
        public virtual string GetLabel(ILanguage language = null)
        {
           // The setting key is passed as the fallback text for the label.
           return _entityTranslationProvider.GetLabel(this, this.SettingKey, language);
        }

        public virtual string GetDescription()
        {
            // The description is resolved as an administrator label, with InternalDescription as
            // its fallback text and no explicit language.
            return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, this.InternalDescription, null);
        }
        #endregion

        #region Associated entities

        /// <summary>
        /// The SettingCategory instance related to the current feature
        /// </summary>
        public SettingCategory SettingCategory
        {
            // This is resolved through the category service on every read, and is null when no
            // category id is set.
            get { return this.SettingCategoryId.HasValue ? _settingCategoryService.GetById(this.SettingCategoryId.Value) : null; }
        }
        #endregion
    }
}
