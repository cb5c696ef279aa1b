/*
 * Contract with one method that builds an AnalysisReportResult from a required ideFrom id and an
 * optional, nullable userId.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.BusinessReport
{
    [Contract]
    public interface IBusinessReportService
    {
        AnalysisReportResult GenerateReport(long ideFrom, long? userId);
    }
}
