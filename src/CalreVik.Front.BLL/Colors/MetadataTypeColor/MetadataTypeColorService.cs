/*
 * Picks the display color for a metadata type, falling back to the theme color.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Settings;

namespace CalreVik.Front.BLL.Colors.MetadataTypeColor
{
    public class MetadataTypeColorService : ColorBase, IMetadataTypeColorService
    {

        public MetadataTypeColorService(IApplicationSettingService applicationSettingService) : base(applicationSettingService)
        {
        }

        public string GetMetadataTypeColor(MetadataType metadataType)
        {
            // Only null or empty counts as unset, so a whitespace-only color is returned as it
            // stands.
            if (metadataType.Color == null || metadataType.Color == "")
            {
                return GetThemeColor();   
            }

            return metadataType.Color;
        } 

    }
}
