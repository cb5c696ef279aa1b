/*
 * Converts between the stored analysis report result record and the business AnalysisReportResult,
 * copying the same six fields in each direction. Map and ReverseMap create a fresh target and
 * delegate to the matching ToInstance method. The reverse direction also fills in missing audit
 * data. A missing creation time becomes the current UTC time, and a missing creation user comes
 * from the acting user manager. Both values are written back onto the source object as well as the
 * record.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class
    AnalysisReportResultsRecordDALToBLLMapper : BaseMapper<AnalysisReportResultsRecord, AnalysisReportResult>
{
    #region Constructor / NestedTypes

    public AnalysisReportResultsRecordDALToBLLMapper()
    {
        // Resolution from the container is deferred until Value is first read, which only happens
        // when a reverse map meets a null CreationUserId.
        _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    }

    #endregion

    #region Fields

    private readonly Lazy<IActingUserManager> _actingUserManager;

    #endregion

    #region IMapper Members

    public override AnalysisReportResult Map(AnalysisReportResultsRecord source)
    {
        var result = new AnalysisReportResult();
        MapToInstance(source, result);
        return result;
    }

    public override AnalysisReportResultsRecord ReverseMap(AnalysisReportResult source)
    {
        var result = new AnalysisReportResultsRecord();
        ReverseMapToInstance(source, result);
        return result;
    }

    public override void MapToInstance(AnalysisReportResultsRecord source, AnalysisReportResult target)
    {
        target.Id = source.AnalysisReportResultId;
        target.MetadataId = source.MetadataId;
        target.Result = source.Result;
        target.DurationTimeTicks = source.DurationTimeTicks;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
    }

    public override void ReverseMapToInstance(AnalysisReportResult source, AnalysisReportResultsRecord target)
    {
        // A null Id leaves the record's key as it was, so a record built by ReverseMap keeps its
        // initial value.
        if (source.Id != null)
        {
            target.AnalysisReportResultId = source.Id.Value;
        }

        target.MetadataId = source.MetadataId;
        target.Result = source.Result;
        target.DurationTimeTicks = source.DurationTimeTicks;
        target.CreationTime = source.CreationTime ??= DateTime.UtcNow;
        target.CreationUserId = source.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true).GetValueOrThrow("Unable to resolve acting user");
    }


    #endregion
}
