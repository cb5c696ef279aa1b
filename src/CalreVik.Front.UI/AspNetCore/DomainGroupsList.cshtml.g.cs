#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Abstractions;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using System;
    using Microsoft.AspNetCore.Html;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.BLL.Core.Services.Visitors.User.Abstractions;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Areas.Administration.Models.DomainGroups;
    using Microsoft.AspNetCore.Http;
    
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"841ca51ffe8ec11f9af264e4f689076ba5df625b", @"/Areas/Administration/Views/DomainGroups/DomainGroupsList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_DomainGroups_DomainGroupsList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createDomainGroupBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "DomainGroupCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "DomainGroups", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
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
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = Html.PageTitle("SecurityDomainGroupsList");
            ViewBag.ActiveMenuPath = "Administration_Security_DomainGroups";
            
            #line 1 "/Areas/Administration/Views/DomainGroups/DomainGroupsList.cshtml"
  
    Layout = "_LayoutAuthenticated";

            
            #line default
            #line hidden
            BeginContext(203, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(528, 412, true);
            WriteLiteral(@"
<div class=""row d-flex justify-content-center"">
    <div id=""domainGroupList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row px-0"">
                    <div class=""col-6 pl-0 d-flex align-items-center"">
                        <h1><i class=""fab fa-dochub""></i>");
            EndContext();
            BeginContext(941, 84, false);
            Write(Html.Translation("Generic.Labels", "domainGroups"));
            EndContext();
            BeginContext(1025, 249, true);
            WriteLiteral(@"</h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <!-- #region Button Add and Delete Group of Domains -->
                        <div class=""buttons-action pr-0"">
                            ");
            EndContext();
            BeginContext(1274, 482, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "841ca51ffe8ec11f9af264e4f689076ba5df625b8261", async() => {
                BeginContext(1386, 123, true);
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                EndContext();
                BeginContext(1510, 81, false);
                Write(Html.Translation("Generic.Labels", "addButton"));
                EndContext();
                BeginContext(1591, 161, true);
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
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
            BeginContext(1756, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            
            #line 22 "/Areas/Administration/Views/DomainGroups/DomainGroupsList.cshtml"
 DialogViewModel deleteDgDialogModel = new DialogViewModel(
                TranslationProvider.GetLabel("UI.Administration.DomainGroupAction" , "headerDeleteDialog"),
                TranslationProvider.GetLabel("UI.Administration.DomainGroupAction", "labelDeleteDialog"),
                new List<DialogActionViewModel>
                {
                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteGroupsOfDomains")
                },
                "confirmDeleteGroupOfDomainsDialog", true, 550, 300
            );

            
            #line default
            #line hidden
            BeginContext(2768, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(2797, 83, false);
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDgDialogModel));
            EndContext();
            BeginContext(2880, 69, true);
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 2949, "\"", 3004, 4);
            WriteAttributeValue("", 2959, "showDialog(", 2959, 11, true);
            WriteAttributeValue(" ", 2970, "\'", 2971, 2, true);
#line 42 "/Areas/Administration/Views/DomainGroups/DomainGroupsList.cshtml"
WriteAttributeValue("", 2972, deleteDgDialogModel.PopInName, 2972, 30, false);

#line default
#line hidden
            WriteAttributeValue("", 3002, "\')", 3002, 2, true);
            EndWriteAttribute();
            BeginContext(3005, 141, true);
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(3147, 84, false);
            Write(Html.Translation("Generic.Labels", "deleteButton"));
            EndContext();
            BeginContext(3231, 506, true);
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-trash-alt""></i></span>
                                </div>
                            </div>

                        </div>
                        <!-- #endregion -->
                    </div>
                </div>
            </div>
        </div>
        <div id=""domainGroupListContent"" class=""gridContainer"">
            <!-- #region Group of Domains Grid -->
            <div class=""col-12 px-0"">
                ");
            EndContext();
            BeginContext(3739, 4163, false);
            Write(Html.Kendo().Grid<DomainGroupsGridViewModel>()
                .Name("GroupOfDomainsGrid")
                .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                            {
                                message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                            });
                    })
                .Columns(columns =>
                {
                    columns.Select().Width(42);
                    columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("DomainGroupDetails", "DomainGroups", new { id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                    columns.Bound(p => p.DomainGroupLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                    columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                    columns.Bound(p => p.DomainsInDomainGroup).Title(TranslationProvider.GetLabel("UI.Administration.DomainGroupsList" , "DomainGroupHeaderDomains"));
                })
                .Pageable(pageable =>
                {
                    pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new int[] { 10, 20, 50, 100 });
                })
                .Sortable(sortable =>
                {
                    sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true);
                })
                .Groupable()
                .Scrollable(s => s.Height("auto"))
                .Events(c => c.Change("ChangeGrid"))
                .Filterable(f =>
                {
                    f.Extra(true);
                    f.Operators(o =>
                    {
                        o.ForString(s =>
                        {
                            s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels" , "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels" , "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"));
                        });
                    });
                })
                .DataSource(dataSource =>
                {
                    dataSource.Ajax()
                        .PageSize(20)
                        .Events(events => events.Error("TelerikGridErrorHandler").RequestEnd("RequestEndHandler"))
                        .Read(read =>
                            {
                                read.Action("GetAllDomainGroups", "DomainGroups");
                            });
                })
                .Resizable(resize => resize.Columns(true)) 
                .Reorderable(reorder => reorder.Columns(true))
                );
            
            #line default
            #line hidden
            EndContext();
            BeginContext(7903, 1472, true);
            WriteLiteral(@"

            </div>
        </div>
    </div>
</div>
<!-- #endregion -->

<script type=""text/javascript"">
    //WARNING : let script after body 
    $(document).ready(function () {

        $(window)
            .resize(function () {
                DefineTabstripWithGridHeight();
                DefineHeightContent('#domainGroupList', '#domainGroupListContent');
            });
        DefineHeightContent('#domainGroupList', '#domainGroupListContent');
        DefineTabstripWithGridHeight();

        $('#domainGroupListContent').scroll(scrollEventAction);
    });

    //masked button delete if no items selected
    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#GroupOfDomainsGrid""), $(""#Delete""));
    }

    function RequestEndHandler(arg)
    {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))
        {
            $('#NumberOfDomains').html(arg.response.Total);
        }
    }

    function ConfirmDeleteGroupsOfDomains()
    {
        var grid = $(""#GroupOfDomainsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedDomainGroupsIds: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(9376, 85, false);
            Write(Url.Action("DomainGroupsListDelete", "DomainGroups", new { Area = "Administration" }));
            EndContext();
            BeginContext(9461, 521, true);
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                console.log(""success"");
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
    }
}
#pragma warning restore 1591
