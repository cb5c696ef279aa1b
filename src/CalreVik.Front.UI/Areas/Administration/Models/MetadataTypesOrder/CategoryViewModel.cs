/*
 * Carries a category id and name pair and has no behavior of its own.
 */
namespace CalreVik.Front.UI.Areas.Administration.Models.MetadataTypesOrder;

#region Using Directives
#endregion

public class CategoryViewModel
{
    #region Properties Exposed

    public long CategoryID { get; set; }

    public string CategoryName { get; set; }

    #endregion Properties Exposed
}
