// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Html.Kendo(): the widgets the views create.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Kendo.Mvc.UI.Fluent;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Html.Kendo() gives views a factory whose widget methods all return one generic FluentBuilder
    /// tagged with a kind string, unlike Kendo, which returns a separate builder type for each
    /// widget; the For variants also record the model member's name and its current value.
    /// </summary>
    public static class HtmlHelperExtension
    {
        public static WidgetFactory<TModel> Kendo<TModel>(this IHtmlHelper<TModel> helper) => new WidgetFactory<TModel>(helper);
    }

    public class WidgetFactory<TModel>
    {
        private readonly IHtmlHelper<TModel> _html;

        public WidgetFactory(IHtmlHelper<TModel> html)
        {
            _html = html;
        }

        private FluentBuilder<T> Create<T>(string kind) => new FluentBuilder<T>(kind, _html);

        /// <summary>A widget bound to a member of the view's model: its name and its current value.</summary>
        private FluentBuilder<object> CreateFor<TValue>(string kind, Expression<Func<TModel, TValue>> expression)
        {
            var builder = Create<object>(kind);
            builder.Options["Name"] = new object[] { _html.NameFor(expression) };
            try
            {
                builder.ForValue = expression.Compile()(_html.ViewData.Model);
            }
            catch (NullReferenceException)
            {
                builder.ForValue = null;
            }

            return builder;
        }

        public FluentBuilder<T> Grid<T>(IEnumerable<T> data = null)
        {
            var grid = Create<T>(nameof(Grid));
            grid.BoundData = data;
            return grid;
        }

        public FluentBuilder<T> ListView<T>() => Create<T>(nameof(ListView));

        public FluentBuilder<object> DropDownList() => Create<object>(nameof(DropDownList));

        public FluentBuilder<object> DropDownListFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(DropDownList), expression);

        public FluentBuilder<object> MultiSelect() => Create<object>(nameof(MultiSelect));

        public FluentBuilder<object> MultiSelectFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(MultiSelect), expression);

        public FluentBuilder<object> DropDownTree() => Create<object>(nameof(DropDownTree));

        public FluentBuilder<object> TreeView() => Create<object>(nameof(TreeView));

        public FluentBuilder<object> Window() => Create<object>(nameof(Window));

        public FluentBuilder<object> TabStrip() => Create<object>(nameof(TabStrip));

        public FluentBuilder<object> Wizard() => Create<object>(nameof(Wizard));

        public FluentBuilder<object> ExpansionPanel() => Create<object>(nameof(ExpansionPanel));

        public FluentBuilder<object> Sortable() => Create<object>(nameof(Sortable));

        public FluentBuilder<object> Button() => Create<object>(nameof(Button));

        public FluentBuilder<object> Upload() => Create<object>(nameof(Upload));

        public FluentBuilder<object> CheckBox() => Create<object>(nameof(CheckBox));

        public FluentBuilder<object> CheckBoxFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(CheckBox), expression);

        /// <summary>
        /// SwitchFor builds a widget of kind CheckBox in this stub, unlike Kendo, which has its own
        /// Switch widget.
        /// </summary>
        public FluentBuilder<object> SwitchFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(CheckBox), expression);

        public FluentBuilder<object> RadioGroup() => Create<object>(nameof(RadioGroup));

        public FluentBuilder<object> CheckBoxGroup() => Create<object>(nameof(CheckBoxGroup));

        public FluentBuilder<object> CheckBoxGroupFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(CheckBoxGroup), expression);

        public FluentBuilder<object> TextBox() => Create<object>(nameof(TextBox));

        public FluentBuilder<object> NumericTextBox() => Create<object>(nameof(NumericTextBox));

        public FluentBuilder<object> NumericTextBoxFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(NumericTextBox), expression);

        public FluentBuilder<object> DatePicker() => Create<object>(nameof(DatePicker));

        public FluentBuilder<object> DatePickerFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(DatePicker), expression);

        public FluentBuilder<object> DateTimePickerFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor("DateTimePicker", expression);

        public FluentBuilder<object> TimePickerFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor("TimePicker", expression);

        public FluentBuilder<object> ColorPalette() => Create<object>(nameof(ColorPalette));

        public FluentBuilder<object> Editor() => Create<object>(nameof(Editor));

        public FluentBuilder<object> EditorFor<TValue>(Expression<Func<TModel, TValue>> expression) => CreateFor(nameof(Editor), expression);
    }
}
