/*
 * Maps field category rows to FieldCategory entities and back. Both services arrive through the
 * constructor. The translation provider is handed to every FieldCategory that Map creates. The
 * acting-user manager supplies the creator when an entity without a CreationUserId is written
 * back. MapToInstance only copies values, while ReverseMapToInstance also stamps creation audit
 * values onto the entity it reads from.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FieldCategoriesRecordDALToBLLMapper : BaseMapper<FieldCategoriesRecord, FieldCategory>
{
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    private readonly IActingUserManager _actingUserManager;

    public FieldCategoriesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider,
        IActingUserManager actingUserManager)
    {
        _entityTranslationProvider = entityTranslationProvider;
        _actingUserManager = actingUserManager;
    }

    public override FieldCategory Map(FieldCategoriesRecord source)
    {
        FieldCategory instance = new FieldCategory(_entityTranslationProvider);
        MapToInstance(source, instance);
        return instance;
    }

    public override FieldCategoriesRecord ReverseMap(FieldCategory source)
    {
        FieldCategoriesRecord instance = new FieldCategoriesRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FieldCategoriesRecord source, FieldCategory target)
    {
        target.Id = source.FieldCategoryId;
        // Name and description are set together through SetInternalFields, and reverse mapping
        // reads them back from InternalName and InternalDescription.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.UserUpdatable = source.UserUpdatable;
        target.IsVisible = source.IsVisible;
        target.DisplayOrder = source.DisplayOrder;
        target.PictureKey = source.PictureKey;
        target.UserDeletable = source.UserDeletable;
        target.Gather = source.Gather;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(FieldCategory source, FieldCategoriesRecord target)
    {
        if (source.Id != null)
            target.FieldCategoryId = source.Id.Value;
        target.InternalName = source.InternalName;
        target.UserUpdatable = source.UserUpdatable;
        target.InternalDescription = source.InternalDescription;
        target.IsVisible = source.IsVisible;
        target.DisplayOrder = source.DisplayOrder;
        target.PictureKey = source.PictureKey;
        target.UserDeletable = source.UserDeletable;
        target.Gather = source.Gather;
        // Creation time defaults to the current UTC time, and the chosen value is written to both
        // the record and the entity.
        DateTime? creationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        source.CreationTime = creationTime;
        // The acting user is asked only when the entity has no creator. The result is stored on
        // the entity even if it is null. Only after that does GetValueOrThrow guard the record's
        // CreationUserId, with its acting-user message.
        long? creationUserId = source.CreationUserId?? _actingUserManager.GetCurrentlyActingUserId();
        source.CreationUserId = creationUserId;
        target.CreationUserId = creationUserId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}
