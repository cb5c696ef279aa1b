/*
 * Translates field definition rows to Field entities and back. Map hands each new Field the data
 * type, weight, field category and translation services it was constructed with, then
 * MapToInstance copies every column. ReverseMapToInstance copies the definition back, requires a
 * data type and a category, and forces auto-complete off for main-label fields. It also maintains
 * the audit columns: creation values are defaulted and echoed to the entity, and update values are
 * stamped only for a stored, undeleted entity that asks for it.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FieldsRecordDALToBLLMapper : BaseMapper<FieldsRecord, Field>
{
    private readonly IDataTypeService _dataTypeService;
    private readonly IWeightService _weightService;
    private readonly IFieldCategoryService _fieldCategoryService;
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    /// <summary>
    /// Resolved through the static container on first use and then cached. It is touched only when
    /// creation or update auditing needs the current user.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());

    public FieldsRecordDALToBLLMapper(IDataTypeService dataTypeService, IWeightService weightService, IFieldCategoryService fieldCategoryService, IEntityTranslationProvider entityTranslationProvider)
    {
        _entityTranslationProvider = entityTranslationProvider;
        _dataTypeService = dataTypeService;
        _weightService = weightService;
        _fieldCategoryService = fieldCategoryService;
    }

    public override Field Map(FieldsRecord source)
    {
        Field instance = new Field(_dataTypeService, _weightService, _fieldCategoryService, _entityTranslationProvider);
        MapToInstance(source, instance);
        return instance;
    }

    public override FieldsRecord ReverseMap(Field source)
    {
        FieldsRecord instance = new FieldsRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FieldsRecord source, Field target)
    {
        target.Id = source.FieldId;
        target.MetadataTypeId = source.MetadataTypeId;
        target.AssociationDefinitionId = source.AssociationDefinitionId;
        target.WeightingId = source.WeightingId;
        // Name and description go in through SetInternalFields, and reverse mapping reads them as
        // InternalName and InternalDescription.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DataTypeId = source.DataTypeId;
        target.FieldCategoryId = source.FieldCategoryId;
        target.EnableInitialValueUsage = source.EnableInitialValueUsage;
        target.IsTranslated = source.IsTranslated;
        target.InsertOnly = source.InsertOnly;
        target.IsEditable = source.IsEditable;
        target.IsMandatory = source.IsMandatory;
        target.InitialValue = source.InitialValue;
        target.IsPartOfCompositeKey = source.IsPartOfCompositeKey;
        target.RequireExtendedEdition = source.RequireExtendedEdition;
        target.DisplayOrder = source.DisplayOrder;
        target.IsVisible = source.IsVisible;
        target.DisplayInList = source.DisplayInList;
        target.IsMainLabel = source.IsMainLabel;
        target.RefreshInitialValueOnUpdate = source.RefreshInitialValueOnUpdate;
        target.UserDeletable = source.UserDeletable;
        target.DisplayInAssociation = source.DisplayInAssociation;
        target.ApplyAutoComplete = source.ApplyAutoComplete;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.ReferenceField = source.ReferenceField;
        target.UsedToOrderInPortal = source.UsedToOrderInPortal;
    }

    public override void ReverseMapToInstance(Field source, FieldsRecord target)
    {
        if (source.Id != null)
            target.FieldId = source.Id.Value;
        target.MetadataTypeId = source.MetadataTypeId;
        target.AssociationDefinitionId = source.AssociationDefinitionId;
        target.WeightingId = source.WeightingId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        // DataTypeId and FieldCategoryId are required. The null-forgiving .Value throws
        // InvalidOperationException when either is missing, leaving the record partly filled.
        target.DataTypeId = source.DataTypeId!.Value;
        target.FieldCategoryId = source.FieldCategoryId!.Value;
        target.EnableInitialValueUsage = source.EnableInitialValueUsage;
        target.IsTranslated = source.IsTranslated;
        target.InsertOnly = source.InsertOnly;
        target.IsEditable = source.IsEditable;
        target.IsMandatory = source.IsMandatory;
        target.InitialValue = source.InitialValue;
        target.IsPartOfCompositeKey = source.IsPartOfCompositeKey;
        target.RequireExtendedEdition = source.RequireExtendedEdition;
        target.DisplayOrder = source.DisplayOrder;
        target.IsVisible = source.IsVisible;
        target.DisplayInList = source.DisplayInList;
        target.IsMainLabel = source.IsMainLabel;
        target.RefreshInitialValueOnUpdate = source.RefreshInitialValueOnUpdate;
        target.UserDeletable = source.UserDeletable;
        target.DisplayInAssociation = source.DisplayInAssociation;
        // A main-label field never keeps auto-complete in the record. IsMainLabel true with
        // ApplyAutoComplete true stores false, while IsMainLabel false with ApplyAutoComplete true
        // stores true. The entity's own flag is not changed.
        target.ApplyAutoComplete = source.IsMainLabel ? false : source.ApplyAutoComplete;
        // Creation time defaults to the current UTC time, and the chosen value is written back to
        // the entity.
        DateTime? creationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        source.CreationTime = creationTime;
        // The acting user fills in a missing creator. The entity receives the result before
        // GetValueOrThrow demands it for the record.
        long? creationUserId = source.CreationUserId?? _actingUserManager.Value.GetCurrentlyActingUserId();
        source.CreationUserId = creationUserId;
        target.CreationUserId = creationUserId.GetValueOrThrow("Unable to resolve acting user");
        // The branch below sets both update columns again in every case, so its values are the
        // ones that end up stored.
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;

        // Update audit is stamped only for an entity that is not new, has no DeleteUserId and has
        // FillUpdateProperties set. Example: a stored field with Id 7 and no UpdateUserId gets
        // UpdateTime set to the current UTC time and UpdateUserId set to the acting user, on both
        // the record and the entity. If UpdateUserId is already set, it is kept and only the time
        // is refreshed.
        if (!source.IsNew && source.DeleteUserId == null && source.FillUpdateProperties)
        {
            // Inside this branch, a null Id clears UpdateTime and, when no updater was set, also
            // clears UpdateUserId on both sides.
            source.UpdateTime = target.UpdateTime = source.Id != null
                ? DateTime.UtcNow
                : null;
            if (source.UpdateUserId != null)
                target.UpdateUserId = source.UpdateUserId;
            else
                source.UpdateUserId = target.UpdateUserId = source.Id != null
                    ? _actingUserManager.Value.GetCurrentlyActingUserId()
                    : null;
        }
        else
        {
            // New, deleted or opted-out entities keep their update values as they are.
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        // Deletion columns and the remaining flags copy straight through, with no defaults
        // applied.
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.ReferenceField = source.ReferenceField;
        target.UsedToOrderInPortal = source.UsedToOrderInPortal;
    }
}
