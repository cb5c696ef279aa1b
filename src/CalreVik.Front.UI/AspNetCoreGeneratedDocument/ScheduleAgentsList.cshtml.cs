/*
 * Renders the schedule agents administration page into the authenticated layout: a header with a
 * create link, a delete confirmation pop-in, delete and test buttons, and a Kendo grid of
 * ScheduleAgentsGridViewModel rows loaded by Ajax from the GetAllScheduleAgents action. Content is
 * written strictly in sequence through WriteLiteral and Write. The create link is the one element
 * routed through a tag helper, so it runs inside a scope opened and closed on the shared scope
 * manager. The embedded script enables the buttons on grid selection, sends the selected agent Ids
 * to the test or delete action, and re-reads the grid after a successful reply.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;

    /// <summary>
    /// The Identifier metadata links this page class to its view path under
    /// Areas/Administration/Views/ConnectivityAgents, which is how the view is located by that path
    /// at run time.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ConnectivityAgents_ScheduleAgentsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the context of the tag helper element being processed; Begin on the scope manager
        /// replaces it and End restores the previous one, so it is only meaningful between those
        /// two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, used here to hold the asp-area value before it is handed to
        /// the anchor helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first use and reused afterwards; it is given the page's
        /// start and end writing scope methods so child content of a tag helper is buffered instead
        /// of going straight to the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// A new anchor helper instance is created on every render by CreateTagHelper and assigned
        /// here before its properties are set.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// These attributes are static and shared by all renders: id and class pass through
        /// unchanged as HTML attributes, while asp-action and asp-controller (with asp-area below)
        /// feed the anchor helper that builds the link.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ScheduleAgentCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "ScheduleAgents", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom; the order of calls is the order of the HTML, so moving a
        /// Write moves that markup in the output.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            Layout = "_LayoutAuthenticated";
            
    // ViewBag values are assigned before any output, so they are already set when the layout
    // renders around this body.
    ViewBag.ActiveMenuPath = "Administration_Settings_ScheduleAgents";

    ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "CustomMetadataTypesList");

            WriteLiteral("\r\n");
            WriteLiteral(@"
<div class=""row d-flex justify-content-center"">
    <div id=""agentsList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""w-100 my-auto"">

            </div>
            <div class=""col-12 px-0 d-flex flex-row"">
                <div class=""col-6 pl-0 d-flex align-items-center"">
                    <h1>
                        <i class=""fas fa-external-link-alt""></i>
                        ");
                   // The heading text is looked up by resource group and key through the
                   // Translation HTML helper and written HTML-encoded by Write.
                   Write(Html.Translation("ScheduleAgents", "scheduleAgents"));

            WriteLiteral(@"
                    </h1>
                </div>
                <div class=""col-6 pr-0"">
                    <!-- #region Button Add and Delete  -->
                    <div class=""buttons-action pr-0"">
                        ");
            // Opens the scope for the create link; the lambda is the link's inner markup and only
            // runs when the output content is requested, either by the helper or by
            // SetOutputContentAsync below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7fe32a9c2b8d281ffc1f08753b9d3da431c4d7256f732044b03270e60fca50548264", async() => {
                WriteLiteral(@"
                            <div class=""iconBtn-blue"">
                                <div class=""tooltipText"">");
                                                   Write(Html.Translation("Generic.Labels", "addButton"));

                WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                            </div>\r\n                        ");
            }
            );
            // The helper must be added to the context before its Action, Area and Controller are
            // set, so RunAsync finds it with all three route parts.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The area is captured as written text rather than a constant; with Action
            // ScheduleAgentCreate and Controller ScheduleAgents, the link targets that action in
            // the Administration area.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // Runs the anchor helper, which builds the href from the route values and strips the
            // asp- attributes from the rendered tag.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper has not replaced the inner content, the buffered lambda is rendered
            // so the tooltip and plus icon appear inside the link.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End must pair with the Begin above; it closes the scope and puts back the outer
            // execution context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n                        ");
                   // The pop-in Id matches the argument of showDialog on the delete button, and
                   // Callback names the confirmDeleteScheduleAgent function in the script, so
                   // confirming the dialog starts the delete request.
                   Write(await Component.InvokeAsync("PopIn", new { Header = TranslationProvider.GetLabel("ScheduleAgents", "headerConfirmDeleteScheduleAgent"), Content = TranslationProvider.GetLabel("ScheduleAgents", "contentConfirmDeleteScheduleAgent"), Confirm = TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), Id = "confirmDeleteScheduleAgentGrid", Callback = "confirmDeleteScheduleAgent"}));

            // Both the delete and test buttons start with disableBtn; ChangeGrid in the script
            // toggles them as the grid selection changes.
            WriteLiteral(@"

                        <div class=""wrapperBtnTop disableBtn"" onclick=""showDialog( 'confirmDeleteScheduleAgentGrid')"" id=""DeleteScheduleAgent"">
                            <div class=""iconBtn-dark"">
                                <div class=""tooltipText"">");
                                                   Write(Html.Translation("Generic.Labels", "deleteButton"));

            WriteLiteral(@"</div>
                                <span><i class=""fas fa-trash-alt""></i></span>
                            </div>
                        </div>

                        <div class=""wrapperBtnTop disableBtn"" onclick=""OnClickTestScheduleAgent()"" id=""TestScheduleAgent"">
                            <div class=""iconBtn mr-0"">
                                <div class=""tooltipText"">");
                                                   Write(Html.Translation("ScheduleAgents", "testButton"));

            WriteLiteral(@"</div>
                                <span><i class=""fas fa-network-wired""></i></span>
                            </div>
                        </div>


                    </div>
                    <!-- #endregion Button Add, Delete and order -->
                </div>
            </div>


        </div>

        <div id=""agentsListContent"" class=""gridContainer"">
            <!-- #region Schedule Agent Grid -->

            <div class=""col-12 px-0"">
                ");
                // The grid's Name becomes the element id ScheduleAgentGrid that the script uses to
                // reach the kendoGrid instance.
                Write(Html.Kendo().Grid<ScheduleAgentsGridViewModel>()
                    .Name("ScheduleAgentGrid")
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                    })
                    .Scrollable(s => s.Height("auto"))
                    .Columns(columns =>
                    {
                        // Adds the checkbox column whose checked rows grid.select() returns in
                        // both request functions.
                        columns.Select().Width(42);
                        // The route value Id is the Kendo template expression #=Id#, so each row's
                        // eye link gets its Id from the client template while the rest of the URL
                        // is resolved once on the server.
                        columns.Bound(p => p.Id).ClientTemplate("<a + class='fa fa-eye' +  href='" + Url.Action("ScheduleAgentDetails", "ScheduleAgents", new { area = "Administration", Id = "#=Id#" }) + "'></a>")
                            .Title(TranslationProvider.GetLabel("Generic.Labels", "labelDetails"))
                            .Filterable(false)
                            .Sortable(false)
                            .Groupable(false)
                            .Width(50);
                        columns.Bound(p => p.LabelName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"))
                            .Width("15%");
                        columns.Bound(p => p.LabelDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"))
                            .Width("20%");

                        // Url, like the Id column, is not filterable, sortable or groupable; only
                        // its width and title are set.
                        columns.Bound(p => p.Url).Title(TranslationProvider.GetLabel("Generic.Labels", "adress"))
                            .Filterable(false)
                            .Sortable(false)
                            .Groupable(false)
                            .Width("35%");

                        columns.Bound(p => p.Port).Title(TranslationProvider.GetLabel("Generic.Labels", "port"))
                            .Width("15%");

                        // State is treated as a boolean by the client template: a true value shows
                        // a green check, a false value shows the AgentUnavailable image at 23 by
                        // 23 pixels.
                        columns.Bound(p => p.State).Filterable(true).Width("80").Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserState"))
                            .ClientTemplate("#if(State){# <i class='fas fa-check text-success d-flex justify-content-center'></i>#}else{#"
                        + "<img src='\\\\media\\\\ConnectivityPicture\\\\AgentUnavailable.png'  style='width:23px; height:23px;'></i>#}#");

                    })
                    .Pageable(pageable => pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new int[] { 10, 20, 50, 100 })
                    )
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true))
                    .Events(c => c.Change("ChangeGrid"))
                    .Groupable()
                    .Filterable(f =>
                        f.Extra(true)
                            .Operators(o =>
                            {
                                // Clear removes the built-in string operators first, so only the
                                // eight translated ones listed here appear in string column filter
                                // menus.
                                o.ForString(s => s.Clear()
                                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")));
                                }))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .Read(read => read.Action("GetAllScheduleAgents", "ScheduleAgents", new { area = "Administration" })).PageSize(50))
                        .Resizable(resize => resize.Columns(true))
                        .Reorderable(reorder => reorder.Columns(true))
                );

            // The script defines ChangeGrid, named in the grid Events, and the two request
            // functions, which differ only in target URL. Each builds listScheduleAgentIds from
            // the selected rows, for example two checked rows with Id 3 and 7 give [3, 7], then
            // posts it. Both show the result through loadNotification on success or error, but
            // only success clears the selection and re-reads the grid.
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>
<!--#endregion-->

<script type=""text/javascript"">

    function DefineHeightContentView() {
        var heightTopBar = $(""#topbar"").height();
        $("".spacer"").height(heightTopBar);

        DefineHeightContent(""#agentsList"", ""#agentsListContent"");
    }

    $(document).ready(function () {

        $(window)
            .resize(function () {
                DefineHeightContentView();
                DefineTabstripWithGridHeight();
            });

        DefineHeightContentView();
        DefineTabstripWithGridHeight();

        $('#agentsListContent').scroll(scrollEventAction);
    });

    //masked button delete if no items selected
    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#ScheduleAgentGrid""), $(""#DeleteScheduleAgent""));
        DisabledWrappedButtonGrid($(""#ScheduleAgentGrid""), $(""#TestScheduleAgent""));
    }

    /*Test schedule agent by request*/
    function OnClickTestScheduleAgent()
    {
        var grid = $(""#ScheduleAgentGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { listScheduleAgentIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
            // The test URL is resolved on the server and written into the script string literal,
            // so the browser posts to the routed path of TestScheduleAgent in the Administration
            // area.
            Write(Url.Action("TestScheduleAgent", "ScheduleAgents", new { area = "Administration" }));

            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    /*Delete schedule agent*/
    function confirmDeleteScheduleAgent()
    {
        var grid = $(""#ScheduleAgentGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { listScheduleAgentIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
            // Same as the test request, but resolved for DeleteSelectedScheduleAgents; it runs
            // only through the pop-in callback, after the user confirms.
            Write(Url.Action("DeleteSelectedScheduleAgents", "ScheduleAgents", new { area = "Administration" }));

            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are filled in when the page is activated, before ExecuteAsync runs;
        /// TranslationProvider supplies the grid, pop-in and filter labels used above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        /// <summary>
        /// Executes each tag helper registered in an execution context; here it is used once, for
        /// the create link.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
