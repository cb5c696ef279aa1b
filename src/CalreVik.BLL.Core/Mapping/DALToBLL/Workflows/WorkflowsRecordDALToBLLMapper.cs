/*
 * Converts workflows between WorkflowsRecord and Workflow. Map builds the entity with the
 * translation provider and copies name, description, enabled flag, default transition and the
 * audit columns. ReverseMap copies the same fields into a new record. It also fills in a missing
 * creation time and creating user on both objects, and it resolves the acting user through the
 * container only when it is needed.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class WorkflowsRecordDALToBLLMapper : BaseMapper<WorkflowsRecord, Workflow>
{
    /// <summary>
    /// Deferred container lookup, so it is resolved only the first time a workflow without a
    /// creator is written.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;
    private readonly IEntityTranslationProvider _entityTranslationProvider;

    public WorkflowsRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        _entityTranslationProvider = entityTranslationProvider;
    }

    public override Workflow Map(WorkflowsRecord source)
    {
        var target = new Workflow(_entityTranslationProvider);

        MapToInstance(source, target);

        return target;
    }

    public override WorkflowsRecord ReverseMap(Workflow source)
    {
        var target = new WorkflowsRecord();

        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(WorkflowsRecord source, Workflow target)
    {
        target.Id = source.WorkflowId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.Enabled = source.Enabled;
        target.DefaultTransitionId = source.DefaultTransitionId;

        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(Workflow source, WorkflowsRecord target)
    {
        // Without an Id, the record's key keeps whatever value it already had.
        if (source.Id.HasValue)
        {
            target.WorkflowId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.Enabled = source.Enabled;
        target.DefaultTransitionId = source.DefaultTransitionId;

        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        // The acting user is looked up only when the entity has no creator. The id then goes to
        // the entity and, through GetValueOrThrow, to the record, after the creation time above is
        // already set on both.
        var userId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        source.CreationUserId = userId;
        target.CreationUserId = userId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}
