// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// The enums the project and its views use.
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public enum GridSortMode { SingleColumn, MultipleColumn }

    public enum GridEditMode { InLine, InCell, PopUp }

    public enum GridFilterMode { Menu }

    public enum GridSelectionMode { Multiple }

    public enum FilterType { Contains }

    public enum HttpVerbs { Post }

    public enum IconPosition { After }

    public enum ScrollButtonsPositionType { Both }

    public enum ScrollButtonsType { Split }

    public enum FadeDirection { In }

    public enum CalendarView { Year, Decade }

    public enum TooltipPosition { Top }

    public enum ListViewScrollableMode { Endless }

    /// <summary>A tree node as built by the TreeView mappings (ItemDataBound).</summary>
    public class TreeViewItem
    {
        public string Text { get; set; }

        public string Id { get; set; }

        public bool Checked { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Expanded { get; set; }

        public bool HasChildren { get; set; }

        public IDictionary<string, object> HtmlAttributes { get; } = new Dictionary<string, object>();
    }
}
