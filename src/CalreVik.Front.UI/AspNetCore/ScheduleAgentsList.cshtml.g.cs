#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_ConnectivityAgents_ScheduleAgentsList), "mvc.1.0.view", "/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Identity;

    #line default
    #line hidden
    #line 2 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #line 3 "/Areas/Administration/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #line 4 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Globalization;

    #line default
    #line hidden
    #line 5 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization;

    #line default
    #line hidden
    #line 6 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 7 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 8 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 9 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 10 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 11 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 12 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 13 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 14 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 15 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 16 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 17 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 18 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 19 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 20 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 21 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 22 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 23 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 24 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 25 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 26 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 27 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 28 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 29 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 30 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 31 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 32 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 33 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 34 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 35 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 36 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 37 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 38 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 39 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 40 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;

    #line default
    #line hidden
    #line 41 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 42 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 43 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 44 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 45 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 46 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 47 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 48 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 49 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
#nullable restore
#line 1 "/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0af34e01a3c337a9ec062c58619511f36d9c6b89", @"/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_ConnectivityAgents_ScheduleAgentsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            Layout = "_LayoutAuthenticated";
            ViewBag.ActiveMenuPath = "Administration_Settings_ScheduleAgents";
            ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "CustomMetadataTypesList");
            BeginContext(204, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(483, 475, true);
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
            EndContext();
            BeginContext(959, 86, false);
            Write(Html.Translation("ScheduleAgents", "scheduleAgents"));

            EndContext();
            BeginContext(1045, 235, true);
            WriteLiteral(@"
                    </h1>
                </div>
                <div class=""col-6 pr-0"">
                    <!-- #region Button Add and Delete  -->
                    <div class=""buttons-action pr-0"">
                        ");
            EndContext();
            BeginContext(1280, 455, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0af34e01a3c337a9ec062c58619511f36d9c6b898171", async() => {
                BeginContext(1385, 115, true);
                WriteLiteral("\r\n                            <div class=\"iconBtn-blue\">\r\n                                <div class=\"tooltipText\">");
                EndContext();
                BeginContext(1501, 81, false);
                Write(Html.Translation("Generic.Labels", "addButton"));

                EndContext();
                BeginContext(1582, 149, true);
                WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                            </div>\r\n                        ");
                EndContext();
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1735, 28, true);
            WriteLiteral("\r\n\r\n                        ");
            EndContext();
            BeginContext(1764, 802, false);
#nullable restore
#line 26 "/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml"
                   Write(await Component.InvokeAsync("PopIn", new { headerDialog = TranslationProvider.GetLabel("ScheduleAgents", "headerConfirmDeleteScheduleAgent"), messageDialog = TranslationProvider.GetLabel("ScheduleAgents", "contentConfirmDeleteScheduleAgent"), actionText = TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), popInName = "confirmDeleteScheduleAgentGrid", actionCallJs = "confirmDeleteScheduleAgent" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(2566, 262, true);
            WriteLiteral("\r\n\r\n                        <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog( \'confirmDeleteScheduleAgentGrid\')\" id=\"DeleteScheduleAgent\">\r\n                            <div class=\"iconBtn-dark\">\r\n                                <div class=\"tooltipText\">");
            EndContext();
            BeginContext(2829, 84, false);
            Write(Html.Translation("Generic.Labels", "deleteButton"));

            EndContext();
            BeginContext(2913, 394, true);
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-trash-alt""></i></span>
                            </div>
                        </div>

                        <div class=""wrapperBtnTop disableBtn"" onclick=""OnClickTestScheduleAgent()"" id=""TestScheduleAgent"">
                            <div class=""iconBtn mr-0"">
                                <div class=""tooltipText"">");
            EndContext();
            BeginContext(3308, 82, false);
            Write(Html.Translation("ScheduleAgents", "testButton"));

            EndContext();
            BeginContext(3390, 494, true);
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
            EndContext();
            BeginContext(3886, 4154, false);
            Write(
#nullable restore
#line 78 "/Areas/Administration/Views/ConnectivityAgents/ScheduleAgentsList.cshtml"
                 Html.Kendo().Grid<ScheduleAgentsGridViewModel>().Name("ScheduleAgentGrid").ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")))).Scrollable(s => s.Height("auto")).Columns(columns =>
                       {
                           columns.Select().Width(42);
                           columns.Bound(p => p.Id).ClientTemplate("<a + class='fa fa-eye' +  href='" + @Url.Action("ScheduleAgentDetails", "ScheduleAgents", new {id = "#=Id#" })+ "'></a>").Title(TranslationProvider.GetLabel("Generic.Labels", "labelDetails")).Filterable(false).Sortable(false).Groupable(false).Width(50);
                           columns.Bound(p => p.LabelName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder")).Width("15%");
                           columns.Bound(p => p.LabelDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder")).Width("20%");
                           columns.Bound(p => p.Url).Title(TranslationProvider.GetLabel("Generic.Labels", "adress")).Filterable(false).Sortable(false).Groupable(false).Width("35%");
                           columns.Bound(p => p.Port).Title(TranslationProvider.GetLabel("Generic.Labels", "port")).Width("15%");
                           columns.Bound(p => p.State).Filterable(true).Width("80").Title(TranslationProvider.GetLabel("UI.Administration.UserList", "HeaderUserState")).ClientTemplate("#if(State){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                       }).Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 })).Sortable(sortable =>
                       {
                           sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
                       }).Events(c => c.Change("ChangeGrid")).Groupable().Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains")).IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")).StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with")).IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))))).DataSource(dataSource => dataSource.Ajax().Read(read => read.Action("GetAllScheduleAgents", "ScheduleAgents")).PageSize(50)).Resizable(resize => resize.Columns(true)).Reorderable(reorder => reorder.Columns(true))

#line default
#line hidden
#nullable disable
            );
            EndContext();
            BeginContext(8041, 1469, true);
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
            EndContext();
            BeginContext(9511, 82, false);
            Write(Url.Action("TestScheduleAgent", "ScheduleAgents", new{area="Administration" }));

            EndContext();
            BeginContext(9593, 983, true);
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

        var request = { listScheduleAgentIds: items, __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val() };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(10577, 93, false);
            Write(Url.Action("DeleteSelectedScheduleAgents", "ScheduleAgents", new{area="Administration" }));

            EndContext();
            BeginContext(10670, 478, true);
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
            EndContext();
        }
        #pragma warning restore 1998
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
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ScheduleAgentCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "ScheduleAgents", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
