// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Plain HTML for each widget, from what the view gave its builder. A widget bound to a Read
// action carries the action's URL (data-read-url); kendo-standin.js (written once per request)
// fills its rows or options from the action's JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using Kendo.Mvc.Infrastructure;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;

namespace Kendo.Mvc.UI.Fluent
{
    public partial class FluentBuilder<T>
    {
        /// <summary>
        /// Each widget is written as plain HTML whose data- attributes carry its read URL, events
        /// and options. Kendo's helpers instead write the element followed by a script that calls
        /// the widget's jQuery initializer with those options. Here, a single shared script reads
        /// the attributes. It is embedded in the assembly and written at most once per request,
        /// marked by this key in HttpContext.Items.
        /// </summary>
        private const string ScriptKey = "Kendo.Mvc.StandIn.Script";

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            var html = new StringBuilder();
            var name = Option("Name") as string;
            var attributes = Attributes();
            // As Kendo's widgets, the id given in HtmlAttributes, else the one of the name.
            if (name != null && !attributes.ContainsKey("id"))
            {
                attributes["id"] = name.Replace('.', '_').Replace('[', '_').Replace(']', '_');
            }

            switch (Kind)
            {
                case "Grid":
                case "ListView":
                    RenderGrid(html, attributes, encoder);
                    break;
                case "DropDownList":
                case "MultiSelect":
                case "DropDownTree":
                    RenderSelect(html, attributes, name, encoder);
                    break;
                case "TreeView":
                    attributes["data-check-children"] = Equals(Section("Checkboxes")?.Option("CheckChildren"), true) ? "true" : null;
                    attributes["data-checkbox-template"] = Section("Checkboxes")?.Option("TemplateId");
                    AddEventAttribute(attributes);
                    html.Append(Tag("div", attributes, "k-treeview", encoder)).Append("<ul>");
                    RenderTree(html, BoundData, encoder);
                    html.Append("</ul></div>");
                    break;
                case "CheckBox":
                    RenderCheckBox(html, attributes, name, encoder);
                    break;
                case "RadioGroup":
                case "CheckBoxGroup":
                    RenderGroup(html, attributes, name, encoder);
                    break;
                case "TextBox":
                case "NumericTextBox":
                case "DatePicker":
                case "DateTimePicker":
                case "TimePicker":
                    RenderInput(html, attributes, name, encoder);
                    break;
                case "Editor":
                    attributes["name"] = name;
                    html.Append(Tag("textarea", attributes, "k-editor", encoder))
                        .Append(encoder.Encode(Convert.ToString(ForValue ?? Option("Value"), CultureInfo.CurrentCulture) ?? string.Empty)).Append("</textarea>");
                    break;
                case "Upload":
                    attributes["type"] = "file";
                    attributes["name"] = name;
                    if (!Equals(Option("Multiple"), false))
                    {
                        attributes["multiple"] = "multiple";
                    }

                    var save = Section("Async")?.Option("Save") != null ? ActionUrl(Section("Async").Options["Save"]) : null;
                    if (save != null)
                    {
                        attributes["data-save-url"] = save;
                    }

                    html.Append(Tag("input", attributes, "k-upload", encoder));
                    break;
                case "Button":
                    attributes["type"] = "button";
                    AddEventAttribute(attributes);
                    html.Append(Tag("button", attributes, "k-button", encoder)).Append(ContentHtml(encoder) ?? encoder.Encode(Option("Text") as string ?? string.Empty)).Append("</button>");
                    break;
                case "Window":
                    attributes["title"] = Option("Title") as string;
                    AddContentUrl(attributes, this);
                    AddEventAttribute(attributes);
                    // Its size and, as Kendo's, a window that the view does not make modal is not.
                    attributes["data-width"] = Option("Width");
                    attributes["data-height"] = Option("Height");
                    attributes["data-modal"] = Equals(Option("Modal"), true) ? "true" : "false";
                    // Kendo's window is shown unless the view sets Visible(false), but this stub
                    // hides any window the view does not explicitly make visible with
                    // Visible(true).
                    if (!Equals(Option("Visible"), true))
                    {
                        attributes["style"] = "display:none";
                    }

                    html.Append(Tag("div", attributes, "k-window", encoder)).Append(ContentHtml(encoder)).Append("</div>");
                    break;
                case "ExpansionPanel":
                    html.Append(Tag("details", attributes, "k-expander", encoder)).Append("<summary>").Append(encoder.Encode(Option("Title") as string ?? string.Empty))
                        .Append("</summary>").Append(ContentHtml(encoder)).Append("</details>");
                    break;
                case "ColorPalette":
                    html.Append(Tag("div", attributes, "k-colorpalette", encoder));
                    foreach (var color in (Option("Palette") as IEnumerable ?? Enumerable.Empty<object>()).Cast<object>().Select(Convert.ToString))
                    {
                        html.Append("<label style=\"display:inline-block;width:").Append(Option("TileSize") ?? 14).Append("px;background:").Append(encoder.Encode(color))
                            .Append("\"><input type=\"radio\" name=\"").Append(encoder.Encode(name ?? string.Empty)).Append("\" value=\"").Append(encoder.Encode(color)).Append("\" /></label>");
                    }

                    html.Append("</div>");
                    break;
                case "TabStrip":
                    RenderPanels(html, attributes, encoder);
                    break;
                case "Sortable":
                    RenderSortable(html);
                    break;
                case "Wizard":
                    RenderWizard(html, attributes, encoder);
                    break;
            }

            // The other behaviour-only widgets have no markup of their own.
            writer.Write(html.ToString());
            if (attributes.ContainsKey("data-read-url") && !IsClientTemplate)
            {
                WriteScriptOnce(writer);
            }
        }

        private Dictionary<string, object> Attributes()
        {
            var attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var given = Option("HtmlAttributes");
            if (given != null)
            {
                foreach (var pair in HtmlHelper.AnonymousObjectToHtmlAttributes(given))
                {
                    attributes[pair.Key] = pair.Value;
                }
            }

            return attributes;
        }

        private static string Tag(string tag, Dictionary<string, object> attributes, string cssClass, HtmlEncoder encoder)
        {
            var html = new StringBuilder("<").Append(tag);
            attributes.TryGetValue("class", out var given);
            attributes["class"] = (cssClass + " " + given).Trim();
            foreach (var pair in attributes.Where(pair => pair.Value != null))
            {
                html.Append(' ').Append(pair.Key).Append("=\"").Append(encoder.Encode(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('"');
            }

            return html.Append('>').ToString();
        }

        private string ActionUrl(object[] args)
        {
            if (args == null || args.Length == 0 || Html?.ViewContext == null)
            {
                return null;
            }

            var url = Html.ViewContext.HttpContext.RequestServices.GetRequiredService<IUrlHelperFactory>().GetUrlHelper(Html.ViewContext);
            return url.Action(args[0] as string, args.Length > 1 ? args[1] as string : null, args.Length > 2 ? args[2] : null);
        }

        /// <summary>The URL of DataSource(d => d.Read(r => r.Action(...))) or DataSource(d => d.Read("action", "controller")).</summary>
        private string ReadUrl()
        {
            var dataSource = Section("DataSource");
            var read = dataSource?.Section("Read") ?? dataSource?.Section("Transport")?.Section("Read");
            return read?.Option("Action") != null ? ActionUrl(read.Options["Action"])
                : dataSource?.Option("Read") is string ? ActionUrl(dataSource.Options["Read"])
                : null;
        }

        private void AddReadAttributes(Dictionary<string, object> attributes)
        {
            var url = ReadUrl();
            if (url == null)
            {
                return;
            }

            var dataSource = Section("DataSource");
            attributes["data-read-url"] = url;
            attributes["data-page-size"] = dataSource.Option("PageSize");
            var read = dataSource.Section("Read") ?? dataSource.Section("Transport")?.Section("Read");
            attributes["data-read-data"] = read?.Option("Data");
            attributes["data-model-id"] = dataSource.Section("Model")?.Option("Id");
            attributes["data-request-end"] = dataSource.Section("Events")?.Option("RequestEnd");
            attributes["data-error"] = dataSource.Section("Events")?.Option("Error");
            attributes["data-server-filtering"] = dataSource.Options.ContainsKey("ServerFiltering") && !Equals(dataSource.Option("ServerFiltering"), false) ? "true" : null;

            // The verb of the read: the one the view sets with Type(HttpVerbs...), else Kendo's default, POST for the
            // grids' and list views' Ajax data source and GET for the lists' (drop-down list, multi-select).
            var verb = read?.Option("Type");
            attributes["data-read-type"] = verb != null ? verb.ToString().ToUpperInvariant() : Kind == "Grid" || Kind == "ListView" ? "POST" : "GET";
        }

        /// <summary>The handlers named in Events(e => e.Change("f").DataBound("g")), as {"change":"f","dataBound":"g"}.</summary>
        private void AddEventAttribute(Dictionary<string, object> attributes)
        {
            var handlers = Section("Events")?.Options.Where(pair => pair.Value?.FirstOrDefault() is string)
                .Select(pair => $"\"{char.ToLowerInvariant(pair.Key[0])}{pair.Key.Substring(1)}\":\"{pair.Value[0]}\"").ToList();
            attributes["data-events"] = handlers?.Count > 0 ? "{" + string.Join(",", handlers) + "}" : null;
        }

        private static void AddContentUrl(Dictionary<string, object> attributes, FluentBuilder<T> builder)
        {
            if (builder.Options.TryGetValue("LoadContentFrom", out var args) || builder.Options.TryGetValue("ContentUrl", out args))
            {
                attributes["data-content-url"] = args.Length == 1 ? args[0] : builder.ActionUrl(args);
            }
        }

        private string ContentHtml(HtmlEncoder encoder)
        {
            switch (Option("Content"))
            {
                case string text:
                    return text;
                case Func<object, object> template:
                    return ToHtml(template(null), encoder);
                case IHtmlContent content:
                    return ToHtml(content, encoder);
                default:
                    return null;
            }
        }

        private static string ToHtml(object value, HtmlEncoder encoder)
        {
            if (value is IHtmlContent content)
            {
                using var writer = new StringWriter();
                content.WriteTo(writer, encoder);
                return writer.ToString();
            }

            return encoder.Encode(Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty);
        }

        private static string Format(object value, object format)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return format is string pattern ? string.Format(CultureInfo.CurrentCulture, pattern, value) : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private void RenderGrid(StringBuilder html, Dictionary<string, object> attributes, HtmlEncoder encoder)
        {
            AddReadAttributes(attributes);
            AddEventAttribute(attributes);
            var columns = Section("Columns")?.Children ?? new List<FluentBuilder<T>>();
            // The columns of a group (column.Group) stand in its place, under its title.
            static IEnumerable<FluentBuilder<T>> Shown(IEnumerable<FluentBuilder<T>> list) => list.Where(column => !Equals(column.Option("Hidden"), true));
            static List<FluentBuilder<T>> Grouped(FluentBuilder<T> group) => Shown(group.Section("Columns")?.Children ?? new List<FluentBuilder<T>>()).ToList();
            var fields = Shown(columns).SelectMany(column => column.Section("Group") is { } group ? Grouped(group) : new List<FluentBuilder<T>> { column }).ToList();
            var hasGroups = Shown(columns).Any(column => column.Section("Group") != null);
            if (Kind == "ListView")
            {
                attributes["data-template-id"] = Option("ClientTemplateId");
                html.Append(Tag("div", attributes, "k-listview", encoder)).Append("<table><thead><tr></tr></thead><tbody></tbody></table></div>");
                return;
            }

            // Rows edited in place (Editable InLine) are sent to the data source's Create or Update action.
            if (Equals(Section("Editable")?.Option("Mode"), GridEditMode.InLine))
            {
                attributes["data-create-url"] = ActionUrl(Section("DataSource")?.Section("Create")?.Options.GetValueOrDefault("Action"));
                attributes["data-update-url"] = ActionUrl(Section("DataSource")?.Section("Update")?.Options.GetValueOrDefault("Action"));
            }

            // Rows given to the grid whose columns have client templates are drawn by kendo-standin.js from their JSON.
            if (BoundData != null && !attributes.ContainsKey("data-read-url") && fields.Any(column => column.Option("ClientTemplate") is string))
            {
                attributes["data-items"] = System.Text.Json.JsonSerializer.Serialize(BoundData.Cast<object>());
            }

            html.Append(Tag("div", attributes, "k-grid", encoder));
            // The toolbar's create command adds a row edited in place.
            if (Section("ToolBar")?.Options.ContainsKey("Create") == true)
            {
                html.Append("<button type=\"button\" class=\"k-button k-grid-add\">").Append(encoder.Encode(Section("ToolBar").Option("Text") as string ?? "Add new record")).Append("</button>");
            }

            // The toolbar's custom tools, as Kendo's toolbar items: an element with the tool's HtmlAttributes (id, class, onclick)
            // holding its ClientTemplate's HTML.
            foreach (var tool in Section("ToolBar")?.Children ?? new List<FluentBuilder<T>>())
            {
                html.Append(Tag("div", tool.Attributes(), "k-toolbar-item", encoder)).Append(tool.Option("ClientTemplate") as string ?? encoder.Encode(tool.Option("Text") as string ?? string.Empty)).Append("</div>");
            }

            // A column's header; with groups, a column outside them spans both header rows.
            void Header(FluentBuilder<T> column, bool spansRows)
            {
                var title = column.Option("Title") as string ?? column.Member ?? string.Empty;
                html.Append(spansRows ? "<th rowspan=\"2\"" : "<th");
                if (column.Member != null)
                {
                    html.Append(" data-field=\"").Append(encoder.Encode(column.Member)).Append('"');
                    var type = typeof(T).GetProperty(column.Member)?.PropertyType;
                    if (type == typeof(bool))
                    {
                        html.Append(" data-type=\"boolean\"");
                    }
                    else if (type == typeof(DateTime) || type == typeof(DateTime?))
                    {
                        html.Append(" data-type=\"date\"");
                    }
                }

                // The column's Format, which the script applies to the rows read from the action, as to the rows drawn here.
                if (column.Option("Format") is string format)
                {
                    html.Append(" data-format=\"").Append(encoder.Encode(format)).Append('"');
                }

                // The edit command of an editable grid's command column, with its texts.
                if (column.Section("Command")?.Options.ContainsKey("Edit") == true)
                {
                    html.Append(" data-command=\"edit\" data-update-text=\"").Append(encoder.Encode(column.Section("Command").Option("UpdateText") as string ?? "Update")).Append('"');
                }

                // The column's HtmlAttributes (its cells' class, style...), which the script puts on each cell.
                if (column.Option("HtmlAttributes") != null)
                {
                    html.Append(" data-cell-attributes=\"").Append(encoder.Encode(System.Text.Json.JsonSerializer.Serialize(column.Attributes()))).Append('"');
                }

                // A column's template may stand in a script element of the page (ClientTemplateId).
                if (column.Option("ClientTemplateId") is string templateId)
                {
                    html.Append(" data-template-id=\"").Append(encoder.Encode(templateId)).Append('"');
                }

                // As Kendo's column templates, URL-decoded: a route value "#=Id#" given to Url.Action comes back whole. A
                // column not Encoded shows its value as HTML.
                if ((column.Option("ClientTemplate") ?? column.Option("Template")
                     ?? (Equals(column.Option("Encoded"), false) && column.Member != null ? "#=" + column.Member + " ?? ''#" : null)) is string template)
                {
                    html.Append(" data-template=\"").Append(encoder.Encode(Uri.UnescapeDataString(template))).Append('"');
                }

                // A header template (ClientHeaderTemplate) stands in place of the title.
                html.Append(column.Options.ContainsKey("Select") ? " data-select=\"true\"><input type=\"checkbox\" />"
                    : ">" + (column.Option("ClientHeaderTemplate") as string ?? encoder.Encode(title))).Append("</th>");
            }

            html.Append("<table><thead><tr>");
            foreach (var column in Shown(columns))
            {
                if (column.Section("Group") is { } group)
                {
                    html.Append("<th data-group=\"true\" colspan=\"").Append(Grouped(group).Count).Append("\">").Append(encoder.Encode(group.Option("Title") as string ?? string.Empty)).Append("</th>");
                }
                else
                {
                    Header(column, hasGroups);
                }
            }

            // The grouped columns' headers, in a second row.
            if (hasGroups)
            {
                html.Append("</tr><tr>");
                foreach (var column in fields.Except(columns))
                {
                    Header(column, false);
                }
            }

            html.Append("</tr></thead><tbody>");
            foreach (var row in BoundData ?? Enumerable.Empty<object>())
            {
                html.Append("<tr>");
                foreach (var column in fields)
                {
                    var value = column.Member != null ? DataSourceExpressionBuilder.GetValue(row, column.Member) : null;
                    html.Append("<td>").Append(encoder.Encode(Format(value, column.Option("Format")))).Append("</td>");
                }

                html.Append("</tr>");
            }

            html.Append("</tbody></table></div>");
        }

        /// <summary>Text, value and selection of a bound item: SelectListItem, TreeViewItemModel, an object (DataTextField / DataValueField) or a plain value.</summary>
        private (string Text, string Value, bool Selected) ItemOf(object item)
        {
            switch (item)
            {
                case SelectListItem listItem:
                    return (listItem.Text, listItem.Value ?? listItem.Text, listItem.Selected);
                case TreeViewItemModel node:
                    return (node.Text, node.Id, node.Checked);
                case IInputGroupItem input:
                    return (input.Label, input.Value, false);
                case FluentBuilder<T> child:
                    return (child.Option("Text") as string ?? child.Option("Label") as string,
                        Convert.ToString(child.Option("Value"), CultureInfo.InvariantCulture) ?? child.Option("Text") as string,
                        Equals(child.Option("Selected"), true));
            }

            var textField = Option("DataTextField") as string;
            var valueField = Option("DataValueField") as string;
            var text = textField != null ? DataSourceExpressionBuilder.GetValue(item, textField) : item;
            var value = valueField != null ? DataSourceExpressionBuilder.GetValue(item, valueField) : text;
            return (Convert.ToString(text, CultureInfo.CurrentCulture), Convert.ToString(value, CultureInfo.InvariantCulture), false);
        }

        private IEnumerable<object> BoundItems()
        {
            IEnumerable<object> items = (BoundData ?? Enumerable.Empty<object>()).Cast<object>();
            if (Kind == "DropDownTree")
            {
                items = items.OfType<TreeViewItemModel>().SelectMany(Flatten).Cast<object>().Concat(items.Where(item => !(item is TreeViewItemModel)));
            }

            return items.Concat(Section("Items")?.Children ?? Enumerable.Empty<object>());
        }

        private static IEnumerable<TreeViewItemModel> Flatten(TreeViewItemModel node) =>
            new[] { node }.Concat((node.Items ?? new List<TreeViewItemModel>()).SelectMany(Flatten));

        /// <summary>The values that are selected: the model member (…For) or Value(...).</summary>
        private HashSet<string> SelectedValues()
        {
            var value = ForValue ?? Option("Value");
            var values = value is IEnumerable many && !(value is string) ? many.Cast<object>() : new[] { value };
            return new HashSet<string>(values.Where(v => v != null).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        private void RenderSelect(StringBuilder html, Dictionary<string, object> attributes, string name, HtmlEncoder encoder)
        {
            attributes["name"] = name;
            AddReadAttributes(attributes);
            attributes["data-text-field"] = Option("DataTextField");
            attributes["data-value-field"] = Option("DataValueField");
            attributes["data-filter"] = Option("Filter") != null ? "contains" : null;
            // A multi-select's values are sent together, comma-separated; the script selects them among the read options.
            attributes["data-value"] = !attributes.ContainsKey("data-read-url") ? null
                : Kind != "DropDownList" ? string.Join(",", SelectedValues()) : SelectedValues().FirstOrDefault();
            attributes["data-auto-bind"] = Equals(Option("AutoBind"), false) ? "false" : null;
            attributes["data-cascade-from"] = Option("CascadeFrom");
            AddEventAttribute(attributes);
            // A list with neither items nor a read action is an input, as Kendo renders its lists: the page's script
            // gives it its items (setDataSource).
            if (Kind == "DropDownList" && !attributes.ContainsKey("data-read-url") && !BoundItems().Any())
            {
                attributes["value"] = SelectedValues().FirstOrDefault();
                attributes["data-option-label"] = Option("OptionLabel");
                html.Append(Tag("input", attributes, "k-dropdownlist", encoder));
                return;
            }

            if (Kind != "DropDownList")
            {
                attributes["multiple"] = "multiple";
            }

            html.Append(Tag("select", attributes, "k-" + Kind.ToLowerInvariant(), encoder));
            if (Option("OptionLabel") is string label)
            {
                html.Append("<option value=\"\">").Append(encoder.Encode(label)).Append("</option>");
            }

            var selected = SelectedValues();
            foreach (var item in BoundItems())
            {
                var (text, value, isSelected) = ItemOf(item);
                html.Append("<option value=\"").Append(encoder.Encode(value ?? string.Empty)).Append('"')
                    .Append(isSelected || value != null && selected.Contains(value) ? " selected" : string.Empty)
                    .Append('>').Append(encoder.Encode(text ?? string.Empty)).Append("</option>");
            }

            html.Append("</select>");
        }

        private void RenderTree(StringBuilder html, IEnumerable items, HtmlEncoder encoder)
        {
            var checkboxName = Section("Checkboxes")?.Option("Name") as string;
            foreach (var data in items ?? Enumerable.Empty<object>())
            {
                var node = data as TreeViewItemModel;
                var item = new TreeViewItem { Text = node?.Text, Id = node?.Id, Checked = node?.Checked ?? false, Expanded = node?.Expanded ?? false };
                ItemDataBoundHandler?.Invoke(item, data);
                var attributes = item.HtmlAttributes.ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);
                attributes["data-id"] = item.Id;
                html.Append(Tag("li", attributes, "k-item", encoder));
                // As Kendo's, a node that has children (or reads them on demand, HasChildren) shows them once expanded.
                var children = node != null ? node.Items : ChildSelector?.Invoke(data);
                if (item.HasChildren || children != null && children.Cast<object>().Any())
                {
                    html.Append("<span class=\"k-icon ").Append(item.Expanded ? "k-i-collapse\">&#9662;" : "k-i-expand\">&#9656;").Append("</span>");
                }

                if (checkboxName != null)
                {
                    html.Append("<input type=\"checkbox\" name=\"").Append(encoder.Encode(checkboxName)).Append("\" value=\"").Append(encoder.Encode(item.Id ?? string.Empty)).Append('"')
                        .Append(item.Checked ? " checked" : string.Empty).Append(item.Enabled ? string.Empty : " disabled").Append(" /> ");
                }

                html.Append(encoder.Encode(item.Text ?? string.Empty));
                if (children != null && children.Cast<object>().Any())
                {
                    html.Append(item.Expanded ? "<ul>" : "<ul style=\"display: none\">");
                    RenderTree(html, children, encoder);
                    html.Append("</ul>");
                }

                html.Append("</li>");
            }
        }

        private void RenderCheckBox(StringBuilder html, Dictionary<string, object> attributes, string name, HtmlEncoder encoder)
        {
            var value = ForValue ?? Option("Checked");
            attributes["type"] = "checkbox";
            attributes["name"] = name;
            attributes["value"] = "true";
            if (value is bool isChecked && isChecked)
            {
                attributes["checked"] = "checked";
            }

            html.Append(Tag("input", attributes, "k-checkbox", encoder));
            if (name != null)
            {
                html.Append("<input type=\"hidden\" name=\"").Append(encoder.Encode(name)).Append("\" value=\"false\" />");
            }

            if (Option("Label") is string label)
            {
                html.Append("<label for=\"").Append(encoder.Encode(Convert.ToString(attributes["id"]) ?? string.Empty)).Append("\">").Append(encoder.Encode(label)).Append("</label>");
            }
        }

        private void RenderGroup(StringBuilder html, Dictionary<string, object> attributes, string name, HtmlEncoder encoder)
        {
            var type = Kind == "RadioGroup" ? "radio" : "checkbox";
            var selected = SelectedValues();
            AddEventAttribute(attributes);
            html.Append(Tag("ul", attributes, "k-" + type + "-list", encoder));
            foreach (var item in BoundItems())
            {
                var (text, value, isSelected) = ItemOf(item);
                html.Append("<li><label><input type=\"").Append(type).Append("\" name=\"").Append(encoder.Encode(name ?? string.Empty)).Append("\" value=\"")
                    .Append(encoder.Encode(value ?? string.Empty)).Append('"').Append(isSelected || value != null && selected.Contains(value) ? " checked" : string.Empty)
                    .Append(" /> ").Append(encoder.Encode(text ?? string.Empty)).Append("</label></li>");
            }

            html.Append("</ul>");
        }

        private void RenderInput(StringBuilder html, Dictionary<string, object> attributes, string name, HtmlEncoder encoder)
        {
            var value = ForValue ?? Option("Value");
            attributes["name"] = name;
            (attributes["type"], attributes["value"]) = Kind switch
            {
                "NumericTextBox" => ("number", Convert.ToString(value, CultureInfo.InvariantCulture)),
                "DatePicker" => ("date", value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)),
                "DateTimePicker" => ("datetime-local", value is DateTime dateTime ? dateTime.ToString("yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)),
                "TimePicker" => ("time", value is DateTime time ? time.ToString("HH:mm", CultureInfo.InvariantCulture)
                    : value is TimeSpan span ? span.ToString(@"hh\:mm", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)),
                _ => ("text", Convert.ToString(value, CultureInfo.CurrentCulture))
            };
            attributes["min"] = Option("Min");
            attributes["max"] = Option("Max");
            // Kendo's numeric text box takes any number (its Step is only the spinners' increment).
            attributes["step"] = Kind == "NumericTextBox" ? "any" : null;
            attributes["placeholder"] = Option("Placeholder");
            AddEventAttribute(attributes);
            html.Append(Tag("input", attributes, "k-input k-" + Kind.ToLowerInvariant(), encoder));
        }

        /// <summary>TabStrip: a title list and one panel per item.</summary>
        private void RenderPanels(StringBuilder html, Dictionary<string, object> attributes, HtmlEncoder encoder)
        {
            var panels = Section("Items")?.Children ?? new List<FluentBuilder<T>>();
            html.Append(Tag("div", attributes, "k-" + Kind.ToLowerInvariant(), encoder)).Append("<ul>");
            foreach (var panel in panels)
            {
                html.Append(Equals(panel.Option("Selected"), true) ? "<li class=\"k-active\">" : "<li>")
                    .Append(encoder.Encode(panel.Option("Text") as string ?? panel.Option("Title") as string ?? string.Empty)).Append("</li>");
            }

            html.Append("</ul>");
            foreach (var panel in panels)
            {
                var panelAttributes = new Dictionary<string, object>();
                AddContentUrl(panelAttributes, panel);
                html.Append(Tag("div", panelAttributes, "k-content", encoder)).Append(panel.ContentHtml(encoder)).Append("</div>");
            }

            html.Append("</div>");
        }

        /// <summary>
        /// Sortable has no markup: as Kendo's, a script makes the Kendo UI Core sortable of the element it is For, with the
        /// page's functions named as its hint, placeholder and event handlers.
        /// </summary>
        private void RenderSortable(StringBuilder html)
        {
            var options = new[] { ("Filter", "filter"), ("Handler", "handler"), ("Cursor", "cursor"), ("Disabled", "disabled"), ("ContainerSelector", "container") }
                .Where(pair => Option(pair.Item1) is string).Select(pair => pair.Item2 + ":" + System.Text.Json.JsonSerializer.Serialize(Option(pair.Item1)))
                .Concat(new[] { ("HintHandler", "hint"), ("PlaceholderHandler", "placeholder") }.Where(pair => Option(pair.Item1) is string).Select(pair => pair.Item2 + ":" + Option(pair.Item1)))
                .Concat((Section("Events")?.Options ?? new Dictionary<string, object[]>()).Where(pair => pair.Value?.FirstOrDefault() is string)
                    .Select(pair => char.ToLowerInvariant(pair.Key[0]) + pair.Key.Substring(1) + ":" + pair.Value[0]));
            html.Append("<script>jQuery(function () { jQuery(").Append(System.Text.Json.JsonSerializer.Serialize(Option("For") as string))
                .Append(").kendoSortable({").Append(string.Join(",", options)).Append("}); });</script>");
        }

        /// <summary>
        /// Wizard: its steps one after the other (data-step: the index), each with its content, read from its ContentUrl
        /// when first shown, and its buttons (data-button: next, previous, done or the custom button's name; data-click:
        /// the handler the view names), which kendo-standin.js turns into the wizard the pages' scripts read.
        /// </summary>
        private void RenderWizard(StringBuilder html, Dictionary<string, object> attributes, HtmlEncoder encoder)
        {
            AddEventAttribute(attributes);
            html.Append(Tag("div", attributes, "k-wizard", encoder));
            var steps = Section("Steps")?.Children ?? new List<FluentBuilder<T>>();
            for (var index = 0; index < steps.Count; index++)
            {
                var stepAttributes = new Dictionary<string, object> { ["data-step"] = index };
                AddContentUrl(stepAttributes, steps[index]);
                html.Append(Tag("div", stepAttributes, "k-wizard-step", encoder)).Append("<h2>").Append(encoder.Encode(steps[index].Option("Title") as string ?? string.Empty))
                    .Append("</h2><div class=\"k-wizard-content\">").Append(steps[index].ContentHtml(encoder)).Append("</div><div class=\"k-wizard-buttons\">");
                foreach (var button in steps[index].Section("Buttons")?.Children ?? new List<FluentBuilder<T>>())
                {
                    var buttonAttributes = new Dictionary<string, object>
                    {
                        ["type"] = "button", ["data-button"] = button.Option("Name") ?? button.Option("Button"), ["data-click"] = button.Option("Click"),
                        ["disabled"] = Equals(button.Option("Enabled"), false) ? "disabled" : null,
                    };
                    html.Append(Tag("button", buttonAttributes, "k-button", encoder)).Append(encoder.Encode(button.Option("Text") as string ?? string.Empty)).Append("</button>");
                }

                html.Append("</div></div>");
            }

            html.Append("</div>");
        }

        private void WriteScriptOnce(TextWriter writer)
        {
            var items = Html?.ViewContext?.HttpContext?.Items;
            if (items == null || items.ContainsKey(ScriptKey))
            {
                return;
            }

            items[ScriptKey] = true;
            using var stream = typeof(FluentBuilder<>).Assembly.GetManifestResourceStream("Kendo.Mvc.kendo-standin.js");
            using var reader = new StreamReader(stream);
            writer.Write("<script>");
            writer.Write(reader.ReadToEnd());
            writer.Write("</script>");
        }
    }
}
