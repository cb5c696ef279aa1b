/*
 * Renders the page that lists the results of manual CSV imports in the Import area, writing HTML
 * to the response in template order inside ExecuteAsync. The header shows a menu picture named by
 * Model.ActiveMenu, then Model.Title, then an add dropdown whose entries each depend on one of the
 * model's right flags. Below it, a Kendo grid named ResultsGrid fetches its rows by AJAX from the
 * GetResults action of ResultsCsvImport and pages, sorts, filters and groups them in the browser.
 * A closing script resizes the container on load and on each window resize. Warning 1591 is off
 * for the file because its public members have no XML documentation.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_ResultsCsvManual_ResultsCsvManualList), "mvc.1.0.view", "/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Front.UI.Areas.Import.Controllers;
    using CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual;
    using CalreVik.Front.UI.Controllers;
    using CalreVik.Front.UI.Models;
    using Microsoft.AspNetCore.Mvc.Localization;
    #line 2 ""
    using System.Text.Encodings.Web;

    #line default
    #line hidden
    #line 2 ""
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 24 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    /// <summary>
    /// The two SHA1 checksums identify the view and its _ViewImports file, so the Razor runtime can
    /// compare this class with the current .cshtml sources.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "296232b910ef8bab1088a21f04a395799339fb4d", @"/Areas/Import/Views/ResultsCsvManual/ResultsCsvManualList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_ResultsCsvManual_ResultsCsvManualList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual.ResultsCsvManualViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper being run. The scope manager's Begin sets it and End
        /// restores it, so Begin and End calls must stay paired.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered text of a tag helper attribute between
        /// BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute, before that text is copied
        /// into the tag helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use, so the page's writing-scope callbacks are bound only when a tag
        /// helper actually runs. It stacks execution contexts for nested tag helpers.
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
        /// The MenuPicture tag helper for the header. A new instance is created each time the tag
        /// renders and is assigned before it is used.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
#line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order. Each BeginContext(position, length, isLiteral)
        /// and EndContext pair marks the character span of the .cshtml view that the enclosed write
        /// stands for, with true for plain markup and false for code output, so instrumentation can
        /// tie output to template spans. Warning 1998 is disabled around the method because the
        /// empty async body lambda given to the MenuPicture scope has no await.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(133, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // The inline style adds a white text shadow to the triangle and cross icons, the same
            // icon classes used in the grid's General, Metadata and Associations headers.
            BeginContext(280, 550, true);
            WriteLiteral(@"


<style>
    .fa-exclamation-triangle {
        text-shadow: 0 0 3px #ffffff;
    }
    .fa-times{
        text-shadow: 0 0 3px #ffffff;
    }
</style>

<div class=""row d-flex justify-content-center"">
    <div id=""resultCsvContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-6 pl-0"">
                        <h1>
                            ");
            EndContext();
            BeginContext(830, 52, false);
            // Opens a self-closing MenuPicture element scope. The third argument uniquely
            // identifies this tag instance, and the body lambda is empty because the tag has no
            // content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "296232b910ef8bab1088a21f04a395799339fb4d5534", async() => {
            }
            );
            // CreateTagHelper resolves the tag helper through the page's activator, and Add
            // registers it with the context so the runner executes it.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            // Model.ActiveMenu is written into a temporary buffer, not the response. WriteLiteral
            // takes it as is, without HTML encoding, because it becomes a property value rather
            // than page markup.
            BeginWriteTagHelperAttribute();
#line 33 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
WriteLiteral(Model.ActiveMenu);

#line default
#line hidden
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The buffered text becomes MenuInternalName, the value the tag helper reads when it
            // processes the element.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            // Records the menu attribute, double-quoted, in the context's full attribute set
            // alongside the property value.
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs each registered tag helper against the context, which fills its Output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the tag helper left the content untouched, the empty child body is rendered
            // into Output, so the element has content before it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Write emits the tag helper's final element. End then pops the scope and restores the
            // context that was current before Begin.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(882, 30, true);
            WriteLiteral("\r\n                            ");
            EndContext();
            BeginContext(913, 11, false);
#line 34 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                       // Write HTML-encodes Model.Title, unlike the WriteLiteral calls that carry
                       // fixed markup.
                       Write(Model.Title);

#line default
#line hidden
            EndContext();
            BeginContext(924, 241, true);
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 d-flex justify-content-end pr-0"">
                        <div class="" pr-0"">
                            <!-- Button for add schedule -->
");
            EndContext();
#line 40 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                             // The dropdown appears only when at least one of the three import
                             // rights is set. The translations entry below sits inside this block,
                             // so it shows only if one of those three rights is also present.
                             // Example: a user with only HaveRightForMetadataTranslation gets no
                             // add button at all.
                             if (Model.HaveRightForMetadataImport || Model.HaveRightForAssociationImport || Model.HaveRightForDataQualityImport)
                            {

#line default
#line hidden
                BeginContext(1342, 422, true);
                WriteLiteral("                                <div class=\"dropdown\">\r\n                                    <button class=\"mainThemeBgActionButton dropdown-toggle\" type=\"button\" id=\"dropdownMenuButton\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                                        <i class=\"fas fa-plus-circle\"></i>\r\n                                        <span>\r\n                                            ");
                EndContext();
                BeginContext(1765, 81, false);
#line 45 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                       // The button label comes from the Translation helper, using
                                       // the Generic.Labels group and the addButton key.
                                       Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
                EndContext();
                BeginContext(1846, 219, true);
                WriteLiteral("\r\n                                        </span>\r\n                                    </button>\r\n                                    <ul class=\"dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\">\r\n");
                EndContext();
#line 49 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                         // Each entry below is written only for its own right.
                                         // With all four flags true the menu has four items in
                                         // this order: metadata, associations, data quality,
                                         // translations.
                                         if (Model.HaveRightForMetadataImport)
                                        {

#line default
#line hidden
                BeginContext(2188, 134, true);
                WriteLiteral("                                            <li class=\"dropdown-item text-center\">\r\n                                                <a");
                EndContext();
                // BeginWriteAttribute takes the attribute name, the prefix text with its offset,
                // the closing quote with its offset, and the count of values, here one.
                BeginWriteAttribute("href", " href=\"", 2322, "\"", 2396, 1);
#line 52 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
// Url.Action builds the link to the Import action of MetadataCsvImport in the Import area, and the
// final false makes Razor HTML-encode the URL. If no route matches, Url.Action returns null, and
// because it is the only value, Razor leaves out the href attribute entirely.
WriteAttributeValue("", 2329, Url.Action(action:"Import",controller:"MetadataCsvImport",values:new {area =  "Import"}), 2329, 67, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(2397, 55, true);
                WriteLiteral(">\r\n                                                    ");
                EndContext();
                BeginContext(2453, 80, false);
#line 53 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                               Write(Html.Translation("Generic.Labels", "metadata"));

#line default
#line hidden
                EndContext();
                BeginContext(2533, 107, true);
                WriteLiteral("\r\n                                                </a>\r\n                                            </li>\r\n");
                EndContext();
#line 55 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                        }

#line default
#line hidden
#line 57 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                         // Same pattern as the metadata entry, pointing at
                                         // AssociationImport on AssociationCsvImport and labelled
                                         // with the Associations key.
                                         if (Model.HaveRightForAssociationImport)
                                        {

#line default
#line hidden
                BeginContext(2809, 134, true);
                WriteLiteral("                                            <li class=\"dropdown-item text-center\">\r\n                                                <a");
                EndContext();
                BeginWriteAttribute("href", " href=\"", 2943, "\"", 3031, 1);
#line 60 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
WriteAttributeValue("", 2950, Url.Action(action: "AssociationImport", controller: "AssociationCsvImport", values: new {area = "Import"}), 2950, 81, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(3032, 55, true);
                WriteLiteral(">\r\n                                                    ");
                EndContext();
                BeginContext(3088, 84, false);
#line 61 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                               Write(Html.Translation("Generic.Labels", "Associations"));

#line default
#line hidden
                EndContext();
                BeginContext(3172, 107, true);
                WriteLiteral("\r\n                                                </a>\r\n                                            </li>\r\n");
                EndContext();
#line 63 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                        }

#line default
#line hidden
#line 65 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                         // The data quality entry points at DataQualityImport on
                                         // DataQualityCsvImport and is labelled with the
                                         // DataQuality key.
                                         if (Model.HaveRightForDataQualityImport)
                                        {

#line default
#line hidden
                BeginContext(3448, 134, true);
                WriteLiteral("                                            <li class=\"dropdown-item text-center\">\r\n                                                <a");
                EndContext();
                BeginWriteAttribute("href", " href=\"", 3582, "\"", 3666, 1);
#line 68 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
WriteAttributeValue("", 3589, Url.Action(action: "DataQualityImport", controller: "DataQualityCsvImport", values: new {area = "Import"}), 3589, 77, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(3667, 55, true);
                WriteLiteral(">\r\n                                                    ");
                EndContext();
                BeginContext(3723, 83, false);
#line 69 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                               Write(Html.Translation("Generic.Labels", "DataQuality"));

#line default
#line hidden
                EndContext();
                BeginContext(3806, 107, true);
                WriteLiteral("\r\n                                                </a>\r\n                                            </li>\r\n");
                EndContext();
#line 71 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                        }

#line default
#line hidden
#line 73 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                         // The translations entry reuses the Import action name
                                         // but on MetadataTranslationsCsvImport, so only the
                                         // controller tells it apart from the metadata link.
                                         if (Model.HaveRightForMetadataTranslation)
                                        {

#line default
#line hidden
                BeginContext(4084, 134, true);
                WriteLiteral("                                            <li class=\"dropdown-item text-center\">\r\n                                                <a");
                EndContext();
                BeginWriteAttribute("href", " href=\"", 4218, "\"", 4300, 1);
#line 76 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
WriteAttributeValue("", 4225, Url.Action(action:"Import",controller:"MetadataTranslationsCsvImport",values:new {area =  "Import"}), 4225, 75, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(4301, 55, true);
                WriteLiteral(">\r\n                                                    ");
                EndContext();
                BeginContext(4357, 84, false);
#line 77 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                               Write(Html.Translation("Generic.Labels", "translations"));

#line default
#line hidden
                EndContext();
                BeginContext(4441, 107, true);
                WriteLiteral("\r\n                                                </a>\r\n                                            </li>\r\n");
                EndContext();
#line 79 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                                        }

#line default
#line hidden
                // These closing tags are inside the rights check, so they are written only when
                // the opening dropdown markup was written.
                BeginContext(4591, 83, true);
                WriteLiteral("                                    </ul>\r\n                                </div>\r\n");
                EndContext();
#line 81 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
                            }

#line default
#line hidden
                // The header's closing tags are written whatever the rights are. The markup then
                // opens resultCsvContent, the grid container whose height the closing script sets.
                BeginContext(4705, 207, true);
                WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div class=\"col-12 gridContainer px-0\" id=\"resultCsvContent\">\r\n\r\n\r\n            ");
                EndContext();
                BeginContext(4914, 6263, false);
#line 89 "D:\CondorFront\CalreVik.Front.UI\Areas\Import\Views\ResultsCsvManual\ResultsCsvManualList.cshtml"
       // The grid is built on the server as HTML plus an initialisation script, and Write outputs
       // both. The data source uses AJAX with ServerOperation(false), so the rows from GetResults
       // on ResultsCsvImport are paged, sorted, filtered and grouped in the browser rather than by
       // the action. Rows start sorted by StartTime descending, 20 per page, and 20 is one of the
       // selectable sizes 10, 20, 50 and 100. Load errors go to the JavaScript function
       // TelerikGridErrorHandler, which must exist on the page.
       Write(Html.Kendo().Grid<ResultsCsvManualGridViewModel>()
        .Name("ResultsGrid")
        .Columns(column =>
        {

            // The #=Id# placeholder is passed through Url.Action, and the grid replaces it per row
            // on the client, so each eye icon links to that run's history detail.
            // manualImportCsv tells the detail page where the user came from. The column is
            // a blank-titled, 50px icon column and cannot be sorted, filtered or grouped.
            column.Bound(c => c.Id).ClientTemplate("<a class='decoration-none fa fa-eye' href='" + Url.Action(action: "HistoryDetail", controller: "ScheduleHistoryDetail", values: new { area = "Import", scheduleExecutionId = "#=Id#", manualImportCsv = "true" }) + "'></a>")
            .Title(" ")
            .Sortable(false)
            .Filterable(false)
            .Groupable(false)
            .Width(50);

            // Grid-level sorting works on one column at a time, allows unsorting and shows sort
            // indexes. Grouping is enabled, and columns can be resized and reordered. The filter
            // menu allows a second condition per column (Extra). For strings, the default operator
            // list is cleared and replaced by eight operators whose labels come from
            // Generic.Labels translations.
            column.Bound(c => c.Technology).Title(TranslationProvider.GetLabel("Generic.Labels", "technology")).Sortable(true).Filterable(true).Groupable(true);
            column.Bound(c => c.Alias).Title(TranslationProvider.GetLabel("SchedulerCommon", "aliasLabel")).Sortable(true).Filterable(true).Groupable(true);
            // UserName and Duration set no sort, filter or group options of their own, so they
            // follow the grid-level settings.
            column.Bound(c => c.UserName).Title(TranslationProvider.GetLabel("ScheduleHistory", "userLabel"));
            // The format is built from the current culture at render time, date pattern then time
            // pattern. For en-US it becomes {0:M/d/yyyy h:mm tt }, with the trailing space kept
            // inside the braces, and the grid applies it on the client.
            column.Bound(c => c.StartTime).Title(TranslationProvider.GetLabel("SchedulerCommon", "dateLabel")).Sortable(true).Format("{0:" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern + " }").Filterable(true).Groupable(true);
            column.Bound(c => c.Duration).Title(TranslationProvider.GetLabel("SchedulerCommon", "durationLabel"));

            // Each group below puts a translated title over narrow count columns. Each count
            // column is 50px wide, cannot be filtered and has an icon header instead of text.
            // Sorting and grouping follow the grid defaults.
            column.Group(group =>
            {
                group
                .Title(TranslationProvider.GetLabel("ScheduleHistory", "generalLabel"))
                .Columns(general =>
                {
                    // The General group holds only warning and error counts, with no add, update
                    // or total columns. Its triangle and cross headers get the white glow from the
                    // page style.
                    general
                        .Bound(x => x.GeneralInWarning)
                        .ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);

                    general
                        .Bound(x => x.GeneralInError)
                        .ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);
                });
            });

            // The Metadata group has five counts in this order: add, update, warning, error and
            // total, shown by plus, edit, triangle, cross and sum icons.
            column.Group(group =>
            {
                group
                .Title(TranslationProvider.GetLabel("ScheduleHistory", "metadataLabel"))
                .Columns(meta =>
                {
                    meta
                        .Bound(x => x.MetadataInAdd)
                        .ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>")
                        .Width(50)
                        .Filterable(false);
                    meta
                        .Bound(x => x.MetadataInUpdate)
                        .ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>")
                        .Width(50)
                        .Filterable(false);
                    meta
                        .Bound(x => x.MetadataInWarning)
                        .ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);
                    meta
                        .Bound(x => x.MetadataInError)
                        .ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);
                    // Width is set before ClientHeaderTemplate here. The order in the fluent chain
                    // does not change the result, which matches the other count columns.
                    meta
                        .Bound(x => x.MetadataInTotal)
                        .Width(50)
                        .ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>")
                        .Filterable(false);

                });
            });

            // The Associations group mirrors Metadata column for column, bound to the Association
            // properties.
            column.Group(group =>
            {
                group
                .Title(TranslationProvider.GetLabel("ScheduleHistory", "associationsLabel"))
                .Columns(asso =>
                {
                    asso
                        .Bound(x => x.AssociationInAdd)
                        .ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>")
                        .Width(50)
                        .Filterable(false);
                    asso
                        .Bound(x => x.AssociationInUpdate)
                        .ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>")
                        .Width(50)
                        .Filterable(false);
                    asso
                        .Bound(x => x.AssociationInWarning)
                        .ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);
                    asso
                        .Bound(x => x.AssociationInError)
                        .ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>")
                        .Width(50)
                        .Filterable(false);
                    asso
                        .Bound(x => x.AssociationInTotal)
                        .Width(50)
                        .ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>")
                        .Filterable(false);
                });
            });

        })
        .Pageable(pageable => pageable
            .Refresh(true)
            .ButtonCount(10)
            .PageSizes(new int[] { 10, 20, 50, 100 }))
        .Scrollable(s => s.Height("auto"))
        .Sortable(sortable => sortable
        .AllowUnsort(true)
        .SortMode(GridSortMode.SingleColumn)
        .ShowIndexes(true))
        .Groupable()
        .Filterable(f => f
        .Extra(true)
        .Operators(o => o
            .ForString(s => s
                .Clear()
                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
            )
        ))
        .Mobile()
        .PersistSelection(true)
        .DataSource(dataSource => dataSource
        .Ajax().PageSize(20)
        .Sort(s => s.Add("StartTime").Descending())
        .Events(events => events.Error("TelerikGridErrorHandler"))
        .Read(read => read.Action("GetResults", "ResultsCsvImport", new { area = "Import" })).ServerOperation(false)
)
        .Resizable(resize => resize.Columns(true))
        .Reorderable(reorder => reorder.Columns(true))
    );

#line default
#line hidden
                EndContext();
                BeginContext(11178, 491, true);
                // The script comes after the grid markup. It sizes the content area to the
                // container, then adjusts the tabstrip, grid and action-button layout, once at
                // document ready and again on each window resize, using the two ids written
                // earlier. jQuery and both sizing functions must already be loaded when it runs.
                WriteLiteral(@"

        </div>
    </div>
</div>
<script>

    //WARNING : let script after body
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent(""#resultCsvContainer"", ""#resultCsvContent"");
                DefineTabstripWithGridAndActionBtnHeight();
            });

        DefineHeightContent(""#resultCsvContainer"", ""#resultCsvContent"");
        DefineTabstripWithGridAndActionBtnHeight();
    });
</script>
");
                EndContext();
            }
            #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from dependency injection by the view activator
        /// before ExecuteAsync runs. TranslationProvider supplies the grid's column titles and
        /// filter operator labels through GetLabel(group, key).
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the dropdown links and the history detail link in the grid's eye column.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to ResultsCsvManualViewModel, and the page makes its Translation and Kendo
        /// calls on it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual.ResultsCsvManualViewModel> Html { get; private set; }
        /// <summary>
        /// One runner, created with the page, is reused for every tag helper the page renders.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
