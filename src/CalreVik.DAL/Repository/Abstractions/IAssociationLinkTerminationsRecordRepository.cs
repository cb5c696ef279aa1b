/*
 * Repository contract for association link termination records: shared read and create/update
 * operations plus single-record lookups by id and by name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationLinkTerminationsRecordRepository : IReadDataRepository<AssociationLinkTerminationsRecord>, ICreateUpdateDataRepository<AssociationLinkTerminationsRecord>
{
    AssociationLinkTerminationsRecord GetById(long id);
    AssociationLinkTerminationsRecord GetByName(string name);
}
