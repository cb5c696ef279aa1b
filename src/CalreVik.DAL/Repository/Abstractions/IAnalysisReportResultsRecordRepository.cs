/*
 * Repository contract for analysis report result records: shared read and create/update operations
 * plus lookup by long id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAnalysisReportResultsRecordRepository : IReadDataRepository<AnalysisReportResultsRecord>, ICreateUpdateDataRepository<AnalysisReportResultsRecord>
{
    AnalysisReportResultsRecord GetById(long id);
}
