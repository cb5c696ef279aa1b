// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Only the members the project calls; written from its callers.
using System;
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class TreeViewItemModel
    {
        public string Id { get; set; }

        public string Text { get; set; }

        public bool Checked { get; set; }

        public bool Expanded { get; set; }

        public List<TreeViewItemModel> Items { get; set; } = new List<TreeViewItemModel>();
    }

    /// <summary>A grid column described in code (columns.LoadSettings).</summary>
    public class GridColumnSettings
    {
        public string Member { get; set; }

        public Type MemberType { get; set; }

        public string Title { get; set; }

        public string ClientTemplate { get; set; }

        public bool Filterable { get; set; } = true;

        public bool Sortable { get; set; } = true;

        public bool Encoded { get; set; } = true;

        public IDictionary<string, object> HtmlAttributes { get; } = new Dictionary<string, object>();
    }

    /// <summary>A grid column of command buttons (edit, destroy ...).</summary>
    public class GridCommandColumnSettings : GridColumnSettings
    {
        public IList<GridActionCommandBase> Commands { get; } = new List<GridActionCommandBase>();
    }

    /// <summary>A command button of a grid row; Name is the command the grid runs.</summary>
    public abstract class GridActionCommandBase
    {
        public abstract string Name { get; }
    }

    public class GridEditActionCommand : GridActionCommandBase
    {
        public override string Name => "edit";
    }

    public class GridDestroyActionCommand : GridActionCommandBase
    {
        public override string Name => "destroy";
    }

    /// <summary>An item of a RadioGroup / CheckBoxGroup.</summary>
    public interface IInputGroupItem
    {
        IDictionary<string, object> HtmlAttributes { get; set; }

        string CssClass { get; set; }

        bool? Enabled { get; set; }

        bool? Encoded { get; set; }

        string Label { get; set; }

        string Value { get; set; }
    }
}
