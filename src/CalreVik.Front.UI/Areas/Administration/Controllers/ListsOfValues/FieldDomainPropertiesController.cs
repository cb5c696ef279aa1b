/*
 * Serves the administration grid that attaches a value list to field and domain pairs. The grid
 * read loads each stored record into a view model and lets Kendo page, sort and filter the
 * in-memory list. Three lookup actions feed dependent dropdowns: an element (metadata type or
 * association definition), then its value-list fields, then a domain. The element and domain lists
 * are limited by the current user's rights, and each list can be narrowed by a case-insensitive
 * substring of its label. Create and delete hand off to the management service and turn its result
 * enum into grid rows or user notifications.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.ValueLists.FieldDomainProperties;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues.EditorTemplates;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Controllers.ListsOfValues;

[Area("Administration")]
[FeatureRequirement("Custom_ListOfValues")]
public class FieldDomainPropertiesController(
    IFieldDomainPropertiesManagementService fieldDomainPropertiesManagementService,
    IMetadataTypeService metadataTypeService,
    IFieldDomainPropertiesService fieldDomainPropertiesService,
    IFieldService fieldService,
    IDomainService domainService, 
    IUserSecurityService userSecurityService, 
    IActiveUserRightsProvider rightsProvider,
    IAssociationDefinitionService associationDefinitionService)
    : CalreVikControllerBase
{
    // GET: /Administration/FieldDomainProperties/GetFieldDomainPropertiesForValueList/
    public async Task<IActionResult> GetFieldDomainPropertiesForValueList(long valueListId,
        [DataSourceRequest] DataSourceRequest request)
    {
        // Each record gets a fresh view model whose Load resolves labels through the metadata
        // type, field and domain services; the list is materialized before Kendo processes it.
        var fieldDomainProperties = fieldDomainPropertiesService.GetAllByValueListId(valueListId).Select(lv =>
        {
            FieldDomainPropertiesViewModel vm = new FieldDomainPropertiesViewModel();

            vm.Load(lv, metadataTypeService, fieldService, domainService);

            return vm;
        }).ToList();

        // ToDataSourceResultAsync applies the request's paging, sorting, filtering and grouping to
        // the already loaded list.
        DataSourceResult result = await fieldDomainProperties.ToDataSourceResultAsync(request);

        return Json(result);
    }

    /// <summary>
    /// Lists the elements that own at least one PredefinedList field and that the user may reach,
    /// tagging each entry with its kind.
    /// </summary>
    public JsonResult GetMetadataTypes(string text)
    {
        var metadataType = new List<DropDownListViewModel>();
        var userRightMetadataTypes = new List<MetadataType>();
        var userRightAssociations = new List<AssociationDefinition>();
        var compare = System.Globalization.CultureInfo.InvariantCulture.CompareInfo;

        // CurrentMetadataTypeRights holds the ids of the metadata types the user may access; when
        // it is empty, no metadata type is offered.
        var userRightsMetadataTypes = rightsProvider.GetNavigationRights(false).CurrentMetadataTypeRights;
        if (userRightsMetadataTypes.Any())
        {
            var allowedMetadataTypesWithValueLists = fieldService.GetAll()
                .Where(f => f.DataType.Is("PredefinedList") && f.MetadataTypeId.HasValue).Select(f => f.MetadataTypeId.Value)
                .Distinct();

            // Keeps only ids that are both granted and carry a PredefinedList field, e.g. rights
            // {1,2,3} and fields on {2,3,5} give {2,3}.
            var allowedMetadataTypes = userRightsMetadataTypes.Intersect(allowedMetadataTypesWithValueLists);

            // The dropdown keeps the order of GetAllVisibleOrdered, and metadata types without an
            // Id are dropped.
            userRightMetadataTypes = metadataTypeService.GetAllVisibleOrdered()
                .Where(x => x.Id.HasValue && allowedMetadataTypes.Contains(x.Id.Value)).ToList();
        }

        // Association definitions are gated by the single customization-access flag rather than by
        // per-definition rights, and again only those owning a PredefinedList field are kept.
        if (rightsProvider.GetNavigationRights(false).HaveAssociationCustomizationAccess)
        {
            var associationDefinitionsWithValueLists = fieldService.GetAllOrdered()
                .Where(f => f.DataType.Is("PredefinedList") && f.AssociationDefinitionId.HasValue).Select(f => f.AssociationDefinitionId.Value).Distinct().ToList();

            userRightAssociations = associationDefinitionService.GetAll().Where(a => a.Id.HasValue && associationDefinitionsWithValueLists.Contains(a.Id.Value)).ToList();
        }
        
        

        // Metadata types come first, then association definitions; the third argument is the kind
        // string that GetFields compares elementType against.
        foreach (var type in userRightMetadataTypes)
        {
            metadataType.Add(new DropDownListViewModel(type.GetLabel(), type.Id.Value, "MetadataType"));
        }
        foreach (var type in userRightAssociations)
        {
            metadataType.Add(new DropDownListViewModel(type.GetLabel(), type.Id.Value, "AssociationDefinition"));
        }

        if (!string.IsNullOrEmpty(text))
        {
            // The text filter runs after both kinds are merged, so it applies to each entry; for
            // example "ord" matches "Orders" because the match is an ordinal, case-insensitive
            // substring test.
            metadataType = metadataType.Where(p => compare.IndexOf(p.EntityLabelName, text, System.Globalization.CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
        }

        return Json(metadataType);
    }

    /// <summary>
    /// Returns the value-list fields of the chosen element; elementType must equal "MetadataType"
    /// or "AssociationDefinition" exactly, and any other value yields an empty list.
    /// </summary>
    public JsonResult GetFields(long elementId, string text, string elementType)
    {
        var listOfFields = new List<DropDownListViewModel>();
        var compare = System.Globalization.CultureInfo.InvariantCulture.CompareInfo;
        var fields = new List<Field>();

        if (elementType == "MetadataType")
        {
            fields = fieldService.GetValueListFieldsForMetadataType(elementId).ToList();
        }

        if (elementType == "AssociationDefinition")
        {
            fields = fieldService.GetValueListFieldsForAssociationDefinition(elementId).ToList();
        }

        if (fields.Any())
        {
            foreach (var field in fields)
            {
                // Field entries carry an empty kind string, unlike the element dropdown.
                listOfFields.Add(new DropDownListViewModel(field.GetLabel(), field.Id.Value, string.Empty));
            }
        }

        if (!string.IsNullOrEmpty(text))
        {
            listOfFields = listOfFields.Where(p => compare.IndexOf(p.EntityLabelName, text, System.Globalization.CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
        }
        return Json(listOfFields);
    }

    /// <summary>
    /// Offers the domains the current navigation user belongs to, in the order given by
    /// GetAllOrdered; if the user has no domains, the list is empty.
    /// </summary>
    public IActionResult GetDomains(long fieldId, string text)
    {
        var listOfDomains = new List<DropDownListViewModel>();
        var domains = new List<Domain>();
        var compare = System.Globalization.CultureInfo.InvariantCulture.CompareInfo;
        // Filtering the ordered domain list by these ids keeps the service's order and drops
        // domains that have no Id.
        var userDomainsIds = userSecurityService.GetAllUserDomains(NavigationContextManager.User).Select(d => d.Id).ToList();

        if (userDomainsIds.Any())
        {
            domains = domainService.GetAllOrdered().Where(x => x.Id.HasValue && userDomainsIds.Contains(x.Id.Value))
                .ToList();
        }

        foreach (var domain in domains)
        {
            listOfDomains.Add(new DropDownListViewModel(domain.GetLabel(), domain.Id.Value, string.Empty));
        }

        if (!string.IsNullOrEmpty(text))
        {
            listOfDomains = listOfDomains.Where(p => compare.IndexOf(p.EntityLabelName, text, System.Globalization.CompareOptions.OrdinalIgnoreCase) >= 0).ToList();
        }
        return Json(listOfDomains);
    }

    // POST /Administration/FieldDomainProperties/CreateFieldDomainProperties/

    [HttpPost]
    public IActionResult CreateFieldDomainProperties([DataSourceRequest] DataSourceRequest request,
        FieldDomainPropertiesViewModel fieldDomainPropertiesViewModel, long valueListId)
    {
        UserNotification nfc = null;

        // A null model or an invalid ModelState skips saving, and the posted model is returned
        // along with the ModelState errors.
        if (fieldDomainPropertiesViewModel != null && ModelState.IsValid)
        {
            FieldDomainPropertiesResult result = fieldDomainPropertiesManagementService.Save(fieldDomainPropertiesViewModel.DomainId, 
                fieldDomainPropertiesViewModel.FieldId, valueListId);

            switch (result.FieldDomainPropertiesResultEnum)
            {
                case FieldDomainPropertiesResultEnum.AddSuccess:
                    // On success the server-assigned Id and labels are copied onto the model so
                    // the grid row reflects the stored record; the element label comes from the
                    // metadata type if present, otherwise from the association definition, and is
                    // null if neither exists.
                    fieldDomainPropertiesViewModel.Id = result.FieldDomainProperty.Id.Value;
                    fieldDomainPropertiesViewModel.ElementTypeLabelName =
                        result.FieldDomainProperty.MetadataType != null
                            ? result.FieldDomainProperty.MetadataType?.GetLabel()
                            : result.FieldDomainProperty.AssociationDefinition?.GetLabel();
                    fieldDomainPropertiesViewModel.FieldLabelName = result.FieldDomainProperty.Field.GetLabel();

                    // A saved record may have no domain; in that case DomainLabelName keeps its
                    // posted value.
                    if (result.FieldDomainProperty.Domain != null)
                    {
                        fieldDomainPropertiesViewModel.DomainLabelName = result.FieldDomainProperty.Domain.GetLabel();
                    }
                    break;
                // Conflict outcomes return HTTP 200 with an info notification in place of a
                // DataSourceResult, so the client has to tell the two response shapes apart.
                case FieldDomainPropertiesResultEnum.AlreadyExist:
                case FieldDomainPropertiesResultEnum.AlreadyExistAllDomains:
                case FieldDomainPropertiesResultEnum.OtherListAlreadyAssociatedForFieldForDomain:
                    nfc = new UserNotification("info", result.FieldDomainPropertiesResultEnum.GetDescription());
                    return Ok(nfc);

                // Failures also use a 200 response and differ from conflicts only by the "error"
                // severity.
                case FieldDomainPropertiesResultEnum.Error:
                case FieldDomainPropertiesResultEnum.NeedDefaultValueForList:
                    nfc = new UserNotification("error", result.FieldDomainPropertiesResultEnum.GetDescription());
                    return Ok(nfc);
            }
        }

        // Reached on success, on invalid input, or for a result value that the switch does not
        // handle; the grid receives a one-item result.
        return Json(new[] { fieldDomainPropertiesViewModel }.ToDataSourceResult(request, ModelState));
    }

    // POST /Administration/FieldDomainProperties/DeleteFieldDomainProperties/
    [HttpPost]
    public IActionResult DeleteFieldDomainProperties(List<long> selectedFieldDomainProperties, [DataSourceRequest] DataSourceRequest request)
    {
        // Each id is deleted on its own, and one id's outcome does not stop the loop; an empty
        // selection returns an empty array.
        List<UserNotification> userNotifications = new List<UserNotification>();

        foreach (var fieldDomainPropertyId in selectedFieldDomainProperties)
        {
            FieldDomainPropertiesResult result = null;

            result = fieldDomainPropertiesManagementService.Delete(fieldDomainPropertyId);

            UserNotification nfc = null;
            // The message text is the result enum's description, whichever severity is chosen
            // below.
            string message = result.FieldDomainPropertiesResultEnum.GetDescription();

            if (result.FieldDomainPropertiesResultEnum == FieldDomainPropertiesResultEnum.DeleteSuccess)
            {
                nfc = new UserNotification("success", message);
            }
            else if (result.FieldDomainPropertiesResultEnum == FieldDomainPropertiesResultEnum.Error)
            {
                nfc = new UserNotification("error", message);
            }
            else if (result.FieldDomainPropertiesResultEnum == FieldDomainPropertiesResultEnum.NonDeletable)
            {
                nfc = new UserNotification("info", message);
            }
            // A result other than DeleteSuccess, Error or NonDeletable leaves nfc
            // null, and that null entry is still added, so the client always gets one element per
            // submitted id, in request order.
            userNotifications.Add(nfc);
        }
        
        return Json(userNotifications);
    }
}
