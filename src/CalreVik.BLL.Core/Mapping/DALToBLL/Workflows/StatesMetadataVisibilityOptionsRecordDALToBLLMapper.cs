/*
 * Converts a stored link between a workflow state and a metadata visibility option to its business
 * entity and back. Map constructs the entity with the injected visibility option service, then
 * copies the three ids through MapToInstance. ReverseMap fills a blank record through
 * ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class StatesMetadataVisibilityOptionsRecordDALToBLLMapper : BaseMapper<StatesMetadataVisibilityOptionsRecord, StatesMetadataVisibilityOption>
{
    /// <summary>
    /// Passed into each entity that Map creates. The mapper itself never calls it.
    /// </summary>
    private readonly IMetadataVisibilityOptionService _metadataVisibilityOptionService;

    public StatesMetadataVisibilityOptionsRecordDALToBLLMapper(IMetadataVisibilityOptionService metadataVisibilityOptionService)
    {
       _metadataVisibilityOptionService = metadataVisibilityOptionService;
    }
    public override StatesMetadataVisibilityOption Map(StatesMetadataVisibilityOptionsRecord source)
    {
        StatesMetadataVisibilityOption target = new StatesMetadataVisibilityOption(_metadataVisibilityOptionService);
        MapToInstance(source, target);

        return target;
    }

    public override StatesMetadataVisibilityOptionsRecord ReverseMap(StatesMetadataVisibilityOption source)
    {
        StatesMetadataVisibilityOptionsRecord target = new StatesMetadataVisibilityOptionsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(StatesMetadataVisibilityOptionsRecord source, StatesMetadataVisibilityOption target)
    {
        // The record's own key becomes the entity's Id. The two link ids copy straight across.
        target.Id = source.StatesMetadataVisibilityOptionId;
        target.StateId = source.StateId;
        target.MetadataVisibilityOptionId = source.MetadataVisibilityOptionId;
    }

    public override void ReverseMapToInstance(StatesMetadataVisibilityOption source, StatesMetadataVisibilityOptionsRecord target)
    {
        // The record's key is assigned only from an entity that already has an Id.
        if (source.Id.HasValue)
        {
            target.StatesMetadataVisibilityOptionId = source.Id.Value;
        }

        // Both ends of the link are required on the record. GetValueOrThrow unwraps StateId and
        // MetadataVisibilityOptionId, each with its own message.
        target.StateId = source.StateId.GetValueOrThrow("no state id defined");
        target.MetadataVisibilityOptionId = source.MetadataVisibilityOptionId.GetValueOrThrow("no MetadataVisibilityOptionId defined");
    }
    }
