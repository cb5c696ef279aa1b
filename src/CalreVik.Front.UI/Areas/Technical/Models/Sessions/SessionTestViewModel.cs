/*
 * Two labelled input fields, one string and one integer, for a session test form.
 */
using System.ComponentModel;

namespace CalreVik.Front.UI.Areas.Technical.Models.Sessions;

public class SessionTestViewModel
{
    [DisplayName("String field")]
    public string? TestValueStr { get; set; }

    [DisplayName("Int field")]
    public int TestValueInt { get; set; }
}
