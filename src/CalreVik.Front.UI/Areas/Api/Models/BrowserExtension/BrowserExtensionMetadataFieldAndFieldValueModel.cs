/*
 * Turns one field value into display data for the browser extension: a field label plus a
 * formatted value, a list of choices, or a base64 image. LoadValue checks the field's data type
 * and takes exactly one branch. Predefined lists resolve their choice IDs through the value list
 * services. Date-times are shifted to the user's time zone and formatted with the given culture.
 * Booleans become one of several icons, and every other type is rendered to a string. The
 * constructor creates an empty choice list that LoadValue fills only for predefined lists.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Front.BLL.BrowserExtension;
using System.Globalization;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.ValueLists;
using Microsoft.Extensions.DependencyInjection;
using CalreVik.Contracts.Constants.Fields;
using CalreVik.Contracts.Constants.Meta;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionMetadataFieldAndFieldValueModel
{
    public BrowserExtensionMetadataFieldAndFieldValueModel()
    {
        this.ValueListChoices = new List<BrowserExtensionValueListChoiceModel>();
    }
    public string FieldLabel { get; set; }
    public string Value { get; set; }
    public List<BrowserExtensionValueListChoiceModel> ValueListChoices { get; set; }
    public bool IsPredefinedList { get; set; }  
    public string ValueListLabel { get; set; }
    public bool IsBoolean { get; set; }
    public bool IsUrl { get; set; }
    public bool IsPictureValueList { get; set; }

    /// <summary>
    /// The label is always set; Value stays null in the predefined-list branch, where the choices
    /// are carried in ValueListChoices instead.
    /// </summary>
    public void LoadValue(FieldValue fieldValue, ILanguage language, IFieldValueEvaluator fieldValueEvaluator,
    IDataTypeConversionManager dataTypeConversionManager
    , IValueListChoiceService valueListChoiceService, IValueListsReadoutService valueListsReadoutService,
    string userTimeZone, CultureInfo culture, IBrowserExtensionService browserExtensionService, long? domainId)
    {
        CalreVik.BLL.Core.Entities.Meta.Field field = fieldValue.Field;
        this.FieldLabel = field.GetLabel(language);
        if (field.DataType.Is(DataTypeKeys.PredefinedList))
        {
            IsPredefinedList = true;

            // An empty or null raw value leaves the choice list empty and IsPictureValueList
            // false.
            if (!String.IsNullOrEmpty(fieldValue.Value))
            {
                var valueListEntry = valueListsReadoutService.GetValuesListFor(domainId, fieldValue.FieldId!.Value);
                // Only choices belonging to the value list configured for this domain and field
                // are kept; if none match, nothing is added.
                var choices = fieldValueEvaluator.GetListChoicesForServerValue(field, fieldValue.Value).Where(vlc => vlc.ValueListId == valueListEntry.Id);
                if(choices.Count() > 0)
                {
                    // The picture flag is taken from the first matching choice's list and applies
                    // to every choice added below.
                    var isPictureList = choices.First().ValueList.IsPictureList;
                    this.IsPictureValueList = isPictureList;
                    var valuesIdList = fieldValueEvaluator.ParseToChoiceIdsList(fieldValue.Value);
                    // The displayed choices are reloaded by the IDs parsed from the raw value, not
                    // taken from the filtered set; the filter only decides whether anything is
                    // shown and whether the list counts as a picture list.
                    List<ValueListChoice> valuesList = valueListChoiceService.GetByIds(valuesIdList.ToList());
                    foreach (var valueListChoice in valuesList)
                    {
                        var valueChoice = new BrowserExtensionValueListChoiceModel();
                         
                        valueChoice.Label = valueListChoice.GetLabel();
                        // Icons are fetched only for picture lists, so Base64Icon stays unset for
                        // plain lists.
                        if (isPictureList)
                        {
                            valueChoice.Base64Icon = browserExtensionService.GetBase64ForImage(valueListChoice.PicturePath);
                        }

                        this.ValueListChoices.Add(valueChoice);

                    }
                }                
                
                               
            }
        }       
        else if (field.DataType.Is(DataTypeKeys.DateTime))
        {
            var currentDateTime = fieldValue.GetValueAs<DateTime>(true);
            if (currentDateTime != null)
            {
                // The conversion uses the user's time zone string, and ToString with the culture
                // produces the final text; a null conversion result leaves Value null.
                DateTime? dateTimeFormatted = DataTypeConversionManager.ConvertToSpecificTimeZone(currentDateTime, userTimeZone);
                this.Value = dateTimeFormatted?.ToString(culture);
            }
            else
            {
                this.Value = string.Empty;
            }
        }
        else if (field.DataType.Is(DataTypeKeys.Boolean))
        {
            // Boolean fields put a base64 image into Value rather than text.
            GetValueForBooleanField(fieldValue, browserExtensionService);
        }
        else
        {
            // Every other data type is first turned into its rendering form for the language and
            // then into a string by data type; IsUrl lets the client show the result as a link.
            var valueTransformed = fieldValueEvaluator.GetFieldValueForString(fieldValue.Value, DataUsageEnum.ForRendering, field.DataType, language.Id);

            this.Value = dataTypeConversionManager.GetStringValue(field.DataType, valueTransformed);

            this.IsUrl = field.DataType.Is(DataTypeKeys.Url);
        }
    }

    private void GetValueForBooleanField(FieldValue fieldValue, IBrowserExtensionService browserExtensionService)
    {
        this.IsBoolean = true;
        // Convert.ToBoolean on a string returns false for null, accepts "true" or "false" in any
        // letter case, and throws FormatException on any other text.
        var valueFormatted = Convert.ToBoolean(fieldValue.Value);
        if (valueFormatted)
        {
            // True values of the KPI, personal data and reference data fields get their own icons;
            // any other true field gets the generic true icon.
            if (fieldValue.Field.InternalName == FieldsKeys.KPI)
            {
                this.Value = browserExtensionService.GetBase64ForImage("media/FieldValues/kpiData.png");
            }
            else if (fieldValue.Field.InternalName == FieldsKeys.PersonalData)
            {
                this.Value = browserExtensionService.GetBase64ForImage("media/FieldValues/personalData.png");
            }
            else if (fieldValue.Field.InternalName == FieldsKeys.ReferenceData)
            {
                this.Value = browserExtensionService.GetBase64ForImage("media/FieldValues/refDataMetadata.png");
            }
            else
            {
                this.Value = browserExtensionService.GetBase64ForImage("media/FieldValues/trueField.png");
            }
        }
        else
        {
            // Every false value shares one icon, whatever the field.
            this.Value = browserExtensionService.GetBase64ForImage("media/FieldValues/falseField.png");
        }
    }
}
