/*
 * Shapes a metadata type's structure into the data for a list page: the type itself, the caller's
 * rights flags and the grid columns the user may see. The constructor starts the column and state
 * lists empty; Load then sets the rest, reading rights and value-list choices through the services
 * it is passed.
 */
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.NavigationContext;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.ValueLists.Choices;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.Front.UI.Areas.AdvancedModule.Models.Metadata;
using Microsoft.AspNetCore.Http;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class MetadataListViewModel : CalreVikViewModelBase
    {
        public MetadataListViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            Fields = new List<FieldGridViewModel>();
            States = new List<SelectListItem>();
        }

        public string MenuKey { get; set; }
        public string TypeIcon { get; set; }
        public MetadataTypeViewModel MetadataType { get; set; }
        public DomainSelectorViewModel DomainSelector { get; set; }
        public List<FieldGridViewModel> Fields { get; set; }
        public List<SelectListItem> States { get; set; }


        public void Load(MetadataStructure metadataStructure, bool workFlowActive, IDomain domain,
            INavigationRightsCache navigationRights, List<long> domainIdsToTransfert, List<long> domainIdsWithDeletionRights,
            IFieldRightsService fieldRightsService, IValueListChoicesManagementService valueListChoicesManagementService,
            IMetadataTypeManagementService metadataTypeManagementService)
        {
            MetadataType = new MetadataTypeViewModel();
            MetadataType.Load(metadataStructure.MetadataType);

            // The edition right is checked for the current domain alone, passed as a one-item
            // list.
            HaveEditionRight = metadataTypeManagementService.CheckCreationRightsForMetadataType(metadataStructure.MetadataType, navigationRights, navigationRights.ActiveRolesId, new List<long> { domain.Id!.Value });
            AbleToDelete = domainIdsWithDeletionRights.Any();
            // Transfer is offered only when two or more domains are listed, so a count of 1 gives
            // false.
            AbleToTransfer = domainIdsToTransfert.Count >= 2;
            HasActiveWorkflow = workFlowActive;

            // Keeps readable categories plus internal ones; the query is deferred, so it is run
            // again for each Contains call below.
            var fieldCategoryWithRightIds = metadataStructure.FieldCategories
                                                .Where(fc => fc.MetadataRights.AllowRead || fc.FieldCategory.IsInternalCategory)
                                                .Select(fc => fc.FieldCategory.Id);

            // Because && binds tighter than ||, a field named DomainId passes whatever its
            // category, visibility or reference rights, while every other field needs all three
            // checks.
            foreach (var field in metadataStructure.AllFields().Where(f => 
                                        f.InternalName == "DomainId" ||
                                        fieldCategoryWithRightIds.Contains(f.FieldCategoryId) && f.IsVisible &&
                                        fieldRightsService.FilterWithRightOnReferenceFields(f, navigationRights, navigationRights.ActiveRolesId, new List<long> { domain.Id!.Value }))
            )
            {
                FieldGridViewModel fieldGridViewModel = new FieldGridViewModel();
                fieldGridViewModel.Load(field);

                // The DomainId column carries the current domain's label instead of choices and is
                // inserted at index 0, so it leads the grid whatever the field order.
                if(fieldGridViewModel.InternalName == "DomainId")
                {
                    fieldGridViewModel.AllPossibleValueListChoices = domain!.GetLabel(null);
                    Fields.Insert(0, fieldGridViewModel);
                    continue;
                }

                // For predefined lists the choices valid in the current domain are joined into one
                // string, so labels A and B become "A$_SEP_$B".
                if (fieldGridViewModel.DataType == "PredefinedList")
                {
                    var listOfValueListChoices = valueListChoicesManagementService.GetAllValueListChoicesForFieldAndDomain(field.Id.GetValueOrThrow(), new List<long> { domain!.Id.GetValueOrThrow("Impossible to retrieve the ID of the current domain") });
                    fieldGridViewModel.AllPossibleValueListChoices = string.Join("$_SEP_$", listOfValueListChoices.Select(vlc => vlc.GetLabel()));
                }

                Fields.Add(fieldGridViewModel);
            }
        }
        public bool AbleToDelete { get; private set; }
        public bool HaveEditionRight { get; private set; }
        public bool AbleToTransfer { get; set; }
        public bool HasActiveWorkflow { get; set; }
        public long ActiveLanguageId { get; set; }
        public long ActiveDomainId { get; set; }
    }
} 
