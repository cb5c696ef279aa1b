/*
 * Converts between stored event trigger records and EventTrigger entities in both directions. The
 * two metadata services given to the constructor are held only so that Map can pass them to each
 * new EventTrigger; ReverseMap and the instance methods do not use them. Reverse mapping requires
 * both the creation origin id and the operation id.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

/// <summary>
/// Mapper for <see cref="EventTrigger"/>.
/// </summary>
public class EventTriggersRecordDALToBLLMapper : BaseMapper<EventTriggersRecord, EventTrigger>
{
    /// <summary>
    /// Shared by every EventTrigger this mapper creates.
    /// </summary>
    private readonly IMetadataCreationOriginService _metadataCreationOriginService;
    private readonly IMetadataOperationService _metadataOperationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="EventTriggersRecordDALToBLLMapper"/> class.
    /// </summary>
    /// <param name="metadataCreationOriginService">Metadata creation origin service.</param>
    /// <param name="metadataOperationService">Metadata operation service.</param>
    public EventTriggersRecordDALToBLLMapper(
        IMetadataCreationOriginService metadataCreationOriginService,
        IMetadataOperationService metadataOperationService)
    {
        _metadataCreationOriginService = metadataCreationOriginService;
        _metadataOperationService = metadataOperationService;
    }

    /// <inheritdoc />
    public override EventTrigger Map(EventTriggersRecord source)
    {
        // MapToInstance does not construct the entity, so filling an existing EventTrigger through
        // it keeps whatever services that instance already has.
        var instance = new EventTrigger(_metadataCreationOriginService, _metadataOperationService);
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override EventTriggersRecord ReverseMap(EventTrigger source)
    {
        EventTriggersRecord target = new EventTriggersRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(EventTriggersRecord source, EventTrigger target)
    {
        target.Id = source.EventTriggerId;
        target.MetadataCreationOriginId = source.MetadataCreationOriginId;
        target.MetadataOperationId = source.MetadataOperationId;
        // Name and description are set through SetInternalFields and read back through the
        // properties in ReverseMapToInstance.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(EventTrigger source, EventTriggersRecord target)
    {
        if (source.Id.HasValue)
        {
            target.EventTriggerId = source.Id.Value;
        }

        // Both metadata ids must be present, and each GetValueOrThrow call is given its own
        // message naming the missing id.
        target.MetadataCreationOriginId = source.MetadataCreationOriginId.GetValueOrThrow("no metadata creation origin id defined");
        target.MetadataOperationId = source.MetadataOperationId.GetValueOrThrow("no metadata operation id defined");
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
    }
}
