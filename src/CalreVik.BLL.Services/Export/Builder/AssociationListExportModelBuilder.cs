/*
 * Builds export rows that pair each given metadata instance with the instances it is linked to
 * through visible associations. Build loads the shared data once: visible association definitions,
 * the association instances that touch the input, the requested domains widened across domain
 * groups, field rights, field ids and parent fields per type, and the allowed workflow states. It
 * then loops over each input instance and each association the visibility service lets the acting
 * user see. Each row holds the association's own field values and two metadata exports, the input
 * instance first and the linked instance second. Caches for association field ids, choice labels
 * and sorted element definitions are passed by ref so that lookups are reused across rows.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.Framework.Extensions;
using System.Linq;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;

namespace CalreVik.BLL.Services.Export.Builder
{
    /// <summary>
    /// Uses the base class for the user, workflow, field-rights, parent-field and domain-label
    /// helpers, and adds the services that find associations and check their visibility.
    /// </summary>
    public class AssociationListExportModelBuilder : ListExportModelBuilderBase, IAssociationListExportModelBuilder
    {
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IAssociationVisibilityService _associationVisibilityService;

        public AssociationListExportModelBuilder(IFieldRightsService fieldRightsService, IFieldCategoryService fieldCategoryService
       , IFieldService fieldService, IUserService userService, IWorkflowEngine workflowEngine, IValueListChoicesManagementService valueListChoicesManagementService
       , IMetadataInstanceHierarchyService metadataInstanceHierarchyService, ITranslationContext translationContext, IDomainService domainService,
       IAssociationDefinitionService associationDefinitionService, IAssociationInstanceSearchService associationInstanceSearchService,
       IDomainInDomainGroupService domainInDomainGroupService, IAssociationVisibilityService associationVisibilityService) : base(fieldRightsService, fieldCategoryService,
             userService, workflowEngine, valueListChoicesManagementService, metadataInstanceHierarchyService, translationContext, domainService, fieldService)
        {
            _associationDefinitionService = associationDefinitionService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _domainInDomainGroupService = domainInDomainGroupService;
            _associationVisibilityService = associationVisibilityService;
        }

        /// <summary>
        /// Returns one AssociationExport for each pair of input instance and visible association.
        /// An association that links two input instances can therefore appear once for each side.
        /// If no visible association touches the input, the result is an empty list.
        /// </summary>
        public List<AssociationExport> Build(List<MetadataInstance> metadataInstances, ExportParameter exportParameter)
        {
            var associationExports = new List<AssociationExport>();
            // Keyed by association definition id and filled lazily by
            // LoadAssociationWithFieldValues, so the fields of each definition are fetched once
            // per Build call.
            var dicAssociationFieldIds = new Dictionary<long, List<long>>();
            // Keyed by value-list choice id and shared by every field value converted during this
            // call, for both metadata and association fields.
            var dictValueListChoicesLabels = new Dictionary<long, string>();
            // Passed by ref to LoadSortedElementDefinition for every row, so its contents build up
            // across the whole export.
            var dictSortedElementDefinitions = new Dictionary<long, List<long>>();

            var internalFieldCategoryId = GetInternalFieldCategoryId();
            var actingUser = UserService.GetById(exportParameter.ActingUserId);

            var metadataInstancesIds = metadataInstances.Select(m => m.Id.Value).ToList();

            // Only associations whose definition is visible are kept. DistinctBy drops repeats,
            // such as an association returned once for each input instance it links.
            var associationDefinitionVisibleIds = _associationDefinitionService.GetAll().Where(ad => ad.IsVisible).Select(ad => ad.Id).ToList();
            var associationInstances = _associationInstanceSearchService.GetByMetadataIds(metadataInstancesIds)
                .Where(a => associationDefinitionVisibleIds.Contains(a.AssociationDefinitionId)).DistinctBy(a => a.Id).ToList();




            // manage portal page records
            if (exportParameter.ExportContextKey == "PortalSheet")
            {
                // The portal sheet export keeps only associations whose definition is flagged to
                // show in the portal page.
                associationInstances = associationInstances.Where(a => a.AssociationDefinition.ShowInPortalPage).ToList();
            }

            // Returning here skips all rights, field and label loading when nothing is left to
            // export.
            if (!associationInstances.Any())
            {
                return associationExports;
            }

            // get metadatatypeIds from association definitions instances
            var allMetadataTypeIdsInAssociations = associationInstances.SelectMany(a => a.InstanceElements
            .Select(ie => ie.ElementDefinition.MetadataTypeId.GetValueOrThrow("Unable to resolve metadata type id"))).Distinct().ToList();

            // Each requested domain is expanded to every domain across its domain groups, so
            // rights defined on those domains are included. Distinct removes domains reached
            // through more than one group.
            var domainIdsAndDependendantDomains = exportParameter.DomainIds.SelectMany(d => _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(d)).Distinct().ToList();

            // load rights from metadatatypeid in metadataInstances and metadatatypeId in association
            var listRightsForRolesDomainsAndMetadatatypes = FieldRightsService.GetAllFieldRightsForRolesDomainsAndMetadataTypes(exportParameter.Rights,
                exportParameter.RoleIds, domainIdsAndDependendantDomains, allMetadataTypeIdsInAssociations).ToList();

            // Domain labels are resolved once from the domains that appear in the loaded rights.
            var dicDomainsLabel = LoadAllDomainLabels(listRightsForRolesDomainsAndMetadatatypes);
            // Maps each metadata type found in the association elements to the ids of the fields
            // to export. The choice depends on ExportAllFields (see
            // DefineFielIdsForMetadaTypeToExport).
            var dictMetadataFieldIds = DefineFielIdsForMetadaTypeToExport(allMetadataTypeIdsInAssociations, listRightsForRolesDomainsAndMetadatatypes,
                internalFieldCategoryId, exportParameter.ExportAllFields);
            // The parent fields depend on the field map, so they are recomputed at the point below
            // where a narrower map is built.
            var dicParentFields = GetParentFields(listRightsForRolesDomainsAndMetadatatypes, dictMetadataFieldIds);
            // Materialised once and reused for every metadata load instead of being queried per
            // instance.
            var allowedState = WorkflowEngine.GetAllowedState(actingUser).ToList();

            foreach (var metadata in metadataInstances)
            {
                // The input instance is exported once here, and that same export object is added
                // to every row built for it below.
                var metadatExport = LoadMetadataWithFieldValues(metadata, exportParameter, new List<long>(), dicDomainsLabel, dictMetadataFieldIds, listRightsForRolesDomainsAndMetadatatypes,
                    internalFieldCategoryId, ref dictValueListChoicesLabels, dicParentFields, allowedState, exportParameter.ActiveLanguage);

                // Only associations with an element pointing at this instance are candidates. The
                // visibility service then filters them further by roles, domains, rights and the
                // acting user.
                var associationAssociatedToMetadata = associationInstances.Where(a => a.InstanceElements.Any(ie => ie.MetadataId == metadata.Id)).ToList();

                foreach (var associatedMetadata in _associationVisibilityService.SelectVisibleAssociationsForUser(metadata, exportParameter.RoleIds, exportParameter.DomainIds, exportParameter.Rights, actingUser, associationAssociatedToMetadata)) {

                    // Null entries from the visibility service are skipped rather than exported.
                    if (associatedMetadata == null) continue;

                    // Association field values use the input instance's domain to resolve choice
                    // labels. This throws if that instance has no domain.
                    var associationExport = LoadAssociationWithFieldValues(associatedMetadata.Association, exportParameter,
                   ref dicAssociationFieldIds, ref dictValueListChoicesLabels, metadata.GetDomainId().GetValueOrThrow("Unable to resolve domain id for metadata"));

                    associationExport.MetadataInstancesAssociated.Add(metadatExport);
                    var dictMetadataFieldIdsToLoad = new Dictionary<long, List<long>>();
                    var dicParentFieldsToLoad = dicParentFields;

                    // When a field list is supplied for this association definition, those ids
                    // become the only fields for the linked instance's type. Otherwise the
                    // per-type map built earlier is used.
                    if (!exportParameter.ExportAllFields) {

                        if (associatedMetadata.MetadataInstance.MetadataTypeId.HasValue && exportParameter.FieldsIdForAssociation != null) {

                            if (exportParameter.FieldsIdForAssociation.ContainsKey(associatedMetadata.Association.AssociationDefinitionId.Value)) {

                                // For example, if FieldsIdForAssociation is {7: [10, 11]}, the
                                // definition id is 7 and the linked type is 3, the map becomes {3:
                                // [10, 11]}.
                                dictMetadataFieldIdsToLoad[associatedMetadata.MetadataInstance.MetadataTypeId.Value] =  exportParameter.FieldsIdForAssociation[associatedMetadata.Association.AssociationDefinitionId.Value];
                                // Parent fields are recalculated from the narrowed map so that
                                // they match the fields actually exported.
                                dicParentFieldsToLoad = GetParentFields(listRightsForRolesDomainsAndMetadatatypes, dictMetadataFieldIdsToLoad);
                            } else {
                                dictMetadataFieldIdsToLoad = dictMetadataFieldIds;
                            }

                        } else {
                            dictMetadataFieldIdsToLoad = dictMetadataFieldIds;
                        }
                    }
                  
               

                    // The linked instance goes through the same loader as the input instance,
                    // sharing the domain labels, rights and choice-label cache.
                    var metadatExportAssociated = LoadMetadataWithFieldValues(associatedMetadata.MetadataInstance, exportParameter, new List<long>(), dicDomainsLabel, dictMetadataFieldIdsToLoad, listRightsForRolesDomainsAndMetadatatypes,
                        internalFieldCategoryId, ref dictValueListChoicesLabels, dicParentFieldsToLoad, allowedState, exportParameter.ActiveLanguage);

                    // Adding the linked export after the input export keeps the order input first,
                    // linked second in every row.
                    associationExport.MetadataInstancesAssociated.Add(metadatExportAssociated);
                    associationExport.LoadSortedElementDefinition(associatedMetadata, ref dictSortedElementDefinitions);

                    associationExports.Add(associationExport);
                }
                
            }


            return associationExports;
        }

        /// <summary>
        /// Builds one association export: its ids, its field values in the active language, and, if
        /// requested, its tracking fields. The field-id cache and the label cache are both filled
        /// in place for later calls.
        /// </summary>
        private AssociationExport LoadAssociationWithFieldValues(AssociationInstance associationInstance, ExportParameter exportParameter,
            ref Dictionary<long, List<long>> dicFieldForAssociationDefinition, ref Dictionary<long, string> dictValueListChoicesLabels,
            long domainId)
        {
            var association = new AssociationExport()
            {

                AssociationId = associationInstance.Id.Value,
                AssociationDefinitionId = associationInstance.AssociationDefinitionId.Value

            };

            //get association fieldIds

            var fieldsIdsForCurrentAssociationDefinition = new List<long>();
            // On a cache hit the stored list is reused. On a miss the definition's fields are
            // loaded and stored under the definition id.
            if (dicFieldForAssociationDefinition.ContainsKey(associationInstance.AssociationDefinitionId.Value))
            {
                fieldsIdsForCurrentAssociationDefinition = dicFieldForAssociationDefinition[associationInstance.AssociationDefinitionId.Value];
            }
            else
            {
                fieldsIdsForCurrentAssociationDefinition = FieldService.GetAllForAssociationDefinition(associationInstance.AssociationDefinition).Select(f => f.Id.Value).ToList();
                dicFieldForAssociationDefinition[associationInstance.AssociationDefinitionId.Value] = fieldsIdsForCurrentAssociationDefinition;
            }




            // Both the active language id and the default application language id are passed when
            // selecting the values for the definition's fields.
            var fieldValues = associationInstance.FieldValues.GetListForLanguageAndFieldIds(fieldsIdsForCurrentAssociationDefinition, exportParameter.ActiveLanguage.Id.Value, TranslationContext.GetDefaultApplicationLanguageId()).ToList();
            association.FieldsAndFieldValues = LoadFieldsAndFieldValuesFromRightsForAssociation(
                fieldValues, exportParameter.FieldValueEvaluator, ref dictValueListChoicesLabels, domainId);

            // Tracking fields are loaded only when ExportTrackingFields is set, using UserService
            // to resolve the users involved.
            if (exportParameter.ExportTrackingFields)
            {
                association.LoadTrackingFields(UserService, associationInstance);
            }

            return association;
        }


        /// <summary>
        /// Every field value passed in becomes exactly one entry, in the same order, holding its
        /// field id, display text and value id. No filtering happens here.
        /// </summary>
        private List<FieldAndFieldValueExport> LoadFieldsAndFieldValuesFromRightsForAssociation(List<FieldValue> fieldValues,
           IFieldValueEvaluator fieldValueEvaluator, ref Dictionary<long, string> dictValueListChoicesLabels, long domainId)
        {
            var listFieldsAndFieldValueExports = new List<FieldAndFieldValueExport>();

            foreach (var fieldValue in fieldValues)
            {

                var fieldAndFieldValueExport = new FieldAndFieldValueExport
                {
                    FieldId = fieldValue.FieldId.Value
                };

                // domainId is needed because predefined-list values are turned into labels from
                // the choices of that domain.
                fieldAndFieldValueExport.FieldValue = GetFieldValueString(fieldValue, fieldValueEvaluator, ref dictValueListChoicesLabels, domainId);
                fieldAndFieldValueExport.FieldValueId = fieldValue.Id;

                listFieldsAndFieldValueExports.Add(fieldAndFieldValueExport);

            }

            return listFieldsAndFieldValueExports;
        }


        /// <summary>
        /// Returns a map from metadata type id to the field ids to export.
        /// </summary>
        private Dictionary<long, List<long>> DefineFielIdsForMetadaTypeToExport(List<long> metadataTypeIds, List<DomainRoleMetadataFieldRights> fieldRights,
            long fieldCategoryInternalId, bool exportAllFields)
        {
            var dictMetadataFieldIds = new Dictionary<long, List<long>>();

            // Collects every field id that has any loaded right, whatever its role or domain. This
            // throws if a right has no field id.
            var fieldIdsRights = fieldRights.Select(drmr => drmr.FieldId.GetValueOrThrow("Unable to resolve field Id")).Distinct().ToList();


            foreach (var metadataTypeId in metadataTypeIds)
            {

                // A type id that appears twice is processed only once.
                if (!dictMetadataFieldIds.ContainsKey(metadataTypeId))
                {

                    var fields = FieldService.GetAllForMetadataTypeId(metadataTypeId);
                    List<long> fieldIdsToExport;


                    // With exportAllFields, every field of the type that has a right is exported.
                    if (exportAllFields)
                    {
                        fieldIdsToExport = fields.Where(f => fieldIdsRights.Contains(f.Id.Value)).Select(f => f.Id.Value).ToList();
                    }
                    else
                    {
                        // Otherwise, fields in the internal category are included even without a
                        // right. Main-label, composite-key and DisplayInAssociation fields are
                        // included only if they have a right. For example, a main-label field with
                        // no right is left out.
                        fieldIdsToExport = fields.Where(f => (f.FieldCategoryId == fieldCategoryInternalId ||
                        ((f.IsMainLabel || f.IsPartOfCompositeKey || f.DisplayInAssociation) && fieldIdsRights.Contains(f.Id.Value)))).Select(f => f.Id.Value).ToList();
                    }

                    

                    dictMetadataFieldIds[metadataTypeId] = fieldIdsToExport;

                }

            }


            return dictMetadataFieldIds;
        }
    }
}
