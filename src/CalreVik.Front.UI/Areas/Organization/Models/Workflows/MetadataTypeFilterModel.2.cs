/*
 * Turns a metadata type into a select list option, with the label as text and the id as value.
 */
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class MetadataTypeFilterModel : SelectListItem
    {
        public void Load(MetadataType metadataType)
        {
            Text = metadataType.GetLabel();
            // Id.Value throws when the type has no id.
            Value = metadataType.Id.Value.ToString();
        }
    }
}
