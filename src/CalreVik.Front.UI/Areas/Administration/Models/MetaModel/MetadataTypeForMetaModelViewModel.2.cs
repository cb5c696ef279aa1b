/*
 * Holds the id, label, check state and colour of a single metadata type in the meta model
 * checklist. Its fields are filled by Load, and Checked and Disabled are set afterwards by the
 * category model.
 */
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Linq;
using System.Web;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel
{
    public class MetadataTypeForMetaModelViewModel
    {
        public string Name;
        public long Id;
        public bool Checked { get; set; }
        public bool Disabled { get; set; }
        public string Color;

        /// <summary>
        /// Default construcor.
        /// </summary>
        public MetadataTypeForMetaModelViewModel()
        {
        }

        /// <summary>
        /// Loads the view model from a metadata type.
        /// </summary>
        /// <param name="metadataType"></param>
        /// <param name="mainColor"></param>
        public void Load(MetadataType metadataType, string mainColor)
        {
            Id = metadataType.Id.GetValueOrThrow();
            Name = metadataType.GetLabel();
            // An empty or null type colour falls back to mainColor. For example, "" with mainColor
            // "#6E81BD" gives "#6E81BD". If mainColor is also null, Color stays null.
            Color = string.IsNullOrEmpty(metadataType.Color) ? mainColor : metadataType.Color;
        }
    }
}
