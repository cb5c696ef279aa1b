/*
 * Holds options for a multi-select and the most items that may be picked.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.TelerikMultiSelectTest;

public class MultiSelectTestViewModel
{
    public List<SelectListItem> SelectListItems { get; set; }
    public int MaxSelectedItems { get; set; }
}
