/*
 * A select-list option that also carries the link for creating a metadata instance.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Portal.Models
{
    public class AssociationDefinitionSelectListItem : SelectListItem
    {
        public string LinkToMetadataCreation { get; set; }
    }
}
