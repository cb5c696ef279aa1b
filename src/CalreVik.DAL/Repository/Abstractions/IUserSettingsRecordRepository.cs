/*
 * Declares data access for UserSettingsRecord: inherited read and create/update operations, plus
 * lookups by id, by user and by definition.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserSettingsRecordRepository : IReadDataRepository<UserSettingsRecord>, ICreateUpdateDataRepository<UserSettingsRecord>
    {
        UserSettingsRecord GetById(long id);

        List<UserSettingsRecord> GetByUserId(long userIdValue);

        /// <summary>
        /// Takes a setting definition id and a user id and returns a single record for that pair.
        /// </summary>
        UserSettingsRecord GetForDefinition(long settingDefinitionId, long userId);
    }
}
