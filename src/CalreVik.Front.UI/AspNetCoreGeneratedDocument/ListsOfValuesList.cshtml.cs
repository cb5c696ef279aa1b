/*
 * Renders the administration page that lists lists of values. It writes a header with a create
 * link and a delete button, then a confirmation dialog, a server-paged Kendo grid read by Ajax
 * from GetAllValueLists, and a client detail template with a nested grid for each row. It ends
 * with JavaScript that sizes the layout, expands the first row and posts the selected Ids for
 * deletion. ExecuteAsync writes everything in document order. The injected TranslationProvider,
 * Url and Html properties supply labels, URLs and helpers. One dialog model feeds both the popin
 * partial and the delete button's onclick.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ListsOfValues_ListsOfValuesList), "mvc.1.0.view", "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#nullable restore
#line 1 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using System.Collections.Generic;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.ListsOfValues;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using Microsoft.OpenApi.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The identifier ties this page class to its view path, and the base RazorPage is typed with
    /// CalreVikViewModelBase, so Html and Model use that type.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ListsOfValues_ListsOfValuesList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVikViewModelBase>
    {
        /// <summary>
        /// Points at the context of the tag helper element being rendered; it is set by Begin at
        /// 175 and restored by End at 206, so it is only meaningful between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Stays null until __tagHelperScopeManager is first read, so a render that uses no tag
        /// helpers never allocates a scope manager.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Built on first use and wired to StartTagHelperWritingScope and
                // EndTagHelperWritingScope, so a tag helper's child content is buffered rather
                // than written straight to the page.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the anchor tag helper for the create link; a new instance is assigned on each
        /// render at 187.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// These static attributes are shared by every render; id and class pass through as plain
        /// HTML, while asp-action and asp-controller are also read by the AnchorTagHelper to build
        /// the href.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ListOfValuesCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "ListsOfValues", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        /// <summary>
        /// Runs every tag helper added to a context, here only the anchor helper.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom: view settings, header markup, the create link, the dialog
        /// and delete button, the main grid, the detail template and the script.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // ViewBag values are assigned before any output, so the layout, which renders after
            // this body, can read the menu path and the title.
            ViewBag.ActiveMenuPath = "Administration_Custom_ListsOfValues";
            
            #line 12 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
  
    // Layout and title are set before the first write; the title comes from Html.PageTitle with a
    // fixed key.
    Layout = "_LayoutAuthenticated";
    ViewBag.Title = Html.PageTitle("CustomListsOfValuesList");

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            WriteLiteral(@"
<div class=""row d-flex justify-content-center"">
    <div id=""listOfValuesList"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">

            </div>
            <div class=""col-12 px-0 d-flex flex-row"">
                <div class=""col-6 pl-0 d-flex align-items-center my-auto"">
                    <h1>
                        <i class=""fas fa-list""></i>
                        ");
#nullable restore
#line 27 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
                   // Write HTML-encodes the translated heading unless the helper returns
                   // IHtmlContent.
                   Write(Html.Translation("Generic.Labels", "listsOfValues"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </h1>
                </div>
                <div class=""col-6 pr-0"">
                    <div class=""buttons-action pr-0"">
                        ");
            // Opens a scope for the create link; the lambda is its inner content and runs only
            // when that content is requested at 203. The long string is an opaque key for this
            // element.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "bd48ca1dc59058c193a2a1e1ad2ce95f994b05695a1bb28d8de5843ab34438038638", async() => {
                // Inner markup of the create link: a blue icon with a translated tooltip.
                WriteLiteral("\r\n                            <div class=\"iconBtn-blue\">\r\n                                <div class=\"tooltipText\">");
#nullable restore
#line 32 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
                                                   Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                            </div>\r\n                        ");
            }
            );
            // A fresh anchor helper is made for each render and registered with the context before
            // its properties are set.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // The id is attached as a plain HTML attribute, so the helper itself never reads it.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // The area value is written into a buffer and read back as a string, so Area receives
            // "Administration".
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The cast holds because attribute 1 was built with a plain string value; the same
            // goes for the controller at 197.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            // The class attribute is passed through and not read by the helper.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // Runs the anchor helper, which builds the href from Area, Action and Controller.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Only when no helper has supplied content is the child lambda run, which renders the
            // icon and tooltip inside the link.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Emits the finished link; End then restores the previous context, and there is no
            // enclosing tag helper here.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 34 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
                        
                            // One dialog model is built before both of its uses, the partial at
                            // 233 and PopInName at 244, so the button opens the dialog that was
                            // rendered. Its single action is labelled Confirm and names
                            // ConfirmDeleteListOfValues, the function defined in the script at the
                            // end of the page.
                            DialogViewModel deleteDialogModel =
                            new DialogViewModel(
                                    TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                    TranslationProvider.GetLabel("UI.Administration.ListsOfValuesList", "deleteListsOfValuesMessageDialog"),
                                    new List<DialogActionViewModel>()
                                    {

                new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                          "ConfirmDeleteListOfValues",
                          false),
                                    },
                                    "confirmDeleteDialog",
                                    true

                                );

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
#nullable restore
#line 55 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
                   // The popin partial is awaited so its markup lands here, ahead of the delete
                   // button that refers to it.
                   Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                        <div class=\"wrapperBtnTop disableBtn\"");
            // Builds onclick as showDialog('<PopInName>') from pieces; only PopInName is
            // non-literal, so only it is HTML-encoded.
            BeginWriteAttribute("onclick", " onclick=\"", 3024, "\"", 3077, 4);
            WriteAttributeValue("", 3034, "showDialog(", 3034, 11, true);
            WriteAttributeValue(" ", 3045, "\'", 3046, 2, true);
#nullable restore
#line 57 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
WriteAttributeValue("", 3047, deleteDialogModel.PopInName, 3047, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3075, "\')", 3075, 2, true);
            EndWriteAttribute();
            // The id Delete is what ChangeGrid targets, and the button starts with the disableBtn
            // class.
            WriteLiteral(@" id=""Delete"">
                            <div class=""iconBtn-dark mr-0"">
                                <div class=""tooltipText"">");
#nullable restore
#line 59 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
                                                   Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-trash-alt""></i></span>
                            </div>
                        </div>

                    </div>
                </div>
            </div>
        </div>
        <!-- #region association definitions Grid -->
        <div id=""listOfValuesListContent"" class="" gridContainer"">

            ");
#nullable restore
#line 70 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
       // The grid name ListsOfValuesGrid is what the script looks up with $("#ListsOfValuesGrid"),
       // so renaming one means renaming the other.
       Write(Html.Kendo().Grid<ListOfValuesGridViewModel>()
            .Name("ListsOfValuesGrid")
            .ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message =>
                {
                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                });
            })
            .Columns(columns =>
            {
                // The checkbox select column drives grid.select(), which both ChangeGrid and
                // ConfirmDeleteListOfValues read.
                columns.Select().Width(42);

                // The eye link targets ListOfValuesDetails in the Administration area, with the
                // Kendo row expression #=Id# given as the Id route value; the column has a blank
                // title.
                columns.Template("<a + class='fa fa-eye' +  href='" + Url.Action("ListOfValuesDetails", "ListsOfValues", new { Area = "Administration", Id = "#=Id#" }) + "'></a>").Title(" ").Width(42);

                columns.Bound(p => p.LabelName).Title(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder"));
                columns.Bound(p => p.LabelDescription).Title(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder"));
                // UserDeletable is bound but hidden, so it stays on each row's data item without
                // being shown.
                columns.Bound(p => p.UserDeletable).Hidden(true);

            })
            .Pageable(pageable =>
            {
                // Adds a refresh button, up to 10 page number buttons and page sizes of 10, 20, 50
                // and 100; the data source default of 20 is among them.
                pageable.Refresh(true);
                pageable.ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 });
            })
            .Sortable(sortable =>
            {
                // Lets users sort by several columns, shows each column's sort position, and lets
                // a column be unsorted again.
                sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true);
            })
            .Groupable()
            .Filterable(f =>
            {
                // Extra(true) allows a second condition per column filter. Clear() drops the
                // default string operators, so only the eight listed below are offered, each
                // labelled from translations.
                f.Extra(true).Operators(o =>
                {
                    o.ForString(s =>
                    {
                        s.Clear();
                        s.Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"));
                        s.DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"));
                        s.IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"));
                        s.IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"));
                        s.StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"));
                        s.EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"));
                        s.IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"));
                        s.IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"));
                    });
                });
            })
            .ClientDetailTemplateId("domainFieldProperties")
            .Mobile()
            .Events(c => { c.Change("ChangeGrid"); })
            .DataSource(dataSource =>
            {
                // Reads through Ajax with ServerOperation(true), so paging, sorting and filtering
                // go to GetAllValueLists rather than running in the browser. Model Id gives each
                // data item the Id that the delete script collects, and load errors go to
                // TelerikGridErrorHandler.
                dataSource.Ajax()
                    .PageSize(20)
                    .ServerOperation(true)
                    .Model(model => { model.Id(p => p.Id); 
                    })
                    .Events(events => events.Error("TelerikGridErrorHandler"))
                    .Read(read =>
                       {
                           read.Action("GetAllValueLists", "ListsOfValues", new { Area = "Administration" });
                       });
            })
            .Resizable(resize => resize.Columns(true))
            .Scrollable(s => s.Height("auto"))
            .Events(events =>
            {
                events.DataBound("dataBound");
            })


        );

#line default
#line hidden
#nullable disable
            // The script block id domainFieldProperties matches ClientDetailTemplateId, so each
            // expanded master row renders this template.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n<script id=\"domainFieldProperties\" type=\"text/kendo-tmpl\">\r\n        ");
#nullable restore
#line 151 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
   // Naming the nested grid grid_#=Id# gives each detail grid a name unique to its master row;
   // ToClientTemplate emits it as template text that the browser fills in with that row's data.
   Write(
            Html.Kendo().Grid<FieldDomainPropertiesHierarchyGridViewModel>()
                .Name("grid_#=Id#")
                .ColumnMenu(columnMenu =>
                {
                    columnMenu.Messages(message =>
                    {
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                .Columns(columns =>
                {
                    // The nested grid shows, for each field that uses this list, its element,
                    // field and domain labels.
                    columns.Bound(o => o.ElementLabelName).Title(TranslationProvider.GetLabel("UI.Administration.ListsOfValuesList",
                        "metadataTypeOrAssociationDefinition"));
                    columns.Bound(o => o.FieldLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "Field"));
                    columns.Bound(o => o.DomainLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                })

                .DataSource(dataSource =>
                {
                    // Reads 10 rows per page from GetValueListPropertiesForListOfValue with the
                    // row's Id. No server operation is set on this data source.
                    dataSource.Ajax()
                        .PageSize(10)
                        .Read(read =>
                        {
                            read.Action("GetValueListPropertiesForListOfValue", "ListsOfValues", new
                            {
                                Area = "Administration",
                                Id = "#=Id#"
                            });
                        });
                })

                .Pageable()
                .Sortable()
                .ToClientTemplate());

#line default
#line hidden
#nullable disable
            // The script sets content height on load and on each window resize, and attaches
            // scrollEventAction to the content scroll. dataBound expands the first master row, and
            // ChangeGrid updates the Delete button from the current selection.
            // ConfirmDeleteListOfValues pushes each selected row's Id into items; the script text
            // continues in the next literal.
            WriteLiteral("\r\n</script>\r\n\r\n\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    //WARNING : let script after body \r\n    $(document)\r\n        .ready(function () {\r\n\r\n            $(window)\r\n                .resize(function () {\r\n                    DefineHeightContent(\'#listOfValuesList\', \'#listOfValuesListContent\');\r\n                    DefineTabstripWithGridHeight();\r\n                });\r\n            DefineHeightContent(\'#listOfValuesList\', \'#listOfValuesListContent\');\r\n            DefineTabstripWithGridHeight();\r\n\r\n            $(\'#listOfValuesListContent\').scroll(scrollEventAction);\r\n        });\r\n\r\n\r\n    //Function to expand first row of the grid to display the hierarchy grid\r\n    function dataBound()\r\n    {\r\n        this.expandRow(this.tbody.find(\"tr.k-master-row\").first());\r\n    }\r\n\r\n    //masked button delete if no items selected\r\n    function ChangeGrid()\r\n    {\r\n        DisabledWrappedButtonGrid($(\"#ListsOfValuesGrid\"), $(\"#Delete\"));\r\n    }\r\n\r\n    function ConfirmDeleteListOfValues()\r\n    {\r\n        var grid = $(\"#ListsOfVa");
            WriteLiteral("luesGrid\").data(\"kendoGrid\");\r\n\r\n        var selectedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++)\r\n        {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            items.push(item.Id);\r\n        }\r\n\r\n        var request = { selectedListOfValuesIds : items };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \"");
#nullable restore
#line 209 "/Areas/Administration/Views/ListsOfValues/ListsOfValuesList.cshtml"
             // The delete URL is resolved on the server at render time and written into the script
             // as a string.
             Write(Url.Action("ListsOfValuesDelete", "ListsOfValues", new { Area = "Administration" }));

#line default
#line hidden
#nullable disable
            // On success it shows the notification, clears the selection and rereads the grid so
            // deleted rows disappear. On error it only shows the notification, leaving both the
            // selection and the grid as they were.
            WriteLiteral("\",\r\n            data: request,\r\n            dataType: \"json\",\r\n            success: function(result)\r\n            {\r\n                loadNotification(result);\r\n                grid.clearSelection(); // call delete selection the grid\r\n                grid.dataSource.read(); // call read to refresh the grid\r\n            },\r\n            error: function(result, status, error)\r\n            {\r\n                loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected properties are assigned before ExecuteAsync runs; TranslationProvider
        /// supplies every label used in the dialog and both grids.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to CalreVikViewModelBase and is the source of the Kendo builders and the
        /// Translation and PageTitle helpers.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
