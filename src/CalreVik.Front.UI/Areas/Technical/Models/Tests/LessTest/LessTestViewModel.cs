/*
 * Offers a set of colour choices and the id of the chosen one, if any.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.LessTest;

public class LessTestViewModel
{
    public IEnumerable<SelectListItem> Colors { get; set; }
    public long? SelectedColorId { get; set; }
}
