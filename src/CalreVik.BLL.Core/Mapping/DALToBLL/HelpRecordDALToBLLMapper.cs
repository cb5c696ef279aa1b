/*
 * Converts help records, identified by their area, controller and action fields, into business
 * Help entities and back. Map builds the entity with the injected translation provider before
 * copying the fields. ReverseMap fills a new record and stamps the update time and user on both
 * the record and the entity.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class HelpRecordDALToBLLMapper : BaseMapper<HelpRecord, Help>
{
    /// <summary>
    /// Deferred: the container is queried only when an update stamp needs the current user.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    
    public HelpRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
    }

   #region Mapping

    public override Help Map(HelpRecord source)
    {
        var target = new Help(_entityTranslationProvider);
        MapToInstance(source, target);
        return target;
    }

    public override HelpRecord ReverseMap(Help source)
    {
        var target = new HelpRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(HelpRecord source, Help target)
    {
        target.Id = source.HelpId;
        target.Area = source.Area;
        target.Controller = source.Controller;
        target.Action = source.Action;
        target.DefaultHelp = source.DefaultHelp;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
    }

    public override void ReverseMapToInstance(Help source, HelpRecord target)
    {
        // Only an existing entity's key is copied; a new entity leaves HelpId untouched.
        if (source.Id.HasValue)
        {
            target.HelpId = source.Id.Value;
        }

        target.Area = source.Area;
        target.Controller = source.Controller;
        target.Action = source.Action;
        target.DefaultHelp = source.DefaultHelp;

        // A new Help (null Id) gets null update time and user. An existing one gets the current
        // UTC time, which the chained assignment also writes back to the source entity.
        target.UpdateTime = source.UpdateTime = source.Id is null ? null : DateTime.UtcNow;
        // The lazy manager is touched only on this non-null Id branch.
        target.UpdateUserId = source.UpdateUserId = source.Id is null ? null : _actingUserManager.Value.GetCurrentlyActingUserId(true);
    }

    #endregion
}
