/*
 * Plain pair of a category id and a category name for the type-order page.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder
{
    public class CategoryViewModel
    {
        public long CategoryID { get; set; }
        public string CategoryName { get; set; }
    }
}
