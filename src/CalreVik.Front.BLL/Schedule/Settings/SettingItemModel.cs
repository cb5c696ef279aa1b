/*
 * Form model for one setting: it holds the setting's definition data and keeps its value in typed
 * fields (string, boolean, integer, list choice, JSON), chosen by the data type's internal name.
 * The schedule-setting Load reads the stored value as a string and converts it. The
 * application-setting Load copies it by type through SetValue. GetValue reads the matching field
 * back by data type, so the same data type must drive both loading and reading.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler; 
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.Connectivity.Common;
using System; 

namespace CalreVik.Front.BLL.Schedule.Settings
{
    public class SettingItemModel: ISettingModel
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
        public bool HasConditionSetting
        {
            get
            {
                return ConditionSettingDefinitionId.HasValue;
            }
        }
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Returns the field that matches the data type; String turns null into "" and an unhandled
        /// type throws NotImplementedException naming ValueType.
        /// </summary>
        public object GetValue( DataType dataType )
        {
            if( dataType.Is( "Boolean" ) )
                return BooleanValue;
            if( dataType.Is( "LongInteger" ) )
                return IntegerValue;
            if( dataType.Is( "String" ) )
                return StringValue ?? "";
            if( dataType.Is( "ProtectedString" ) ) // we can not have "" because null is deliberate
                return StringValue;
            // The list choice wins, and the plain string is the fallback when no choice is set.
            if( dataType.Is( "PredefinedList" ) )
                return DropDownListValue ?? StringValue;
            if(dataType.Is("Json"))
                return JsonDeserialise;
            throw new NotImplementedException( "Unhandled value type " + ValueType + " in GetValue" );
        }

        /// <summary>
        /// ValueType is recorded even for a null value, which leaves every typed field at its
        /// default; Json types fill no field here.
        /// </summary>
        void SetValue( SettingBase setting )
        {
            DataType dataType = setting.SettingDefinition.DataType; 
            ValueType = dataType.InternalName;

            if( setting.IsValueNull )
                return;

            if( dataType.Is("Boolean" ))
            {
                BooleanValue = setting.GetValueAs<Boolean>().Value;
            }
            else if( dataType.Is( "LongInteger" ) )
            {
                IntegerValue = setting.GetValueAs<long>().Value;
            }
            else if( dataType.IsClearString() || dataType.Is("ProtectedString") )
            { 

                StringValue = setting.GetStringValue();
            }
            else if( dataType.Is( "PredefinedList" ) )
            {
                DropDownListValue = setting.GetStringValue();
            }
        }

        /// <summary>
        /// Either argument may be null but not both, since the definition falls back to the
        /// setting's own definition.
        /// </summary>
        public void Load(ScheduleSetting settingValue, ISettingDefinition settingDefinition = null)
        {
            if(settingValue != null)
            {
                SettingId = settingValue.Id.Value;
                StringValue = settingValue.GetStringValue();
            }
            ISettingDefinition definition = settingDefinition ?? settingValue.SettingDefinition;

            SettingDefinitionId = definition.Id.Value; 
            ValueType = definition.DataType.InternalName;
            SettingName = definition.SettingKey;
            SettingLabel = definition.GetLabel();
            Comment = definition.GetDescription();
            SettingDefaultValue = definition.DefaultValue;
            ConditionSettingDefinitionId = definition.ConditionSettingDefinitionId;
            ConditionSettingDefinitionValue = definition.ConditionSettingDefinitionValue;
            IsMandatory = definition.IsMandatory;
            // IntegerValue is taken from the stored value when there is one, otherwise from the
            // definition's default value.
            string integerText = string.IsNullOrEmpty(StringValue) ? SettingDefaultValue : StringValue;
            if(definition.DataType.InternalName.Equals("LongInteger") && !string.IsNullOrEmpty(integerText))
            {
                // Convert.ToInt64 turns "30" into 30 and throws FormatException on non-numeric
                // text.
                IntegerValue = Convert.ToInt64(integerText);
            }
            // Convert.ToBoolean gives false for a null string and throws for text other than true
            // or false; unlike integers, no default value is used.
            if(definition.DataType.InternalName.Equals("Boolean"))
            {
                BooleanValue = Convert.ToBoolean(StringValue);
            }
        }
        /// <summary>
        /// Here the definition is required, IsMandatory is not set, and SetValue runs before
        /// ValueType is set again from the definition.
        /// </summary>
        public void Load( ISettingDefinition settingDefinition, ApplicationSetting settingValue )
        {
            if(settingValue != null)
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
