/*
 * Flattens a control MetadataInstance into the id and main label that a data quality grid row
 * shows and posts back; MapToDataQualityEntry later reloads the control from ControlId.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement
{
    public class DataQualityControlViewModel
    {
        public long ControlId { get; set; }

        public string ControlName { get; set; }


        public void Load(MetadataInstance control)
        {
            ControlId = control.Id.GetValueOrThrow();
            ControlName = control?.GetMainLabel();
        }
    }
}
