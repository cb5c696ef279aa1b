using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using static CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using Constants = CalreVik.Contracts.Constants;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues {
    public class FieldValueActionViewModel {
        private readonly IDataTypeConversionManager _dataTypeConversionManager;

        /// <summary>
        /// The lists start empty so that GetValue and the selected item loading do not meet null
        /// lists.
        /// </summary>
        public FieldValueActionViewModel() {
            AttachedFile = new List<IFormFile>();
            _dataTypeConversionManager = new DataTypeConversionManager();
            SelectedItems = new List<long>();
        }

        public bool IsNew {
            get { return FieldValueId == null; }
        }

        public long? FieldValueId { get; set; }

        public string Value { get; set; }

        public bool IsInitialValue { get; set; }

        public long FieldId { get; set; }

        public bool MustBeValidated { get; set; }

        public List<long> SelectedItems { get; set; }

        public DateTime? CreationTime { get; set; }

        public DateTime? DeleteTime { get; set; }

        public void Load(Field field, FieldValue fieldValue, DataType datatype, MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, 
                         IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService,
                         Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language) {
            var fieldValueForEdition = string.Empty;
            // If the field uses initial value, and there's no fieldValue existing, then we use the field initial value to render the control
            if (field.EnableInitialValueUsage && fieldValue == null && !string.IsNullOrEmpty(field.InitialValue)) {
                // If the field is not attached to an item, or if the field shouldbe refreshed when the item is updated and the item edition must not be disctinguish between computed and user input values
                if ((metadataInstance == null || !metadataInstance.Id.HasValue) || (field.RefreshInitialValueOnUpdate && !field.InsertOnly)) {
                    fieldValueForEdition = fieldValueEvaluator.GetFieldValueForString(field.InitialValue, DataUsageEnum.Computation, field.DataType);
                    IsInitialValue = true;
                    // No stored value exists on this path, so FieldId comes from the field itself,
                    // and FieldValueId stays null, which keeps IsNew true.
                    FieldId = field.Id.Value;
                }
            }
            if (fieldValue != null) {
                FieldValueId = fieldValue.Id;
                CreationTime = fieldValue.CreationTime;
                DeleteTime = fieldValue.DeleteTime;
                FieldId = fieldValue.FieldId.Value;
                // Formats the result according to the definition language culture
                Value = fieldValueEvaluator.GetFieldValue(fieldValue, DataUsageEnum.Computation);
                // Specifies selected items for selection controls
                if (field.DataType.IsPredefinedList() && Regex.IsMatch(fieldValue.Value, Constants.ValueLists.ValueListConsts.RegexPatternForPredefinedListFieldValue)) {
                    // Each run of digits becomes one selected id, so "12;34;" gives 12 and 34. A
                    // digit run beyond the range of long makes long.Parse throw.
                    var selectedItemsMatches = Regex.Matches(fieldValue.Value, @"(?<id>\d+);?");
                    foreach (Match selectedItemsMatch in selectedItemsMatches) {
                        SelectedItems.Add(long.Parse(selectedItemsMatch.Groups["id"].Value));
                    }
                }
                // If the field uses initial value and it must be refreshed at edition, then we use the initialvalue to render the edit control
                if (field.EnableInitialValueUsage && field.RefreshInitialValueOnUpdate && !field.InsertOnly) {
                    fieldValueForEdition = fieldValueEvaluator.GetFieldValueForString(field.InitialValue, DataUsageEnum.Recordset, field.DataType);
                    IsInitialValue = true;
                } else {
                    fieldValueForEdition = fieldValueEvaluator.GetFieldValue(fieldValue, DataUsageEnum.Recordset);
                }
                MustBeValidated = updateWorkflowService.FieldValueMustBeValidated(fieldValue);
            }
            // If the field is a parent reference, then we compute the parent reference value
            GetParentReferenceFieldValue(field, metadataInstance, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, metadataInstanceParentsWithLevel, language);
            // Make sure the value is valid, regardless the attached language (exemple : 1.0 and not 1,0)
            Value = _dataTypeConversionManager.GetStringValue(field.DataType, Value);
            // The edit controls are filled from fieldValueForEdition, not from Value. It stays
            // empty when neither a stored value nor an initial value applies, so the controls then
            // start blank.
            SetValue(field, fieldValueForEdition, datatype.InternalName, fieldValueEvaluator);
        }

        private void GetParentReferenceFieldValue(Field field, MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, 
                                                  IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
                                                  Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language) {
            if (field.DataType.IsParentReferenceField() && metadataInstance != null) {
                Value = fieldValueEvaluator.GetReferenceFieldValue(field, metadataInstanceParentsWithLevel, language, out long? metadataInstanceId);
                // If the field is an identifier, then we try to load the metadata and to set the SourceMetadataInstance
                if (!string.IsNullOrEmpty(Value) && metadataInstanceId != null) {
                    ParentMetadataInstance = metadataInstanceService.GetById(metadataInstanceId.Value);
                    ParentMetadataDetailsLink = metadataUrlProvider.ComputeRedirectUrl(ParentMetadataInstance, navigationRights, MetadataRedirectionModes.ToContent, metadataInstance.Id);
                }
            }
        }

        #region values for multiple users

        public string StringValue { get; set; }

        public bool BooleanValue { get; set; }

        public long? IntegerValue { get; set; }

        public decimal? DecimalValue { get; set; }

        public TimeSpan? TimeValue { get; set; }

        public IEnumerable<long> SelectedListChoices { get; set; }

        public DateTime? DateTimeValue { get; set; }

        public IEnumerable<IFormFile> AttachedFile { get; set; }

        public string AttachedFileUploaded { get; set; }

        public string AttachedFileLogicalName { get; set; }

        public bool AttachedFileIsDeleted { get; set; }

        public MetadataInstance ParentMetadataInstance { get; set; }

        public string ParentMetadataDetailsLink { get; set; }

        /// <summary>
        /// Gets the value of the value bags
        /// </summary>
        /// <param name="datatype">Datatype of the value</param>
        /// <returns>value as an object</returns>
        /// <exception cref="NotImplementedException"></exception>
        public object GetValue(string datatype) {
            // These names must match the internal names handled in SetValue.
            switch (datatype) {
                case "Boolean": // Boolean
                    return BooleanValue;
                case "LongInteger": // Integer
                    return IntegerValue;
                case "FileAttachment":
                    // Only the first uploaded file is used, and an empty upload list gives null.
                    return AttachedFile.Any() ? AttachedFile.First() : null;
                case "Url":        // Url
                case "String":        // String
                case "MultilineText": // MultilineText
                    return StringValue?.Trim() ?? string.Empty;
                case "RichMultilineText": // Rich text : decoded HTML avoid tag change : $lt; $gt;
                    // Decoding turns entities such as &lt; back into characters before saving. A
                    // null string stays null and becomes empty.
                    return HttpUtility.HtmlDecode(StringValue?.Trim()) ?? string.Empty;
                case "DateTime":       // DateTime
                    return DateTimeValue.HasValue ? DataTypeConversionManager.ConvertToUtc(DateTimeValue.Value) : null;
                case "Date":       // Date
                    // A date is only relabelled as UTC without shifting its clock time, so
                    // midnight stays midnight. A DateTime is converted to UTC instead.
                    return DateTimeValue.HasValue ? DateTime.SpecifyKind(DateTimeValue.Value, DateTimeKind.Utc) : null;
                case "Decimal":          // Decimal
                    return DecimalValue;
                case "Time":     // Time
                    return TimeValue;
                case "PredefinedList":  // List of values
                case "Icon":
                    return SelectedListChoices;
                case "ProtectedString": // Password
                    // A protected string is never returned for saving. SetValue skips it too, so
                    // the stored value never reaches the form.
                    return null;
                default:
                    throw new NotImplementedException("Unhandled value type " + datatype + " in GetValue");
            }
        }

        /// <summary>
        /// Sets the ViewModel values based on the FieldValue in input
        /// </summary>
        /// <param name="field">Field</param>
        /// <param name="value">value as a string</param>
        /// <param name="dataTypeInternalName">Datatype of the value</param>
        /// <param name="fieldValueEvaluator">Needed for one case : the 'PredefinedTypes'. We need this argument so the 'FieldValueActionViewModel' can get the 'IPredefinedListService'</param>
        /// <exception cref="NotImplementedException"></exception>
        public void SetValue(Field field, string value, string dataTypeInternalName, IFieldValueEvaluator fieldValueEvaluator) {
            // A null or empty value leaves every typed property at its default, and an unknown
            // data type throws only when a value is present.
            if (!string.IsNullOrEmpty(value)) {
                switch (dataTypeInternalName) {
                    case "ProtectedString": // Protected string
                        break;
                    case "Icon":
                        break;
                    case "Boolean": // Boolean
                        // A value that cannot be read as a boolean becomes false.
                        BooleanValue = _dataTypeConversionManager.GetValueAs<bool>(field.DataType, value, true).GetValueOrDefault(false);
                        break;
                    case "LongInteger": // Integer
                        IntegerValue = _dataTypeConversionManager.GetValueAs<long>(field.DataType, value, true);
                        break;
                    case "DateTime":       // DateTime
                    case "Date":       // Date
                        DateTimeValue = _dataTypeConversionManager.GetValueAs<DateTime>(field.DataType, value, true);
                        break;
                    case "Decimal":          // Decimal
                        DecimalValue = _dataTypeConversionManager.GetValueAs<decimal>(field.DataType, value, true);
                        break;
                    case "Time":     // Time
                        TimeValue = _dataTypeConversionManager.GetValueAs<TimeSpan>(field.DataType, value, true);
                        break;
                    case "String":        // String
                    case "MultilineText": // MultilineText
                    case "RichMultilineText": // RichMultilineText
                    case "Url":        // Url
                        StringValue = value;
                        break;
                    case "PredefinedList":  // List of values
                        var itemValue = value;
                        SelectedListChoices = fieldValueEvaluator.ParseToChoiceIdsList(itemValue);
                        break;
                    case "FileAttachment":
                        AttachedFileUploaded = value;
                        // Only the first underscore splits the name, so "abc_report_v2.pdf" shows
                        // as "report_v2.pdf"; a name without an underscore is shown whole.
                        AttachedFileLogicalName = value.Contains("_") ? value.Split("_", 2)[1] : value;
                        AttachedFileIsDeleted = string.IsNullOrEmpty(value);
                        break;
                    default:
                        throw new NotImplementedException("Unhandled value type " + dataTypeInternalName + " in SetValue");

                }
            }
        }

        #endregion
    }
}
