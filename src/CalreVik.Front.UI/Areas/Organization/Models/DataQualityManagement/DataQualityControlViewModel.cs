/*
 * Copies a control's id and main label out of a metadata instance for the Control property of a
 * data quality grid row.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Extensions;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;

public class DataQualityControlViewModel
{
    public long ControlId { get; set; }

    public string? ControlName { get; set; }
            
    public void Load(MetadataInstance control)
    {
        // No 0 default is applied here, unlike the campaign model; the Id goes through
        // GetValueOrThrow.
        ControlId = control.Id.GetValueOrThrow();
        ControlName = control?.GetMainLabel();
    }
}
