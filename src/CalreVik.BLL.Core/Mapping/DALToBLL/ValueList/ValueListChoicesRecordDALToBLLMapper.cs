/*
 * Converts value list choices between ValueListChoicesRecord and ValueListChoice. Map gives the
 * translation provider and value list service to each new ValueListChoice and then copies the
 * columns, while ReverseMap creates a plain record. All copying happens in the two ToInstance
 * methods. Writing also stamps a missing creation time and creating user on both the record and
 * the entity, and it asks the container for the acting user only when the entity has no creator.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;

public class ValueListChoicesRecordDALToBLLMapper : BaseMapper<ValueListChoicesRecord, ValueListChoice>
{
    /// <summary>
    /// Resolved from DependencyLocator on first use instead of being injected, so the container is
    /// asked only when a choice without a creator is written.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    private readonly IValueListService _valueListService;

    public ValueListChoicesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider, IValueListService valueListService)
    {
        _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        _entityTranslationProvider = entityTranslationProvider;
        _valueListService = valueListService;
    }

    public override ValueListChoice Map(ValueListChoicesRecord source)
    {
        var target = new ValueListChoice(_entityTranslationProvider, _valueListService);
        MapToInstance(source, target);
        return target;
    }

    public override ValueListChoicesRecord ReverseMap(ValueListChoice source)
    {
        var target = new ValueListChoicesRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(ValueListChoicesRecord source, ValueListChoice target)
    {
        target.Id = source.ValueListChoiceId;
        target.ValueListId = source.ValueListId;
        target.InternalName = source.InternalName;
        target.IsDefault = source.IsDefault;
        target.IsTranslatable = source.IsTranslatable;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.PictureKey = source.PictureKey;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(ValueListChoice source, ValueListChoicesRecord target)
    {
        // Leaves the record's key as it was when the entity has no Id yet.
        if (source.Id.HasValue)
        {
            target.ValueListChoiceId = source.Id.Value;
        }

        target.ValueListId = source.ValueListId;
        target.InternalName = source.InternalName;
        target.IsDefault = source.IsDefault;
        target.IsTranslatable = source.IsTranslatable;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.PictureKey = source.PictureKey;
        // The stamp is written to both objects, so the entity shows what was saved. It happens
        // before the user lookup below.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        var userId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        source.CreationUserId = userId;
        // GetValueOrThrow is given a message for the case where no acting user is resolved; if it
        // throws, the creation time above has already been set on both objects.
        target.CreationUserId = userId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}
