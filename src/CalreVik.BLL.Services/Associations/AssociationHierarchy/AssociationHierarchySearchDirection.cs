/*
 * Names the two directions a hierarchy search can run: top down or bottom up.
 */
namespace CalreVik.BLL.Services.Associations.AssociationHierarchy
{
    public enum AssociationHierarchySearchDirection
    {
        TopToBottom,
        BottomToTop
    }
}
