/*
 * Turns a stored field value into a display string plus a compact view of its field. Load converts
 * the value first, then attaches the field in SIMPLE mode, which needs no category or weight
 * service. LoadValue picks the conversion by data type. Predefined lists become their choice
 * labels for the language, joined by commas. Dates are shifted into the user's time-zone setting
 * and formatted with the given culture. Every other type has its tags removed and then goes
 * through the data type's string conversion.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Api;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldValueModel
    {
        public long Id { get; set; }

        public string? Value { get; set; }

        public ApiFieldModel Field { get; set; }

        public void Load(FieldValue fieldValue, ILanguage language, long userId, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, CultureInfo culture)
        {
            Id = (long)fieldValue.Id;
            LoadValue(fieldValue, language, userId, fieldValueEvaluator, dataTypeConversionManager, userSettingService, settingDefinitionTimeZone, culture);
            Field = new ApiFieldModel();
            // SIMPLE mode lets the field load without the services that only COMPLETE mode needs.
            Field.Load(fieldValue.Field, language, ApiSerializePropertyModeEnum.SIMPLE);
        }

        private void LoadValue(FieldValue fieldValue, ILanguage language, long userId, IFieldValueEvaluator? fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, IUserSettingService userSettingService, ISettingDefinition settingDefinitionTimeZone, CultureInfo culture)
        {
            CalreVik.BLL.Core.Entities.Meta.Field field = fieldValue.Field;
            if (field.DataType!.Is("PredefinedList"))
            {
                // Fixed list
                if (!string.IsNullOrEmpty(fieldValue.Value))
                {
                    // fieldValueEvaluator must be non-null for lists and for the fallback branch;
                    // two stored choices labelled Red and Blue give "Red,Blue".
                    IEnumerable<string> strings = fieldValueEvaluator!.GetListChoiceLabelsForServerValue(field, fieldValue.Value, language);
                    string text = string.Join<string>(",", strings);
                    Value = text;
                    return;
                }

                Value = string.Empty;
                return;
            }
            else if (field.DataType!.Is("DateTime"))
            {
                // Date
                DateTime? valueAs = fieldValue.GetValueAs<DateTime>(true);
                if (valueAs.HasValue)
                {
                    List<UserSetting> forUser = userSettingService.GetForUser(userId);
                    // The zone comes from the user setting whose definition matches
                    // settingDefinitionTimeZone; when the user has none, a null zone is passed to
                    // the conversion.
                    string? sourceTimeZone = forUser.FirstOrDefault((UserSetting f) => f.SettingDefinitionId == settingDefinitionTimeZone.Id)?.SettingRawValue;
                    DateTime? value2 = DataTypeConversionManager.ConvertToSpecificTimeZone(new DateTime?(valueAs.Value), sourceTimeZone);
                    // A null conversion result leaves Value null, whereas an empty date gives an
                    // empty string.
                    Value = (value2.HasValue ? value2.GetValueOrDefault().ToString(culture) : null);
                    return;
                }

                Value = string.Empty;
                return;
            }
            else
            {
                // Rest of data types
                string fieldValueForString = fieldValueEvaluator.GetFieldValueForString(fieldValue.Value, CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.RemoveTag, field.DataType);
                Value = dataTypeConversionManager.GetStringValue(field.DataType, fieldValueForString);
                return;
            }
        }
    }
}
