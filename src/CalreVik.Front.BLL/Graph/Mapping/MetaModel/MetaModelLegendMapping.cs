/*
 * Builds the legend for the meta-model graph, with one entry per metadata category in the order
 * given. Entries are laid out on a two-column grid, each with the same placeholder icon and a
 * colour derived from the category id. The result is a single GraphLegendModel with parallel
 * lists, one item per category in each.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public class MetaModelLegendMapping : IMetaModelLegendMapping
{
    private readonly IMetadataCategoryService _metadataCategoryService;

    public MetaModelLegendMapping(IMetadataCategoryService metadataCategoryService)
    {
        _metadataCategoryService = metadataCategoryService;
    }

    public GraphLegendModel GetMetaModelLegend(List<MetadataCategory> metadataCategories)
    {
        var legend = new GraphLegendModel
                     {
                         Id     = "Legend",
                         Legend = true
                     };
        int count = 0;
        int y     = 10;

        foreach(var metadataCategory in metadataCategories)
        {
            // Even counts go to the left column at x 10 and odd counts to the right column at x
            // 270, and the row moves down 90 after each right entry. Three categories land at
            // (10,10), (270,10) and (10,100).
            if (count % 2 == 0)
            {
                legend.X.Add(10);
                legend.Y.Add(y);
            }
            else
            {
                legend.X.Add(270);
                legend.Y.Add(y);
                y += 90;
            }
            legend.Types.Add(metadataCategory.GetLabel());
            // Every category shows the same placeholder icon; the colour comes only from the
            // category id, which GetValueOrThrow requires to be set.
            legend.Icons.Add("/media/MetadataTypePictures/Undefined.png");
            legend.Colors.Add(ColorTools.GetColor(metadataCategory.Id.GetValueOrThrow()));
            legend.TextColors.Add("#FFFFFF");

            count++;
        }

        return legend;
    }
}
