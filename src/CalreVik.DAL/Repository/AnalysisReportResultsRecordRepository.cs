/*
 * Repository for AnalysisReportResultsRecord rows in the CalreVik7Entities context, with create
 * and update operations from the shared base class.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AnalysisReportResultsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,AnalysisReportResultsRecord>
        , IAnalysisReportResultsRecordRepository
    {
        public AnalysisReportResultsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        /// <summary>
        /// Looks a record up by AnalysisReportResultId using the base GetFirst.
        /// </summary>
        public AnalysisReportResultsRecord GetById(long id)
            => base.GetFirst(e => e.AnalysisReportResultId == id);
    }
}
