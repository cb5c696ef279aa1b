/*
 * Repository contract for application feature category records: shared read and create/update
 * operations plus single-record lookups by long id and by name.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IApplicationFeatureCategoriesRepository : IReadDataRepository<ApplicationFeatureCategoriesRecord>, ICreateUpdateDataRepository<ApplicationFeatureCategoriesRecord>
{
    ApplicationFeatureCategoriesRecord GetById(long id);

    ApplicationFeatureCategoriesRecord GetByName(string name);
}
