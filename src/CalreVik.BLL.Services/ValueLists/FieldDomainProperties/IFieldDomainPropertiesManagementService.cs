using System.Collections.Generic;

namespace CalreVik.BLL.Services.ValueLists.FieldDomainProperties;

/// <summary>
/// A null domainId is accepted wherever a domain is passed.
/// </summary>
public interface IFieldDomainPropertiesManagementService
{
    /// <summary>
    /// Batch overload; it returns nothing.
    /// </summary>
    void Save(IEnumerable<DomainsByField> domainsByFields, long valueListId);

    /// <summary>
    /// id defaults to null.
    /// </summary>
    FieldDomainPropertiesResult Save(long? domainId, long fieldId, long valueListId, long? id = null);
    
    /// <summary>
    /// Physical removal, as opposed to Delete.
    /// </summary>
    FieldDomainPropertiesResult PhysicalDelete(long? domainId, long fieldId, long valueListId);

    FieldDomainPropertiesResult Delete(long? fieldDomainPropertiesId);
    
    /// <summary>
    /// Remove a field from all domain value list
    /// </summary>
    /// <param name="fieldId"></param>
    /// <param name="valueListId"></param>
    /// <returns></returns>
    IEnumerable<FieldDomainPropertiesResult> PhysicalDeleteForAllDomains(long fieldId, long valueListId);
}
