/*
 * Dropdown item for a next workflow transition; uses SelectListItem's Text and Value.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Common.Models.Workflows;

public class TransitionNextModel : SelectListItem
{
    public TransitionNextModel()
    {
    }
}
