/*
 * Renders the Organization workflow filter screen: a title, a summary popin, two Kendo
 * DropDownTree checkbox pickers (workflows and metadata types), apply and cancel buttons, an empty
 * result panel and the inline script that drives them. Every label is produced by the
 * TranslationTagHelper, which is given a group key and an item key and run through one shared
 * execution context that the scope manager opens and closes in strict pairs. In the script, each
 * tree's read request sends the other tree's current selection as numeric ids, and after any
 * change a tree left with nothing selected reloads its data. On document ready both trees select
 * all of their nodes on their first data load. Then loadInstance posts the selected ids to the
 * GetWorkflow action and puts the returned HTML into #workflowFilterResult.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text.Encodings.Web;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Localization;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using static CalreVik.Front.BLL.MVC.HtmlTagHelpers.KendoGridTagHelper;

#line default
#line hidden
#nullable disable

#nullable restore
#line (1,2)-(8,14) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable

    /// <summary>
    /// The Identifier metadata links this class to its view path, and the model type
    /// CalreVikViewModelBase is what the injected Html helper below is typed to.
    /// CreateNewOnMetadataUpdate tells .NET hot reload to build a new instance after a metadata
    /// update instead of patching the old one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/Workflows/workflowsFilter.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_Workflows_workflowsFilter : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        /// <summary>
        /// The item key for the page header translation. It is static readonly, so every render
        /// shares one instance, and its Value is read back as the helper's ItemKey.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "workflowManagement", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The item key for the workflow picker's label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelFilterWorkflow", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The item key for the metadata type picker's label.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelFilterType", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The item key for the apply button text.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The item key for the cancel button text.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper being rendered. Each Begin call replaces it and the
        /// matching End call restores the enclosing one, so every Begin must be followed by its own
        /// End before the next Begin.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to the current context. One runner serves all five
        /// translation elements.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the rendered text of a groupKey attribute between BeginWriteTagHelperAttribute
        /// and EndWriteTagHelperAttribute, before that text is copied onto the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// The backing store for the scope manager. It stays null until first use.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Gives out the scope manager, built lazily with this page's start and end writing-scope
        /// callbacks so that a tag's child content is written into a buffer instead of straight to
        /// the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check makes the first access create the manager. Later accesses reuse
                // that same instance for the life of this page object.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field is reused for all five translation elements. Each block overwrites it with a
        /// fresh instance from CreateTagHelper, so no block depends on the value a previous block
        /// left here.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in document order: literals, the partial, tag helper output and
        /// Kendo widgets all go to the same writer. Warning 1998 is silenced because the empty
        /// child-content lambdas are async without any await.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#nullable restore
#line (1,2)-(2,1) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
   // Puts whatever Html.PageTitle returns for the key "OrganizationWorkflow" into ViewBag.Title,
   // which the layout can read because ViewBag is shared with it.
   ViewBag.Title = Html.PageTitle("OrganizationWorkflow");

#line default
#line hidden
#nullable disable

            // These three line breaks come from the directive lines at the top of the view.
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line (14,1)-(14,33) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
// The summary popin partial is awaited, so its markup lands before the page container and not out
// of order.
Write(await Html.PartialAsync("Popins/_SummaryPopin"));

#line default
#line hidden
#nullable disable

            // Opens the centered container and the h1 header. The trailing indentation is where
            // the first translation output is written.
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"container\" class=\"col-11 px-0\">\r\n\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <h1>\r\n                    <i class=\"fas fa-exchange-alt\"></i>\r\n                    ");
            // Opens a scope for the Translation element with an empty child-content lambda. The
            // long string is an opaque per-element identifier passed through as given.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b3eaa360f3d62388967e6fdd7ab33584f8c13d96ec8fb783cff28a53f167292e7526", async() => {
            }
            );
            // A new helper instance is created for this element, so nothing carries over from
            // another element.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey value is captured through the attribute buffer. With a plain literal
            // like "Generic.Labels", the buffered string is just that text.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The helper gets GroupKey, and the next line also records it on the context, so both
            // the helper and the output attribute list see the same value.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Value is typed as object, so it is cast to string. Here it yields
            // "workflowManagement".
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the helper's processing for this element. The helper decides the content from
            // GroupKey and ItemKey.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the content unchanged, the child content (empty here) is rendered
            // into the output, so the element never stays unset.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element to the page. This must happen before End, because End
            // discards this context.
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope and returns the enclosing context. At this top level there is no
            // enclosing tag.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the header and opens the filter panel. The first row holds the workflow label
            // and tree.
            WriteLiteral(@"
                </h1>
            </div>
        </div>
    </div>

    <div id=""workflowFilterContent"" class=""col-11 px-0"">
        <div class=""row d-flex justify-content-center"">
            <div class=""col-11 filter"">
                <div class="" filter-workflows-container"">
                    <div class=""filter-workflow d-flex flex-row justify-content-between align-items-center"">
                        <label>
                            ");
            // Same translation pattern with group "UI.Organization.Workflow" and item
            // "labelFilterWorkflow" for the workflow picker label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b3eaa360f3d62388967e6fdd7ab33584f8c13d96ec8fb783cff28a53f167292e9941", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Organization.Workflow");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Sets the item key from the static attribute for the workflow label.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the label so the workflow tree is written right after it in the same row.
            WriteLiteral("\r\n                        </label>\r\n                        ");
#nullable restore
#line (39,25)-(57,23) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
// The workflow tree. Its Name becomes the element id that the script looks up as
// #WorkflowDropdownTree. CheckAll adds a select-all box, AutoClose(false) keeps the popup open
// while boxes are ticked, and CheckChildren(false) lets a parent be checked without checking its
// children. Each node's Text is shown and its Value is what the script reads. Any change calls
// WorkflowTreeChange.
Write(Html.Kendo().DropDownTree()
                                .AutoWidth(true)
                                .Name("WorkflowDropdownTree")
                                .HtmlAttributes(new { style = "width: 100%" })
                                .CheckAll(true)
                                .AutoClose(false)
                                .DataTextField("Text")
                                .DataValueField("Value")
                                .Checkboxes(checkboxes => checkboxes.Name("checkedWorkflow").CheckChildren(false))
                                .Events(e => e.Change("WorkflowTreeChange"))
                                .DataSource(dataSource =>
                                {
                                    // The workflow list is read from WorkflowFilter on
                                    // WorkflowsFilter in the Organization area.
                                    // filterByMetadataTypeForThree adds the selected metadata type
                                    // ids to the request, so the workflows offered depend on the
                                    // types chosen.
                                    dataSource
                                        .Read(read => read.Action("WorkflowFilter", "WorkflowsFilter", new { area = "Organization" }).Data("filterByMetadataTypeForThree"));
                                }));

#line default
#line hidden
#nullable disable

            // Ends the workflow row and starts the metadata type row with its label.
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"filter-metadataType d-flex flex-row justify-content-between align-items-center\">\r\n                        <label>\r\n                            ");
            // Same translation pattern, item "labelFilterType", for the metadata type label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b3eaa360f3d62388967e6fdd7ab33584f8c13d96ec8fb783cff28a53f167292e13951", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Organization.Workflow");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Sets the item key from the static attribute for the metadata type label.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the label so the metadata type tree follows it in the same row.
            WriteLiteral("\r\n                        </label>\r\n                        ");
#nullable restore
#line (74,25)-(87,23) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
// The metadata type tree, set up like the workflow tree but with id MetadataTypeDropdownTree,
// checkbox name checkedMetadataType and the change handler MetadataTypeTreeChange.
Write(Html.Kendo().DropDownTree()
                                .AutoWidth(true)
                                .Name("MetadataTypeDropdownTree")
                                .HtmlAttributes(new { style = "width: 100%" })
                                .Events(e => e.Change("MetadataTypeTreeChange"))
                                .CheckAll(true)
                                .AutoClose(false)
                                .DataTextField("Text")
                                .DataValueField("Value")
                                .Checkboxes(checkboxes => checkboxes.Name("checkedMetadataType").CheckChildren(false))
                                .Events(e => e.Change("MetadataTypeTreeChange"))
                                .DataSource(dataSource =>
                                {
                                    // Types are read from MetadataTypeFilter, with
                                    // filterByWorkflow adding the selected workflow ids. The two
                                    // trees therefore narrow each other.
                                    dataSource
                                        .Read(read => read.Action("MetadataTypeFilter", "WorkflowsFilter", new { area = "Organization" }).Data("filterByWorkflow"));
                                }));

#line default
#line hidden
#nullable disable

            // Starts the action buttons. The class filter-workflow-apply is the hook the script
            // binds its click handler to.
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"buttons-action\">\r\n                        <button class=\"filter-workflow-apply fixed valid-filter\">\r\n                            <i class=\"fa fa-check-circle\"></i>\r\n                            <span>\r\n                                ");
            // Apply button text, group "Generic.Labels", item "validButton".
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b3eaa360f3d62388967e6fdd7ab33584f8c13d96ec8fb783cff28a53f167292e18167", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Sets the item key from the static attribute for the apply button.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The cancel button carries the class filter-workflow-cancel, which the script binds
            // separately.
            WriteLiteral(@"
                            </span>
                        </button>
                        <button class=""filter-workflow-cancel fixed"">
                            <i class=""fas far fa-window-close""></i>
                            <span>
                                ");
            // Cancel button text, group "Generic.Labels", item "cancelButton".
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "b3eaa360f3d62388967e6fdd7ab33584f8c13d96ec8fb783cff28a53f167292e20397", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Sets the item key from the static attribute for the cancel button.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Ends the markup with the empty #workflowFilterResult panel and starts the script.
            // The path check hides the first .filter element on one route. For example,
            // "/Organization/WorkflowsFilter/MetadataInstancesByWorkflow" splits into ["",
            // "Organization", "WorkflowsFilter", "MetadataInstancesByWorkflow"]; the leading slash
            // yields the empty entry, so the segments are compared from index 1.
            // DefineHeightContentView gives .spacer the height of #topbar and sizes
            // #workflowFilterContent, and it runs again on every window resize.
            WriteLiteral(@"
                            </span>
                        </button>
                    </div>
                </div>
            </div>
        </div>

        <div class=""table-responsive"">
            <div class=""col-12 px-0"">
                <div id=""workflowFilterResult""></div>
            </div>
        </div>
    </div>
</div>
<script type=""text/javascript"">
    var url = window.location.pathname.split('/');
    if (url[1] == ""Organization"" && url[2] == ""WorkflowsFilter"" && url[3] == ""MetadataInstancesByWorkflow"") {
        var filter = $('.filter');
        filter[0].setAttribute('style', 'display: none;');
    }
    function DefineHeightContentView() {
        var heightTopBar = $(""#topbar"").height();
        $("".spacer"").height(heightTopBar);

        DefineHeightContent(""#content"", ""#workflowFilterContent"");
    }

    $(document).ready(function () {


        $(window)
            .resize(function () {
                DefineHeightContentView();
            });
");
            // Sizes the layout once on ready and binds scrollEventAction to the panel's scroll.
            // Both change handlers use the globals workflowTree and metadataTypeTree, which the
            // later ready handler assigns. Each handler reloads only a tree whose selection is
            // empty, and that reload sends the other tree's selection. The select-all dataBound
            // handlers below fire only once, so a reloaded tree comes back with nothing selected.
            WriteLiteral(@"
        DefineHeightContentView();

        $('#workflowFilterContent').scroll(scrollEventAction);
    });

    // three view workflow change
    function WorkflowTreeChange()
    {
        //if workflow not selected items refresh data source
        if (workflowTree.value().length === 0)
        {
            workflowTree.dataSource.read();
        }
        //if metadata type not selected items refresh
        if (metadataTypeTree.value().length === 0)
        {
            metadataTypeTree.dataSource.read();
        }
    }


    // three view METADATA TYPE  change
    function MetadataTypeTreeChange()
    {
        //if workflow not selected items refresh data source
        if (workflowTree.value().length === 0)
        {
            workflowTree.dataSource.read();
        }
        //if metadata type not selected refresh data source
        if (metadataTypeTree.value().length === 0)
        {
            metadataTypeTree.dataSource.read();
        }
    }

    //fi");
            // The read data for the workflow tree. If metadataTypeTree is not yet defined, it
            // returns an empty id list. Otherwise each selected value is turned into a number: a
            // selection of ["3","7"] becomes { metadataTypesId: [3, 7] }.
            WriteLiteral(@"lter dropdown three workflow by workflow selected
    function filterByMetadataTypeForThree()
    {
        var metadataTypesId = [];
        if (typeof metadataTypeTree !== ""undefined"")
        {
            var selectItems = metadataTypeTree.value();
            for (var i = 0; i < selectItems.length; i++)
            {
                metadataTypesId.push(Number(selectItems[i]));
            }
        }
        return { metadataTypesId: metadataTypesId };
    }

    // Filter dropdown three workflow by meta data type selected
    function filterByWorkflow()
    {
        if (typeof workflowTree !== ""undefined"")
        {
            var workflowsId = [];
            var selectItems = workflowTree.value();
            for (var i = 0; i < selectItems.length; i++)
            {
                workflowsId.push(Number(selectItems[i]));
            }

            return { workflowsId: workflowsId };
        }
        return {};
    }

    //filter data grid
    function filterBy");
            // filterByMetadataType pairs a given workflowId with the selected type ids and returns
            // {} while the type tree is undefined. generateParameter has no such guard, so it
            // needs both globals to be assigned before it is called.
            WriteLiteral(@"MetadataType(workflowId)
    {
        if (typeof metadataTypeTree !== ""undefined"")
        {
            var metadataTypesId = [];
            var selectItems = metadataTypeTree.value();

            for (var i = 0; i < selectItems.length; i++)
            {
                metadataTypesId.push(Number(selectItems[i]));
            }
            var parameters = { workflowId: workflowId, metadataTypesId: metadataTypesId };
            return parameters;
        }
        else
        {
            return {};
        }
    }

    function generateParameter()
    {
        var filterByWorkflow = [];
        var selectItemsWorkflow = workflowTree.value();
        for (var i = 0; i < selectItemsWorkflow.length; i++)
        {
            filterByWorkflow.push(Number(selectItemsWorkflow[i]));
        }
        var filterByMetadataType = [];
        var selectItemsMetadataType = metadataTypeTree.value();
        for (var i = 0; i < selectItemsMetadataType.length; i++)
        {
     ");
            // The keys workflowsId and metadataTypesId are the field names sent in the POST. For
            // example, workflows ["1","2"] and type ["5"] produce { workflowsId: [1, 2],
            // metadataTypesId: [5] }.
            WriteLiteral(@"       filterByMetadataType.push(Number(selectItemsMetadataType[i]));
        }

        var parameter = {
            workflowsId: filterByWorkflow,
            metadataTypesId: filterByMetadataType
        }

        return parameter;
    }

    // Call ajax and display template
    function loadInstance()
    {
        var parameter = generateParameter();
        var url = '");
#nullable restore
#line (240,19)-(240,75) "Areas/Organization/Views/Workflows/workflowsFilter.cshtml"
              // Url.Action builds the GetWorkflow address in the Organization area. Write
              // HTML-encodes it as it is placed inside the JavaScript string.
              Write(Url.Action("GetWorkflow", "WorkflowsFilter", new { area = "Organization" }));

#line default
#line hidden
#nullable disable

            // Posts the ids and expects HTML back. The spinner is shown before the request and
            // hidden on completion, whether the call succeeds or fails. On success the response
            // replaces the contents of the result panel. On error only "error" is logged, and the
            // panel keeps its previous contents.
            WriteLiteral(@"';

        $.ajax({
            type: ""POST"",
            url: url,
            data: parameter,
            dataType: ""html"",
            beforeSend: function()
            {
                showSpinner();

            },
            complete: function()
            {
                hideSpinner();
            },
            success: function(result)
            {
                $(""#workflowFilterResult"").html(result);
            },
            error: function(result, status, error)
            {
                console.log(""error"");
            }
        });
    }


    // LOAD DOCUMENT
    $(document)
        .ready(
            function ()
            {
                //Define global var for simplicity code
                workflowTree = $(""#WorkflowDropdownTree"").data(""kendoDropDownTree"");
                metadataTypeTree = $(""#MetadataTypeDropdownTree"").data(""kendoDropDownTree"");
                //Select all data for first call
                workflowTree.one(""d");
            // The handlers are attached with one, so only the first dataBound of each tree sets
            // its value to every top-level item's Value, selecting all of them. loadInstance then
            // runs right away, and the apply button runs it again on each click with the current
            // selections.
            WriteLiteral(@"ataBound"",
                    function()
                    {
                        this.value(this.dataSource.data()
                            .map(function(d)
                            {
                                return d.Value;
                            }));
                    });
                metadataTypeTree.one(""dataBound"",
                    function()
                    {
                        this.value(this.dataSource.data().map(function(d)
                        {
                            return d.Value;
                        }));
                    });
                //First call for return all metadata instance by workflow
                loadInstance();
                $("".filter-workflow-apply"")
                    .on(""click"",
                        function()
                        {
                            loadInstance();
                        });

                $("".filter-workflow-cancel"")
                    .on(""click"",
");
            // The cancel button's handler also runs loadInstance with the current selections and
            // does not clear them.
            WriteLiteral("                        function()\r\n                        {\r\n                            loadInstance();\r\n                        });\r\n            });\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the page activator before ExecuteAsync runs. The default! initializer only
        /// satisfies nullable analysis and is never the value used while rendering.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// The URL helper used to build the GetWorkflow address in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// The typed HTML helper used for the page title, the partial and the two Kendo trees.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
