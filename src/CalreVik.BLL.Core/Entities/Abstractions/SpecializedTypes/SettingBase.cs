namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    using CalreVik.BLL.Core.Entities.Settings.Abstractions;
    using CalreVik.BLL.Core.ModelValidation;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using CalreVik.BLL.Core.Utilities.DataTypes;
    using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
    using CalreVik.Framework.Exceptions.Technical;
    using CalreVik.Framework.ModelValidation;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// A setting with it's <see cref="ISettingDefinition"/> part
    /// </summary>
    public abstract class SettingBase : ISetting, IIdentifiable, IValidatable
    {
        /// <summary>
        /// Kept because the definition is fetched again on each access, not stored here.
        /// </summary>
        private readonly ISettingDefinitionService _settingDefinitionService;

        /// <summary>
        /// The Logger to use
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Instance of DataTypeConversionManager used to convert, cast and manipulate values 
        /// </summary>
        private static readonly IDataTypeConversionManager DataTypeConversionManager = new DataTypeConversionManager();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settingDefinitionService">An istance of ISettingDefinitionService. A reference is needed for lazy loading</param>
        protected SettingBase(ISettingDefinitionService settingDefinitionService)
        {
            // Fails at construction so that later definition lookups never meet a null service.
            this._settingDefinitionService = settingDefinitionService ?? throw new ArgumentNullException(nameof(settingDefinitionService));
        }

        /// <summary>
        /// True f this instance wasn't yet persisted in DB
        /// </summary>
        public bool IsNew => !this.Id.HasValue;

        /// <summary>
        /// Identifier in DB
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Identifier  of related <see cref="SettingDefinition"/> object
        /// </summary>
        public long? SettingDefinitionId { get; set; }

        /// <summary>
        /// Related <see cref="SettingDefinition"/> object
        /// </summary>
        public ISettingDefinition SettingDefinition
        {
            // Not cached: each read calls GetById, so several reads in one method make several
            // service calls.
            get
            {
                // With no definition id the definition is null, and members that use
                // SettingDefinition directly then throw.
                if (!this.SettingDefinitionId.HasValue)
                {
                    return null;
                }

                return this._settingDefinitionService.GetById((long)this.SettingDefinitionId);
            }
        }

        /// <summary>
        /// Natural key of setting
        /// </summary>
        public string SettingKey => this.SettingDefinition?.SettingKey;

        /// <summary>
        /// String-storable, serialized version of value
        /// </summary>
        public string SettingRawValue { get; set; }

        /// <summary>
        /// Textual printable identifier of a setting
        /// </summary>
        public abstract string PrintableIdentifier { get; }

        /// <summary>
        /// The DateTime of creation of this setting
        /// This setting value is not applied until the next SaveChanges
        /// </summary>
        public DateTime? CreationTime { get; internal set; }

        /// <summary>
        /// Return true if <see cref="SettingRawValue"/> is null or whitespace
        /// </summary>
        public bool IsValueEmptyOrNull => string.IsNullOrWhiteSpace(this.SettingRawValue);

        /// <summary>
        /// Return true if <see cref="SettingRawValue"/> is null
        /// </summary>
        public bool IsValueNull => this.SettingRawValue == null;

        /// <summary>
        /// Validation of business rules
        /// </summary>
        /// <param name="modelAnomalyFactory">Interface storing business rules violations</param>
        /// <returns>The rules that were violated on a setting</returns>
        public virtual IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            // The only rule at this level is that a definition id is required.
            if (!this.SettingDefinitionId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredValue, nameof(this.SettingDefinitionId));
            }
        }

        /// <summary>
        /// Indicator of the validity of an object based on if the Validate function finds any errors or not
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();

            return !this.Validate(modelAnomalyFactory).Any();
        }

        /// <summary>
        /// Valued stored in <see cref="SettingRawValue"/> as a string
        /// </summary>
        public string GetStringValue()
        {
            // Needs a loaded SettingDefinition, because the conversion depends on its data type.
            return DataTypeConversionManager.GetStringValue(this.SettingDefinition.DataType, this.SettingRawValue);
        }

        /// <summary>
        /// Valued stored in <see cref="SettingRawValue"/> as generic
        /// </summary>
        /// <typeparam name="TOut">Wanted output type</typeparam>
        /// <returns>Value as a type T typed value</returns>
        /// <exception cref="TechnicalException"/>
        public TOut? GetValueAs<TOut>() where TOut : struct
        {
            // A null raw value is settled before any conversion: it gives null only when the
            // definition allows nulls. An empty string still goes to the converter.
            if (this.SettingRawValue == null)
            {
                if (this.SettingDefinition.AllowNullValue)
                {
                    return null;
                }
                else
                {
                    throw new Exception("The setting " + this.SettingKey + " was null");
                }
            }            

            try
            {
                // allowNullOrEmpty lets the converter itself decide what an empty string yields.
                TOut? value = DataTypeConversionManager.GetValueAs<TOut>(this.SettingDefinition.DataType, this.SettingRawValue, throwExceptionOnFailure: true, allowNullValues: true);
                return value;
            }
            catch (Exception ex)
            {
                // For protected strings the value is masked in the message so it does not reach
                // logs.
                if (this.SettingDefinition.DataType.IsProtectedString())
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataTypeConversionFailed, "Unable to convert setting " + this.SettingDefinition?.SettingKey + " with value XXXXX in type " + typeof(TOut).Name, ex);
                }

                throw new TechnicalException(TechnicalExceptionCodesEnum.DataTypeConversionFailed, "Unable to convert setting " + this.SettingDefinition?.SettingKey + " with value " + this.SettingRawValue + " in type " + typeof(TOut).Name, ex);
            }
        }

        /// <summary>
        /// Test if a given value could be stored in a string when casted
        /// </summary>
        /// <param name="value">Any value typed from <see cref="DataTypeConversionManager.SystemTypesMatches"/></param>
        /// <returns>True if value given is or can be casted properly</returns>
        public bool VerifyIfValueAcceptable(object value)
        {
            try
            {
                // A missing or invalid definition is caught below and reported as false.
                if (this.SettingDefinition == null || !this.SettingDefinition.IsValid())
                {
                    throw new Exception("Unable to assign value to a setting with null or invalid SettingDefinition");
                }

                bool result;

                // Whether a null is acceptable depends only on AllowNullValue.
                if (value == null)
                {
                    if (!this.SettingDefinition.AllowNullValue)
                    {
                        Logger.Debug("Null value forbidden on " + this.SettingDefinition.PrintableIdentifier);
                    }

                    result = this.SettingDefinition.AllowNullValue;
                }
                else
                {
                    result = DataTypeConversionManager.VerifyValueForStringConversion(this.SettingDefinition.DataType, value);
                    if (!result)
                    {
                        Logger.Debug($"Failed to cast {(this.SettingDefinition.DataType.IsProtectedString() ? "XXXXX" : value)} to DataType defined on SettingDefinition");
                    }
                }

                return result;
            }
            catch (NotImplementedException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Any other error is logged and treated as "not acceptable".
                Logger.Warn(exc);
                return false;
            }
        }

        /// <summary>
        /// Attempts assign and contert the given object value into <see cref="SettingRawValue"/>
        /// </summary>
        public void SetValue(object value)
        {
            // An unchanged value is skipped entirely: no check, no log, and the raw value is left
            // as it is.
            if (!DataTypeConversionManager.CompareValues(this.SettingDefinition.DataType, value, this.SettingRawValue))
            {
                if (!this.VerifyIfValueAcceptable(value))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DataTypeConversionFailed, "Unable to set value '" + (this.SettingDefinition.DataType.IsProtectedString() ? "XXXXX" : value) + "' on setting " + this.SettingDefinition.PrintableIdentifier + " which is of type " + this.SettingDefinition.DataType.InternalName);
                }

                // Protected strings are masked in the log, for both the old and the new value.
                if (SettingDefinition.DataType.IsProtectedString())
                {
                    Logger.Info("The value of setting " + SettingDefinition.SettingKey + " will be updated from 'XXXX' to 'XXXX'");
                }
                else
                {
                    Logger.Info($"The value of setting {SettingDefinition.SettingKey} will be updated from '{SettingRawValue}' to '{value}'");
                }

                // Stored in the string form set by the definition's data type.
                this.SettingRawValue = DataTypeConversionManager.ConvertTypedValueToStorableString(this.SettingDefinition.DataType, value);
            }
        }

        /// <summary>
        /// Test if a given value is equal to what is stored in <see cref="SettingRawValue"/>
        /// </summary>
        /// <param name="valueToCompare">A value casted.Comparison is done on casted value</param>
        /// <returns>True is casted values are identicals</returns>
        public bool CompareValue(object valueToCompare)
        {
            return DataTypeConversionManager.CompareValues(this.SettingDefinition.DataType, valueToCompare, this.SettingRawValue);
        }

        /// <summary>
        /// Test if the given string value is the casted version of what is stored in <see cref="SettingRawValue"/>
        /// </summary>
        /// <param name="valueToCompare">A string. Comparison is done on casted value</param>
        /// <returns>True is casted values are identicals</returns>
        public bool CompareStringValue(string valueToCompare)
        {
            // Compares against this setting's converted string, under this setting's own data
            // type.
            return DataTypeConversionManager.CompareStringValues(
                dataType: this.SettingDefinition.DataType, 
                value: valueToCompare,
                referenceValue: this.GetStringValue()
                );
        }

        /// <summary>
        /// Comparison operation between this instance and another object
        /// Comparison is done on SettingDefinitionId and casted values
        /// </summary>
        /// <param name="obj">Object whose value/ID/type will be compared to this instance</param>
        /// <returns>True if the settings are identical</returns>
        public override bool Equals(object obj)
        {
            // Equal when the definition ids match and the converted values match; the other
            // setting's value is compared under this setting's type.
            if (obj is ISetting otherSettings)
            {
                return
                    (otherSettings.SettingDefinitionId == this.SettingDefinitionId)
                    && this.CompareStringValue(otherSettings.GetStringValue());
            }
            
            return false;
        }

        /// <summary>
        /// Hash code of this instance
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the definition id, which Equals requires to match.
            return this.SettingDefinitionId.GetHashCode();
        }
    }
}
