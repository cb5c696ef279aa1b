/*
 * Converts impact-analysis records into business instances and back, renaming columns along the
 * way, such as Content to ContentDataJson and Published to IsPublished. Map creates the instance
 * with the injected metadata-instance service. ReverseMap fills a new record and supplies a
 * creation time and user when the instance lacks them, writing those values back to the instance.
 * Update and delete stamps are copied as they stand.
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

public class ImpactAnalysisRecordDALToBLLMapper : BaseMapper<ImpactAnalysisRecord, ImpactAnalysisInstance>
{
    private readonly IMetadataInstanceService _metadataInstanceService;
    /// <summary>
    /// Resolved from the static container only if a creation user has to be looked up.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());

    #region Construction

    public ImpactAnalysisRecordDALToBLLMapper(IMetadataInstanceService metadataInstanceService)
    {
        _metadataInstanceService = metadataInstanceService;
    }

    #endregion

    #region Mapping

    public override ImpactAnalysisInstance Map(ImpactAnalysisRecord source)
    {
        var target = new ImpactAnalysisInstance(_metadataInstanceService);
        MapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(ImpactAnalysisRecord source, ImpactAnalysisInstance target)
    {
        target.Id = source.ImpactAnalysisId;
        target.ContentDataJson = source.Content;
        target.MetadataInstanceId = source.MetadataId;
        target.IsPublished = source.Published;
        target.Description = source.InternalDescription;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override ImpactAnalysisRecord ReverseMap(ImpactAnalysisInstance source)
    {
        var target = new ImpactAnalysisRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void ReverseMapToInstance(ImpactAnalysisInstance source, ImpactAnalysisRecord target)
    {
        if (source.Id.HasValue)
        {
            target.ImpactAnalysisId = source.Id.Value;
        }
        
        // The metadata id is required: a null MetadataInstanceId throws InvalidOperationException
        // when Value is read.
        target.MetadataId = source.MetadataInstanceId!.Value;
        target.Content = source.ContentDataJson;
        target.Published = source.IsPublished;
        target.InternalDescription = source.Description;
        // ??= sets the instance's creation time to the current UTC time only when it is null, so
        // an instance that already has a time keeps it. The record receives the resulting value.
        target.CreationTime = source.CreationTime ??= DateTime.UtcNow;
        // The acting user is queried only when no creation user is present, and the result is
        // stored on the instance.
        source.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        // GetValueOrThrow unwraps the id and carries this message for the case where neither the
        // instance nor the lookup supplied a user.
        target.CreationUserId = source.CreationUserId.GetValueOrThrow("Unable to resolve acting user");
        // Update and delete stamps pass through unchanged; this mapper never sets them itself.
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    #endregion
}
