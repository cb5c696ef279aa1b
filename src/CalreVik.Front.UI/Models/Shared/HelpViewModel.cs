/*
 * One help entry with a title, content, an optional id and whether the user can edit it.
 */
namespace CalreVik.Front.UI.Models.Shared
{
    public class HelpViewModel
    {
		public string Content { get; set; }
		public long? Id { get; set; }
		public bool IsEditable { get; set; }
		public string Title { get; set; }
	}
}
