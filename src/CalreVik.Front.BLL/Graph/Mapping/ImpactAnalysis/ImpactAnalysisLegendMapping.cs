/*
 * Builds the legend shown beside an impact-analysis graph, with one entry per metadata type in the
 * order given. Each entry is laid out on a four-column grid. The picture service supplies its
 * icon, and its colour is the type's own or one derived from its id. The result is a single
 * GraphLegendModel marked as the legend, whose lists are filled in step.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

public class ImpactAnalysisLegendMapping : IImpactAnalysisLegendMapping
{
    private readonly IMetadataTypePictureService _metadataTypePictureService;

    public ImpactAnalysisLegendMapping(IMetadataTypePictureService metadataTypePictureService)
    {
        _metadataTypePictureService = metadataTypePictureService;
    }

    public GraphLegendModel GetImpactAnalysisLegend(List<MetadataType> metadataTypes)
    {
        var legend = new GraphLegendModel
                     {
                         Id     = "Legend",
                         Legend = true
                     };
        // count is the column (1 to 4) for the next entry and y is the current row. Columns sit
        // 260 apart, and y grows by 90 only after the fourth column. Six types therefore land at
        // (10,10), (270,10), (530,10), (790,10), (10,100) and (270,100).
        int count = 1;
        int y     = 10;

        foreach(var metadataType in metadataTypes)
        {
            switch (count)
            {
                case 1:
                {
                    legend.X.Add(10);
                    legend.Y.Add(y);
                    count = 2;
                    break;
                }
                case 2:
                {
                    legend.X.Add(270);
                    legend.Y.Add(y);
                    count = 3;
                    break;
                }
                case 3:
                {
                    legend.X.Add(530);
                    legend.Y.Add(y);
                    count = 4;
                    break;
                }
                case 4:
                {
                    legend.X.Add(790);
                    legend.Y.Add(y);
                    y     += 90;
                    count = 1;
                    break;
                }
            }

            // X, Y, Types, Icons, Colors and TextColors are parallel lists, so index i in each
            // describes the same entry; every list gets exactly one add per type.
            legend.Types.Add(metadataType.GetLabel());
            legend.Icons.Add(_metadataTypePictureService.GetPictureFor(metadataType, true));
            // Only a null Color falls back to the id-based colour, so an empty string is kept as
            // it is; GetValueOrThrow needs the type to have an id when Color is null.
            string metadataTypeColor = metadataType.Color ?? ColorTools.GetColor(metadataType.Id.GetValueOrThrow());
            legend.Colors.Add(metadataTypeColor);
            legend.TextColors.Add("#FFFFFF");
        }

        return legend;
    }
}
