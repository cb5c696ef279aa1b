// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// One builder serves every widget and every nested configurator: it keeps what the view gave it
// and the widget renders plain HTML from that (see FluentBuilder.Render.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Kendo.Mvc.UI.Fluent
{
    public partial class FluentBuilder<T> : IHtmlContent
    {
        public FluentBuilder()
        {
        }

        internal FluentBuilder(string kind, IHtmlHelper html)
        {
            Kind = kind;
            Html = html;
        }

        internal string Kind { get; set; }

        internal IHtmlHelper Html { get; set; }

        /// <summary>Arguments of each option, by option name.</summary>
        internal Dictionary<string, object[]> Options { get; } = new Dictionary<string, object[]>();

        /// <summary>Nested configurators (DataSource, Read, Columns ...), by name.</summary>
        internal Dictionary<string, FluentBuilder<T>> Sections { get; } = new Dictionary<string, FluentBuilder<T>>();

        /// <summary>Children: columns, items, tabs, steps, filters.</summary>
        internal List<FluentBuilder<T>> Children { get; } = new List<FluentBuilder<T>>();

        /// <summary>Member path of a bound column / field.</summary>
        internal string Member { get; set; }

        /// <summary>Value of the model member of an ...For widget.</summary>
        internal object ForValue { get; set; }

        internal IEnumerable BoundData { get; set; }

        internal Func<object, IEnumerable> ChildSelector { get; set; }

        internal Action<TreeViewItem, object> ItemDataBoundHandler { get; set; }

        internal object Option(string name, int index = 0) =>
            Options.TryGetValue(name, out var args) && args != null && args.Length > index ? args[index] : null;

        internal FluentBuilder<T> Section(string name) => Sections.TryGetValue(name, out var section) ? section : null;

        protected FluentBuilder<T> Set(string name, object[] args)
        {
            Options[name] = Arguments(args);
            return this;
        }

        /// <summary>
        /// The arguments of a params call. A typed array (string[], Item[]) given as the single argument
        /// is passed as the params array itself; it is one argument.
        /// </summary>
        private static object[] Arguments(object[] args) =>
            args == null ? new object[] { null } : args.GetType() != typeof(object[]) ? new object[] { args } : args;

        protected FluentBuilder<T> Configure(string name, Action<FluentBuilder<T>> configure) => Configure<FluentBuilder<T>>(name, configure);

        protected FluentBuilder<T> Configure<TSection>(string name, Action<TSection> configure)
            where TSection : FluentBuilder<T>, new()
        {
            if (!Sections.TryGetValue(name, out var section))
            {
                Sections[name] = section = new TSection { Kind = name, Html = Html };
            }

            configure?.Invoke((TSection)section);
            return this;
        }

        private FluentBuilder<T> NewChild(string member = null)
        {
            var child = new FluentBuilder<T>(Kind + ".Item", Html) { Member = member };
            Children.Add(child);
            return child;
        }

        internal static string MemberPath(LambdaExpression expression)
        {
            var names = new List<string>();
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }

            return string.Join(".", names);
        }

        /// <summary>A wizard step's button (next, previous, done, custom), configured by the calls that follow.</summary>
        private FluentBuilder<T> Button(string kind) => NewChild().Set(nameof(Button), new object[] { kind });

        public FluentBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression) => NewChild(MemberPath(expression));

        /// <summary>Bound("Member") or Bound(typeof(X), "Member").</summary>
        public FluentBuilder<T> Bound(params object[] args) => NewChild(Arguments(args).OfType<string>().LastOrDefault());

        public FluentBuilder<T> Add<TValue>(Expression<Func<T, TValue>> expression) => NewChild(MemberPath(expression));

        public FluentBuilder<T> Add(params object[] args) => NewChild(args.OfType<string>().FirstOrDefault());

        public FluentBuilder<T> Id<TValue>(Expression<Func<T, TValue>> expression) => Set(nameof(Id), new object[] { MemberPath(expression) });

        public FluentBuilder<T> Id(params object[] args) => Set(nameof(Id), args);

        public FluentBuilder<T> Field<TValue>(Expression<Func<T, TValue>> expression) => NewChild(MemberPath(expression));
        public FluentBuilder<T> Field<TValue>(Expression<Func<T, TValue>> expression, string @operator) => NewChild(MemberPath(expression));

        public FluentBuilder<T> Field(params object[] args) => NewChild(args.OfType<string>().FirstOrDefault());

        public FluentBuilder<T> Content(params object[] args) => Set(nameof(Content), args);

        public FluentBuilder<T> Content(Func<object, object> template) => Set(nameof(Content), new object[] { template });

        public FluentBuilder<T> Exec(params object[] args) => Set(nameof(Exec), args);

        public FluentBuilder<T> Exec(Func<object, object> template) => Set(nameof(Exec), new object[] { template });

        public FluentBuilder<T> Columns(params object[] args) => Set(nameof(Columns), args);

        public FluentBuilder<T> Columns(Action<GridColumnFactory<T>> configure) => Configure(nameof(Columns), configure);

        public FluentBuilder<T> ColumnMenu(params object[] args) => Set(nameof(ColumnMenu), args);

        public FluentBuilder<T> ColumnMenu(Action<GridColumnMenuSettingsBuilder<T>> configure) => Configure(nameof(ColumnMenu), configure);

        public FluentBuilder<T> Items(Action<FluentBuilder<T>> configure) => Configure(nameof(Items), configure);

        public FluentBuilder<T> Steps(Action<FluentBuilder<T>> configure) => Configure(nameof(Steps), configure);

        /// <summary>A command column in Columns, else the option.</summary>
        public FluentBuilder<T> Command(Action<FluentBuilder<T>> configure) => NewChild().Configure(nameof(Command), configure);

        /// <summary>A column group in Columns (its Title and its Columns), else the option.</summary>
        public FluentBuilder<T> Group(Action<FluentBuilder<T>> configure) =>
            Kind == nameof(Columns) ? NewChild().Configure(nameof(Group), configure) : Configure(nameof(Group), configure);

        /// <summary>A template column in Columns, else the widget's template.</summary>
        public FluentBuilder<T> Template(params object[] args) =>
            Kind == nameof(Columns) ? NewChild().Set(nameof(Template), args) : Set(nameof(Template), args);

        /// <summary>The selection (check box) column in Columns, else the option.</summary>
        public FluentBuilder<T> Select(params object[] args) =>
            Kind == nameof(Columns) ? NewChild().Set(nameof(Select), new object[] { true }) : Set(nameof(Select), args);

        /// <summary>Columns described in code.</summary>
        public FluentBuilder<T> LoadSettings(IEnumerable<GridColumnSettings> settings)
        {
            // Only the Member, Title and ClientTemplate of each setting reach the column in this
            // stub. Kendo's LoadSettings also applies settings such as Filterable, Sortable,
            // Encoded and HtmlAttributes, and builds command buttons from a
            // GridCommandColumnSettings. Here a GridCommandColumnSettings becomes a plain column,
            // and its Commands are dropped.
            foreach (var setting in settings ?? Enumerable.Empty<GridColumnSettings>())
            {
                var column = NewChild(setting.Member);
                if (setting.Title != null)
                {
                    column.Set("Title", new object[] { setting.Title });
                }

                if (setting.ClientTemplate != null)
                {
                    column.Set("ClientTemplate", new object[] { setting.ClientTemplate });
                }
            }

            return this;
        }

        public FluentBuilder<T> BindTo(params object[] args)
        {
            BoundData = Arguments(args).FirstOrDefault() as IEnumerable;
            return this;
        }

        /// <summary>Tree items made from any objects through the mappings (ItemDataBound, Children).</summary>
        public FluentBuilder<T> BindTo(IEnumerable data, Action<NavigationBindingFactory<TreeViewItem>> mappings)
        {
            var factory = new NavigationBindingFactory<TreeViewItem>();
            mappings?.Invoke(factory);
            BoundData = data;
            ItemDataBoundHandler = factory.ItemDataBound;
            ChildSelector = factory.Children;
            return this;
        }

        /// <summary>The same markup, for a client template (inside a script block, so without the filling script).</summary>
        public IHtmlContent ToClientTemplate()
        {
            IsClientTemplate = true;
            return this;
        }

        internal bool IsClientTemplate { get; private set; }

        public string ToHtmlString()
        {
            using var writer = new StringWriter();
            WriteTo(writer, HtmlEncoder.Default);
            return writer.ToString();
        }
    }

    public class GridColumnFactory<T> : FluentBuilder<T>
    {
    }

    public class GridColumnMenuSettingsBuilder<T> : FluentBuilder<T>
    {
    }

    /// <summary>The mappings of BindTo: how an object of each type becomes a tree item.</summary>
    public class NavigationBindingFactory<TItem>
    {
        private readonly List<Func<object, IEnumerable>> _children = new List<Func<object, IEnumerable>>();
        private readonly List<Action<TreeViewItem, object>> _itemDataBound = new List<Action<TreeViewItem, object>>();

        public NavigationBindingFactory<TItem> For<TData>(Action<NavigationBindingBuilder<TData>> configure)
        {
            var builder = new NavigationBindingBuilder<TData>();
            configure?.Invoke(builder);
            if (builder.ItemDataBoundAction != null)
            {
                _itemDataBound.Add((item, data) =>
                {
                    if (data is TData typed)
                    {
                        builder.ItemDataBoundAction(item, typed);
                    }
                });
            }

            if (builder.ChildrenSelector != null)
            {
                _children.Add(data => data is TData typed ? builder.ChildrenSelector(typed) : null);
            }

            return this;
        }

        internal void ItemDataBound(TreeViewItem item, object data) => _itemDataBound.ForEach(action => action(item, data));

        internal IEnumerable Children(object data) => _children.Select(selector => selector(data)).FirstOrDefault(children => children != null);
    }

    public class NavigationBindingBuilder<TData>
    {
        internal Action<TreeViewItem, TData> ItemDataBoundAction { get; private set; }

        internal Func<TData, IEnumerable> ChildrenSelector { get; private set; }

        public NavigationBindingBuilder<TData> ItemDataBound(Action<TreeViewItem, TData> action)
        {
            ItemDataBoundAction = action;
            return this;
        }

        public NavigationBindingBuilder<TData> Children(Func<TData, IEnumerable> selector)
        {
            ChildrenSelector = selector;
            return this;
        }
    }
}
