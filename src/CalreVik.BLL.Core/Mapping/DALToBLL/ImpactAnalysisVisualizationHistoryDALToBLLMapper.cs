/*
 * Converts impact-analysis visualization history records into business entries and back; each
 * entry holds an analysis id, a visualization time and a user. Map creates the entry with the
 * injected impact-analysis service. ReverseMap fills a new record, defaults a missing time to now
 * and a missing user to the acting user, and writes those defaults back to the entry.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class ImpactAnalysisVisualizationHistoryDALToBLLMapper : BaseMapper<ImpactAnalysisVisualizationHistoriesRecord, ImpactAnalysisVisualizationHistory>
{
    private readonly IImpactAnalysisService _impactAnalysisService;
    /// <summary>
    /// Only resolved when an entry lacks a visualization user.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    
    #region Construction

    public ImpactAnalysisVisualizationHistoryDALToBLLMapper(IImpactAnalysisService impactAnalysisService)
    {
        _impactAnalysisService = impactAnalysisService;
    }

    #endregion

    #region Mapping

    public override ImpactAnalysisVisualizationHistory Map(ImpactAnalysisVisualizationHistoriesRecord source)
    {
        var target = new ImpactAnalysisVisualizationHistory(_impactAnalysisService);
        MapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(ImpactAnalysisVisualizationHistoriesRecord source, ImpactAnalysisVisualizationHistory target)
    {
        target.Id = source.VisualizationId;
        target.ImpactAnalysisInstanceId = source.ImpactAnalysisId;
        target.VisualizationTime = source.VisualizationTime;
        target.VisualizationUserId = source.VisualizationUserId;
    }

    public override ImpactAnalysisVisualizationHistoriesRecord ReverseMap(ImpactAnalysisVisualizationHistory source)
    {
        var target = new ImpactAnalysisVisualizationHistoriesRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void ReverseMapToInstance(ImpactAnalysisVisualizationHistory source, ImpactAnalysisVisualizationHistoriesRecord target)
    {
        if (source.Id.HasValue)
        {
            target.VisualizationId = source.Id.Value;
        }
        
        // A null ImpactAnalysisInstanceId throws when Value is read, so an entry must name its
        // analysis before it is mapped back.
        target.ImpactAnalysisId = source.ImpactAnalysisInstanceId!.Value;
        
        // An existing visualization time is kept; a null one becomes the current UTC time on both
        // objects.
        target.VisualizationTime = source.VisualizationTime ??= DateTime.UtcNow;
            
        // The chained assignment stores the existing or looked-up user on both the entry and the
        // record in one step.
        target.VisualizationUserId = source.VisualizationUserId = source.VisualizationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        // The record's value is then unwrapped with GetValueOrThrow, with this message for the
        // case where no user could be resolved.
        target.VisualizationUserId = target.VisualizationUserId.GetValueOrThrow("Unable to resolve acting user");
    }

    #endregion
}
