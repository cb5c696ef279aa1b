/*
 * Holds two string-keyed dictionaries of blocks, both created empty so entries can be added
 * straight away.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.Favorite;

public class BodyMailModel
{
    public Dictionary<string, BlockMailModel> ParentOrSourceBlockModels { get; set; } = new();

    public Dictionary<string, BlockMailModel> MetadataTypeBlockModels { get; set; } = new();
}
