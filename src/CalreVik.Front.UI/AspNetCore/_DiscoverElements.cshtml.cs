/*
 * Renders the discover-element part of the import schedule form from a
 * ScheduleImportActionViewModel, picking one of three layouts by Model.ScheduleTechnologyCategory.
 * Each layout comes after hidden inputs for every Parameter setting, so those settings post back
 * unchanged. "Bdd" gives a flat checkbox list with select/unselect-all buttons. "Etl" gives a list
 * whose rows also carry per-element parameter inputs, shown only in edit mode. "DataVisualization"
 * gives a Kendo TreeView plus script that fetches deeper levels by AJAX and rebuilds hidden inputs
 * for the selection. Indexed field names such as DiscoverElements[0].Selected let model binding
 * rebuild the lists on post.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.UI.Infrastructure;
    using CalreVik.Front.UI.Areas.Common.Filter;
    using CalreVik.Data.Infrastructure.Entities;
    using CalreVik.Front.UI.Areas.Import.Models.Schedule;
    using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.Common;
    using CalreVik.BLL.Infrastructure;
    using CalreVik.BLL.Core.Translation;
    using CalreVik.Front.BLL.MVC.TagHelpers;

    /// <summary>
    /// The two checksums tie the page to the view file and to the area's imports file, so a change
    /// in either source can be detected.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"bef993a253b174a46af78f2ae98ece7b1ff82578", @"/Areas/Import/Views/Schedule/_DiscoverElements.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_Schedule__DiscoverElements : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel>
    {
        /// <summary>
        /// These shared attribute instances hold fixed values: the two translation item keys for
        /// the select-all and unselect-all labels, and the type="text" of the parameter inputs.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "allSelected", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "allUnselected", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This holds the context of the tag currently being rendered. Begin replaces it and End
        /// returns the enclosing one, so every Begin needs a matching End.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// The runner invokes the tag helpers registered on a context. One instance serves every
        /// tag on the page.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// This backs the lazy scope manager below and stays null until the first tag helper is
        /// rendered.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The manager is created on first use because its constructor takes the page's own
        /// StartTagHelperWritingScope and EndTagHelperWritingScope methods.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// This receives attribute text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute before it is assigned to a helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// This slot is refilled by CreateTagHelper for each translation tag, so every tag gets a
        /// fresh helper instance.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// This slot is refilled for each parameter input inside the Etl loop.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment in document order. Each BeginContext/EndContext pair brackets
        /// one write with its source position, length and literal flag.
        /// </summary>
        public async override Task ExecuteAsync()
        {
            // This counter is declared at method scope and drives only the Etl loop. The lambdas
            // in that loop capture it and read its current value when each helper call evaluates
            // them.
            int iteratorDiscovertElement;
            BeginContext(0, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(310, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // The row CSS class starts as the plain list-group-item and is reassigned for every
            // row in the Bdd and Etl loops.
            var txtOdd = "list-group-item ";
            BeginContext(354, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(447, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // Writes seven hidden inputs per setting. With two settings that makes fourteen
            // fields, from Parameter.Settings[0].SettingId through
            // Parameter.Settings[1].StringValue. A null Parameter or Settings throws
            // NullReferenceException here, before any layout is chosen.
            for (int i = 0; i < Model.Parameter.Settings.Count; i++)
            {
                BeginContext(516, 54, false);
                // HiddenFor evaluates the expression during this call, so the captured i yields
                // the current index in both the field name and the value.
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingId));
                EndContext();
                BeginContext(577, 56, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingName));
                EndContext();
                BeginContext(640, 57, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingLabel));
                EndContext();
                BeginContext(704, 52, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].Comment));
                EndContext();
                BeginContext(763, 64, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].SettingDefinitionId));
                EndContext();
                BeginContext(834, 54, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].ValueType));
                EndContext();
                BeginContext(895, 56, false);
                Write(Html.HiddenFor(m => m.Parameter.Settings[i].StringValue));
                EndContext();
            }
            BeginContext(956, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();

            // Matching is exact and case-sensitive. There is no default case, so any other
            // category, or null, leaves only the hidden settings in the output.
            switch (Model.ScheduleTechnologyCategory)
            {
                // The Bdd layout is a flat list with one checkbox per element and two buttons that
                // set all checkboxes at once.
                case "Bdd":
                    BeginContext(1055, 634, true);
                    // The script checks or unchecks every .inputCheckDiscover element except those
                    // carrying k-state-disabled, so disabled checkboxes keep their state.
                    WriteLiteral("        <script>\r\n            $(document).ready(function () {\r\n                $(\".selectAll\").on(\"click\", function () {\r\n                    $(\".inputCheckDiscover\").not(\".k-state-disabled\").prop(\"checked\", true);\r\n                })\r\n                $(\".unselectAll\").on(\"click\", function () {\r\n                    $(\".inputCheckDiscover\").not(\".k-state-disabled\").prop(\"checked\", false);\r\n                })\r\n            });\r\n        </script>\r\n        <div class=\"row\">\r\n            <div class=\"col-12 buttons-action justify-content-start\">\r\n                <button type=\"button\" class=\"btn selectAll fixed\">\r\n                    ");
                    EndContext();
                    BeginContext(1689, 112, false);
                    // Opens the scope for the select-all label's translation tag. The body
                    // delegate is empty because the tag has no child content.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bef993a253b174a46af78f2ae98ece7b1ff8257810391", async() => {
                    }
                    );
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                    __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                    // The groupKey text goes through a writing scope, so the literal is captured
                    // into the buffer instead of reaching the page output.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral("Generic.Labels");
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
                    // The key is also recorded as an attribute on the context, so the helper's
                    // output sees the same groupKey it was given.
                    __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // The item key comes from the shared attribute holding allSelected.
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    // If the helper did not set content, the (empty) child content is rendered so
                    // Output is complete before it is written.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    // End closes this tag's scope and restores the previous context.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    EndContext();
                    BeginContext(1801, 119, true);
                    WriteLiteral("\r\n                </button>\r\n                <button type=\"button\" class=\"btn unselectAll fixed\">\r\n                    ");
                    EndContext();
                    BeginContext(1920, 114, false);
                    // Same sequence as the select-all label, this time with the allUnselected item
                    // key.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bef993a253b174a46af78f2ae98ece7b1ff8257812527", async() => {
                    }
                    );
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                    __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral("Generic.Labels");
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    EndContext();
                    BeginContext(2034, 143, true);
                    WriteLiteral("\r\n                </button>\r\n            </div>\r\n\r\n            <div class=\"col-12\">\r\n                <ul class=\"list-group list-group-flush\">\r\n");
                    EndContext();

                    // Builds one li per element. A read-only row gets the dark item class, and
                    // every other row resets to the plain class.
                    for (var i = 0; i < Model.DiscoverElements.Count; i++)
                    {
                        if (Model.DiscoverElements[i].ReadOnly)
                        {
                            txtOdd = "list-group-item list-group-item-dark";
                        }
                        else
                        {
                            txtOdd = "list-group-item ";
                        }
                        BeginContext(2623, 27, true);
                        WriteLiteral("                        <li");
                        EndContext();
                        // Writes class="..." with txtOdd as its single value. WriteAttributeValue
                        // HTML-encodes that value.
                        BeginWriteAttribute("class", " class=\"", 2650, "\"", 2668, 1);
                        WriteAttributeValue("", 2658, txtOdd, 2658, 10, false);
                        EndWriteAttribute();
                        BeginContext(2669, 150, true);
                        WriteLiteral(">\r\n                            <div class=\"row\">\r\n                                <div class=\"col-1 text-right\">\r\n                                    ");
                        EndContext();
                        BeginContext(2820, 159, false);
                        // The checkbox binds to Selected and is disabled when ReadOnly. Its
                        // inputCheckDiscover class is the target of the select-all script above.
                        Write(Html.Kendo().CheckBoxFor(m => m.DiscoverElements[i].Selected)
                            .Enable(!Model.DiscoverElements[i].ReadOnly).HtmlAttributes(new { @class = "inputCheckDiscover" }));
                        EndContext();
                        BeginContext(2979, 132, true);
                        WriteLiteral("\r\n                                </div>\r\n                                <div class=\"col-11\">\r\n                                    ");
                        EndContext();
                        BeginContext(3112, 38, false);
                        // Write HTML-encodes the element name for display.
                        Write(Model.DiscoverElements[i].InternalName);
                        EndContext();
                        BeginContext(3150, 38, true);
                        WriteLiteral("\r\n                                    ");
                        EndContext();
                        BeginContext(3189, 55, false);
                        // The hidden InternalName posts back beside Selected, so each submitted
                        // row keeps its name.
                        Write(Html.HiddenFor(m => m.DiscoverElements[i].InternalName));
                        EndContext();
                        BeginContext(3244, 109, true);
                        WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n                        </li>\r\n");
                        EndContext();
                    }
                    BeginContext(3376, 59, true);
                    WriteLiteral("                </ul>\r\n            </div>\r\n        </div>\r\n");
                    EndContext();
                    break;

                // The Etl layout is a list where each row has a checkbox, hidden identity fields
                // and a block of parameter inputs that is hidden outside edit mode.
                case "Etl":
                    BeginContext(3501, 50, true);
                    WriteLiteral("        <ul class=\"list-group list-group-flush\">\r\n");
                    EndContext();

                    for (iteratorDiscovertElement = 0; iteratorDiscovertElement < Model.DiscoverElements.Count; iteratorDiscovertElement++)
                    {
                        // Local alias for the current element. The HiddenFor lambdas still index
                        // through Model with the shared counter.
                        var discoverElement = Model.DiscoverElements[iteratorDiscovertElement];
                        // Update class for readonly element
                        if (Model.DiscoverElements[iteratorDiscovertElement].ReadOnly)
                        {
                            txtOdd = "list-group-item list-group-item-dark";
                        }
                        else
                        {
                            txtOdd = "list-group-item ";
                        }
                        BeginContext(4099, 19, true);
                        WriteLiteral("                <li");
                        EndContext();
                        BeginWriteAttribute("class", " class=\"", 4118, "\"", 4136, 1);
                        WriteAttributeValue("", 4126, txtOdd, 4126, 10, false);
                        EndWriteAttribute();
                        BeginContext(4137, 98, true);
                        WriteLiteral(">\r\n                    <div class=\"row\">\r\n                        <div class=\"col-1 text-right\">\r\n");
                        EndContext();
                        // Rows in edit mode or read-only get a disabled checkbox. Browsers do not
                        // submit disabled inputs, so the checkbox itself posts nothing for those
                        // rows.
                        if (Model.DiscoverElements[iteratorDiscovertElement].EditMode || Model.DiscoverElements[iteratorDiscovertElement].ReadOnly)
                        {
                            BeginContext(4453, 193, false);
                            // The checkbox's HTML id is the element's Id, and its class
                            // DiscoverElement marks it in the page.
                            Write(Html.Kendo().CheckBoxFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected)
                                .HtmlAttributes(new
                                {
                                    @class = "DiscoverElement",
                                    id = discoverElement.Id,
                                    disabled = "disabled"
                                }));
                            EndContext();
                        }
                        else
                        {
                            BeginContext(4777, 170, false);
                            // An enabled row renders the same checkbox without the disabled
                            // attribute.
                            Write(Html.Kendo().CheckBoxFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected)
                                .HtmlAttributes(new
                                {
                                    @class = "DiscoverElement",
                                    id = discoverElement.Id
                                }));
                            EndContext();
                        }
                        BeginContext(4980, 118, true);
                        WriteLiteral("\r\n                        </div>\r\n                        <div class=\"col-11 text-left\">\r\n                            ");
                        EndContext();
                        BeginContext(5099, 28, false);
                        Write(discoverElement.InternalName);
                        EndContext();
                        BeginContext(5127, 30, true);
                        WriteLiteral("\r\n                            ");
                        EndContext();
                        BeginContext(5158, 82, false);
                        Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].InternalName));
                        EndContext();
                        BeginContext(5240, 30, true);
                        WriteLiteral("\r\n                            ");
                        EndContext();
                        BeginContext(5271, 75, false);
                        // Value and Id travel as hidden fields, so the posted model can match rows
                        // to elements without showing these values.
                        Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Value));
                        EndContext();
                        BeginContext(5346, 30, true);
                        WriteLiteral("\r\n                            ");
                        EndContext();
                        BeginContext(5377, 72, false);
                        Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Id));
                        EndContext();
                        BeginContext(5449, 30, true);
                        WriteLiteral("\r\n                            ");
                        EndContext();
                        BeginContext(5480, 78, false);
                        // This hidden Selected field carries the element's current selection even
                        // when the checkbox above is disabled.
                        Write(Html.HiddenFor(m => Model.DiscoverElements[iteratorDiscovertElement].Selected));
                        EndContext();
                        BeginContext(5558, 63, true);
                        WriteLiteral("\r\n                        </div>\r\n                        <div ");
                        EndContext();
                        // The parameter block is hidden unless EditMode is set. For example,
                        // EditMode false gives "col-12 parameterElement d-none", and true leaves
                        // "col-12 parameterElement".
                        string style = "col-12 parameterElement";
                        if (!Model.DiscoverElements[iteratorDiscovertElement].EditMode)
                        {
                            style += " d-none";
                        }
                        BeginContext(5801, 36, true);
                        WriteLiteral("                             class=\"");
                        EndContext();
                        BeginContext(5838, 8, false);
                        // The computed class string is HTML-encoded into the attribute.
                        Write(style);
                        EndContext();
                        BeginContext(5846, 41, true);
                        WriteLiteral("\"\r\n                             data-Id=\"");
                        EndContext();
                        BeginContext(5888, 51, false);
                        // data-Id carries the element's Id on the parameter block, linking the
                        // block to its row.
                        Write(Model.DiscoverElements[iteratorDiscovertElement].Id);
                        EndContext();
                        BeginContext(5939, 62, true);
                        WriteLiteral("\">\r\n\r\n                            <ul class=\"list-unstyled\">\r\n");
                        EndContext();

                        // Writes one li per parameter: the key as text plus a hidden field, then a
                        // text input for its value. A null ParametersElements throws
                        // NullReferenceException.
                        for (int x = 0; x < discoverElement.ParametersElements.Count; x++)
                        {
                            BeginContext(6176, 236, true);
                            WriteLiteral("                                    <li>\r\n                                        <div class=\"row\">\r\n                                            <div class=\"col-12 offset-md-1 col-md-2\">\r\n                                                ");
                            EndContext();
                            BeginContext(6413, 87, false);
                            // The parameter key is shown HTML-encoded.
                            Write(Model.DiscoverElements[iteratorDiscovertElement].ParametersElements[x].Key);
                            EndContext();
                            BeginContext(6500, 50, true);
                            WriteLiteral("\r\n                                                ");
                            EndContext();
                            BeginContext(6551, 104, false);
                            // The hidden Key field posts the key back beside the edited value at
                            // the same index.
                            Write(Html.HiddenFor(m => m.DiscoverElements[iteratorDiscovertElement].ParametersElements[x].Key));
                            EndContext();
                            BeginContext(6655, 177, true);
                            WriteLiteral("\r\n                                            </div>\r\n                                            <div class=\"col-12 col-md-2\">\r\n                                                ");
                            EndContext();
                            BeginContext(6832, 122, false);
                            // Opens a self-closing input tag handled by the framework's
                            // InputTagHelper.
                            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "bef993a253b174a46af78f2ae98ece7b1ff8257827994", async() => {
                            }
                            );
                            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
                            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
                            // asp-for is built from the lambda through ModelExpressionProvider,
                            // which gives the helper the name, value and metadata of this
                            // parameter's Value.
                            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => Model.DiscoverElements[iteratorDiscovertElement].ParametersElements[x].Value);
                            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                            // type="text" from the shared attribute overrides the input type the
                            // helper would otherwise infer.
                            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_2.Value;
                            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                            if (!__tagHelperExecutionContext.Output.IsContentModified)
                            {
                                await __tagHelperExecutionContext.SetOutputContentAsync();
                            }
                            Write(__tagHelperExecutionContext.Output);
                            __tagHelperExecutionContext = __tagHelperScopeManager.End();
                            EndContext();
                            BeginContext(6954, 145, true);
                            WriteLiteral("\r\n                                            </div>\r\n                                        </div>\r\n                                    </li>\r\n");
                            EndContext();
                        }
                        BeginContext(7134, 118, true);
                        WriteLiteral("                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </li>\r\n");
                        EndContext();
                    }
                    BeginContext(7267, 15, true);
                    WriteLiteral("        </ul>\r\n");
                    EndContext();
                    break;

                // The DataVisualization layout is a Kendo TreeView driven by client script that
                // keeps its own list of selected nodes and posts it through hidden inputs.
                case "DataVisualization":
                    BeginContext(7364, 227, true);
                    // discoverElementSelected holds {internalName, id} objects for checked nodes.
                    // discoverElementExtended starts with the ids serialized just below.
                    WriteLiteral("<script type=\"text/javascript\">\r\n            // Create array for save checked repositry\r\n            var discoverElementSelected = [];\r\n            //var discoverElementExtanded = [];\r\n            var discoverElementExtended = ");
                    EndContext();
                    BeginContext(7592, 99, false);
                    // Each element and its ChildElement selector go to SelectRecursive, the result
                    // is projected to Id and serialized to JSON. Html.Raw keeps the JSON
                    // unencoded, so it lands in the script as an array literal.
                    Write(Html.Raw(Json.Serialize(Model.DiscoverElements.SelectRecursive(d => d.ChildElement).Select(d => d.Id))));
                    EndContext();
                    BeginContext(7691, 3643, true);
                    // createParamsForChildDiscoverElement walks a node's items and writes its
                    // fields under nested names. The second child of DiscoverElements[0] becomes
                    // DiscoverElements[0].ChildElement[1]. The node whose id matches also gets
                    // Expanded set to true.
                    WriteLiteral(";\r\n            // Create params for childs element in datasource for call ajax discover extented\r\n            function createParamsForChildDiscoverElement(params, parents, elementParent, id){\r\n                if (typeof (parents.items) != \"undefined\") {\r\n                    for (var y = 0; y < parents.items.length; y++) {\r\n                        var child = parents.items[y];\r\n                        feedParams(params, child, elementParent + \".ChildElement[\" + y + \"]\");\r\n                        if (child.id == id) {\r\n                            updateParams(params,{\r\n                                name: elementParent + \".ChildElement[\" + y + \"].Expanded\",\r\n                                value: true\r\n                            });\r\n                        }\r\n\r\n                        if (typeof(child.items) !== \"undefined\" && child.items.length > 0) {\r\n                            createParamsForChildDiscoverElement(params, child, elementParent + \".ChildElement[\" + y + \"]\", id);\r\n                        }\r\n ");
                    // updateParams replaces an entry with the same name instead of appending one,
                    // so a field listed in both the serialized form and the tree is posted once.
                    // createParamsForDiscoverExtend applies this to every root node and its
                    // descendants.
                    WriteLiteral("                   }\r\n                }\r\n            }\r\n\r\n            function updateParams(params, element) {\r\n                var index = params.findIndex(e => e.name === element.name);\r\n                if (index == -1) {\r\n                    params.push(element);\r\n                }\r\n                else {\r\n                    params[index] = element;\r\n                }\r\n            }\r\n\r\n            // Create params for parents element in datasource for call ajax discover extented\r\n            function createParamsForDiscoverExtend(params, id) {\r\n                var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n\r\n                for (var i = 0; i < treeview.dataSource.data().length; i++)\r\n                {\r\n                    //Create parameter for discover elements parents for post view model\r\n                    var parents = treeview.dataSource.data()[i];\r\n\r\n                    feedParams(params, parents, \"DiscoverElements[\" + i + \"]\");\r\n\r\n                    //loop for child element for post");
                    // searchAlreadyExtended returns false when the id is already in
                    // discoverElementExtended and true otherwise. It pushes the id on every call,
                    // so the array can hold repeats. feedParams posts InternalName, Id,
                    // TypeElement (from data-type) and Selected for one node.
                    WriteLiteral(" discover element\r\n\r\n                    createParamsForChildDiscoverElement(params, parents, \"DiscoverElements[\" + i + \"]\", id);\r\n                    if (parents.id == id)\r\n                    {\r\n                        updateParams(params,{ name: \"DiscoverElements[\" + i + \"].Expanded\", value: true });\r\n                    }\r\n                }\r\n            }\r\n\r\n                //Search node is already extended\r\n            function searchAlreadyExtended(id)\r\n            {\r\n                var alreadyExtended = true;\r\n                // loop in array for verify elements is already extanted or not\r\n                for (var i = 0; i < discoverElementExtended.length; i++)\r\n                {\r\n                    if (discoverElementExtended[i] === id)\r\n                    {\r\n                        alreadyExtended = false;\r\n                    }\r\n                }\r\n                discoverElementExtended.push(id);\r\n                return alreadyExtended;\r\n            }\r\n\r\n            function feedParams(params, el");
                    WriteLiteral("ement, prefix) {\r\n                updateParams(params, { name: prefix+\".InternalName\", value: element.text });\r\n                updateParams(params, { name: prefix +\".Id\", value: element.id });\r\n                updateParams(params, { name: prefix +\".TypeElement\", value: element.attr[\"data-type\"] });\r\n                updateParams(params, { name: prefix +\".Selected\", value: element.checked });\r\n            }\r\n\r\n            // event extented\r\n            function onExpandThreeView(e)\r\n            {\r\n\r\n                console.log(\"expend\");\r\n                var url = '");
                    EndContext();
                    BeginContext(11335, 73, false);
                    // Url.Action resolves the DiscoverExtendElements action of the Schedule
                    // controller in the Import area. The URL is written HTML-encoded inside a
                    // script string literal.
                    Write(Url.Action("DiscoverExtendElements", "Schedule", new
                    {
                        area = "Import",
                    }));
                    EndContext();
                    BeginContext(11408, 8621, true);
                    // The expand handler starts from the serialized .saveForm fields, adds the
                    // tree's fields, and only then decides whether to request. A node with the
                    // k-first class, or an id already seen, returns without a request. The id is
                    // recorded either way, because searchAlreadyExtended runs before that return.
                    WriteLiteral("';\r\n                var params = $(\".saveForm\").serializeArray();\r\n                var id = $(e.node).data(\"id\");\r\n                //Loop data source for post discovert element\r\n                createParamsForDiscoverExtend(params, id);\r\n                var nodeHtml = $(e.node)[0];\r\n                var parent = nodeHtml.classList.contains(\"k-first\");\r\n                //Verify extended already call\r\n                var callExtendDiscover = searchAlreadyExtended(id);\r\n                if (parent || !callExtendDiscover)\r\n                {\r\n                    return;\r\n                }\r\n                $.ajax({\r\n                    type: \"POST\",\r\n                    url: url,\r\n                    data: params,\r\n                    dataType: \"json\",\r\n                    beforeSend: function()\r\n                    {\r\n                        showSpinner();\r\n                    },\r\n                    complete: function()\r\n                    {\r\n                        hideSpinner();\r\n                    },\r\n        ");
                    // On success, each returned root becomes a node with hasChildren taken from
                    // its ChildElement count. Nodes of type "Rep" start expanded, and checked is
                    // taken from Selected.
                    WriteLiteral("            success: function(result)\r\n                    {\r\n                        var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n\r\n                        //Mandatory create dataSource Hierachie\r\n                        var data = [];\r\n                        //Loop for repository parents\r\n\r\n                        for (var iteratParent = 0; iteratParent < result.length; iteratParent++)\r\n                        {\r\n                            var parentModel = result[iteratParent];\r\n                            console.log(parentModel.TypeElement)\r\n                            //create parents in datasource\r\n                            var parent = {\r\n                                text: parentModel.InternalName,\r\n                                id: parentModel.Id,\r\n                                attr: {\r\n                                    \"data-id\": parentModel.Id,\r\n                                    \"data-type\": parentModel.TypeElement\r\n                                },\r\n                ");
                    // The whole tree is replaced by a new HierarchicalDataSource, so the check
                    // state shown afterward comes from the Selected values in the response.
                    WriteLiteral("                hasChildren: parentModel.ChildElement.length > 0,\r\n                                expanded: parentModel.TypeElement == \"Rep\" ? true : false,\r\n                                checked: parentModel.Selected,\r\n                                items :[]\r\n                            };\r\n                            createChildForDatasource(parent,parentModel);\r\n                            data.push(parent);\r\n                        }\r\n\r\n\r\n                        //affected datasource\r\n                        var dataSource = new kendo.data.HierarchicalDataSource(\r\n                            {\r\n                                data: data,\r\n                            });\r\n                        treeview.setDataSource(dataSource);\r\n                    },\r\n                    error: function(result, status, error)\r\n                    {\r\n                        console.log(result);\r\n                    }\r\n                });\r\n            }\r\n            // create child for datasource threee view\r\n      ");
                    // createChildForDatasource recurses through ChildElement. The hasChildren
                    // value it sets from HasChildren is overwritten right away by a test for type
                    // "Rep".
                    WriteLiteral("      function createChildForDatasource(parent, parentModel) {\r\n                //Loop for repository child\r\n                for (var iteratChild = 0; iteratChild < parentModel.ChildElement.length; iteratChild++)\r\n                {\r\n\r\n                    var childModel = parentModel.ChildElement[iteratChild];\r\n                    console.log(childModel.TypeElement);\r\n                    //create child in datasource un push in items parents\r\n                    var child = {\r\n                        text: childModel.InternalName,\r\n                        id: childModel.Id,\r\n                        hasChildren: childModel.HasChildren,\r\n                        expanded: childModel.Expanded,\r\n                        checked:childModel.Selected,\r\n                        attr: {\r\n                            \"data-id\": childModel.Id,\r\n                            \"data-type\":childModel.TypeElement\r\n                        },\r\n                        items:[]\r\n                    }\r\n                    child.hasChildr");
                    // A child that already has loaded children is forced expanded before its own
                    // children are added. Each checked tree node is then written into
                    // #discoverElementAfterExtended as three hidden inputs: InternalName, Id and
                    // Selected.
                    WriteLiteral("en = childModel.TypeElement == \"Rep\" ? true : false;\r\n                    if (childModel.ChildElement.length > 0)\r\n                    {\r\n                        child.expanded =true;\r\n                        createChildForDatasource(child,childModel);\r\n                    }\r\n                    parent.items.push(child);\r\n                }\r\n\r\n\r\n            }\r\n\r\n            function createInputHiddenForElementCheckedInThreeView(nameForInput, id, internalName, checked)\r\n            {\r\n                var inputInternalName = document.createElement(\"input\");\r\n                inputInternalName.type = \"hidden\";\r\n                inputInternalName.name = nameForInput+\".InternalName\";\r\n                inputInternalName.value =internalName;\r\n                var inputId = document.createElement(\"input\");\r\n                inputId.type = \"hidden\";\r\n                inputId.name = nameForInput+\".Id\";\r\n                inputId.value = id;\r\n                var inputSelected = document.createElement(\"input\");\r\n                i");
                    // Descendants get nested names such as DiscoverElements[0].ChildElement[2].
                    // Their Selected value comes from membership in discoverElementSelected, not
                    // from the tree's own checked flag.
                    WriteLiteral("nputSelected.type = \"hidden\";\r\n                inputSelected.name = nameForInput+\".Selected\";\r\n                inputSelected.value = checked;\r\n                $(\"#discoverElementAfterExtended\").append(inputInternalName);\r\n                $(\"#discoverElementAfterExtended\").append(inputId);\r\n                $(\"#discoverElementAfterExtended\").append(inputSelected);\r\n            }\r\n\r\n            function createParamsChildForSaveSchedule(children, parentName)\r\n            {\r\n                for (var i = 0; i < children.length; i++)\r\n                {\r\n                    var child = children[i];\r\n                    var childName = parentName + \".ChildElement[\" + i + \"]\";\r\n                    var checked = false;\r\n                    if (discoverElementSelected.some(function (e) { return e.id == child.id }))\r\n                    {\r\n                        checked = true;\r\n                    }\r\n                    createInputHiddenForElementCheckedInThreeView(childName, child.id, child.text, checked);\r\n\r\n         ");
                    // The container is emptied first, so each rebuild starts clean instead of
                    // adding inputs to the previous set.
                    WriteLiteral("           if (typeof (child.items) !== \"undefined\" && child.items.length > 0)\r\n                    {\r\n                        createParamsChildForSaveSchedule(child.items, childName);\r\n                    }\r\n                }\r\n            }\r\n            function createParamsForSaveSchedule() { // write empty div\r\n                $(\"#discoverElementAfterExtended\").empty();\r\n                //loop in array save for create input hidden for post form\r\n                var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n                for (var i = 0; i < treeview.dataSource.data().length; i++)\r\n                {\r\n                    var parent = treeview.dataSource.data()[i];\r\n                    var parentNameForInput = \"DiscoverElements[\" + i + \"]\";\r\n                    var checked = false;\r\n                    if (discoverElementSelected.some(function (e) { return e.id == parent.id })) {\r\n                        checked = true;\r\n                    }\r\n\r\n                    createInputHiddenForElementC");
                    // The check handler finds the node's data item by id and reads its checked
                    // flag. It adds the node to discoverElementSelected if absent and removes it
                    // when unchecked.
                    WriteLiteral("heckedInThreeView(parentNameForInput, parent.id, parent.text, checked);\r\n\r\n                    if (typeof (parent.items) !== \"undefined\" &&  parent.items.length > 0)\r\n                    {\r\n                        createParamsChildForSaveSchedule(parent.items, parentNameForInput);\r\n                    }\r\n                }\r\n            }\r\n            //events check node\r\n            function onCheckThreeView(e)\r\n            {\r\n               // var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n                var id = $(e.node).data(\"id\");\r\n                var discoverElementExtend = this.text(e.node);\r\n                var itemChecked = searchInTreeView({ id: id });\r\n                var checked = itemChecked.hasOwnProperty(\"checked\") && itemChecked.checked;\r\n                // if element already save delete this in array\r\n                if (checked) {\r\n                    if (!discoverElementSelected.some(function (e) { return e.id == id })) {\r\n                        discoverElementSelected.push({");
                    WriteLiteral(" internalName: discoverElementExtend, id: id });\r\n                    }\r\n                }\r\n                else {\r\n                    if (discoverElementSelected.some(function (e) { return e.id == id })) {\r\n                        var index = discoverElementSelected.findIndex(x => x.id === id);\r\n                        discoverElementSelected.splice(index, 1);\r\n                    }\r\n                }\r\n                if ('");
                    EndContext();
                    BeginContext(20030, 28, false);
                    // The technology name is HTML-encoded into a script string literal and
                    // compared with the constant written below.
                    Write(Model.ScheduleTechnologyName);
                    EndContext();
                    BeginContext(20058, 6, true);
                    WriteLiteral("' == '");
                    EndContext();
                    BeginContext(20065, 53, false);
                    // A constant string is written the same way. The script cascades checking to
                    // descendants only when the two strings match.
                    Write("SAPBIUnivers");
                    EndContext();
                    BeginContext(20118, 5261, true);
                    // After any cascade, the hidden inputs are rebuilt from the selection list.
                    // onCheckRecursive applies the same add or remove to every descendant, depth
                    // first.
                    WriteLiteral("') {\r\n                    onCheckRecursive(itemChecked, checked);\r\n                }\r\n\r\n                createParamsForSaveSchedule();\r\n            }\r\n\r\n            function onCheckRecursive(item, toCheck) {\r\n\r\n                for (var i = 0; i < item.items.length; i++) {\r\n                    var child = item.items[i];\r\n                    if (toCheck) { // to check\r\n                        if (!discoverElementSelected.some(function (e) { return e.id == child.id })) {\r\n                            discoverElementSelected.push({ internalName: child.text, id: child.id });\r\n                        }\r\n                    }\r\n                    else { // to uncheck\r\n                        if (discoverElementSelected.some(function (e) { return e.id == child.id })) {\r\n                            var index = discoverElementSelected.findIndex(x => x.id === child.id);\r\n                            discoverElementSelected.splice(index, 1);\r\n                        }\r\n                    }\r\n\r\n                    if (child");
                    // searchInTreeView searches the data source's _data depth first. It compares
                    // each key of the query by toString and returns the first full match, or
                    // undefined when none matches.
                    WriteLiteral(".items.length > 0) {\r\n                        onCheckRecursive(child, toCheck);\r\n                    }\r\n                }\r\n\r\n            }\r\n\r\n            function searchInTreeView(json, source) {\r\n                var treeview = $(\"#DiscoverElement\").data(\"kendoTreeView\");\r\n                if (json !== undefined) {\r\n                    var data = source || treeview.dataSource,\r\n                        child, item, i, k, match, allMatched;\r\n\r\n                    // If the data has the properties we need\r\n                    if (data && data._data) {\r\n                        child = data._data;\r\n\r\n                        // If the array has items\r\n                        if (child.length) {\r\n                            // Loop the array items\r\n                            for (i = 0; i < child.length; i++) {\r\n                                item = child[i];\r\n\r\n                                // Check each json property against the current item's properties\r\n                                // and if they all match");
                    WriteLiteral(", grab the tree item based on it's UID\r\n                                allMatched = true;\r\n                                for (k in json) {\r\n                                    if (json.hasOwnProperty(k)) {\r\n                                        if (item[k].toString() !== json[k].toString()) {\r\n                                            // The item doesn't have all the properties\r\n                                            // that the json object does\r\n                                            allMatched = false;\r\n                                            break;\r\n                                        }\r\n                                    }\r\n                                }\r\n\r\n                                if (allMatched) {\r\n                                    // We've found a match, grab the tree item from the UID and return it\r\n                                    return item;\r\n                                } else {\r\n                                    // We didn't find what we were looking ");
                    // On every change to the tree's DOM, the expand icon is hidden for nodes of
                    // type "Doc". The ThreeView template then picks an icon by data-type, falling
                    // back to the repository icon.
                    WriteLiteral("for so search the children\r\n                                    if (item.children) {\r\n                                        match = searchInTreeView(json, item.children);\r\n                                        if (match) {\r\n                                            return match;\r\n                                        }\r\n                                    }\r\n                                }\r\n                            }\r\n                        }\r\n                    }\r\n                }\r\n\r\n\r\n\r\n            }\r\n\r\n            $(\"#DiscoverElement\").bind(\"DOMSubtreeModified\", function () {\r\n              //  console.log(\"tree changed\");\r\n              $(\"#DiscoverElement li[data-type='Doc'] .k-i-expand\").css({ \"display\": \"none\" });\r\n            });\r\n</script>\r\n        <script id=\"ThreeView\" type=\"text/x-kendo-template\">\r\n         \r\n            #switch(item.attr[\"data-type\"]){\r\n               case \"Unv\" :#\r\n                      <img src=\"/media/ConnectivityPicture/picto_unv.gif\" style=\"width:16px;height:");
                    // The checkbox template renders no checkbox for "Doc" nodes and disables it
                    // when data-readonly is true.
                    WriteLiteral("16px;margin:5px;\"/>\r\n                            #break;\r\n                   case \"Unx\" :#\r\n                      <img src=\"/media/ConnectivityPicture/picto_unx.gif\" style=\"width:16px;height:16px;margin:5px;\"/>\r\n                           #break;\r\n                   case \"Doc\":#\r\n                      <img src=\"/media/ConnectivityPicture/picto_webi.gif\" style=\"width:16px;height:16px;margin:5px;\"/>\r\n                           #break;\r\n                    default :#\r\n                       <img src=\"/media/ConnectivityPicture/picto_repo.gif\" style=\"width:16px;height:16px;margin:5px;\"/>\r\n                    #break;\r\n            }#\r\n            #:item.text #\r\n        </script>\r\n        <script id=\"checkbox-template\" type=\"text/x-kendo-template\">\r\n            #switch(item.attr[\"data-type\"]){\r\n                case \"Doc\":\r\n                         break;\r\n                default :#\r\n                        <input type='checkbox' name='checkedFiles[#= item.id #]' value='true' class='k-checkbox' text='#= item.attr[\"da");
                    WriteLiteral("ta-readonly\"] #'  #= item.attr[\"data-readonly\"] == true ? 'disabled' : '' #/>\r\n                 #break;\r\n             }#\r\n        </script>\r\n");
                    EndContext();
                    BeginContext(25389, 1562, false);
                    // The widget name DiscoverElement matches the #DiscoverElement selector used
                    // by the script. CheckChildren(true) lets checking a node check its children
                    // in the widget. Load on demand is turned off exactly when the technology name
                    // equals the constant used in the check handler. Check and Expand are wired to
                    // onCheckThreeView and onExpandThreeView.
                    Write(Html.Kendo().TreeView()
                        .Name("DiscoverElement").TemplateId("ThreeView")
                        .Checkboxes(checkboxes => checkboxes.Name("checkedFiles").CheckChildren(true).TemplateId("checkbox-template")

                ).LoadOnDemand(Model.ScheduleTechnologyName != "SAPBIUnivers")
                .BindTo(Model.DiscoverElements, mappings =>
                {
                    // Every DiscoverElementsActionViewModel, at any depth through ChildElement, is
                    // mapped to a tree item by the callback below.
                    mappings.For<DiscoverElementsActionViewModel>(binding => binding
                    .ItemDataBound((item, c) =>
                    {
                        // Read-only elements become disabled tree items.
                        item.Enabled = !c.ReadOnly;
                        item.Text = c.InternalName;
                        item.Id = c.Id;
                        // data-id, data-type and data-readonly are the attributes the script and
                        // both templates read back. aria-checked carries the initial selection.
                        item.HtmlAttributes.Add("data-id", c.Id);
                        item.HtmlAttributes.Add("data-type", c.TypeElement);
                        item.HtmlAttributes.Add("aria-checked",c.Selected);
                        item.HtmlAttributes.Add("data-readonly", c.ReadOnly);
                        // HasChildren lets the tree show an expander before any children are
                        // loaded.
                        item.HasChildren = c.HasChildren;
                    })
                    .Children((Func<DiscoverElementsActionViewModel, System.Collections.IEnumerable>)(repository => repository.ChildElement))
                    );
                }).Events(events => { events.Check("onCheckThreeView").Expand("onExpandThreeView"); }));
                    EndContext();
                    BeginContext(26958, 55, true);
                    // This empty container receives the hidden inputs that
                    // createParamsForSaveSchedule rebuilds on each check.
                    WriteLiteral("        <div id=\"discoverElementAfterExtended\"></div>\r\n");
                    EndContext();
                    break;
            }
        }
        #pragma warning restore 1998
        /// <summary>
        /// Used to build the asp-for expression of the parameter inputs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Used to resolve the URL of the discover-extend action.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Used to serialize the element ids into the tree script.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page's model, so the HiddenFor and CheckBoxFor lambdas get a strongly typed
        /// parameter.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
