/*
 * Builds the view model for a metadata list page from a metadata structure. Load fills the type's
 * view model, works out delete and edit rights, and records whether a workflow is active. It then
 * adds one grid column model for each visible field that the user's rights allow. Fields of
 * predefined-list type also get the labels of their value-list choices for the current domain.
 * Load appends to Fields, so it is meant to run once per instance.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Identity;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Identity.Abstractions;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Search.Parameters;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Cache.User;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Controllers.App.Templates.Language.Labels;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class MetadataListViewModel : CalreVikViewModelBase
    {
        public MetadataListViewModel()
        {
            Fields = new List<FieldGridViewModel>();
            States = new List<SelectListItem>();
        }

        public string? MenuKey { get; set; }

        public string? TypeIcon { get; set; }

        public MetadataTypeViewModel? MetadataType { get; set; }
        public List<FieldGridViewModel> Fields { get; set; }

        public bool HaveDeleteRight { get; private set; }
        public bool HaveEditionRight { get; private set; }
        public List<SelectListItem> States { get; set; }

        public bool HasActiveWorkflow { get; set; }

        public void Load(MetadataStructure metadataStructure, bool workFlowActive,
            IDomain domain, INavigationRightsCache navigationRights, IFieldRightsService fieldRightsService,
            IValueListChoicesManagementService valueListChoicesManagementService,
            IMetadataTypeManagementService metadataTypeManagementService)
        {
            MetadataType = new MetadataTypeViewModel();
            MetadataType.Load(metadataStructure.MetadataType); 
            
            // Delete is allowed only if every visible, non-internal category allows it; when there
            // are no such categories, All returns true and delete is granted.
            HaveDeleteRight = metadataStructure.FieldCategories
                .Where(c => c.FieldCategory.IsVisible && !c.FieldCategory.IsInternalCategory)
                .All(c => c.MetadataRights.AllowDelete);

            // Edit rights are checked for the active roles, limited to the current domain;
            // domain.Id must have a value, or .Value throws InvalidOperationException.
            HaveEditionRight = metadataTypeManagementService.CheckEditionRightsForMetadataType(
                metadataStructure.MetadataType, navigationRights, navigationRights.ActiveRolesId,
                new List<long>() { domain.Id!.Value });
            
            HasActiveWorkflow = workFlowActive;
            
            // Internal categories count as readable even without read right, so their fields can
            // reach the grid. This query is deferred and is enumerated again by each Contains call
            // below.
            IEnumerable<long?> fieldCategoryWithRightIds = metadataStructure.FieldCategories
                .Where(fc => fc.MetadataRights.AllowRead || fc.FieldCategory.IsInternalCategory).Select(fc => fc.FieldCategory.Id); 
            
            // The reference-field rights check runs only for fields that already pass the category
            // and visibility tests, because && short-circuits.
            IEnumerable<Field> fieldForGrid =
                metadataStructure.AllFields().Where(f =>
                    fieldCategoryWithRightIds.Contains(f.FieldCategoryId) &&
                    f.IsVisible &&
                    fieldRightsService.FilterWithRightOnReferenceFields(f, navigationRights,
                        navigationRights.ActiveRolesId, new List<long> { domain.Id!.Value }));

            foreach (var field in fieldForGrid)
            {
                var fgvm = new FieldGridViewModel();
                fgvm.Load(field);

                // Only fields whose DataType is exactly "PredefinedList" trigger a service call,
                // one per such field, to fetch choice labels.
                if (fgvm.DataType == "PredefinedList")
                {
                    var possibleValueLists = valueListChoicesManagementService.GetAllValueListChoicesForFieldAndDomain(
                        field.Id.GetValueOrThrow(null), new List<long> { domain.Id.GetValueOrThrow("Impossible to retrieve the ID of the current domain") });
                    

                    fgvm.AllPossibleValueListChoices =
                        possibleValueLists.Select(vlc => vlc.GetLabel()).ToList();
                }
                
                Fields.Add(fgvm);
            }
        }

    }
}
