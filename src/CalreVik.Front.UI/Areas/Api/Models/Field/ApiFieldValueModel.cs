/*
 * Turns one stored field value into a display string and attaches a description of its field for
 * API output. Load sets the Id, then LoadValue picks a conversion by the field's data type.
 * Predefined lists become choice labels, and dates are shifted into the user's time zone and
 * formatted with the given culture. Every other type passes through the evaluator and then the
 * conversion manager. Field is built last, from the same field entity.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Api;
using System;
using System.Globalization;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldValueModel
    {
        public long Id { get; set; }
        public string Value { get; set; }

        public ApiFieldModel Field { get; set; }

        public ApiFieldValueModel()
        {
        }
        /// <summary>
        /// Id requires a saved field value. Field is described with display translation.
        /// </summary>
        public void Load(FieldValue fieldValue, ILanguage language, long userId, IFieldValueEvaluator fieldValueEvaluator
            ,IDataTypeConversionManager dataTypeConversionManager
            ,IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, CultureInfo culture)
        {
            // Reading Value on a null Id throws InvalidOperationException, so nothing is loaded
            // for an unsaved field value.
            Id = fieldValue.Id!.Value;

            // LoadValue works from fieldValue.Field itself, so it does not depend on the Field
            // property set just below.
            LoadValue(fieldValue, language, userId, fieldValueEvaluator, dataTypeConversionManager, userSettingService, settingDefinitionTimeZone, culture);

            this.Field = new ApiFieldModel();
            Field.Load(fieldValue.Field, language, ApiSerializePropertyModeEnum.WithDisplayTranslation);
        }

        /// <summary>
        /// Predefined lists become comma-joined labels, and there is no separate boolean branch.
        /// </summary>
        private void LoadValue(FieldValue fieldValue, ILanguage language, long userId,
            IFieldValueEvaluator fieldValueEvaluator
            ,IDataTypeConversionManager dataTypeConversionManager
            , IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, CultureInfo culture)
        {
            var field = fieldValue.Field;

            // The StandardDataTypeCatalog constants choose the branch; a type that is neither a
            // list nor a date falls through to the generic conversion at the end.
            if (field.DataType.Is(StandardDataTypeCatalog.PredefinedList))
            {
                if (!string.IsNullOrEmpty(fieldValue.Value))
                {
                    var labelsFilteredChoices = fieldValueEvaluator.GetListChoiceLabelsForServerValue(field, fieldValue.Value, language);
                    // Labels are joined with a comma and no space, e.g. "Red,Blue".
                    var valuesForDisplay = string.Join(",", labelsFilteredChoices);
                    this.Value = valuesForDisplay;
                }
                else
                {
                    this.Value = string.Empty;
                }
            }
            else if (field.DataType.Is(StandardDataTypeCatalog.DateTime))
            {
                // A date that cannot be read comes back as null, which leads to the empty string
                // further down.
                var currentDateTime = fieldValue.GetValueAs<DateTime>(true);
                if (currentDateTime != null)
                {
                    // The zone comes from the given user's settings; when no time zone setting
                    // exists, null is passed to the conversion.
                    var userSettings = userSettingService.GetForUser(userId);
                    // If the user has several settings for that definition, only the first one
                    // found is used.
                    var userTimeZone = userSettings.FirstOrDefault(f => f.SettingDefinitionId== settingDefinitionTimeZone.Id)?.SettingRawValue;
                    // The converted date is formatted with the culture passed in, so the same
                    // stored instant can render differently for different callers.
                    DateTime? dateTimeFormatted = DataTypeConversionManager.ConvertToSpecificTimeZone(currentDateTime, userTimeZone);
                    // A null conversion result leaves Value null rather than empty.
                    this.Value = dateTimeFormatted?.ToString(culture);
                }
                else
                {
                    this.Value = string.Empty;
                }
            }
            else
            {
                // The evaluator is called with Read usage and the language id, and the conversion
                // manager formats its output, not the raw stored value, for the data type.
                var valueTransformed = fieldValueEvaluator.GetFieldValueForString(fieldValue.Value, DataUsageEnum.Read, field.DataType, language.Id);
                this.Value = dataTypeConversionManager.GetStringValue(field.DataType, valueTransformed);                
            }
        }
    }
}
