/*
 * Repository contract for association definition records: shared read, create/update and
 * deletable-entity read interfaces, plus a lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationDefinitionsRecordRepository : IReadDataRepository<AssociationDefinitionsRecord>, ICreateUpdateDataRepository<AssociationDefinitionsRecord>, IReadDeletableEntityRepository<AssociationDefinitionsRecord>
{
    AssociationDefinitionsRecord GetById(long id);
}
