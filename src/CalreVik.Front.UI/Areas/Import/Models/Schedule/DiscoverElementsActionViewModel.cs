/*
 * Describes one node in a tree of discovered source elements. Each node holds its child nodes and
 * its dynamic parameters, which are used for display and selection.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class DiscoverElementsActionViewModel
{
    public DiscoverElementsActionViewModel()
    {
        // Both lists start empty, so views can iterate them without null checks. A new node is
        // checkable and is not a title until a caller changes that.
        ParametersElements = new List<Common.Models.Schedule.DynamicParameterElementViewModel>();
        ChildElement = new List<DiscoverElementsActionViewModel>();
        Checkable = true;
        IsTitle = false;
    }

    public string Id { get; set; }

    public string IdForMultiSelect
    {
        get
        {
            // Removes every dot, so "db.schema.table" becomes "dbschematable". A null Id gives
            // null.
            return Id?.Replace(".", "");
        }
    }

    public bool EditMode { get; set; }

    public bool IsTitle { get; set; }
    
    public bool Selected { get; set; }

    public bool Expanded { get; set; }

    public bool HasChildren { get; set; }

    public bool ReadOnly { get; set; }

    public string InternalName { get; set; }

    public string Value { get; set; }

    public List<DiscoverElementsActionViewModel> ChildElement { get; set; }

    public List<Common.Models.Schedule.DynamicParameterElementViewModel> ParametersElements { get; set; }

    public string TypeElement { get; set; }

    public string ParentName { get; set; }

    public bool Checkable { get; set; }

    public List<string> DataBaseList { get; set; }
}
