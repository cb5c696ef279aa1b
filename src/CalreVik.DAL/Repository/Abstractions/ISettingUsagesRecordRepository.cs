/*
 * Read and create/update contract for SettingUsagesRecord that also implements
 * IParameterElementGet, so it must supply GetByInternalName.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ISettingUsagesRecordRepository : IReadDataRepository<SettingUsagesRecord>, ICreateUpdateDataRepository<SettingUsagesRecord>, IParameterElementGet<SettingUsagesRecord>
    {
        public SettingUsagesRecord GetById(long id);
    }
}
