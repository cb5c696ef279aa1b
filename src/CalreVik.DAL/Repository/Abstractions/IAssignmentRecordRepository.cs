/*
 * Repository contract for assignment records, adding the deletable-entity read interface to the
 * shared read and create/update operations, plus lookup by id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssignmentRecordRepository : IReadDataRepository<AssignmentRecord>, ICreateUpdateDataRepository<AssignmentRecord>, IReadDeletableEntityRepository<AssignmentRecord>
{
    AssignmentRecord GetById(long id);
}
