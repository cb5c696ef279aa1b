/*
 * Converts value lists between ValueListsRecord and the ValueList entity. Map builds the entity
 * with the translation provider and then copies every column, including parent choice, sorting,
 * selection limit and protection flags. ReverseMap builds a plain record and copies the same
 * fields back. Writing also fills in a missing creation time and creating user, puts them on both
 * objects, and resolves the acting user lazily only when the entity has no creator.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.ValueList;

/// <summary>
/// The entity is written as Entities.ValueLists.ValueList because, inside a namespace ending in
/// ValueList, the bare name ValueList refers to that namespace and not to the entity type.
/// </summary>
public class ValueListsRecordDALToBLLMapper : BaseMapper<ValueListsRecord, Entities.ValueLists.ValueList>
{
    /// <summary>
    /// Looked up from DependencyLocator on first use, so the container is only asked when a list
    /// without a creator is written.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;
    private readonly IEntityTranslationProvider _entityTranslationProvider;

    public ValueListsRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        _entityTranslationProvider = entityTranslationProvider;
    }

    public override Entities.ValueLists.ValueList Map(ValueListsRecord source)
    {
        var target = new Entities.ValueLists.ValueList(_entityTranslationProvider);
        MapToInstance(source, target);
        return target;
    }

    public override ValueListsRecord ReverseMap(Entities.ValueLists.ValueList source)
    {
        var target = new ValueListsRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    public override void MapToInstance(ValueListsRecord source, Entities.ValueLists.ValueList target)
    {
        target.Id = source.ValueListId;
        target.ValueListChoiceParentId = source.ValueListChoiceParentId;
        target.InternalName = source.InternalName;
        target.UserCanAddValues = source.UserCanAddValues;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.AlphabeticalSort = source.AlphabeticalSort;
        target.MaxSelectionCount = source.MaxSelectionCount;
        target.IsProtected = source.IsProtected;
        target.IsPictureList = source.IsPictureList;

        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(Entities.ValueLists.ValueList source, ValueListsRecord target)
    {
        // An entity without an Id leaves the record's key unchanged.
        if (source.Id.HasValue)
        {
            target.ValueListId = source.Id.Value;
        }

        target.ValueListChoiceParentId = source.ValueListChoiceParentId;
        target.InternalName = source.InternalName;
        target.UserCanAddValues = source.UserCanAddValues;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.AlphabeticalSort = source.AlphabeticalSort;
        target.MaxSelectionCount = source.MaxSelectionCount;
        target.IsProtected = source.IsProtected;
        target.IsPictureList = source.IsPictureList;

        // When the entity has no creation time, it gets the current UTC time, and that value is
        // written back to it so entity and record agree.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        var userId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        source.CreationUserId = userId;
        // The resolved creator is stored on the entity first, then unwrapped for the record
        // through GetValueOrThrow, which is given the message for an unresolved acting user.
        target.CreationUserId = userId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}
