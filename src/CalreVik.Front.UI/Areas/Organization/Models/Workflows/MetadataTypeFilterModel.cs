/*
 * Turns a metadata type into a dropdown option, showing its label and using its id, as a string,
 * as the value.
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
            Value = metadataType.Id.Value.ToString();
        }
    }
}
