/*
 * Persistence for analysis report results: list all, fetch by id or metadata id, save singly or as
 * a list, and physically delete by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IAnalysisReportResultService
{
    IList<AnalysisReportResult> GetAll();
    /// <summary>
    /// allowNonExisting defaults to true here, unlike the menu and domain services, where it
    /// defaults to false; the return type is nullable.
    /// </summary>
    AnalysisReportResult? GetById(long id, bool allowNonExisting = true);
    void Save(AnalysisReportResult analysisReportResult);
    void SaveList(IList<AnalysisReportResult> analysisReportResults);
    void DeletePhysical(AnalysisReportResult analysisReportResult);
    void DeletePhysical(long analysisReportResultId);
    void DeleteListPhysical(IList<AnalysisReportResult> analysisReportResults);
    AnalysisReportResult? GetByMetadataId(long metadataId);
}
