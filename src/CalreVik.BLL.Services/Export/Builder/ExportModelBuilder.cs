/*
 * Base helpers that turn a stored field value into export text. Predefined-list values are parsed
 * into choice ids and mapped to labels, which are cached in a dictionary the caller owns. Other
 * data types are formatted by the evaluator for export. The logger is set after construction
 * through SetupExportLogger.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Framework.Extensions;
using NLog;
using CalreVik.BLL.Core.Authentication;

namespace CalreVik.BLL.Services.Export.Builder
{
    public class ExportModelBuilder: IExportModelBuilder
    {
        protected ILogger Logger;

        private readonly IValueListChoicesManagementService _valueListChoicesManagementService;

        protected readonly IFieldService FieldService;
        protected readonly ITranslationContext TranslationContext;
        public ExportModelBuilder(IValueListChoicesManagementService valueListChoicesManagementService,
          IFieldService fieldService, ITranslationContext translationContext)
        {
            _valueListChoicesManagementService = valueListChoicesManagementService;
            FieldService = fieldService;
            TranslationContext = translationContext;
        }

        /// <summary>
        /// For predefined-list fields, metadataDomainId must be supplied, because .Value on a null
        /// throws InvalidOperationException.
        /// </summary>
        protected string GetFieldValueString(FieldValue fieldValue, IFieldValueEvaluator fieldValueEvaluator, ref Dictionary<long, string> dictValueListChoicesLabels, long? metadataDomainId = null)
        {
            if (fieldValue.Field.DataType.IsPredefinedList())
            {
                return GetValueForListChoice(fieldValueEvaluator, ref dictValueListChoicesLabels, fieldValue.Field, metadataDomainId.Value, fieldValue.Value);
            }
            else
            {
                return fieldValueEvaluator.GetFieldValueForString(fieldValue.Value, Abstractions.TagTransformationManager.DataUsageEnum.ForExport);
            }
        }

        /// <summary>
        /// Null or empty values are returned unchanged. Otherwise the value is formatted for export
        /// and parsed into choice ids, and the labels are joined with ";". Ids without a known
        /// label are dropped silently.
        /// </summary>
        protected string GetValueForListChoice(IFieldValueEvaluator fieldValueEvaluator, ref Dictionary<long, string> dictValueListChoicesLabels, Field field, long domainId, string fieldValue)
        {
            if (string.IsNullOrEmpty(fieldValue)) return fieldValue;

            var transformedValue = fieldValueEvaluator.GetFieldValueForString(fieldValue, Abstractions.TagTransformationManager.DataUsageEnum.ForExport);
            // get ids for value list choices
            var idvalues = fieldValueEvaluator.ParseToChoiceIdsList(transformedValue);
            // load choices labels
            foreach (var choice in _valueListChoicesManagementService.GetAllValueListChoicesForFieldAndDomain(field.Id.Value, new List<long>() { domainId }))
            {
                // Every choice of the field and domain is fetched on each call, but only ids not
                // yet cached are added. Since the key is the choice id alone, the first label
                // stored for an id is kept.
                if (!dictValueListChoicesLabels.ContainsKey(choice.Id.Value))
                    dictValueListChoicesLabels[choice.Id.Value] = choice.GetLabel();
            }

            var listLabels = new List<string>();

            // get value for current dataType value list
            foreach (var idvalue in idvalues)
            {
                var id = idvalue;
                // For example, parsed ids [4, 9] with only 4 cached as "Red" give "Red".
                if (dictValueListChoicesLabels.ContainsKey(id))
                    listLabels.Add(dictValueListChoicesLabels[id]);
            }
            return string.Join(";", listLabels);
        }

        /// <summary>
        /// Logger stays null until this is called.
        /// </summary>
        public void SetupExportLogger(ILogger logger)
        {
            Logger = logger;
        }
    }
}
