/*
 * Decides which fields a user may read, using the cached domain, role and metadata rights.
 * FilterWithRightOnReferenceFields lets through every field that is not a parent reference. For a
 * parent reference it needs a readable right that matches the referenced field's metadata type and
 * category for an active role and domain. GetAllFieldsRightsForMetadataInstances reads each
 * instance's domain from its type's domain field, then hands over to
 * GetAllFieldRightsForRolesDomainsAndMetadataTypes. That method pairs each field of the given
 * types with each readable right that matches its category and type.
 */
using LinqKit;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.Fields;

public class FieldRightsService : IFieldRightsService
{
    private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;
    private readonly IFieldService _fieldService;
    private readonly IFieldValueSearchService _fieldValueSearchService;
    private readonly IMetadataTypeService _metadataTypeService;

    public FieldRightsService(IReferenceFieldTransformationManager referenceFieldTransformationManager,
                              IFieldService fieldService,
                              IFieldValueSearchService fieldSearchService,
                              IMetadataTypeService metadataTypeService)
    {
        _referenceFieldTransformationManager = referenceFieldTransformationManager;
        _fieldService = fieldService;
        _fieldValueSearchService = fieldSearchService;
        _metadataTypeService = metadataTypeService;
    }
 
    public bool FilterWithRightOnReferenceFields(Field field, 
                                                 INavigationRightsCache navigationRights, 
                                                 List<long> activeRoleIds, 
                                                 List<long> domainIds)
    {
        // Fields that are not parent references are not restricted here, so they always pass.
        if(!field.DataType.IsParentReferenceField())
        {
            return true;
        }

        var referencedField = _referenceFieldTransformationManager.GetParentFieldByReferenceField(field.ReferenceField);

        // A reference whose parent field cannot be resolved is treated as unreadable.
        if(referencedField == null)
        {
            return false;
        }

        // Because && stops early, DomainId.Value and RoleId.Value are read only for rights with
        // AllowRead, so a null there throws only on readable rights.
        var rightIsOk = navigationRights.AllUserDomainRoleMetadataRights.Any(drmr =>
        {
            return drmr.AllowRead &&
                   domainIds.Contains(drmr.DomainId.Value) && 
                   drmr.MetadataTypeId == referencedField.MetadataTypeId &&
                   drmr.FieldCategoryId == referencedField.FieldCategoryId &&
                   activeRoleIds.Contains(drmr.RoleId.Value);
        });

        return rightIsOk;
    }
    
    public List<DomainRoleMetadataFieldRights> GetAllFieldsRightsForMetadataInstances(
        List<MetadataInstance> metadataInstances,
        INavigationRightsCache rights,
        List<long> selectedRoleIds)
    {
        // Distinct type ids mean each type's domain field is looked up once. A null MetadataTypeId
        // throws.
        var metadataTypeIds = metadataInstances.Select(m => m.MetadataTypeId.GetValueOrThrow()).Distinct().ToList();
        
        var fieldIds = new List<long>();
        
        foreach(var metadataTypeId in metadataTypeIds)
        {
            var mdt = _metadataTypeService.GetById(metadataTypeId, false, false);
            var domainField = _fieldService.GetDomainField(mdt, false);
            
            fieldIds.Add(domainField.Id!.Value);
        }

        var metadataIds = metadataInstances.Select(m => m.Id!.Value).ToList();
        
        var fieldValues = _fieldValueSearchService.GetAllNonDeletedForMetadataIdsAndFieldIds(metadataIds, fieldIds);

        // Domain field values hold domain ids as text and are parsed with long.Parse, so a
        // non-numeric value throws. For example, "3", "3" and "5" give [3, 5]. The ids from all
        // instances are pooled, so rights are matched against every domain found, not per
        // instance.
        var domainIds = fieldValues.Select(fv => long.Parse(fv.Value)).Distinct().ToList();
        
        return GetAllFieldRightsForRolesDomainsAndMetadataTypes(rights, selectedRoleIds, domainIds, metadataTypeIds);
    }

    public List<DomainRoleMetadataFieldRights> GetAllFieldRightsForRolesDomainsAndMetadataTypes(
        INavigationRightsCache rights,
        List<long> selectedRoleIds,
        List<long> domainIds,
        List<long> metadataTypeIds)
    {
        var fields = new List<Field>();
        
        foreach(var metadataTypeId in metadataTypeIds)
        {
            // Fields of all the given types are collected into one list before the join.
            fields.AddRange(_fieldService.GetAllForMetadataTypeId(metadataTypeId));
        }

        var matchingMetadataRights = rights.AllUserDomainRoleMetadataRights.Where(drmr =>
        {
            // GetValueOrThrow runs before AllowRead is checked, so a null type, role or domain id
            // throws even on rights that do not allow reading.
            return metadataTypeIds.Contains(drmr.MetadataTypeId.GetValueOrThrow()) &&
                   selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow()) &&
                   domainIds.Contains(drmr.DomainId.GetValueOrThrow()) &&
                   drmr.AllowRead;
        }).ToList();


        // The join matches on the pair of category and metadata type. Anonymous types compare by
        // value, so the two ids must both be equal. A field gets one row per matching right: 2
        // roles across 3 domains give 6 rows. A field with no matching right is left out, and
        // every row has AllowRead true because of the filter above.
        return fields.Join(matchingMetadataRights,
                           field => new
                           {
                               CategoryId = field.FieldCategoryId,
                               MetadataTypeId = field.MetadataTypeId
                           },
                           mtrr => new
                           {
                               CategoryId = mtrr.FieldCategoryId,
                               MetadataTypeId = mtrr.MetadataTypeId
                           },
                           (field, mtrr) => new DomainRoleMetadataFieldRights()
                           {
                               FieldId = field.Id,
                               FieldCategoryId = field.FieldCategoryId,
                               MetadataTypeId = field.MetadataTypeId,
                               RoleId = mtrr.RoleId,
                               DomainId = mtrr.DomainId,
                               AllowRead = mtrr.AllowRead,
                               AllowEdition = mtrr.AllowEdition,
                               AllowExtendedEdition = mtrr.AllowExtendedEdition,
                               AllowDelete = mtrr.AllowDelete,
                           })
                   .ToList();
    }
}
