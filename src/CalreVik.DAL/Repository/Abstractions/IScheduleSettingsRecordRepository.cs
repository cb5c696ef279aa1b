/*
 * Read and create/update contract for ScheduleSettingsRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IScheduleSettingsRecordRepository : IReadDataRepository<ScheduleSettingsRecord>, ICreateUpdateDataRepository<ScheduleSettingsRecord>
    {
        public ScheduleSettingsRecord GetById(long id);
    }
}
