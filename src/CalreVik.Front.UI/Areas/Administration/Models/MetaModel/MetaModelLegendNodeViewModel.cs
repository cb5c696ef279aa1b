/*
 * Builds the legend node of a meta-model graph as parallel lists, where entry i of X, Y, Types,
 * Icons, Colors and TextColors together describe one legend item. The constructor starts every
 * list empty and keeps the services. Load then appends a heading item and one item per metadata
 * type, so a second call appends a second set.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

public class MetaModelLegendNodeViewModel : ITreeNode
{
    public MetaModelLegendNodeViewModel(IUITranslationProvider translationProvider, IMetadataTypeService metadataTypeService)
    {
        Id = "Legend";
        Legend = true;

            X = new List<int>();
            Y = new List<int>();
            Types = new List<string>();
            Icons = new List<string>();
            Colors = new List<string>();
            TextColors = new List<string>();

            _translationProvider = translationProvider;
            _metadataTypeService = metadataTypeService;
    }

    public IUITranslationProvider _translationProvider;

    public IMetadataTypeService _metadataTypeService;

    #region Exposed Properties

    public string Id { get; set; }

    public bool Legend { get; set; }

    public List<int> X { get; set; }

    public List<int> Y { get; set; }

    public List<string> Types { get; set; }

    public List<string> Icons { get; set; }

    public List<string> Colors { get; set; }

    public List<string> TextColors { get; set; }

    #endregion

    public void Load(List<MetadataType> metadataTypes)
    {
        // The heading item comes first at (10, 10), with a translated label, no icon and its own
        // color.
        X.Add(10);
        Y.Add(10);
        Types.Add(_translationProvider.GetLabel("UI.Administration.SecurityOverview", "key"));
        Icons.Add("");
        Colors.Add("#66B4F0");
        TextColors.Add("#FFF");

        var index = 0;
        // Starts at -80 so that the first increment puts the first row at 10; despite its name,
        // this value is written to Y.
        var currentPositionX = -80;
        foreach (var metadataType in metadataTypes)
        {
            // An even index opens a new row in the left column (x 10) and an odd index reuses that
            // row in the right column (x 260): index 0 gives (10, 10), index 1 gives (260, 10),
            // index 2 gives (10, 100).
            if (index % 2 == 0)
            {
                currentPositionX += 90;

                X.Add(10);
                Y.Add(currentPositionX);
            }
            else
            {
                X.Add(260);
                Y.Add(currentPositionX);
            }

            Types.Add(metadataType.GetLabel());
            Icons.Add("user.png");
            Colors.Add("#6E81BD");
            TextColors.Add("#FFF");
            index++;
        }
    }
}
