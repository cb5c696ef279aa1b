/*
 * Copies an analysis report result between its business entity and its DTO in both directions,
 * field by field. Map and ReverseMap each create a fresh target and hand it to the matching
 * ToInstance method, so the copied fields are listed once per direction. Both directions copy the
 * same six fields, so a round trip keeps them all.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class AnalysisReportResultBLLToDTOMapper : BaseMapper<AnalysisReportResult, AnalysisReportResultDTO>
{
    public override AnalysisReportResultDTO Map(AnalysisReportResult source)
    {
        var target = new AnalysisReportResultDTO();

        MapToInstance(source, target);

        return target;
    }

    public override AnalysisReportResult ReverseMap(AnalysisReportResultDTO source)
    {
        var target = new AnalysisReportResult();

        ReverseMapToInstance(source, target);

        return target;
    }

    /// <summary>
    /// Overwrites all six fields on an existing target. A field added to either type is not carried
    /// across until it is listed here and in ReverseMapToInstance.
    /// </summary>
    public override void MapToInstance(AnalysisReportResult source, AnalysisReportResultDTO target)
    {
        target.Id                 = source.Id;
        target.MetadataId         = source.MetadataId;
        target.Result             = source.Result;
        target.DurationTimeTicks  = source.DurationTimeTicks;
        target.CreationTime       = source.CreationTime;
        target.CreationUserId     = source.CreationUserId;
    }

    public override void ReverseMapToInstance(AnalysisReportResultDTO source, AnalysisReportResult target)
    {
        target.Id                = source.Id;
        target.MetadataId        = source.MetadataId;
        target.Result            = source.Result;
        target.DurationTimeTicks = source.DurationTimeTicks;
        target.CreationTime      = source.CreationTime;
        target.CreationUserId    = source.CreationUserId;
    }
}
