/*
 * Carries the label, id, URL, icon path and type text of one breadcrumb entry, with no behavior
 * beyond property storage.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class BreadCrumbElementViewModel
    {
        public BreadCrumbElementViewModel()
        {

        }

        public string ElementMainLabel { get; set; }

        public long ElementId { get; set; }

        public string ElementUrl { get; set; }

        public string IconPath { get; set; }

        public string ElementType { get; set; }
    }
}
