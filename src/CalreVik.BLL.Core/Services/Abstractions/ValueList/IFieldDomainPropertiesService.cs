/*
 * Declares a contract over FieldDomainProperty entities. It combines plain load, save and physical
 * delete with lookups keyed by value list, field and an optional domain id, and pairs a ClearCache
 * call with the forceReload flag of GetById.
 */
using CalreVik.BLL.Core.Entities.ValueLists;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.ValueList
{
    public interface IFieldDomainPropertiesService
    {
        IEnumerable<FieldDomainProperty> GetAll();
        FieldDomainProperty GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();
        void Save(FieldDomainProperty fieldDomainProperty);
        void SaveList(IList<FieldDomainProperty> fieldDomainPropertys);
        void DeletePhysical(FieldDomainProperty fieldDomainProperty);
        void DeleteListPhysical(IList<FieldDomainProperty> fieldDomainProperties);

        IEnumerable<FieldDomainProperty> GetAllByValueListId(long valueListId);
        /// <summary>
        /// The two single-result FindBy overloads differ in shape: this one takes a value list id
        /// first, while the next takes a boolean in its place after the domain id. domainId is
        /// nullable in both.
        /// </summary>
        FieldDomainProperty FindBy(long valueListId, long fieldId, long? domainId);
        FieldDomainProperty FindBy(long fieldId, long? domainId, bool authorizedDefaultForDomain);
        /// <summary>
        /// Without a domain id, the same lookup returns a sequence instead of one entity.
        /// </summary>
        IEnumerable<FieldDomainProperty> FindBy(long valueListId, long fieldId);

        IEnumerable<FieldDomainProperty> FindByFieldId(long fieldId);
    }
}
