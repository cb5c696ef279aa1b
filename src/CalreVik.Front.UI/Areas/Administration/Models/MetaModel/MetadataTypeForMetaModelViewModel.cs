/*
 * Holds one metadata type row of the meta-model selector, with its id, label and a color that
 * falls back to the given main color when the type has none. The caller sets Checked and Disabled
 * after Load.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

public class MetadataTypeForMetaModelViewModel
{
    public string Name;
    public long Id;
    public string Color;
    public bool Checked { get; set; }

    public bool Disabled { get; set; }

    public void Load(MetadataType metadataType, string mainColor)
    {
        Id = metadataType.Id.GetValueOrThrow();
        Name = metadataType.GetLabel();
        Color = string.IsNullOrEmpty(metadataType.Color) ? mainColor : metadataType.Color;
    }
}
