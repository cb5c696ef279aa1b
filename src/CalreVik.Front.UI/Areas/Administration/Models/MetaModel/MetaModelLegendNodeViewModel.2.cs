using CalreVik.BLL.Services.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel
{
    public class MetaModelLegendNodeViewModel : ITreeNode
    {
        public IUITranslationProvider _translationProvider;
        public IMetadataTypeService _metadataTypeService;

        /// <summary>
        /// Identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Identify the node as a legend
        /// </summary>
        public bool Legend { get; set; }

        /// <summary>
        /// List of X position
        /// </summary>
        public List<int> X { get; set; }

        /// <summary>
        /// List of Y position
        /// </summary>
        public List<int> Y { get; set; }

        /// <summary>
        /// list of types of the legend
        /// </summary>
        public List<string> Types { get; set; }

        /// <summary>
        /// List of Icons
        /// </summary>
        public List<string> Icons { get; set; }

        /// <summary>
        /// List of colors
        /// </summary>
        public List<string> Colors { get; set; }

        /// <summary>
        /// List of colors for the texts
        /// </summary>
        public List<string> TextColors { get; set; }

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="translationProvider"></param>
        /// <param name="metadataTypeService"></param>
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

        /// <summary>
        /// Loads the view model from a list of metadata types.
        /// </summary>
        public void Load(List<MetadataType> metadataTypes)
        {
            // The first slot is the header entry of the legend, placed at (10,10).
            X.Add(10);
            Y.Add(10);
            Types.Add(_translationProvider.GetLabel("UI.Administration.SecurityOverview", "key"));
            Icons.Add("");
            Colors.Add("#66B4F0");
            TextColors.Add("#FFF");

            var i = 0;
            // Starts at -80 so the first step of 90 puts the first row at y=10, the same height as
            // the header entry.
            var k = -80;
            foreach (var metadataType in metadataTypes)
            {

                // Two entries per row: even entries open a new row at x=10, odd ones go beside
                // them at x=260. For example, types 0 and 1 sit at y=10 and types 2 and 3 at
                // y=100.
                if (i % 2 == 0)
                {
                    k = k + 90;
                    X.Add(10);
                    Y.Add(k);
                }
                else
                {
                    X.Add(260);
                    Y.Add(k);
                }

                Types.Add(metadataType.GetLabel());
                // Every type gets the same icon and colour; only the label differs.
                Icons.Add("user.png");
                Colors.Add("#6E81BD");
                TextColors.Add("#FFF");
                i++;
            }
        }
    }
}
