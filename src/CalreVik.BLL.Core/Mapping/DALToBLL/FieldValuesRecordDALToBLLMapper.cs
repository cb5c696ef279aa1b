/*
 * Maps stored field values to FieldValue entities and back. Each FieldValue created by Map
 * receives the injected field service. The acting-user manager is fetched from the container only
 * when reverse mapping needs a creator. A value row carries its field plus links to a schedule
 * execution, a metadata item, an association and a language, all copied across. Reverse mapping
 * also stamps creation audit values onto the entity.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

public class FieldValuesRecordDALToBLLMapper : BaseMapper<FieldValuesRecord, FieldValue>
{
    /// <summary>
    /// Resolved on first use through the static container and cached per mapper instance.
    /// Lazy&lt;T&gt; in its default mode runs that first resolution once, even across threads.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager = new(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    private readonly IFieldService _fieldService;

    public FieldValuesRecordDALToBLLMapper(IFieldService fieldService)
    {
        _fieldService = fieldService;
    }

    public override FieldValue Map(FieldValuesRecord source)
    {
        FieldValue instance = new FieldValue(_fieldService);
        MapToInstance(source, instance);
        return instance;
    }

    public override FieldValuesRecord ReverseMap(FieldValue source)
    {
        FieldValuesRecord instance = new FieldValuesRecord();
        ReverseMapToInstance(source, instance);
        return instance;
    }

    public override void MapToInstance(FieldValuesRecord source, FieldValue target)
    {
        target.Id = source.FieldValueId;
        target.FieldId = source.FieldId;
        target.ScheduleExecutionId = source.ScheduleExecutionId;
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.LanguageId = source.LanguageId;
        target.Value = source.Value;
        target.FullTextComputedValue = source.FullTextComputedValue;
        target.IsIndexed = source.IsIndexed;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.DeletionId = source.DeletionId;
    }

    public override void ReverseMapToInstance(FieldValue source, FieldValuesRecord target)
    {
        if (source.Id != null)
            target.FieldValueId = source.Id.Value;
        // FieldId must be set. The null-forgiving .Value throws InvalidOperationException for a
        // value with no field, and by then the key has already been written to the record.
        target.FieldId = source.FieldId!.Value;
        target.ScheduleExecutionId = source.ScheduleExecutionId;
        target.MetadataId = source.MetadataId;
        target.AssociationId = source.AssociationId;
        target.LanguageId = source.LanguageId;
        target.Value = source.Value;
        target.FullTextComputedValue = source.FullTextComputedValue;
        target.IsIndexed = source.IsIndexed;
        // Creation time defaults to the current UTC time, and the chosen value is written to both
        // sides.
        DateTime? creationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        source.CreationTime = creationTime;
        // When the value has no creator, the acting user is asked. The result is stored on the
        // entity first, and GetValueOrThrow then demands it for the record.
        long? creationUserId = source.CreationUserId?? _actingUserManager.Value.GetCurrentlyActingUserId();
        source.CreationUserId = creationUserId;
        target.CreationUserId = creationUserId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        target.DeletionId = source.DeletionId;
    }
}
