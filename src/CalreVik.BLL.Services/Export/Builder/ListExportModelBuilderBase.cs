/*
 * Builds the per-instance rows of a list export by turning a metadata instance's field values into
 * FieldAndFieldValueExport entries, each placed by its position in the requested field list.
 * GetInternalFieldCategoryId, GetAllowedStateIds, LoadAllDomainLabels and GetParentFields produce
 * inputs that LoadMetadataWithFieldValues takes as parameters. That method selects the instance's
 * field values for the language, resolves each value's text under field-category and domain read
 * rights, and appends parent-reference values found by walking the instance hierarchy upward. It
 * also adds tracking fields and the workflow state label when the export parameter asks for them.
 * The value-list choice label dictionary is passed by ref through every call down to
 * GetFieldValueString.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;

namespace CalreVik.BLL.Services.Export.Builder
{
    /// <summary>
    /// Base class of all export list model builder
    /// </summary>
    public abstract class ListExportModelBuilderBase : ExportModelBuilder
    {
        protected readonly IFieldRightsService FieldRightsService;
        protected readonly IFieldCategoryService FieldCategoryService;
        protected readonly IUserService UserService;
        protected readonly IWorkflowEngine WorkflowEngine;
        private readonly IMetadataInstanceHierarchyService _metadataInstanceHierarchyService;
        private readonly IDomainService _domainService;
        protected ListExportModelBuilderBase(IFieldRightsService fieldRightsService,
            IFieldCategoryService fieldCategoryService,
            IUserService userService,
            IWorkflowEngine workflowEngine,
            IValueListChoicesManagementService valueListChoicesManagementService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            ITranslationContext translationContext,
            IDomainService domainService,
            IFieldService fieldService)
            :base(valueListChoicesManagementService, fieldService, translationContext)
        {
            FieldRightsService = fieldRightsService;
            FieldCategoryService = fieldCategoryService;
            UserService = userService;
            WorkflowEngine = workflowEngine;
            _metadataInstanceHierarchyService = metadataInstanceHierarchyService;
            _domainService = domainService;
        }
        /// <summary>
        /// Looks the category up by the fixed name "Internal"; Id.Value requires that category to
        /// exist with an id, or the call throws.
        /// </summary>
        protected long GetInternalFieldCategoryId()
        {
            return FieldCategoryService.GetByName("Internal").Id.Value;
        }
        /// <summary>
        /// Resolves the acting user, asks the workflow engine for the states that user may see, and
        /// materializes them as a list for the hierarchy criteria.
        /// </summary>
        protected  List<long> GetAllowedStateIds(long actingUserId)
        {
            var actingUser = UserService.GetById(actingUserId);
            var res = WorkflowEngine.GetAllowedState(actingUser);
            return res.ToList();
        }
        /// <summary>
        /// Issues one domain lookup per distinct domain id in the rights. For example, rights on
        /// domains 3, 3 and 7 give two lookups and the map {3: label, 7: label}.
        /// </summary>
        protected Dictionary<long, string> LoadAllDomainLabels(List<DomainRoleMetadataFieldRights> fieldRights)
        {
            return fieldRights.Select(fr=>fr.DomainId.Value).Distinct().ToList().Select(id=> _domainService.GetById(id)).ToList().ToDictionary(d=> d.Id.Value, d=> d.GetLabel());
        }
        /// <summary>
        /// Returns the parent-reference fields per metadata type that are both readable and
        /// exported. Types with no such field get no entry.
        /// </summary>
        protected Dictionary<long, List<Field>> GetParentFields(List<DomainRoleMetadataFieldRights> fieldsRights, Dictionary<long, List<long>> dictFieldForMetadataType)
        {
            var dictFields = new Dictionary<long, List<Field>>();
            // Readability is checked across all rights together here; the per-type filter below
            // then narrows the result.
            var fieldForReadIds = fieldsRights.Where(fr=> fr.AllowRead).Select(fr=> fr.FieldId.Value).ToList();
            var parentFieldsQueryable = FieldService.GetByIds(fieldForReadIds).Where(f=> f.DataType.IsParentReferenceField());
            foreach(var gr in fieldsRights.GroupBy(fr=> fr.MetadataTypeId))
            {
                var metadataTypeId = gr.Key.Value;
                var fieldIdsToExport = gr.ToList().Select(fr=> fr.FieldId.Value).ToList();
                // A caller restriction on a type replaces the field ids taken from that type's
                // rights. For example, rights on fields 4, 6 and 9 with a restriction of [6] keep
                // only parent field 6.
                if(dictFieldForMetadataType.Any() && dictFieldForMetadataType.ContainsKey(metadataTypeId))
                {
                    fieldIdsToExport = dictFieldForMetadataType[metadataTypeId];
                }
                var parentFields = parentFieldsQueryable.Where(pf=> (pf.MetadataTypeId == metadataTypeId) && fieldIdsToExport.Contains(pf.Id.Value)).ToList();
                if (parentFields.Any() && !dictFields.ContainsKey(metadataTypeId))
                {
                    dictFields.Add(metadataTypeId, parentFields);
                }
            }
            return dictFields;
        }
        protected MetadataExport LoadMetadataWithFieldValues(MetadataInstance metadataInstance, 
            ExportParameter exportParameter,
            List<long> fieldIdsToExport,
            Dictionary<long,string> allDomainLabels,
            Dictionary<long, List<long>> dictFieldForMetadataType,
            List<DomainRoleMetadataFieldRights> fieldRights,
            long fieldCategoryInternalId,
            ref Dictionary<long,string> dictValueListChoicesLabels,
            Dictionary<long, List<Field>> dictParentFieldsForMetadataType,
            List<long> allowedStateIds,
            ILanguage language)
        {
            //initializing the MetadataExport
            var metadataExport = new MetadataExport
            {
                MetadataId = metadataInstance.Id.Value,
                MetadataTypeId = metadataInstance.MetadataTypeId.Value
            };
            // These values are already filtered by language and by any column restriction for this
            // instance's type.
            var fieldValues = GetFieldValuesToExportForMetadataInstance(metadataInstance, exportParameter.ActiveLanguage.Id.Value, dictFieldForMetadataType);
            // Types with no parent fields get an empty list, which makes the hierarchy lookup
            // later return nothing.
            var parentFields = dictParentFieldsForMetadataType.ContainsKey(metadataInstance.MetadataTypeId.Value) ? dictParentFieldsForMetadataType[metadataInstance.MetadataTypeId.Value] : new List<Field>();
            // Maps each requested field id to its position, so [12, 5, 9] becomes {12: 0, 5: 1, 9:
            // 2}. ToDictionary throws on a repeated id, so FieldIdsToExport must not repeat one.
            var dictFieldsOrder = exportParameter.FieldIdsToExport.Select((fieldId, index)=> new {fieldId=fieldId, index=index}).ToDictionary(x=> x.fieldId, x=> x.index);
            metadataExport.FieldsAndFieldValues = LoadFieldsAndFieldValuesFromRights(fieldValues, parentFields, fieldRights, metadataInstance, fieldCategoryInternalId, allDomainLabels, exportParameter.FieldValueEvaluator, ref dictValueListChoicesLabels, exportParameter.Rights, exportParameter.RoleIds, allowedStateIds, language, dictFieldsOrder);
            if (exportParameter.ExportTrackingFields)
            {
                //Load all creation, last update tracking fields. Not depending from parameters
                metadataExport.LoadTrackingFields(UserService, metadataInstance);
            }
            // The label is set only when it was requested and the instance has a state; otherwise
            // StateLabel keeps its default.
            if(exportParameter.ExportWorkflowState && metadataInstance.State != null)
            {
                metadataExport.StateLabel = metadataInstance.State.GetLabel();
            }
            return metadataExport;
        }
        protected List<FieldAndFieldValueExport> LoadFieldsAndFieldValuesFromRights(List<FieldValue> fieldValues, List<Field> parentFields, List<DomainRoleMetadataFieldRights> fieldsRights, MetadataInstance metadataInstance, 
            long fieldCategoryInternalId, Dictionary<long, string> domainLabels, IFieldValueEvaluator fieldValueEvaluator, ref Dictionary<long, string> dictValueListChoicesLabels, INavigationRightsCache navigationRights, List<long> roleIds, List<long> allowedStateIds, ILanguage language, Dictionary<long,int> fieldsOrder)
        {
            // The instance's domain drives every rights check and the domain-label lookup below.
            long metadataDomainId = metadataInstance.GetDomainId().Value;
            var res = new List<FieldAndFieldValueExport>();
            foreach (var fieldValue in fieldValues)
            {
                // A field missing from the order map gets DisplayOrder 0, the same position as the
                // first requested field.
                var fieldAndFieldValue = new FieldAndFieldValueExport
                {
                    FieldId = fieldValue.FieldId.Value,
                    DisplayOrder = fieldsOrder.ContainsKey(fieldValue.FieldId.Value) ? fieldsOrder[fieldValue.FieldId.Value] : 0
                };
                // Fields in the internal category skip the rights check and are always filled.
                if (fieldValue.Field.FieldCategoryId == fieldCategoryInternalId)
                {
                    // The domain id field is shown as the domain's label, or as an empty string
                    // when that domain's label was not loaded.
                    if (fieldValue.Field.IsDomainIdField)
                    {
                        fieldAndFieldValue.FieldValue = domainLabels.ContainsKey(metadataDomainId) ? domainLabels[metadataDomainId] : "";
                    }
                    else
                    {
                        fieldAndFieldValue.FieldValue = GetFieldValueString(fieldValue, fieldValueEvaluator, ref dictValueListChoicesLabels, metadataDomainId);
                    }
                    fieldAndFieldValue.FieldValueId = fieldValue.Id;
                }
                else if(fieldsRights.Where(fr=> fr.FieldId == fieldValue.FieldId && fr.DomainId == metadataDomainId && fr.AllowRead).ToList().Any())
                {
                    //we have more a read right for the field / domain
                    fieldAndFieldValue.FieldValue = GetFieldValueString(fieldValue, fieldValueEvaluator, ref dictValueListChoicesLabels, metadataDomainId);
                    fieldAndFieldValue.FieldValueId = fieldValue.Id;
                }
                // Every field value yields an entry. Entries without an internal category or a
                // read right on this domain carry only FieldId and DisplayOrder, and their
                // FieldValue stays unset.
                res.Add(fieldAndFieldValue);
            }
            //we get the parent references
            var parents = GetMetadataInstanceParents(metadataInstance, parentFields, navigationRights, roleIds, allowedStateIds);
            // Parent entries are added only when the hierarchy returned at least one entry.
            if (parents.Any())
            {
                foreach (var parentField in parentFields)
                {
                    //for each parent field, we'll access the instance
                    var fieldAndFieldValueExport = new FieldAndFieldValueExport
                    {
                        FieldId = parentField.Id.Value,
                        DisplayOrder = fieldsOrder.ContainsKey(parentField.Id.Value) ? fieldsOrder[parentField.Id.Value]: 0
                    };
                    // The evaluator receives the whole level-keyed parent map and picks the value
                    // for this field; its out value is discarded.
                    fieldAndFieldValueExport.FieldValue = fieldValueEvaluator.GetReferenceFieldValue(parentField, parents, language, out _);
                    res.Add(fieldAndFieldValueExport);
                }
            }
            return res;
        }
        /// <summary>
        /// Searches the hierarchy bottom to top, limited by the user's domain-role-metadata rights
        /// and the allowed workflow states, then groups the visible parents under int keys. When
        /// there are no parent fields it returns an empty map without calling the hierarchy
        /// service.
        /// </summary>
        private Dictionary<int, List<MetadataInstance>> GetMetadataInstanceParents(MetadataInstance metadataInstance, List<Field> parentFields, INavigationRightsCache rights, List<long> roleIds, List<long> allowedStateIds)
        {
            var res = new Dictionary<int, List<MetadataInstance>>();
            if (parentFields.Any()) //if the current metadata type has parents
            {
                var criteria = new MetadataInstanceHierarchyCriteria
                {
                    SearchDirection =
                        AssociationHierarchySearchDirection.BottomToTop,
                    DomainRoleMetadataRights = rights.AllUserDomainRoleMetadataRights
                };
                criteria.ActivateParentToChild();
                criteria.AllowedStateIds = allowedStateIds;
                var metadataInstanceHierarchy = _metadataInstanceHierarchyService.GetHierarchyForMetadataInstance(criteria, metadataInstance);
                // The role ids are applied again here, so parents outside the user's rights are
                // left out of the result.
                res = _metadataInstanceHierarchyService.GetMetadataInstanceParentsWithLevel(metadataInstanceHierarchy, rights.AllUserDomainRoleMetadataRights, roleIds);
            }
            return res;
        }

        /// <summary>
        /// Takes the instance's values for the active language, with the default application
        /// language id also passed in.
        /// </summary>
        protected List<FieldValue> GetFieldValuesToExportForMetadataInstance(MetadataInstance metadataInstance, long activeLanguageId, Dictionary<long, List<long>> dictFieldForMetadataType)
        {
            IEnumerable<FieldValue> fieldValues = metadataInstance.FieldValues.GetListForLanguage(activeLanguageId, TranslationContext.GetDefaultApplicationLanguageId());
            // When the type has a column restriction, values are kept only for listed fields and
            // sorted by their position in the list. For example, restriction [8, 3] and values for
            // fields 3, 5 and 8 give 8 then 3. Types without a restriction keep all values in the
            // order GetListForLanguage returned them.
            if (dictFieldForMetadataType.ContainsKey(metadataInstance.MetadataTypeId.Value))
            {
                var fieldIds = dictFieldForMetadataType[metadataInstance.MetadataTypeId.Value];
                //for metadata types that have a filter on specific properties to export
                fieldValues = fieldValues.Where(fv => fieldIds.Contains(fv.FieldId.Value)).OrderBy(fv=> fieldIds.IndexOf(fv.FieldId.Value));
            }
            return fieldValues.ToList();
        }
    }
}
