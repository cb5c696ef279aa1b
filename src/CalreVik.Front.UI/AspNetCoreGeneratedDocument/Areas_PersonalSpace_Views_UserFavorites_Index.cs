/*
 * Renders the personal-space favorites page. ExecuteAsync appends output strictly in order: page
 * settings, a header built by two tag helpers, a Kendo grid of the user's favorites, and
 * client-side templates and scripts that the grid refers to by id. The main grid loads its rows
 * once over AJAX from GetAllUserFavorites. Each row can expand into a nested grid that reads
 * GetAllSubMetadataForFavorite for that row. Both tag helpers share the execution-context and
 * string-buffer fields, so each Begin must be matched by its End before the next tag starts. The
 * assembly attribute registers the class as the "mvc.1.0.view" item for the Index.cshtml path.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_PersonalSpace_Views_UserFavorites_Index), "mvc.1.0.view", "/Areas/PersonalSpace/Views/UserFavorites/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    
    
    
    using Kendo.Mvc.Extensions;
    
    using Kendo.Mvc.UI;
    
    using Kendo.Mvc.UI.Fluent;
    
    using Kendo.Mvc.UI.TagHelpers;
    
    using CalreVik.BLL.Core.Services.Security;
    
    
    using CalreVik.BLL.Core.Services.Globalization;
    
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    
    
    
    
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    
    using CalreVik.Front.BLL.MVC.TagHelpers;
    
    using CalreVik.Front.UI.Areas.PersonalSpace.Models.UserFavorites;
    
    
    
    
    
    
    
    using Microsoft.AspNetCore.Html;
    
    #nullable restore
    /// <summary>
    /// Identifies this page by its view path. CreateNewOnMetadataUpdate tells Hot Reload to replace
    /// the type with a new one instead of editing it in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/PersonalSpace/Views/UserFavorites/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_PersonalSpace_Views_UserFavorites_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<UserFavoritesViewModel>
    {
        /// <summary>
        /// Holds the context of the tag currently being rendered. Begin replaces it and End
        /// restores the enclosing one, which is none at this page's top level.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the attribute text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. Each tag helper overwrites it before reading it back.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing store for the scope manager. It stays null until the first tag helper needs it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            // Builds the manager on first access, handing it the page's writing-scope start and
            // end delegates so tag bodies can be buffered.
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
        /// Reassigned from CreateTagHelper each time the MenuPicture tag is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        /// <summary>
        /// Reassigned from CreateTagHelper each time the Translation tag is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// A static, shared attribute itemKey="headerPage". Its value sets the Translation helper's
        /// ItemKey, and the same instance is added to that helper's context.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "headerPage", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page sequentially. Moving a block changes where its markup lands in the
        /// response.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
  
    // The title comes from the project's PageTitle helper with key "UserFavorites". ActiveMenuPath
    // uses the same "PersonalSpace_Favorites" value that the MenuPicture tag receives below.
    ViewBag.Title = Html.PageTitle("UserFavorites");
    ViewBag.ActiveMenuPath = "PersonalSpace_Favorites";
    // The page body is rendered inside the "_LayoutAuthenticated" layout.
    Layout = "_LayoutAuthenticated";

#nullable disable
            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n\r\n    <div id=\"container\" class=\"col-11 px-0 page-content-container\">\r\n\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"page-header-content\" class=\"my-auto w-100\">\r\n                <h1 class=\"d-flex align-items-center\">\r\n                    ");
            // Opens a scope for the MenuPicture tag with both start and end tags and an empty body
            // delegate. The string argument is the tag's unique id.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3beb75500f3ace7f4753eb765e18961b3853473315e606314237753a95af01796910", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // The literal written between these calls is captured rather than sent to output. It
            // becomes the buffer value assigned to MenuInternalName.
            BeginWriteTagHelperAttribute();
#nullable restore
WriteLiteral("PersonalSpace_Favorites");

#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Records the value under the attribute name "Menu" on the context, alongside the
            // property set above.
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs the helper, which fills in the context's Output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Only when the helper left the content untouched is the tag's own body executed. Here
            // that body is empty.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Pops the MenuPicture scope so the next tag starts from the enclosing context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            // Same Begin, attribute, Run, Write, End pattern for the Translation tag, with
            // groupKey "UIPersonalSpaceUserFavorites" and itemKey "headerPage".
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "3beb75500f3ace7f4753eb765e18961b3853473315e606314237753a95af01798660", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
WriteLiteral("UIPersonalSpaceUserFavorites");

#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
// The static attribute's value is cast to string to fill ItemKey. The attribute itself is then
// added to the context unchanged.
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"favorites-container\" class=\"col-12 gridContainer border-distinct-item flex-fill\">\r\n\r\n            <div class=\"col-12 px-0 h-100\">\r\n\r\n                ");
#nullable restore
           // Writes the shared metadata-type picture partial ahead of the grid, whose first column
           // renders with the client template id metadata-type-picture-grid-template.
           Write(await Html.PartialAsync("~/Views/Shared/KendoTemplate/_MetadataTypePictureTemplate.cshtml"));

#nullable disable
            WriteLiteral("\r\n\r\n                ");
#nullable restore
           // Main favorites grid. ServerOperation(false) makes the data source read every favorite
           // in one request, then page, sort, filter, group and search in the browser. The initial
           // page size of 20 is one of the pager choices 10, 20, 50 and 100. The DataBound handler
           // removes the expand arrow from rows whose HasSubMetadata is false, so only rows with
           // sub-metadata can open the sub-metadata-details detail grid.
           Write(Kendo.Mvc.UI.HtmlHelperExtension.Kendo(Html).Grid<UserFavoriteGridViewModel>()
                    .Name("UserFavoritesGrid")
                    .Scrollable(s => { s.Height("auto"); })
                    .ColumnMenu(columnMenu => { columnMenu.Messages(message => { message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")); }); })
                    .Columns(columns =>
                    {
                        // Each ClientTemplateId names a script block of that id in the page.
                        // Changing an id on one side without the other leaves the cell unrendered.
                        columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "metadataType")).ClientTemplateId("metadata-type-picture-grid-template").Width(150).HtmlAttributes(new { @class = "grid-cell-icon" }, true); 
                        columns.Bound(t => t.MetadataLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "headerMetadataMainLabel")).ClientTemplateId("metadata-label-template").Groupable(false); 
                        // The characteristics column is drawn from the row's Pictos array through
                        // metadata-pictos-template. It is excluded from filtering, grouping and
                        // the column menu. MinResizableWidth 130 stops resizing below that width.
                        columns.Bound(t => t.AllPictoAsText).Title(TranslationProvider.GetLabel("Generic.Labels", "characteristics")).ClientTemplateId("metadata-pictos-template").Filterable(false).ColumnMenu(false).IncludeInMenu(false).Groupable(false).HtmlAttributes(new { @class = "grid-cell-icon" }, true).Width(240).MinResizableWidth(130); ;
                        columns.Bound(t => t.LastUpdateDateTime).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserFavorites", "lastUpdateDateGridHeader")).ClientTemplateId("metadata-update-date-template").Width(190);
                        // The domain column is hidden when the model says the user has access to
                        // only one domain.
                        columns.Bound(t => t.DomainLabel).Visible(!Model.OnlyOneDomainAccess).Title(TranslationProvider.GetLabel("Generic.Labels", "domain")).Width(260);


                        // Although bound to Id, this column shows a favorite button. The template
                        // inserts MetadataId with "#:", which HTML-encodes it, into both the icon
                        // id and the toggleFavorites call. For MetadataId 42 this gives id
                        // favorite-icon-42 and toggleFavorites(42). data-isFavorite is fixed to
                        // true because every row listed here is a favorite.
                        columns.Bound(t => t.Id).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserFavorites", "actionGridHeader")).ColumnMenu(false).IncludeInMenu(false).HtmlAttributes(new { @class = "grid-cell-icon" }, true).Width(120).MinResizableWidth(42).ClientTemplate(@" <div class=""wrapperBtn d-flex align-items-center"">" +
                                                                                                                                                                                                                                          @"  <span class=""icon-btn-light btn-action-in-grid kendo-button-tooltip h-100"" data-tooltip=""" + TranslationProvider.GetLabel("Generic.Labels", "favorite") + @""" >" +
                                                                                                                                                                                                                                          @"     <i id=""favorite-icon-#: MetadataId#"" onclick=""toggleFavorites(#: MetadataId #)"" class=""favorite-icon pt-1 iconLg fa-kit fa-solid-bookmark-heart-tr  "" data-isFavorite=""true""></i>" +
                                                                                                                                                                                                                                          "   </span>\r\n </div>");
                    })
                    .Events(c => { c.ColumnMenuInit("removeColumnMenuOption").DataBound("manageExpandIconOnRows"); })
                    .Pageable(pageable => pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new[] { 10, 20, 50, 100 }).Responsive(false)
                    )
                    .Sortable(sortable => { sortable.AllowUnsort(true).SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn); })
                    .Groupable(g => { g.Messages(m => { m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder")); }); })
                    .Filterable(f =>
                    {
                        // Extra(true) lets users combine two conditions per column. Clear() drops
                        // the default string operators, leaving only the eight translated ones
                        // added here.
                        f.Extra(true)
                            .Operators(op => op.ForString(s => s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                            ));
                    })
                    .ClientDetailTemplateId("sub-metadata-details")
                    .Mobile()
                    .ToolBar(toolbar => { toolbar.Search().Text(TranslationProvider.GetLabel("UIPersonalSpaceUserFavorites", "searchInFavoriteLabel")); })
                    .HtmlAttributes(new { @class = "toolbar-transparent" })
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(20)
                        .ServerOperation(false)
                        .Events(events => events.Error("TelerikGridErrorHandler"))
                        .Read(read => read.Action("GetAllUserFavorites", "UserFavorites",new { area = "PersonalSpace"}))
                        .Model(m => { m.Id("Id"); })
                    )
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    ); 

#nullable disable
            // Opens the sub-metadata-details script block that the main grid uses as its detail
            // template.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script id=\"sub-metadata-details\" type=\"text/kendo-tmpl\">\r\n    ");
#nullable restore
// Nested grid emitted by ToClientTemplate as template markup, so the "#=MetadataId#" and
// "#=DomainId#" placeholders are filled per expanded row. The name gives each row its own grid,
// for example grid_42 for MetadataId 42. The read request carries that row's metadataId and
// domainId as route values.
Write(Kendo.Mvc.UI.HtmlHelperExtension.Kendo(Html).Grid<UserFavoriteGridViewModel>()
        .Name("grid_#=MetadataId#")
        .ColumnMenu(columnMenu => { columnMenu.Messages(message => { message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")); }); })
        .Columns(columns =>
        {
            columns.Bound(t => t.MetadataTypeLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "metadataType")).ClientTemplateId("metadata-type-picture-grid-template").Width(150).HtmlAttributes(new {@class = "grid-cell-icon"}, true); 
            columns.Bound(t => t.MetadataLabel).Title(TranslationProvider.GetLabel("Generic.Labels", "headerMetadataMainLabel")).ClientTemplateId("metadata-label-template").Groupable(false); 
            columns.Bound(t => t.AllPictoAsText).Title(TranslationProvider.GetLabel("Generic.Labels", "characteristics")).ClientTemplateId("metadata-pictos-template").Filterable(false).ColumnMenu(false).IncludeInMenu(false).Groupable(false).HtmlAttributes(new {@class = "grid-cell-icon"}, true).Width(240).MinResizableWidth(130); ;
            columns.Bound(t => t.LastUpdateDateTime).Title(TranslationProvider.GetLabel("UIPersonalSpaceUserFavorites", "lastUpdateDateGridHeader")).ClientTemplateId("metadata-update-date-template").Width(190);
            // Uses the same single-domain visibility rule as the main grid, so parent and child
            // columns stay aligned.
            columns.Bound(t => t.DomainLabel).Visible(!Model.OnlyOneDomainAccess).Title(TranslationProvider.GetLabel("Generic.Labels", "domain")).Width(260);
        })
        .Events(c => { c.ColumnMenuInit("removeColumnMenuOption"); })
        .DataSource(dataSource => dataSource
            .Ajax()
            .PageSize(10)
            .Model(model => { model.Id(p => p.Id); })
            .Read(read => read.Action("GetAllSubMetadataForFavorite", "UserFavorites", new {area = "PersonalSpace", metadataId = "#=MetadataId#", domainId = "#=DomainId#"}))
        )
        .Pageable(pageable =>pageable.Responsive(false))
        .Sortable()
        .ToClientTemplate()); 

#nullable disable
            // The pictos template writes one tooltip and image per entry in the row's Pictos
            // array, and writes nothing when the array is empty. The label template links to the
            // row's RedirectUrl, and the date template shows FormattedUpdateDate.
            // manageExpandIconOnRows reads each table row's data item and removes the
            // hierarchy-cell link when HasSubMetadata is false.
            WriteLiteral("\r\n</script>\r\n\r\n<script id=\"metadata-pictos-template\" type=\"text/kendo-tmpl\">\r\n     <div class=\'row mx-0 d-flex justify-content-center\'>\r\n         #for (var i = 0; i < Pictos.length; i++) { #\r\n             <div class=\'grid-cell-tooltip kendo-picture-tooltip\' data-tooltip=\'#: Pictos[i].Label #\'>\r\n                 <img class=\"grid-picture mx-1\" src=\"#: Pictos[i].Icon #\" />\r\n             </div>\r\n         #}#\r\n\r\n    </div>\r\n</script>\r\n\r\n<script id=\"metadata-label-template\" type=\"text/kendo-tmpl\">\r\n    <a href=\'#: RedirectUrl #\'> #: MetadataLabel #</a>\r\n</script>\r\n\r\n<script id=\"metadata-update-date-template\" type=\"text/kendo-tmpl\">\r\n    #: FormattedUpdateDate #\r\n</script>\r\n\r\n<script>\r\n\r\n    function manageExpandIconOnRows(e){\r\n        var grid = e.sender;\r\n\r\n        grid.tbody.find(\"tr\").each(function () {\r\n\r\n            var dataItem = grid.dataItem(this);\r\n\r\n            if (!dataItem.HasSubMetadata) {\r\n                $(this)\r\n                    .find(\".k-hierarchy-cell a\")\r\n                    .remove();\r\n      ");
            // On document ready, defineHeightForGridScrollable runs once and again on every window
            // resize, keeping the auto-height grid sized to the window.
            WriteLiteral("      }\r\n        });\r\n    }\r\n\r\n    $(document).ready(function () {\r\n\r\n        $(window)\r\n            .resize(function () {\r\n                defineHeightForGridScrollable();\r\n            });\r\n        defineHeightForGridScrollable();\r\n\r\n    });\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies every label on the page through GetLabel(group, key), mostly from the
        /// "Generic.Labels" and "UIPersonalSpaceUserFavorites" groups.
        /// </summary>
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
        /// <summary>
        /// Typed to UserFavoritesViewModel, so Model.OnlyOneDomainAccess and the Kendo and partial
        /// helpers all work against that model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<UserFavoritesViewModel> Html { get; private set; }
        /// <summary>
        /// Runs each tag helper against its execution context. One runner serves both tags on this
        /// page instance.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
