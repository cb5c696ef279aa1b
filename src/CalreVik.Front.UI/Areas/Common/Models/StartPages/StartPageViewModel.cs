/*
 * Copies a start page entity into a flat view model for display, and resolves its label through
 * the entity's GetLabel.
 */
using CalreVik.BLL.Core.Entities.StartPages;


namespace CalreVik.Front.UI.Areas.Common.Models.StartPages
{
    public class StartPageViewModel
    {
        public long Id { get; set; }

        public string InternalName { get; set; }

        public string Label { get; set; }
        public int? DisplayOrder { get; set; }

        public void Load(StartPage startPage)
        {
            // Id.Value throws when the entity has no id, so Load only works for start pages that
            // have one.
            Id = startPage.Id.Value;
            InternalName = startPage.InternalName;
            DisplayOrder = startPage.DisplayOrder;
            Label = startPage.GetLabel();
        }
    }
}
