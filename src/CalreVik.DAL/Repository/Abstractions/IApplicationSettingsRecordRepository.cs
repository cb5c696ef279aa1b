/*
 * Repository contract for application setting records: shared read and create/update operations,
 * plus single-record lookups by id and by setting definition id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IApplicationSettingsRecordRepository : IReadDataRepository<ApplicationSettingsRecord>, ICreateUpdateDataRepository<ApplicationSettingsRecord>
{
    ApplicationSettingsRecord GetById(long id);
    ApplicationSettingsRecord GetForDefinition(long settingDefinitionId);
}
