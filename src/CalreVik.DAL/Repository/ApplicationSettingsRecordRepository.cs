/*
 * Repository for ApplicationSettingsRecord rows in the CalreVik7Entities context, with lookups by
 * id or by setting definition.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class ApplicationSettingsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ApplicationSettingsRecord>
        , IApplicationSettingsRecordRepository
    {
        public ApplicationSettingsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public ApplicationSettingsRecord GetById(long id)
            => base.GetFirst(e => e.ApplicationSettingId == id);
        /// <summary>
        /// Returns the first setting whose SettingDefinitionId matches the given definition.
        /// </summary>
        public ApplicationSettingsRecord GetForDefinition(long settingDefinitionId)
            => base.GetFirst(e => e.SettingDefinitionId == settingDefinitionId);
    }
}
