/*
 * Repository for export file records, looked up by key or by creating user.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// ExportFilesRecord EF repository.
/// </summary>
public class ExportFilesRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, ExportFilesRecord>(contextProvider),
        IExportFilesRecordRepository
{
    public ExportFilesRecord GetById(long id) => GetFirst(e => e.ExportFileId == id);

    /// <summary>
    /// The user filter is on CreationUserId, so this lists the files that user created.
    /// </summary>
    public List<ExportFilesRecord> GetByUserId(long userId) => GetList(e => e.CreationUserId == userId);
}
