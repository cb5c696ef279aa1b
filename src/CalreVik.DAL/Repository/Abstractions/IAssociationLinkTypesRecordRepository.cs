/*
 * Repository contract for association link type records: shared read and create/update operations
 * plus lookups by id and name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationLinkTypesRecordRepository : IReadDataRepository<AssociationLinkTypesRecord>, ICreateUpdateDataRepository<AssociationLinkTypesRecord>
{
    AssociationLinkTypesRecord GetById(long id);
    AssociationLinkTypesRecord GetByName(string name);
}
