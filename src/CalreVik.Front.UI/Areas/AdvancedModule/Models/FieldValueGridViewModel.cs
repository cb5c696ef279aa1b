using System;
using Autofac;
using System.Linq;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that represents the needed info for describing a
/// field value in a Grid
/// </summary>
public class FieldValueGridViewModel
{
    /// <summary>
    /// The domain service
    /// </summary>
    private readonly IDomainService
        _domainService;

    /// <summary>
    /// Initializes a new instance of the <see cref="CalreVik.Front.UI.Areas.AdvancedModule.Models.FieldValueGridViewModel"/> class.
    /// </summary>
    public FieldValueGridViewModel()
    {
        // The domain service is resolved at construction, so even an instance used only with
        // LoadWithParentField needs the container to be configured.
        _domainService = DependencyLocator.Container.Resolve<IDomainService>();
    }

    /// <summary>
    /// Gets the Id of the field value
    /// </summary>
    /// <value>The Id of the field value.</value>
    public long? FieldValueId { get; set; }

    /// <summary>
    /// Gets the value which caan be converted
    /// </summary>
    /// <value>The value.</value>
    public object Value { get; set; }

    /// <summary>
    /// Gets  the int value.
    /// </summary>
    /// <value>The int value.</value>
    public long? IntValue { get; set; }

    /// <summary>
    /// Gets the decimal value.
    /// </summary>
    /// <value>The decimal value.</value>
    public decimal? DecimalValue { get; set; }

    /// <summary>
    /// Gets the value list of the field.
    /// </summary>
    /// <value>The value list.</value>
    public IEnumerable<string> ValueListChoices { get; set; }

    /// <summary>
    /// Gets the id of the field.
    /// </summary>
    /// <value>The id of the field.</value>
    public long FieldId { get; set; }

    public string MetadataRedirectUrl { get; set; }

    /// <summary>
    /// Loads the data from the field and field value.
    /// </summary>
    public void Load(Field field, FieldValue fieldValue, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, IValueListChoiceService valueListChoiceService, string redirectUrl = null)
    {
        FieldId = field.Id.GetValueOrThrow();
        MetadataRedirectUrl = redirectUrl;
        if (fieldValue != null)
        {
            FieldValueId = fieldValue.Id;

            // The later numeric, list and attachment branches work from this string form or from
            // Value, which is derived from it.
            var stringValue = dataTypeConversionManager.GetStringValue(field.DataType, fieldValue.Value);
            Value = fieldValueEvaluator.GetFieldValueForString(
                stringValue,
                DataUsageEnum.ForRendering,
                field.DataType);


            // For LongInteger and Decimal, the parse result replaces the formatted Value, so Value
            // holds a number or null rather than display text.
            if (field.DataType.IsNumeric())
            {
                if (field.DataType.InternalName == "LongInteger")
                {
                    IntValue = StringTools.SafeParseStringToNullableInt(
                        fieldValueEvaluator.GetFieldValueForString(stringValue, DataUsageEnum.RemoveTag, null));
                    Value = IntValue;
                }
                else if (field.DataType.InternalName == "Decimal")
                {
                    DecimalValue = StringTools.SafeParseStringToNullableDecimal(
                        fieldValueEvaluator.GetFieldValueForString(stringValue, DataUsageEnum.RemoveTag, null));
                    Value = DecimalValue;
                }
            }
            if (field.DataType.IsPredefinedList())
            {
                if (field.InternalName == "Ranking")
                {
                    // On an empty id list FirstOrDefault yields 0, which the next check treats as
                    // no choice. Only the first chosen id gives the picture.
                    var idOfPicture = fieldValueEvaluator.ParseToChoiceIdsList(fieldValue.Value).FirstOrDefault();

                    if (idOfPicture != 0)
                    {
                        var rankingValueList =
                            valueListChoiceService.GetById(idOfPicture,
                                false,
                                false);
                        Value = rankingValueList.PicturePath;
                    }
                }
                else
                {
                    // ToList keeps the labels from being enumerated twice. Aggregate throws on an
                    // empty sequence, hence the Any guard. For example, ["High", "Low"] becomes
                    // "High, Low".
                    ValueListChoices =
                        fieldValueEvaluator.GetListChoiceLabelsForServerValue(field, stringValue).ToList();
                    if (ValueListChoices.Any())
                    {
                        Value = ValueListChoices.Aggregate((i, j) => i + ", " + j);
                    }
                }
            }
            // The domain lookup uses IntValue, which is only set in the LongInteger branch above.
            // If the domain is not found, Value becomes null through the ?. operator.
            if (field.IsDomainIdField)
            {
                Value = _domainService.GetById(IntValue.GetValueOrThrow(), true)?.GetLabel();
            }
            if (!string.IsNullOrEmpty(Value?.ToString()) && field.DataType.InternalName == "FileAttachment")
            {
                // Split with a count of 2 keeps everything after the first underscore, so
                // "12_report_v2.pdf" shows as "report_v2.pdf". A name with no underscore is left
                // as it is.
                Value = Value.ToString().Contains("_") ?  Value.ToString().Split("_", 2)[1] : Value;
            }
        }
        else
        {
            // With no field value, FieldValueId, IntValue and DecimalValue stay null and the cell
            // shows an empty string.
            Value = "";
        }
    }


    /// <summary>
    /// The parent value is shown exactly as given, with no conversion, list lookup or formatting.
    /// </summary>
    public void LoadWithParentField(Field field, string parentFieldValue, string redirectUrl = null)
    {
        FieldId = field.Id.GetValueOrThrow();
        MetadataRedirectUrl = redirectUrl;
        Value = parentFieldValue;
    }
}
