/*
 * Turns one stored field value into what a grid cell shows. Load converts the raw value to a
 * string with the conversion manager and evaluates it for server use. Later steps then overwrite
 * Value in order: numeric parsing for LongInteger and Decimal, joined choice labels for predefined
 * lists, the domain label for domain id fields, and a trimmed name for file attachments.
 * LoadWithParentField skips all of this and shows the given parent value as is.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    using Autofac;
    using Framework.DependencyInjection;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Domains;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
    using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
    using CalreVik.BLL.Services.Associations;
    using CalreVik.BLL.Services.FieldValues;
    using CalreVik.BLL.Services.ValueLists;
    using CalreVik.Framework.Extensions;
    using CalreVik.Framework.Helpers;

    public class FieldValueGridViewModel
    {
        private readonly IDomainService _domainService;

        public FieldValueGridViewModel()
        {
            // This runs on every construction, so the global container must be built before any
            // instance is created.
            this._domainService = DependencyLocator.Container.Resolve<IDomainService>();
        }

        public long? FieldValueId { get; set; }
        public object Value { get; set; }        
        public long? IntValue { get; set; }
        public decimal? DecimalValue { get; set; }
        public IEnumerable<string> ValueListChoices { get; set; }

        public long FieldId { get; set; }
        public string MetadataRedirectUrl { get; set; }

        public void Load(Field field, FieldValue fieldValue, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, string redirectUrl = null)
        {
            FieldId = field.Id.GetValueOrThrow();
            MetadataRedirectUrl = redirectUrl;
            
            if (fieldValue != null)
            {
                FieldValueId = fieldValue.Id;
                
                // Value first holds the server-usage string. Each matching branch below overwrites
                // it, so the last branch that matches decides what the cell shows.
                var value = dataTypeConversionManager.GetStringValue(field.DataType, fieldValue.Value);
                Value = fieldValueEvaluator.GetFieldValueForString(value, DataUsageEnum.Server, field.DataType);
                if (field.DataType.IsNumeric())
                {
                    // The numeric branches evaluate the same string again for GridClient usage.
                    // They store the parsed nullable number both in its typed property and in
                    // Value.
                    if(field.DataType.InternalName == "LongInteger")
                    {
                        IntValue = StringTools.SafeParseStringToNullableInt(fieldValueEvaluator.GetFieldValueForString(value, DataUsageEnum.GridClient));
                        Value = IntValue;
                    }
                    else if (field.DataType.InternalName == "Decimal")
                    {
                        DecimalValue =StringTools.SafeParseStringToNullableDecimal(fieldValueEvaluator.GetFieldValueForString(value, DataUsageEnum.GridClient));
                        Value = DecimalValue;
                    }
                }

                if (field.DataType.IsPredefinedList())
                {
                    ValueListChoices = fieldValueEvaluator.GetListChoiceLabelsForServerValue(field, value).ToList();
                    if (ValueListChoices.Any())
                    {
                        // Joins the labels with a comma and a space, so Red and Blue give "Red,
                        // Blue". The Any check matters because Aggregate without a seed throws on
                        // an empty sequence.
                        Value = ValueListChoices.Aggregate(((i, j) => i + ", " + j));
                    }
                }

                if (field.IsDomainIdField)
                {
                    // Reads the id from IntValue, which only the LongInteger branch sets. The
                    // label is null when the domain service returns no domain.
                    Value = _domainService.GetById(IntValue.GetValueOrThrow(), true)?.GetLabel();
                }

                if (!string.IsNullOrEmpty(Value?.ToString()) && field.DataType.InternalName == "FileAttachment")
                {
                    // Drops everything up to and including the first underscore, so
                    // "abc_report_v2.pdf" becomes "report_v2.pdf". Names without an underscore
                    // stay unchanged.
                    Value = Value.ToString().Contains("_") ? Value.ToString().Split(new[] { '_' }, 2)[1]: Value;
                }
            }
            else
            {
                // With no stored value the cell shows an empty string, and FieldValueId and the
                // typed number properties stay unset.
                Value = "";
            }
        }

        public void LoadWithParentField(Field field, string parentFieldValue, string redirectUrl = null)
        {
            FieldId = field.Id.GetValueOrThrow();
            MetadataRedirectUrl = redirectUrl;
            Value = parentFieldValue;
        }
    }
}
