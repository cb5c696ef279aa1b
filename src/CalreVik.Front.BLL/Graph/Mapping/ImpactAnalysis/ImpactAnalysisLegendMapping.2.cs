/*
 * Builds the legend graph for impact analysis. It makes one entry per metadata type, laid out in a
 * four-column grid, with the type's label, an icon from the picture service and a colour. Each
 * entry is spread across parallel lists in the model (X, Y, Types, Icons, Colors, TextColors) that
 * share one index, so every list gains exactly one element per type, in input order.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;


namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis
{
    public class ImpactAnalysisLegendMapping : IImpactAnalysisLegendMapping
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        public ImpactAnalysisLegendMapping(IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypePictureService = metadataTypePictureService;
        }

        /// <summary>
        ///     Crée un graph sous forme de légende pour présenter le meta-modèle lors des impacts analysis
        /// </summary>
        /// <param name="metadataTypes"> Liste des types de métadonnées</param>
        /// <returns>Le model de graph de légende, meta modèle</returns>
        public GraphLegendModel GetImpactAnalysisLegend(List<MetadataType> metadataTypes)
        {
            // The fixed Id "Legend" and the Legend flag set this model apart from ordinary data
            // nodes.
            GraphLegendModel model = new()
            {
                Id = "Legend",
                Legend = true
            };

            // i is the column to fill next (1 to 4) and y is the current row's top. The columns
            // sit 260 apart at x 10, 270, 530 and 790, and y grows by 90 only after column 4, so
            // the fifth type starts a new row at (10, 100).
            int i = 1;
            int y = 10;
            // An empty list yields a legend with no entries, but with its Id and Legend flag still
            // set.
            foreach (var item in metadataTypes)
            {
                switch (i)
                {
                    case 1:
                        model.X.Add(10);
                        model.Y.Add(y);
                        i = 2;
                        break;
                    case 2:
                        model.X.Add(270);
                        model.Y.Add(y);
                        i = 3;
                        break;
                    case 3:
                        model.X.Add(530);
                        model.Y.Add(y);
                        i = 4;
                        break;
                    case 4:
                        model.X.Add(790);
                        model.Y.Add(y);
                        y += 90;
                        i = 1;
                        break;
                }

                model.Types.Add(item.GetLabel());
                string icon = _metadataTypePictureService.GetPictureFor(item);
                model.Icons.Add(icon);

                // A colour stored on the type wins; otherwise ColorTools derives one from the
                // type's id, read through GetValueOrThrow.
                string color = item.Color ?? ColorTools.GetColor(item.Id.GetValueOrThrow());
                model.Colors.Add(color);
                // The text colour is the same for every entry, so only the background colour
                // varies between types.
                model.TextColors.Add("#FFFFFF");
            }

            return model;
        }
    }
}
