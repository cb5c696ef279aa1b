/*
 * Repository contract for export file records: shared read and create/update operations, lookup by
 * id, and a list by user id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IExportFilesRecordRepository : IReadDataRepository<ExportFilesRecord>, ICreateUpdateDataRepository<ExportFilesRecord>
{
    ExportFilesRecord GetById(long id);

    List<ExportFilesRecord> GetByUserId(long userId);
}
