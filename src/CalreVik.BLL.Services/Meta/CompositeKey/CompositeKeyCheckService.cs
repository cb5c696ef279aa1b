/*
 * Lists, as messages, the metadata instances or association instances that are not deleted and
 * have a null composite key. GetStatistics loads every instance of the kind named by the
 * FieldAssociableElement and narrows the set to the selected type id when one is given. It then
 * yields one information message with the count, followed by one error message per element.
 * Because the method is an iterator, no service is queried until a caller starts enumerating, and
 * the exception for an unsupported element type is also raised only at that point.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Criteria;
using CalreVik.Framework.ExecutionMessages;
using NLog;

namespace CalreVik.BLL.Services.Meta.CompositeKey;

internal class CompositeKeyCheckService : ICompositeKeyCheckService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IAssociationDefinitionService _associationDefinitionService;
    private readonly IUITranslationProvider _translationProvider;

     public CompositeKeyCheckService(IMetadataInstanceService metadataInstanceService,
                                        IAssociationInstanceService associationInstanceService,
                                        IMetadataTypeService metadataTypeService,
                                        IAssociationDefinitionService associationDefinitionService,
                                        IUITranslationProvider translationProvider)
    {
        _metadataInstanceService = metadataInstanceService;
        _associationInstanceService = associationInstanceService;
        _metadataTypeService = metadataTypeService;
        _associationDefinitionService = associationDefinitionService;
        _translationProvider = translationProvider;
    }

    public IEnumerable<IMessage> GetStatistics(FieldAssociableElement fieldAssociableElement)
    {
        IReadOnlyList<IWithFieldValues> elementsWithoutCK;
        if (fieldAssociableElement.IsType(FieldAssociableElementTypes.MetadataType))
        {
            var listMetadataInstances = new List<MetadataInstance>();
            // Runs one instance query per metadata type, in the order the type service returns,
            // and joins the results into a single list before any filtering.
            var metadataTypes = _metadataTypeService.GetAllOrdered().ToList();
            foreach (var metadataType in metadataTypes)
            {
                var metadataCriteria = new MetadataCriteria(metadataType.Id);
                var metadataInstances = _metadataInstanceService.GetAllFor(metadataCriteria);

                if (metadataInstances.Any())
                    listMetadataInstances.AddRange(metadataInstances);
            }

            //Filter on selected type is occurs after data collection
            elementsWithoutCK = listMetadataInstances.Where(m =>
                  m.IsDeleted == false && m.CompositeKey == null &&
                  (fieldAssociableElement.ElementId == null || fieldAssociableElement.ElementId == m.MetadataTypeId))
                  .OrderBy(m => m.MetadataType.MetadataCategory.MetadataFamilyId)
                  .ThenBy(m => m.MetadataType.MetadataCategory.DisplayOrder)
                  .ThenBy(m => m.MetadataType.DisplayOrder)
                  .Cast<IWithFieldValues>().ToList();
        }
        else if (fieldAssociableElement.IsType(FieldAssociableElementTypes.AssociationDefinition))
        {
            // Every association definition must have an Id here; a null Id makes .Value throw and
            // stops the enumeration.
            var associationDefinitions = _associationDefinitionService.GetAll().Select(a => a.Id!.Value).ToList();

            var associationCriteria = new AssociationCriteria
            {
                 AssociationDefinitionsIds = associationDefinitions
            };
            // Because the criteria list every definition id, this fetches association instances
            // across all definitions. Unlike the metadata branch, the result is not re-sorted and
            // keeps the order the service returns.
            var associationInstances = _associationInstanceService.GetAllFor(associationCriteria);

            //Filter on selected type is occurs after data collection
            elementsWithoutCK = associationInstances.Where(m =>
                                                              m.IsDeleted == false && m.CompositeKey == null &&
                                                              (fieldAssociableElement.ElementId == null || fieldAssociableElement.ElementId == m.AssociationDefinitionId))
                                                    .Cast<IWithFieldValues>().ToList();

        }
        else
        {
            // Any element type other than MetadataType or AssociationDefinition ends the sequence
            // with this exception before any message is produced.
            throw new NotImplementedException("Unsupported type : " + fieldAssociableElement.ElementType.ToString());
        }

        // The count message always comes first. For example, three instances without a key give
        // one information message carrying 3, then three error messages, so four messages in
        // total.
        yield return new ExecutionMessage(MessageLevelEnum.Information, _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "analysisResultMessage", elementsWithoutCK.Count));

        foreach (var element in elementsWithoutCK)
        {
            // Each error names one offending element through its PrintableIdentifier.
            yield return new ExecutionMessage(MessageLevelEnum.Error, _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "nullCompositeKeyMessage", element.PrintableIdentifier));
        }
    }
}
