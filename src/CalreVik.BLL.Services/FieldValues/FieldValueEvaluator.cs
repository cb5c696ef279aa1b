/*
 * Turns stored field values into client values and resolves predefined-list values into their
 * choices. Plain values go to the tag transformation manager, whose context SetContext sets
 * beforehand. Parent reference fields go to the reference field manager. List values are parsed
 * from their bracketed storage form into choice ids, and each id is then looked up in the value
 * list choice service. Malformed list values and missing choices are logged and skipped.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Parsing;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.FieldValues
{
    public class FieldValueEvaluator : IFieldValueEvaluator
    {
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IValueListChoiceService _valueListChoiceService;
        private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the value list choice service is checked for null here; the two managers are stored
        /// as given.
        /// </summary>
        public FieldValueEvaluator(ITagTransformationManager tagTransformationManager, IValueListChoiceService valueListChoiceService, IReferenceFieldTransformationManager referenceFieldTransformationManager)
        {
            this._tagTransformationManager = tagTransformationManager;
            this._valueListChoiceService = valueListChoiceService ?? throw new ArgumentNullException(nameof(valueListChoiceService));
            this._referenceFieldTransformationManager = referenceFieldTransformationManager;
        }

        /// <summary>
        /// Changes the context on the shared tag transformation manager, which GetFieldValue and
        /// GetFieldValueForString call later.
        /// </summary>
        public void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, IUserInfos userInfos)
        {
            this._tagTransformationManager.SetContext(preferredConsultationMode, rights, userInfos);
        }

        /// <summary>
        /// Only a parent reference data type with a non-empty reference field is resolved; every
        /// other field gives null and a null parent id.
        /// </summary>
        public string GetReferenceFieldValue(Field field, Dictionary<int, List<MetadataInstance>> metaInstanceParentsWithLevel, ILanguage language, out long? parentMetadataInstanceId)
        {
            if (field.DataType.IsParentReferenceField() && !string.IsNullOrEmpty(field.ReferenceField))
            {
                return this._referenceFieldTransformationManager.ToClientValue(field.ReferenceField, metaInstanceParentsWithLevel, language, out parentMetadataInstanceId);
            }

            parentMetadataInstanceId = null;
            return null;
        }

        /// <summary>
        /// Applies the same test as GetReferenceFieldValue, but delegates to the manager's
        /// per-language variant, which takes the language before the parent map.
        /// </summary>
        public string GetReferenceFieldValueForApi(Field field, Dictionary<int, List<MetadataInstance>> metaInstanceParentsWithLevel, ILanguage language, out long? parentMetadataInstanceId)
        {
            if (field.DataType.IsParentReferenceField() && !string.IsNullOrEmpty(field.ReferenceField))
            {
                return this._referenceFieldTransformationManager.ToClientValueForLanguage(field.ReferenceField, language, metaInstanceParentsWithLevel, out parentMetadataInstanceId);
            }

            parentMetadataInstanceId = null;
            return null;
        }

        public string GetFieldValue(IFieldValue fieldValue, DataUsageEnum dataUsage)
        {
            return this.GetFieldValueForString(fieldValue.Value, dataUsage, fieldValue.Field.DataType);
        }

        public string GetFieldValueForString(string fieldValueString, DataUsageEnum dataUsage, DataType dataType = null, long? languageId = null)
        {
            return this._tagTransformationManager.ToClientValue(fieldValueString, dataUsage, dataType, languageId);
        }

        public IEnumerable<string> GetListChoiceLabelsForServerValue(Field field, string serverValue, ILanguage language = null)
        {
            return this.GetListChoicesForServerValue(field, serverValue).Select(l => l.GetLabel(language));
        }

        /// <summary>
        /// This is a lazy iterator: nothing is parsed or fetched until enumeration, and each choice
        /// is read from the service when it is reached. A malformed server value yields nothing,
        /// and an unknown id is logged and skipped, so "[3;8]" with no choice 8 yields only choice
        /// 3.
        /// </summary>
        public IEnumerable<ValueListChoice> GetListChoicesForServerValue(Field field, string serverValue)
        {
            var ids = this.ParseToChoiceIdsList(serverValue);
            if (ids == null)
            {
                yield break;
            }
            foreach (long id in ids)
            {
                var choice = this._valueListChoiceService.GetById(id, true, false);
                if (choice == null)
                {
                    Logger.Error($"The value list choice with id : {id} was not found in database");
                    continue;
                }
                yield return choice;
            }
        }

        /// <summary>
        /// Returns an empty list for null or empty input, but null for a value the storage pattern
        /// rejects, so callers must test for null. Otherwise the brackets are stripped and the rest
        /// is split on semicolons; for example, "[12;40]" gives 12 and 40. long.Parse runs lazily,
        /// when the result is enumerated.
        /// </summary>
        public IEnumerable<long> ParseToChoiceIdsList(string serverValue)
        {
            if (string.IsNullOrEmpty(serverValue)) return new List<long>();
            if (!CalreVikRegex.PredefinedListStorageFormat().IsMatch(serverValue))
            {
                Logger.Error("Server value does not respect the format [x1,x2...]. Actual format is : " + serverValue);
                return null;
            }

            return serverValue.TrimStart('[').TrimEnd(']').Split(';').Select(long.Parse);
        }
    }
}
