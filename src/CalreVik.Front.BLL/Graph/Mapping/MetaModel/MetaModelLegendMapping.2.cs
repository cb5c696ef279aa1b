/*
 * Builds the meta-model legend graph. It makes one entry per metadata category in a two-column
 * grid, each with the category's label, a fixed icon path and a colour derived from the category
 * id. Entries go into the model's parallel lists at the same index, in input order.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Graph.Mapping.MetaModel;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;


namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
    public class MetaModelLegendMapping : IMetaModelLegendMapping
    {
        private readonly IMetadataCategoryService _metadataCategoryService;

        public MetaModelLegendMapping(IMetadataCategoryService metadataCategoryService)
        {
            _metadataCategoryService = metadataCategoryService;
        }

        /// <summary>
        ///     Crée un graph sous forme de légende pour présenter le meta-modèle lors des impacts analysis
        /// </summary>
        /// <param name="metadataCategories"> Liste des types de métadonnées</param>
        /// <returns>Le model de graph de légende, meta modèle</returns>
        public GraphLegendModel GetMetaModelLegend(List<MetadataCategory> metadataCategories)
        {
            GraphLegendModel model = new()
            {
                Id = "Legend",
                Legend = true,
            };

            // i counts entries. Even ones go to x 10, and odd ones go to x 270 and then move y
            // down by 90, so the first four categories land at (10,10), (270,10), (10,100) and
            // (270,100).
            int i = 0;
            int y = 10;
            foreach (var item in metadataCategories)
            {
                if (i % 2 == 0)
                {
                    model.X.Add(10);
                    model.Y.Add(y);
                }
                else
                {
                    model.X.Add(270);
                    model.Y.Add(y);
                    y += 90;
                }

                model.Types.Add(item.GetLabel());

                // Categories get no picture lookup here, so every entry shows the same icon path.
                string icon = "/media/MetadataTypePictures/Undefined.png";

                model.Icons.Add(icon);

                // Unlike the type legend, no stored colour is checked; the colour comes only from
                // the category id.
                string color = ColorTools.GetColor(item.Id.GetValueOrThrow());
                model.Colors.Add(color);
                model.TextColors.Add("#FFFFFF");
                i++;
            }

            return model;
        }
    }
}
