/*
 * Declares data access for UserRolesRecord: inherited read and create/update operations, plus
 * lookup by record id and by role id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserRolesRecordRepository : IReadDataRepository<UserRolesRecord>, ICreateUpdateDataRepository<UserRolesRecord>
    {
        UserRolesRecord GetById(long id);

        /// <summary>
        /// Returns a sequence, so one role id can yield zero or several records.
        /// </summary>
        IEnumerable<UserRolesRecord> GetByRoleId(long id);
    }
}
