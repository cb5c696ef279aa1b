/*
 * Carries one field's value between the editor form and the stored data. Load fills the model from
 * a field and its stored or initial value, and GetValue turns the posted typed properties back
 * into an object for a data type name. Load runs in a fixed order: first the raw value comes from
 * the initial-value branch or FillValues, then GetParentReferenceFieldValue may replace Value for
 * parent reference fields, then Value is normalised to a string, and last SetValue spreads the
 * tagged text into the typed property for the data type name. SetValue and GetValue switch on the
 * same names, and unknown names throw in both.
 */
using System.Collections.Generic;
using System.Linq;

using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;

using Microsoft.AspNetCore.Http;
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    public class FieldValueActionViewModel
    {
        #region Fields

        private readonly IDataTypeConversionManager _dataTypeConversionManager;

        #endregion

        #region Constructors

        /// <summary>
        /// AttachedFile and SelectedItems start empty, so GetValue's Any() and FillValues' Add
        /// never meet null; each instance creates its own conversion manager.
        /// </summary>
        public FieldValueActionViewModel()
        {
            AttachedFile = new List<IFormFile>();
            _dataTypeConversionManager = new DataTypeConversionManager();
            SelectedItems = new List<long>();
        }


        #endregion

        public bool IsNew
        {
            // True when no stored field value id was loaded, which includes the initial-value path
            // of Load.
            get { return !FieldValueId.HasValue; }
        }

        public long? FieldValueId { get; set; }

        public string Value { get; set; }

        public bool IsInitialValue { get; set; }

        public long FieldId { get; set; }

        public bool MustBeValidated { get; set; }

        public List<long> SelectedItems { get; set; }

        public DateTime? CreationTime { get; set; }

        public DateTime? DeleteTime { get; set; }

        #region Public Methods

        /// <summary>
        /// datatype supplies the name that SetValue switches on, while the conversions use
        /// field.DataType.
        /// </summary>
        public void Load(Field field, FieldValue fieldValue, DataType datatype, MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, 
            IUpdateWorkflowService updateWorkflowService, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language)
        {
            string valueWithTags = string.Empty;
            // The initial value is considered only when its usage is enabled, nothing is stored
            // and an initial value exists.
            if (field.EnableInitialValueUsage && fieldValue == null && !string.IsNullOrEmpty(field.InitialValue))
            {
                // The initial value applies to an unsaved instance (null or without Id), or to a
                // saved one whose field refreshes on update and is not insert-only. Otherwise
                // valueWithTags stays empty and SetValue below sets nothing.
                if ((metadataInstance == null || !metadataInstance.Id.HasValue) || (field.RefreshInitialValueOnUpdate && !field.InsertOnly))
                {
                    valueWithTags = fieldValueEvaluator.GetFieldValueForString(field.InitialValue, DataUsageEnum.ForEditor, field.DataType);
                    IsInitialValue = true;
                    FieldId = field.Id.Value;
                }

            }
            else if (fieldValue != null)
            {
                FillValues(field, fieldValue, metadataInstance, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceParentsWithLevel, language, ref valueWithTags);
            }

            // Runs on both paths; for parent reference fields of a given instance it overwrites
            // Value with the resolved reference text.
            GetParentReferenceFieldValue(field, metadataInstance, fieldValueEvaluator, navigationRights, metadataInstanceService, metadataUrlProvider, metadataInstanceParentsWithLevel, language);

            // Normalises Value through the conversion manager for the field's data type before the
            // typed properties are filled.
            Value = _dataTypeConversionManager.GetStringValue(field.DataType, Value);
            SetValue(field, valueWithTags, datatype.InternalName, fieldValueEvaluator);

        }

        /// <summary>
        /// Copies identity and timestamps from the stored value and sets valueWithTags, the text
        /// that SetValue parses later.
        /// </summary>
        private void FillValues(Field field, FieldValue fieldValue, MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, 
            IUpdateWorkflowService updateWorkflowService,
            Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language, ref string valueWithTags)
        {
            FieldValueId = fieldValue.Id;
            CreationTime = fieldValue.CreationTime;
            DeleteTime = fieldValue.DeleteTime;
            FieldId = fieldValue.FieldId.Value;
            Value = fieldValueEvaluator.GetFieldValue(fieldValue, DataUsageEnum.ForEditor);
            // A predefined list stored as a bracketed id list puts each digit run of the value
            // into SelectedItems: "[3,17]" adds 3 and then 17.
            if (field.DataType.IsPredefinedList() && Regex.IsMatch(fieldValue.Value, @"\[([\d,]+)\]"))
            {
                var matches = Regex.Matches(fieldValue.Value, @"(?<id>\d+),?");
                foreach (Match match in matches)
                {
                    SelectedItems.Add(long.Parse(match.Groups["id"].Value));
                }
            }


            // With refresh-on-update enabled, the editor text is the re-evaluated initial value,
            // while Value keeps the stored one.
            if (field.EnableInitialValueUsage && field.RefreshInitialValueOnUpdate && !field.InsertOnly)
            {
                valueWithTags = fieldValueEvaluator.GetFieldValueForString(field.InitialValue, DataUsageEnum.ForEditor, field.DataType);
                IsInitialValue = true;
            }
            else
            {
                valueWithTags = fieldValueEvaluator.GetFieldValue(fieldValue, DataUsageEnum.ForEditor);
            }

            MustBeValidated = updateWorkflowService.FieldValueMustBeValidated(fieldValue);
            
        }

        private void GetParentReferenceFieldValue(Field field, MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator, INavigationRightsCache navigationRights, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language)
        {
            // Does nothing for other data types or when no instance is given.
            if (field.DataType.IsParentReferenceField() && metadataInstance != null)
            {
                Value = fieldValueEvaluator.GetReferenceFieldValue(field, metadataInstanceParentsWithLevel, language, out var parentMetadataInstanceId);
                // The parent instance and its portal sheet link are loaded only when a non-empty
                // text and a parent id both came back; otherwise both stay unset.
                if (!string.IsNullOrEmpty(Value) && parentMetadataInstanceId.HasValue)
                {
                    ParentMetadataInstance = metadataInstanceService.GetById(parentMetadataInstanceId.Value);
                    ParentMetadataDetailsLink = metadataUrlProvider.ComputeRedirectUrl(ParentMetadataInstance, navigationRights, MetadataRedirectionModes.PortalSheet);
                }
            }
        }

        #endregion

        #region Values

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
        /// Maps a data type name to the typed property bound from the form, and throws
        /// NotImplementedException for names it does not list.
        /// </summary>
        public object GetValue(string datatype)
        {
            switch (datatype)
            {
                case "Boolean":
                    return BooleanValue;
                case "LongInteger":
                    return IntegerValue;
                case "FileAttachment":
                    // Only the first attached file is returned; with no file the result is null.
                    if (!AttachedFile.Any()) { return null; }
                    return AttachedFile.First();
                case "Url":
                case "String":
                case "MultilineText":
                    // Text types are trimmed, and a null StringValue becomes an empty string.
                    return StringValue?.Trim() ?? string.Empty;
                case "RichMultilineText":
                    // Rich text is trimmed and HTML-decoded; a null StringValue decodes to null
                    // and so also yields an empty string.
                    return HttpUtility.HtmlDecode(StringValue?.Trim()) ?? string.Empty;
                case "DateTime":
                    if (DateTimeValue.HasValue)
                    {
                        // DateTime goes through ConvertToUtc, while Date below only relabels the
                        // kind as Utc without shifting the clock value.
                        return DataTypeConversionManager.ConvertToUtc(DateTimeValue.Value);
                    }
                    return null;
                case "Date":
                    if (DateTimeValue.HasValue)
                    {
                        return DateTime.SpecifyKind(DateTimeValue.Value, DateTimeKind.Utc);
                    }
                    return null;
                case "Decimal":
                    return DecimalValue;
                case "Time":
                    return TimeValue;
                case "PredefinedList":
                case "Icon":
                    // Icon returns the list choices here, although SetValue ignores Icon values.
                    return SelectedListChoices;
                case "ProtectedString":
                    // ProtectedString never yields a value, so nothing is written back from the
                    // form.
                    return null;
                default:
                    throw new System.NotImplementedException("Unhandled value type " + datatype + " in GetValue");
            }
        }

        /// <summary>
        /// A null or empty value leaves every typed property as it was.
        /// </summary>
        public void SetValue(Field field, string value, string dataTypeInternalName, IFieldValueEvaluator fieldValueEvaluator)
        {
            if (!string.IsNullOrEmpty(value))
            {
                switch (dataTypeInternalName)
                {
                    case "Icon":
                        break;
                    case "ProtectedString":
                        break;
                    case "Boolean":
                        // A null conversion result becomes false.
                        BooleanValue = _dataTypeConversionManager.GetValueAs<bool>(field.DataType, value).GetValueOrDefault(false);
                        break;
                    case "LongInteger":
                        IntegerValue = _dataTypeConversionManager.GetValueAs<long>(field.DataType, value);
                        break;
                    case "DateTime":
                    case "Date":
                        DateTimeValue = _dataTypeConversionManager.GetValueAs<DateTime>(field.DataType, value);
                        break;
                    case "Decimal":
                        DecimalValue = _dataTypeConversionManager.GetValueAs<decimal>(field.DataType, value);
                        break;
                    case "Time":
                        TimeValue = _dataTypeConversionManager.GetValueAs<TimeSpan>(field.DataType, value);
                        break;
                    case "String":
                    case "MultilineText":
                    case "RichMultilineText":
                    case "Url":
                        StringValue = value;
                        break;
                    case "PredefinedList":
                        var valueToParse = value;

                        // The evaluator parses the choice ids from the raw text.
                        SelectedListChoices = fieldValueEvaluator.ParseToChoiceIdsList(valueToParse);
                        break;
                    case "FileAttachment":
                        AttachedFileUploaded = value;
                        // The logical name is the text after the first underscore, and the count
                        // of 2 keeps any later underscores: "12_my_report.pdf" gives
                        // "my_report.pdf". A name with no underscore is kept whole.
                        AttachedFileLogicalName = value.Contains("_") ? value.Split(new[]{'_'}, 2)[1] : value;
                        // Inside this branch value is non-empty, so this always sets false.
                        AttachedFileIsDeleted = string.IsNullOrEmpty(value);

                        break;
                    default:
                        throw new System.NotImplementedException("Unhandled value type " + dataTypeInternalName + " in SetValue");
                }
            }
        }

        #endregion
    }
}
