/*
 * Holds one block: a parent row, whether the parent changed, an icon, and child rows grouped by
 * metadata event type.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.Favorite;

public class BlockMailModel
{
    public RowMailModel ParentRowMail { get; set; }

    public bool ParentUpdated { get; set; }

    public string Icon { get; set; }

    public Dictionary<MetadataEventType, List<RowMailModel>> UnderlyingMetadata { get; set; } = new();
}
