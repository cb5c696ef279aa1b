/*
 * Converts a field id to the tag stored on reference fields, a string of the form {{F:id}}, and
 * resolves such tags back to a field, a field id or a display value. Parsing uses one compiled
 * regex that captures a one-letter designation and a numeric id, and only the designation F is
 * acted on. ToClientValueForLanguage walks parent metadata instances grouped by level to find one
 * that holds a value for the referenced field. It returns that value in the requested language,
 * with the default language as fallback. GetReferencingField works the other way and finds the
 * fields whose tag points at a given field.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.Framework.FileSystem;
using NLog;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Services.ReferenceFieldTransformationManager
{
    public class ReferenceFieldTransformationManager : IReferenceFieldTransformationManager
    {
        private readonly IFieldService _fieldService;

        private readonly INavigationContextManager _navigationContextManager;
        private readonly ILanguageService _languageService;
        private readonly IDataTypeService _dataTypeService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Matches tags like {{F:42}}, giving designation "F" and id "42". The id group accepts any
        /// number of digits, so a run too long for a long makes Convert.ToInt64 throw
        /// OverflowException in the callers.
        /// </summary>
        private static readonly Regex RegexReplaceStoredValue = new Regex(@"(?<data>\{\{(?<designation>[A-Za-z])\:(?<id>\d+)\}\})", RegexOptions.Compiled);

        public ReferenceFieldTransformationManager(IFieldService fieldService, INavigationContextManager navigationContextManager,
            ILanguageService languageService, IDataTypeService dataTypeService)
        {
            _fieldService = fieldService;
            _navigationContextManager = navigationContextManager;
            _languageService = languageService;
            _dataTypeService = dataTypeService;
        }

        /// <summary>
        /// Builds the tag only when the field exists; a null id or an unknown field yields null.
        /// For example, id 42 gives {{F:42}}.
        /// </summary>
        public string ParseClientSelectedValues(long? fieldId)
        {
            if (!fieldId.HasValue)
            {
                Logger.Debug("Field Id from view model was null");
                return null;
            }

            var fieldFromDb = _fieldService.GetById(fieldId.Value);
            if (fieldFromDb != null)
            {
                return "{{F:" + fieldId + "}}";
            }
            else
            {
                Logger.Debug($"the field with Id {fieldId} was not found in the database");
                return null;
            }
        }

        /// <summary>
        /// Returns the id of the first F tag without loading the field, and tags with other letters
        /// are skipped. For example, "x{{A:3}}{{F:7}}" gives 7, and a string with no tag gives
        /// null.
        /// </summary>
        public long? GetParentFieldByReferenceFieldId(string fieldReferenceField)
        {
            if (string.IsNullOrEmpty(fieldReferenceField))
            {
                Logger.Debug($"the field with reference tag {fieldReferenceField} was not found in the database");
                return null;
            }

            var matches = RegexReplaceStoredValue.Matches(fieldReferenceField);

            foreach (Match match in matches)
            {
                var id = Convert.ToInt64(match.Groups["id"].Value);
                switch (match.Groups["designation"].Value)
                {
                    case "F":
                        return id;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the id variant, this keeps scanning, so with several F tags the result comes from
        /// the last one. It is null if GetById finds nothing for that last tag.
        /// </summary>
        public Field GetParentFieldByReferenceField(string fieldReferenceField)
        {
            Field parentField = null;

            if (string.IsNullOrEmpty(fieldReferenceField))
            {
                Logger.Debug($"the field with reference tag {fieldReferenceField} was not found in the database");
                return null;
            }

            var matches = RegexReplaceStoredValue.Matches(fieldReferenceField);

            foreach (Match match in matches)
            {
                var id = Convert.ToInt64(match.Groups["id"].Value);
                switch (match.Groups["designation"].Value)
                {
                    case "F":
                        parentField = _fieldService.GetById(id);
                        break;
                }
            }

            return parentField;
        }

        /// <summary>
        /// Only reorders the arguments for ToClientValueForLanguage.
        /// </summary>
        public string ToClientValue(string fieldReferenceField, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel,
            ILanguage language, out long? parentMetadataInstanceId)
        {
            return ToClientValueForLanguage(fieldReferenceField, language, metadataInstanceParentsWithLevel, out parentMetadataInstanceId);
        }

        /// <summary>
        /// transforms the value in the database to the value for the client
        /// </summary>
        /// <param name="fieldReferenceField">the original value in the database</param>
        /// <returns>transformed value which is readable to the client</returns>
        public string ToClientValueForLanguage(string fieldReferenceField, ILanguage language,
           Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, out long? parentMetadataInstanceId)
        {
            // The out value is set first so every return path, including the early null return,
            // leaves it defined.
            parentMetadataInstanceId = null;

            // An empty string comes back when there is no F tag or no parent instance supplies a
            // value. Null comes back for null or empty input.
            var returnText = string.Empty;

            if (string.IsNullOrEmpty(fieldReferenceField))
            {
                Logger.Debug($"the field with reference tag {fieldReferenceField} was not found in the database");
                return null;
            }

            var matches = RegexReplaceStoredValue.Matches(fieldReferenceField);

            foreach (Match match in matches)
            {
                var id = Convert.ToInt64(match.Groups["id"].Value);
                switch (match.Groups["designation"].Value)
                {
                    case "F":
                        var parentField = _fieldService.GetById(id);
                        if (parentField != null)
                        {
                            // Levels are visited in dictionary enumeration order, and the first
                            // level holding a matching instance ends the method.
                            foreach (var metadataInstanceWithLevel in metadataInstanceParentsWithLevel)
                            {
                                // An instance matches when any of its field values belongs to the
                                // referenced field id.
                                var metadataInstanceIds = metadataInstanceWithLevel.Value
                                    .Where(f => f.FieldValues.GetList().Any(fv => fv.FieldId.Value == id)).ToList();

                                if (metadataInstanceIds.Any())
                                {
                                    // The first matching instance of that level supplies both the
                                    // out id and the returned text.
                                    parentMetadataInstanceId = metadataInstanceIds.FirstOrDefault()?.Id;

                                    // Takes the active value in language.Id, with the default
                                    // language id as fallback, so language must not be null here.
                                    return metadataInstanceIds.FirstOrDefault()?.FieldValues.GetActiveFieldValueWithFallbackLanguage(parentField,
                                        language.Id, _languageService.GetDefaultLanguageId())?.Value;
                                }
                            }
                        }

                        // When the field is unknown or no level matches, scanning moves on to the
                        // next tag.
                        break;
                }
            }

            return returnText;
        }

        public List<Field> GetReferencingField(Field field)
        {
            // Builds the tag by interpolation, so field id 42 gives {{F:42}}. Matching is exact
            // string equality against ReferenceField, and only fields of the ReferenceField data
            // type with no delete time and no delete user are returned.
            var referenceFieldDataType = _dataTypeService.GetByName("ReferenceField");
            var referenceField = $"{{{{F:{field.Id}}}}}";

            return _fieldService.GetAll().Where(f => f.DataTypeId == referenceFieldDataType.Id
                    && f.ReferenceField == referenceField
                    && f.DeleteTime == null && f.DeleteUserId == null).ToList();
        }
    }
}
