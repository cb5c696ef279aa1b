/*
 * Repository contract for help records: shared read and create/update operations, lookup by id,
 * and a single-record lookup by controller, action and area names.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IHelpRecordRepository : IReadDataRepository<HelpRecord>, ICreateUpdateDataRepository<HelpRecord>
{
    HelpRecord GetById(long id);

    HelpRecord GetByControllerActionAndArea(string controllerName, string actionName, string areaName);
}
