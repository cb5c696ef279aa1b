/*
 * Declares one operation that sends mail from an AnalysisReportResult.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Abstractions
{
    public interface IAnalysisReportMailService
    {
        void SendMailAfterReport(AnalysisReportResult analysisReportResult);
    }
}
