/*
 * Renders the administration page that lists user groups. The page has a header with a translated
 * title, an add link to UserGroupCreate, a delete button that opens a confirmation popin, a Kendo
 * grid whose rows come by Ajax from GetAllUserGroups, and an inline script. ExecuteAsync writes
 * literal HTML chunks in page order and mixes in translated labels and helper output. One dialog
 * model is built partway through and then used twice: once for the popin partial and once for the
 * delete button's onclick, so both point at the same PopInName. The script enables the delete
 * button when grid rows are selected, then posts the selected Ids to UserGroupsDelete and rereads
 * the grid.
 */
#pragma checksum "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "4e9ad0f762ce7dd772309688d5d9c9ef53a7e3eb"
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
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
#line 1 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 3 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Helpers;

#line default
#line hidden
#line 5 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4e9ad0f762ce7dd772309688d5d9c9ef53a7e3eb", @"/Areas/Administration/Views/UserGroups/UserGroupsList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_UserGroups_UserGroupsList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the tag helper context being rendered. Begin replaces it and End restores it, so
        /// each tag helper works on its own context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Creates the scope manager the first time it is read. It is given
        /// StartTagHelperWritingScope and EndTagHelperWritingScope, so a tag helper's child content
        /// is buffered instead of being written straight into the page.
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
        /// Gets a new AnchorTagHelper each time the add link renders; it is not kept between
        /// renders.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom. Each BeginContext/EndContext pair wraps one chunk and
        /// gives its position, its length and whether it is literal text. For example, (134, 2,
        /// true) is the two-character line break written next.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#line 3 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
  
    // The title comes from the PageTitle helper using a resource key. The layout named on the next
    // line wraps everything this method writes.
    ViewBag.Title = Html.PageTitle("SecurityUsersGroupsList");
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            BeginContext(134, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(396, 408, true);
            WriteLiteral(@"
<div class=""row d-flex justify-content-center"">
    <div id=""userGroup"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0 d-flex align-items-center my-auto"">
                        <h1><i class=""fas fa-users""></i>");
            EndContext();
            BeginContext(805, 82, false);
            // Write HTML-encodes plain strings. If the helper returns HTML content, it is written
            // as it is.
            Write(Html.Translation("Generic.Labels", "userGroups"));

            EndContext();
            BeginContext(887, 168, true);
            WriteLiteral("</h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            ");
            EndContext();
            BeginContext(1055, 467, false);
            // Opens a scope for an a element with both a start and an end tag. The lambda holds
            // the child content (a tooltip with the translated add label and a plus icon). It runs
            // only when the output asks for child content. The long string identifies this tag
            // helper occurrence within the page.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "4e9ad0f762ce7dd772309688d5d9c9ef53a7e3eb7808", async() => {
                BeginContext(1152, 123, true);
                WriteLiteral("\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                EndContext();
                BeginContext(1276, 81, false);
                Write(Html.Translation("Generic.Labels", "addButton"));

                EndContext();
                BeginContext(1357, 161, true);
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            ");
                EndContext();
            }
            );
            // Action and Controller are copied from the static attributes, so the helper builds an
            // href for UserGroupCreate on UserGroups. The id and class attributes are passed
            // through as ordinary HTML attributes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // Runs each tag helper added to the context against the element's output; here that is
            // only the anchor helper.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the body untouched, the child lambda is run to fill it. Without
            // this step the link would render with no icon or tooltip.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the anchor's scope and puts back the enclosing context before the rest of the
            // page is written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1522, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 26 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
                             // Builds the delete confirmation: a header, a body text and one
                             // action. The action's label is the translated confirm button, and
                             // its second argument is the same string as the name of the
                             // ConfirmDeleteUserGroups function in the script below.
                             var deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "headerDeleteDialogMultiple"), 
                                                                         TranslationProvider.GetLabel("UI.Administration.UsersGroupsDelete", "labelDeleteDialogMultiple"), 
                                                                         new List<DialogActionViewModel>() { new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUserGroups") });

#line default
#line hidden
            BeginContext(2527, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(2556, 81, false);
            // Renders the shared confirmation popin with this model. The onclick below reads
            // PopInName from the same instance.
            Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

            EndContext();
            BeginContext(2637, 69, true);
            // The button starts with the disableBtn class. ChangeGrid in the script passes this
            // element, found by its id Delete, to DisabledWrappedButtonGrid.
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            // Writes onclick in four parts: "showDialog(", a quote with a space before it,
            // PopInName, and "')". For a PopInName of p, the attribute becomes showDialog( 'p').
            // Only the PopInName part is written as non-literal.
            BeginWriteAttribute("onclick", " onclick=\"", 2706, "\"", 2759, 4);
            WriteAttributeValue("", 2716, "showDialog(", 2716, 11, true);
            WriteAttributeValue(" ", 2727, "\'", 2728, 2, true);
#line 33 "E:\Renlatia\front\CalreVik.Front.UI\Areas\Administration\Views\UserGroups\UserGroupsList.cshtml"
WriteAttributeValue("", 2729, deleteDialogModel.PopInName, 2729, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 2757, "\')", 2757, 2, true);
            EndWriteAttribute();
            BeginContext(2760, 141, true);
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(2902, 84, false);
            Write(Html.Translation("Generic.Labels", "deleteButton"));

            EndContext();
            BeginContext(2986, 403, true);
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-trash-alt""></i></span>
                                </div>
                            </div>

                        </div>
                    </div>
                </div>
            </div>
        </div>
        <div id=""userGroupContent"" class=""gridContainer"">
            <div class=""col-12 px-0"">
                ");
            EndContext();
            BeginContext(3391, 3700, false);
            // The grid's name, UserGroupsGrid, becomes its element id. The script uses that id to
            // find the grid and read its selected rows.
            Write(
Html.Kendo().Grid<UserGroupsGridViewModel>().Name("UserGroupsGrid")
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                        });
                    })
                    .Columns(columns =>
                    {
                        // Adds a checkbox column, 42 wide. The rows it selects are what
                        // grid.select() returns in ConfirmDeleteUserGroups.
                        columns.Select().Width(42);
                        // Kendo fills in #=Id# on the client with each row's Id, which gives every
                        // row a link to its DetailUserGroup page.
                        columns.Template("<a + class='fa fa-eye' + href='" + Url.Action("DetailUserGroup", "UserGroups", new { id = "#=Id#" }) + "'></a>").Title(" ").Width(42);
                        columns.Bound(p => p.InternalName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                        columns.Bound(p => p.Description).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                        // The client template shows a green check only when IsActiveDirectoryGroup
                        // is true. Any other value, including false or a missing value, shows a
                        // red cross.
                        columns.Bound(p => p.IsActiveDirectoryGroup).Title("AD").Filterable(true).Width(50).ClientTemplate("#if(IsActiveDirectoryGroup == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");
                    })
                    .Pageable(pageable =>
                    {
                        // The pager shows up to 10 page-number buttons and lets the user pick 10,
                        // 20, 50 or 100 rows. The data source's starting size of 20 is one of
                        // these.
                        pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 });
                    })
                    .Sortable(sortable =>
                    {
                        // Sorting works across several columns. A column can be unsorted again,
                        // and the index numbers show the order in which sorts apply.
                        sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
                    })

                    .Groupable()
                    .Scrollable(s => s.Height("auto"))
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains")).IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")).StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with")).IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                    .Mobile()
                    .Events(c => c.Change("ChangeGrid"))
                    .DataSource(dataSource => dataSource.Ajax().PageSize(20).Events(events => events.Error("TelerikGridErrorHandler").RequestEnd("RequestEndHandler"))
                                                         .Read(read => read.Action("GetAllUserGroups", "UserGroups")))
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                );

#line default
#line hidden
            EndContext();
            BeginContext(7092, 95, true);
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\r\n");
            EndContext();
            BeginContext(7402, 1304, true);
            // Content heights are set once on document ready and again on every window resize.
            // ConfirmDeleteUserGroups collects the Id of each selected row; with no rows selected
            // it posts an empty selectedItems list.
            WriteLiteral(@"
    //WARNING : let script after body 
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent(""#userGroup"", ""#userGroupContent"");
                DefineTabstripWithGridHeight();
            });
        DefineHeightContent(""#userGroup"", ""#userGroupContent"");
        DefineTabstripWithGridHeight();

        $('#userGroupContent').scroll(scrollEventAction);

    });
    //masked button delete if no items selected
    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#UserGroupsGrid""), $(""#Delete""));
    }

    function RequestEndHandler(arg)
    {
        if (arg.hasOwnProperty('response') && arg.response.hasOwnProperty('Total'))
        {
            $('#NumberOfUserGroups').html(arg.response.Total);
        }
    }
    function ConfirmDeleteUserGroups()
    {
        var grid = $(""#UserGroupsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { selectedItems: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(8707, 77, false);
            // The delete URL is built on the server with the Administration area and written into
            // the script's string literal. This way the script does not have to build the route
            // itself.
            Write(Url.Action("UserGroupsDelete", "UserGroups", new { area = "Administration" }));

            EndContext();
            BeginContext(8784, 521, true);
            // On success the selection is cleared before the data source rereads, so rows that
            // were just deleted do not stay selected. Both success and error pass their first
            // argument to loadNotification.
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
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Used for the dialog texts, grid column titles and filter operator labels. These injected
        /// properties are set on the page before ExecuteAsync reads them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
        /// <summary>
        /// One runner per page instance. It executes the tag helpers collected in each execution
        /// context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// These static attributes are shared by every render. Attributes 0 and 3 (id createBtn and
        /// class wrapperBtnTop) are written as plain HTML; attributes 1 and 2 supply the anchor
        /// helper's Action and Controller.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "UserGroupCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "UserGroups", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
