/*
 * Repository contract for application feature records: shared read and create/update operations,
 * lookups by id and by name, and a query by category.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IApplicationFeaturesRecordRepository : IReadDataRepository<ApplicationFeaturesRecord>, ICreateUpdateDataRepository<ApplicationFeaturesRecord>
{
    ApplicationFeaturesRecord GetById(long id);

    ApplicationFeaturesRecord GetByName(string name);

    /// <summary>
    /// categoryId is nullable, so null is a valid argument here.
    /// </summary>
    IEnumerable<ApplicationFeaturesRecord> GetByCategory(long? categoryId);
}
