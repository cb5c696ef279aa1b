/*
 * Converts a stored metadata visibility option row to its business entity and back. Each public
 * map method creates a fresh target and delegates to the matching ...ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class MetadataVisibilityOptionsRecordDALToBLLMapper : BaseMapper<MetadataVisibilityOptionsRecord, MetadataVisibilityOption>
{

    public override MetadataVisibilityOption Map(MetadataVisibilityOptionsRecord source)
    {
        MetadataVisibilityOption target = new MetadataVisibilityOption();
        MapToInstance(source, target);

        return target;
    }

    public override MetadataVisibilityOptionsRecord ReverseMap(MetadataVisibilityOption source)
    {
        MetadataVisibilityOptionsRecord target = new MetadataVisibilityOptionsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(MetadataVisibilityOptionsRecord source, MetadataVisibilityOption target)
    {
        target.Id = source.MetadataVisibilityOptionId;
        // Name and description go into the entity together through SetInternalFields.
        // ReverseMapToInstance reads them back as the separate InternalName and
        // InternalDescription properties.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
    }

    public override void ReverseMapToInstance(MetadataVisibilityOption source, MetadataVisibilityOptionsRecord target)
    {
        // An entity without an Id leaves the record's key untouched. No field here is checked for
        // null, so name, description and DisplayOrder pass through as they are.
        if (source.Id.HasValue)
        {
            target.MetadataVisibilityOptionId = source.Id.Value;
        }

        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
    }
    }
