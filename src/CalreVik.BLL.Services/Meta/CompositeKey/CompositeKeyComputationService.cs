/*
 * Builds a deterministic text key from an entity's composite-key field values and association
 * elements, then hashes it. ComputeKey calls ComputeRawString, which picks the composite-key
 * fields for the element's type, ordered by field id, and passes them to
 * ComputeRawStringForSpecificFields. That method writes a type header, one token per field and one
 * token per association element, separated by ';', and returns null with translated errors when no
 * key can be built. ComputeKey hashes a non-null raw key and logs a summary. ComputeCompositeKeys
 * applies this to a batch of association instances and stores the hash on each one that succeeds.
 */
using System.Linq;
using System.Text;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Services.Meta.CompositeKey;

public class CompositeKeyComputationService : ICompositeKeyComputationService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IFieldService _fieldService;
    private readonly IHashService _hashService;
    private readonly ILanguageService _languageService;
    private readonly IUITranslationProvider _translationProvider;
    /// <summary>
    /// Read once in the constructor and used for every field value lookup, so this instance does
    /// not pick up a later change of the default language.
    /// </summary>
    private Language _defaultLanguage;
    /// <summary>
    /// Joins every token of the raw key. Changing it changes every raw key and therefore every
    /// hash, so previously stored keys would no longer match.
    /// </summary>
    private char separator = ';';

    public CompositeKeyComputationService(IFieldService fieldService,
                                  IHashService hashService,
                                  ILanguageService languageService,
                                  IUITranslationProvider translationProvider)
    {
        _fieldService = fieldService;
        _hashService = hashService;
        _languageService = languageService;
        _translationProvider = translationProvider;
        _defaultLanguage = _languageService.GetDefaultLanguage();
    }

    public string? ComputeRawString(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement>? associationElements,
                                       out List<string> errors, out int foundFieldValues, out int foundAssociationElements)
    {
        var fieldAssociableElement = fieldValueCollection.FieldAssociableElement();
        // Ordering by field Id fixes the token order, so the same values always produce the same
        // string whatever order the field service returns.
        var fieldList = _fieldService.GetFieldsForCompositeKey(fieldAssociableElement).OrderBy(f => f.Id).ToList();

        return ComputeRawStringForSpecificFields(fieldValueCollection, associationElements, fieldList, out errors, out foundFieldValues, out foundAssociationElements);
    }

    public CompositeKeyResult ComputeKey(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement>? associationElements = null, bool logComputationErrors = true)
    {
        var result = new CompositeKeyResult();

        result.RawKey = ComputeRawString(fieldValueCollection, associationElements, out var errors, out var foundFieldValues, out var foundAssociationElements);
        result.Errors = errors;
        result.FoundFieldValues = foundFieldValues;
        result.FoundAssociationElements = foundAssociationElements;

        // A null raw key means the key could not be built; in that case no hash is computed and
        // HashedKey is left unset.
        if (result.RawKey != null)
        {
            result.HashedKey = _hashService.ComputeHash(result.RawKey);
        }

        if (Logger.IsDebugEnabled || (logComputationErrors && !result.ComputationSuccess))
        {
            Logger.Debug(result.StringSummary(_translationProvider));
        }

        return result;
    }

    /// <summary>
    /// Processes every instance even after a failure and returns false if any of them failed.
    /// Failed instances keep their previous CompositeKey, and successful ones receive the hashed
    /// key.
    /// </summary>
    public bool ComputeCompositeKeys(List<CalreVik.BLL.Core.Entities.Associations.AssociationInstance> associations)
    {
        bool globalResult = true;
        foreach (var associationInstance in associations)
        {
            var result = ComputeKey(associationInstance.FieldValues, associationInstance.InstanceElements);
            if (!result.ComputationSuccess)
            {
                globalResult &= result.ComputationSuccess;
                Logger.Warn("Error occurred while computing composite key: {0}", string.Join(Environment.NewLine, result.Errors));
            }
            else
            {
                associationInstance.CompositeKey = result.HashedKey;
            }
        }

        return globalResult;
    }

    /// <summary>
    /// Compute a raw key based on the fields specified
    /// </summary>
    /// <param name="fieldValueCollection">collection of associated field values</param>
    /// <param name="associationElements">list of association elements appended to the key</param>
    /// <param name="fieldList">List of field to be used for raw key generation</param>
    /// <param name="errors">List of errors preventing to build the key</param>
    /// <param name="foundFieldValues">number of non null field values used for computation</param>
    /// <param name="foundAssociationElements">number of association elements used for computation</param>
    private string? ComputeRawStringForSpecificFields(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement>? associationElements, IList<Field> fieldList, out List<string> errors, out int foundFieldValues, out int foundAssociationElements)
    {
        // The out values are set before the try block so that they are defined on every return
        // path, including the exception handler.
        foundAssociationElements = 0;
        foundFieldValues = 0;
        errors = new List<string>();
        try
        {

            var fieldAssociableElement = fieldValueCollection.FieldAssociableElement();

            // Sorting by link termination id and then metadata id makes the element tokens
            // independent of input order. A null sequence is treated as empty.
            var elements = (associationElements ?? Enumerable.Empty<AssociationInstanceElement>()).OrderBy(ae => ae.ElementDefinition.AssociationLinkTerminationId)
                                                                                                 .ThenBy(f => f.MetadataId)
                                                                                                 .ToList();
            bool hasElements = elements.Any();

            // With no composite-key fields and no elements there is nothing to build a key from,
            // so the method returns null with a single error.
            if (!fieldList.Any() && !(hasElements))
            {
                var error = _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "noCompositeKeyFieldDefined", fieldAssociableElement.PrintableIdentifier);
                errors.Add(error);
                return null;
            }

            var result = new StringBuilder();

            // Starts the key with the type token, e.g. "T[M,12];" for a metadata type with id 12.
            var elementType = GetElementTypeString(fieldAssociableElement);
            result.Append(elementType);
            result.Append(separator);

            long? defaultLanguageId = _defaultLanguage.Id;
            for (int i = 0; i < fieldList.Count; i++)
            {
                var field = fieldList[i];
                var activeFieldValue = fieldValueCollection.GetActiveFieldValue(field, defaultLanguageId, allowMissing: true);
                // A missing mandatory value stops the computation at once; any fields after it are
                // not examined.
                if (activeFieldValue == null && field.IsMandatory)
                {
                    var error = _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "missingValuesForComputation", field.PrintableIdentifier);
                    errors.Add(error);
                    return null;
                }
                else if (activeFieldValue != null)
                {
                    AppendFieldValueString(result, field, activeFieldValue);
                    foundFieldValues++;
                }
                else
                {
                    // A missing optional value still writes a placeholder such as F7[NULL], so
                    // each field keeps its position in the key.
                    AppendNullFieldValue(result, field);
                }

                // Adds a separator after every field except the last one, unless element tokens
                // follow. Fields 3 and 7 with no elements give "T[M,12];F3[..];F7[..]"; with
                // elements, a ';' also follows F7.
                if (hasElements || (i < fieldList.Count - 1))
                {
                    result.Append(separator);
                }
            }

            // If all fields are optional and missing and there are no elements, the key would hold
            // only placeholders, so it is rejected. When elements are present, such a key is
            // accepted.
            if (foundFieldValues == 0 && !hasElements)
            {
                var error = _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "noUsableValuesFoundForCalculation", fieldAssociableElement.PrintableIdentifier);
                errors.Add(error);
                return null;
            }


            for (int i = 0; i < elements.Count; i++)
            {
                var element = elements[i];
                // Each element adds a token of the form E[terminationId,metadataId]; no separator
                // follows the last one.
                AppendElementString(result, element);
                foundAssociationElements++;
                if (i < elements.Count - 1)
                {
                    result.Append(separator);//No separator needed for last elements
                }
            }

            var rawKey = result.ToString();

            if (errors.Any())
            {
                foreach (var error in errors)
                {
                    Logger.Info(error);
                }
            }
            else
            {
                Logger.Trace("Generated string " + rawKey);
            }

            return rawKey;
        }
        catch (Exception ex)
        {
            // Any exception, including an unhandled element type, becomes one generic error and a
            // null key. The counters keep whatever values they had reached.
            var error = _translationProvider.GetLabel("UITechnicalDataMaintenance", "calculationInternalError");
            errors.Add(error);
            Logger.Warn(ex, "Internal error while computing composite key");
            return null;
        }
    }

    private void AppendFieldValueString(StringBuilder key, Field field, FieldValue fieldValue)
    {
        // Only translated fields carry their language id, so the same text in another language
        // gives a different token.
        var languageDependency = field.IsTranslated ? $",langId:{fieldValue.LanguageId}" : string.Empty;

        string normalizedValue;
        if (field.DataType.IsClearString())
        {
            // Clear-string values are normalized before being quoted, so values that normalize to
            // the same text produce the same key.
            normalizedValue = "\"" + StringNormalizationTools.NormalizeStringForComparison(fieldValue.Value) + "\"";
        }
        else
        {
            // A present value whose text is null is written as "null", which differs from the
            // [NULL] placeholder used for a missing value.
            normalizedValue = fieldValue.Value ?? "null";
        }

        // For example, field 5 with text value x in language 2 gives F5["normalized x",langId:2].
        key.Append($"F{field.Id}[{normalizedValue}{languageDependency}]");
    }

    private void AppendNullFieldValue(StringBuilder key, Field field)
    {
        key.Append($"F{field.Id}[NULL]");
    }

    private void AppendElementString(StringBuilder key, AssociationInstanceElement associationElement)
    {
        key.Append($"E[{associationElement.ElementDefinition.AssociationLinkTerminationId},{associationElement.MetadataId}]");
    }

    /// <summary>
    /// Returns a normalized string representing this element.
    /// Currently only relevant for Associations and Metadata that are field associable
    /// </summary>
    private string GetElementTypeString(FieldAssociableElement fieldAssociableElement)
    {
        string elementType;
        switch (fieldAssociableElement.ElementType)
        {
            case FieldAssociableElementTypes.MetadataType:
                elementType = "M";
                break;
            case FieldAssociableElementTypes.AssociationDefinition:
                elementType = "A";
                break;
            default:
                throw new NotImplementedException("Unhandled type " + fieldAssociableElement.ElementType.ToString());
        }
        // The element id is interpolated directly, so a null ElementId gives "T[M,]".
        return $"T[{elementType},{fieldAssociableElement.ElementId}]";
    }
}
