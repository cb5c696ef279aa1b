/*
 * Form model for one setting: it copies a setting definition's key, label, description, default
 * and condition, plus any stored value, into typed fields for the view, and GetValue reads the
 * field that matches a data type back out. One Load overload serves schedule settings, keeps the
 * raw stored text and parses only LongInteger; the other serves application settings and fills the
 * typed field through SetValue.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;

namespace CalreVik.Front.UI.Areas.Common.Models.Settings
{
    public class SettingItemModel : CalreVik.Front.BLL.Schedule.Settings.ISettingModel
    {
        public string ValueType { get; set; }

        public long? SettingId { get; set; }

        public string SettingName { get; set; }

        public string SettingLabel { get; set; }

        public string StringValue { get; set; }

        public bool BooleanValue { get; set; }

        public long IntegerValue { get; set; }

        public string DropDownListValue { get; set; }

        public string Comment { get; set; }

        public bool PreserveExistingValue { get; set; }

        public long SettingDefinitionId { get; set; }

        public string SettingDefaultValue { get; set; }

        public object JsonDeserialise { get; set; }

        public long? ConditionSettingDefinitionId { get; set; }

        public string ConditionSettingDefinitionValue { get; set; }

        public bool HasConditionSetting => ConditionSettingDefinitionId.HasValue;

        /// <summary>
        /// Chooses the field by the passed data type, not by ValueType; for example a Boolean type
        /// returns BooleanValue whatever the text fields hold.
        /// </summary>
        public object GetValue(DataType dataType)
        {
            if (dataType.Is("Boolean"))
            {
                return BooleanValue;
            }
            if (dataType.Is("LongInteger"))
            {
                return IntegerValue;
            }
            if (dataType.Is("String"))
            {
                // Plain strings never come back null, while ProtectedString below returns
                // StringValue even when it is null.
                return StringValue ?? "";
            }
            if (dataType.Is("ProtectedString"))
            {
                return StringValue;
            }
            if (dataType.Is("PredefinedList"))
            {
                return DropDownListValue;
            }
            if (dataType.Is("Json"))
            {
                return JsonDeserialise;
            }

            // Any other data type throws, and the message names ValueType rather than the type
            // that was checked.
            throw new NotImplementedException("Unhandled value type " + ValueType + " in GetValue");
        }

        /// <summary>
        /// Records the type name first, so it is set even when the stored value is null and the
        /// typed fields keep their defaults. Json values are not copied here, so JsonDeserialise
        /// stays as it was.
        /// </summary>
        private void SetValue(SettingBase setting)
        {
            var type = setting.SettingDefinition.DataType;
            ValueType = type.InternalName;
            if (setting.IsValueNull)
            {
                return;
            }
            if (type.Is("Boolean"))
            {
                // GetValueAs yields a nullable whose Value is read directly; the null case has
                // already returned above.
                BooleanValue = setting.GetValueAs<bool>().Value;
            }
            else if (type.Is("LongInteger"))
            {
                IntegerValue = setting.GetValueAs<long>().Value;
            }
            else if (type.IsClearString() || type.Is("ProtectedString"))
            {
                StringValue = setting.GetStringValue();
            }
            else if (type.Is("PredefinedList"))
            {
                DropDownListValue = setting.GetStringValue();
            }
        }

        /// <summary>
        /// With no stored setting, settingDefinition must be given, because the definition
        /// otherwise comes from settingValue. StringValue keeps the raw stored text for every type.
        /// </summary>
        public void Load(ScheduleSetting settingValue, ISettingDefinition settingDefinition = null)
        {
            if (settingValue != null)
            {
                SettingId = settingValue.Id.Value;
                StringValue = settingValue.GetStringValue();
            }

            var definition = settingDefinition ?? settingValue.SettingDefinition;
            SettingDefinitionId = definition.Id.Value;
            ValueType = definition.DataType.InternalName;
            SettingName = definition.SettingKey;
            SettingLabel = definition.GetLabel();
            Comment = definition.GetDescription();
            SettingDefaultValue = definition.DefaultValue;
            ConditionSettingDefinitionId = definition.ConditionSettingDefinitionId;
            ConditionSettingDefinitionValue = definition.ConditionSettingDefinitionValue;
            // A LongInteger takes the stored value, or the default when nothing is stored; for
            // example a default of "30" gives 30. Convert.ToInt64 throws for text that is not a
            // number.
            var integerText = string.IsNullOrEmpty(StringValue) ? SettingDefaultValue : StringValue;
            if (definition.DataType.InternalName.Equals("LongInteger") && !string.IsNullOrEmpty(integerText))
            {
                IntegerValue = Convert.ToInt64(integerText);
            }
        }

        /// <summary>
        /// The typed value is filled before the definition fields, and ValueType is then
        /// overwritten from settingDefinition. Unlike the schedule overload, no default is parsed
        /// into IntegerValue when nothing is stored.
        /// </summary>
        public void Load(ISettingDefinition settingDefinition, ApplicationSetting settingValue)
        {
            if (settingValue != null)
            {
                SettingId = settingValue.Id.Value;
                SetValue(settingValue);
            }

            SettingDefinitionId = settingDefinition.Id.Value;
            ValueType = settingDefinition.DataType.InternalName;
            SettingName = settingDefinition.SettingKey;
            SettingLabel = settingDefinition.GetLabel();
            Comment = settingDefinition.GetDescription();
            SettingDefaultValue = settingDefinition.DefaultValue;
            ConditionSettingDefinitionId = settingDefinition.ConditionSettingDefinitionId;
            ConditionSettingDefinitionValue = settingDefinition.ConditionSettingDefinitionValue;
        }
    }
}
