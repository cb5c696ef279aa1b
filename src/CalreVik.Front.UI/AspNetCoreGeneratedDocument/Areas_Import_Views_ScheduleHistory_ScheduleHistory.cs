/*
 * Renders the history page for a single schedule from a ScheduleHistoryViewModel. It first writes
 * an inline script that unlocks the launch, disable and enable buttons according to three flags in
 * ScheduleState, and that posts the schedule id to the Import actions. It then writes a header
 * with a menu picture, the action buttons and a close link, followed by three sections: details,
 * parameters and an archive grid. ScheduleBaseInfos supplies the menu, labels and ids, and
 * ScheduleParameters goes to a partial view. The archive rows are fetched by a Kendo grid over
 * Ajax. Both tag helper blocks share the execution context and scope manager fields, and each
 * ScopeManager.Begin must be matched by End before the next block.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical;
using Kendo.Mvc.UI;
using CalreVik.Front.UI;
using Microsoft.AspNetCore.Html;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    /// <summary>
    /// Registers this page under its .cshtml path, which is the key the Razor runtime uses to find
    /// it when that view is requested.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_ScheduleHistory_ScheduleHistory : Microsoft.AspNetCore.Mvc.Razor.RazorPage<ScheduleHistoryViewModel>
    {
        /// <summary>
        /// Context of the tag helper currently being rendered. Begin replaces it and End puts back
        /// the enclosing one, so it is only valid between a matching Begin/End pair.
        /// </summary>
        private TagHelperExecutionContext tagHelperExecutionContext;
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. It is reused for the menu name, the area and the route id,
        /// so each value must be read before the next capture overwrites it.
        /// </summary>
        private string tagHelperStringValueBuffer;
        private TagHelperScopeManager scopeManager;
        /// <summary>
        /// Both helper fields are replaced with a fresh instance from CreateTagHelper each time
        /// their block renders, so no state carries over between blocks.
        /// </summary>
        private MenuPictureTagHelper menuPictureTagHelper;
        private AnchorTagHelper anchorTagHelper;
        /// <summary>
        /// Runs every tag helper added to a context and fills that context's Output.
        /// </summary>
        private readonly TagHelperRunner tagHelperRunner = new TagHelperRunner();

        /// <summary>
        /// Created on first use and tied to Start/EndTagHelperWritingScope. This lets a tag
        /// helper's child content be captured into a buffer instead of going straight to the page
        /// output.
        /// </summary>
        private TagHelperScopeManager ScopeManager =>
            scopeManager ??= new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);

        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom into the response. Each Write HTML-encodes its value,
        /// while WriteLiteral emits text as is. The order of calls is the order of the final
        /// markup.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
  
    // Puts the active menu on ViewBag before any markup is written, so layouts and partials
    // rendered for this request can read it.
    ViewBag.ActiveMenuPath = Model.ScheduleBaseInfos.ActiveMenu;

            // When the document is ready, the script unlocks the buttons and sizes
            // #scheduleContent against #scheduleContainer, both on load and on every resize. It
            // also hooks scrollEventAction to content scrolling. DefineHeightContent,
            // scrollEventAction and loadNotification are not defined here and must already be
            // loaded on the page.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    $(document)\r\n        .ready(function () {\r\n            setButtonDisable();\r\n\r\n            $(window)\r\n                .resize(function () {\r\n                    DefineHeightContent(\"#scheduleContainer\", \"#scheduleContent\");\r\n                });\r\n\r\n            DefineHeightContent(\"#scheduleContainer\", \"#scheduleContent\");\r\n\r\n            $(\'#scheduleContent\').scroll(scrollEventAction);\r\n        });\r\n\r\n    function setButtonDisable() {\r\n        if (");
       // bool.ToString yields "True" or "False", which are not JavaScript literals. Lower-casing
       // turns them into true and false. For example, CanBeExecuted = true emits if (true ==
       // true), and #launchSchedules loses its disableBtn class.
       Write(Model.ScheduleState.CanBeExecuted.ToString().ToLower());
            WriteLiteral(" == true) {\r\n\r\n            $(\'#launchSchedules\').removeClass(\"disableBtn\");\r\n        }\r\n\r\n        if (");
       // Same conversion for CanBeDisabled. Only when it is true does #disableSchedules become
       // clickable.
       Write(Model.ScheduleState.CanBeDisabled.ToString().ToLower());
            WriteLiteral(" == true) {\r\n            $(\'#disableSchedules\').removeClass(\"disableBtn\");\r\n\r\n        }\r\n\r\n        if (");
       // Same conversion for CanBeEnabled, which controls #enableSchedules.
       Write(Model.ScheduleState.CanBeEnabled.ToString().ToLower());
            // StatusFilter is the custom filter UI named by the Status column. It turns the filter
            // input into a dropdown whose Text/Value items are read from the URL written next.
            WriteLiteral(" == true) {\r\n            $(\'#enableSchedules\').removeClass(\"disableBtn\");\r\n\r\n        }\r\n\r\n    }\r\n\r\n    function StatusFilter(element)\r\n    {\r\n        element.kendoDropDownList({\r\n            dataTextField: \"Text\",\r\n            dataValueField: \"Value\",\r\n            dataSource: {\r\n                transport: {\r\n                    read: \'");
                      Write(Url.Action("GetSchedulesExecutionStatus", "ScheduleExecutionStatus", new { Area = "Import" }));
            WriteLiteral("\'\r\n                }\r\n            }\r\n        });\r\n    }\r\n\r\n    function callAjaxEventSchedule(url)\r\n    {\r\n        var scheduleIds = [];\r\n        scheduleIds.push(\'");
                    // The schedule id is placed inside a single-quoted JavaScript string, and
                    // callAjaxEventSchedule always sends an array with just this one id as
                    // schedulesId. A successful JSON response goes to loadNotification, and
                    // failures are only logged to the console.
                    Write(Model.ScheduleBaseInfos.ScheduleId);
            WriteLiteral("\');\r\n\r\n        var data = { \'schedulesId\': scheduleIds };\r\n\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: url,\r\n            data: data,\r\n            dataType: \"json\",\r\n            success: function (result)\r\n            {\r\n                loadNotification(result);\r\n            },\r\n            error: function (result, status, error)\r\n            {\r\n                console.log(error);\r\n            }\r\n        });\r\n    }\r\n    function disableSchedule()\r\n    {\r\n        var url = \'");
              // Disable and enable post the same payload to the same DisableOrEnableSchedules
              // action. The only difference between the two functions is which button gets
              // disableBtn back afterwards.
              Write(Url.Action("DisableOrEnableSchedules", "ScheduleHistory", new { Area = "Import" }));
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n\r\n        $(\'#disableSchedules\').addClass(\"disableBtn\");\r\n    }\r\n\r\n    function enableSchedule()\r\n    {\r\n        var url = \'");
              Write(Url.Action("DisableOrEnableSchedules", "ScheduleHistory", new { Area = "Import" }));
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n\r\n        $(\'#enableSchedules\').addClass(\"disableBtn\");\r\n    }\r\n\r\n    function launchSchedules()\r\n    {\r\n        var url = \'");
              // The launch button is locked again as soon as the request is sent, without waiting
              // for the server's answer.
              Write(Url.Action("LaunchSchedules", "ScheduleHistory", new { Area = "Import" }));
            // All three action buttons start with disableBtn in the markup. They become usable
            // only when setButtonDisable removes the class based on the state flags.
            WriteLiteral(@"';
        callAjaxEventSchedule(url);
        $('#launchSchedules').addClass(""disableBtn"");
    }
</script>

<div class=""row d-flex justify-content-center"">
    <div id=""scheduleContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 d-flex align-items-center pl-0"">
                        <h1>
                            ");
            // Opens the scope for the MenuPicture element. The string argument is that element's
            // unique id within this page, and the element has no body, so the child content
            // delegate just returns a completed task.
            tagHelperExecutionContext = ScopeManager.Begin("MenuPicture", TagMode.StartTagAndEndTag, "14022f0c297a02ecda98c9eea5e724670eff81df84cee7db25676db0cbaf458713060", () => Task.CompletedTask);
            menuPictureTagHelper = CreateTagHelper<MenuPictureTagHelper>();
            tagHelperExecutionContext.Add(menuPictureTagHelper);
            // The menu attribute value is captured by writing ActiveMenu into the attribute buffer
            // and reading it back as a string for MenuInternalName.
            BeginWriteTagHelperAttribute();
            WriteLiteral(Model.ScheduleBaseInfos.ActiveMenu);
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            menuPictureTagHelper.MenuInternalName = tagHelperStringValueBuffer;
            // Records the attribute on the context so it is known to the rendering of the tag
            // alongside the helper property.
            tagHelperExecutionContext.AddTagHelperAttribute("menu", menuPictureTagHelper.MenuInternalName, HtmlAttributeValueStyle.DoubleQuotes);
            // If the helper did not set its own content, the (empty) child content is rendered so
            // Output is complete before it is written.
            await tagHelperRunner.RunAsync(tagHelperExecutionContext);
            if (!tagHelperExecutionContext.Output.IsContentModified)
            {
                await tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(tagHelperExecutionContext.Output);
            // Closes the scope so the context field reverts to the enclosing one before the anchor
            // block reuses it.
            tagHelperExecutionContext = ScopeManager.End();
            WriteLiteral("\r\n                            ");
                       // The technology label follows the menu picture inside the same h1.
                       Write(Model.ScheduleBaseInfos.ScheduleTechnologyLabel);
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">

                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""launchSchedules()"" id=""launchSchedules"">
                                <div class=""iconBtn"">
                                    <div class=""tooltipText"">");
                                                        // Html.Translation takes a section and a key. Here
                                                        // it supplies the tooltip text shown on hover over
                                                        // the launch icon.
                                                        Write(Html.Translation("SchedulerByTechnology","buttonLaunchSchedules"));
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-play""></i></span>
                                </div>
                            </div>

                            <!-- Button for disable Schedules  -->
                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""disableSchedule()"" id=""disableSchedules"">
                                <div class=""iconBtn"">
                                    <div class=""tooltipText"">");
                                                        Write(Html.Translation("SchedulerByTechnology","buttonDisableSchedules"));
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-pause""></i></span>
                                </div>
                            </div>
                            <!-- Button for enable Schedules  -->
                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""enableSchedule()"" id=""enableSchedules"">
                                <div class=""iconBtn"">
                                    <div class=""tooltipText"">");
                                                        Write(Html.Translation("SchedulerByTechnology","buttonEnableSchedules"));
            // The enable icon is a pause glyph with a slash glyph positioned over it by the inline
            // left offset.
            WriteLiteral("</div>\r\n                                    <span><i class=\"fa fa-pause position-relative\"><i style=\"left: -7px;\" class=\"fa fa-slash position-absolute\"></i></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            // Opens the close link's scope. Its delegate writes the red icon and translated
            // tooltip, and it only runs when the output content is requested after RunAsync.
            tagHelperExecutionContext = ScopeManager.Begin("a", TagMode.StartTagAndEndTag, "14022f0c297a02ecda98c9eea5e724670eff81df84cee7db25676db0cbaf458717998", () =>
            {
                WriteLiteral("\r\n                                <div class=\"iconBtn-red mr-0\">\r\n                                    <div class=\"tooltipText\">");
                Write(Html.Translation("Generic.Labels","closeButton"));
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-times\"></i></span>\r\n                                </div>\r\n                            ");
                return Task.CompletedTask;
            });
            anchorTagHelper = CreateTagHelper<AnchorTagHelper>();
            tagHelperExecutionContext.Add(anchorTagHelper);
            // id and class are plain HTML attributes. They are copied to the output as given,
            // while the asp-* attributes below configure the anchor helper.
            tagHelperExecutionContext.AddHtmlAttribute("id", new HtmlString("closeBtn"), HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Import");
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Area, controller and action together make the helper build an href to the Schedule
            // action of ScheduleByTechnology in the Import area, leading back to the technology's
            // schedule list.
            anchorTagHelper.Area = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("asp-area", anchorTagHelper.Area, HtmlAttributeValueStyle.DoubleQuotes);
            anchorTagHelper.Action = "Schedule";
            tagHelperExecutionContext.AddTagHelperAttribute("asp-action", anchorTagHelper.Action, HtmlAttributeValueStyle.DoubleQuotes);
            anchorTagHelper.Controller = "ScheduleByTechnology";
            tagHelperExecutionContext.AddTagHelperAttribute("asp-controller", anchorTagHelper.Controller, HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral(Model.ScheduleBaseInfos.ScheduleTechnologyId);
            tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The captured ScheduleTechnologyId becomes the id route value. For example, "7"
            // produces an href ending in /7 under the default conventional route.
            anchorTagHelper.RouteValues["id"] = tagHelperStringValueBuffer;
            tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", anchorTagHelper.RouteValues["id"], HtmlAttributeValueStyle.DoubleQuotes);
            tagHelperExecutionContext.AddHtmlAttribute("class", new HtmlString("wrapperBtn"), HtmlAttributeValueStyle.DoubleQuotes);
            await tagHelperRunner.RunAsync(tagHelperExecutionContext);
            if (!tagHelperExecutionContext.Output.IsContentModified)
            {
                await tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(tagHelperExecutionContext.Output);
            tagHelperExecutionContext = ScopeManager.End();
            // Each nav link targets a section id (a1, a2, a3) and calls scrollToNavAction with the
            // same number. Renaming a section id requires changing both the href and this index.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-12 d-flex flex-row px-0\">\r\n                    <nav class=\"page-nav\">\r\n                        <a id=\"nav-a1\" href=\"#a1\" class=\"active\" onclick=\"scrollToNavAction(1)\">\r\n                            ");
                       Write(TranslationProvider.GetLabel("SchedulerCommon","detailLabel"));
            WriteLiteral(@"
                        </a>
                        <a id=""nav-a2"" href=""#a2"" onclick=""scrollToNavAction(2)"">
                            ");
                       Write(TranslationProvider.GetLabel("SchedulerCommon","parametersLabel"));
            WriteLiteral(@"
                        </a>
                        <a id=""nav-a3"" href=""#a3"" onclick=""scrollToNavAction(3)"">
                            ");
                       Write(TranslationProvider.GetLabel("ScheduleHistory","archiveLabel"));
            WriteLiteral(@"
                        </a>
                    </nav>
                </div>
            </div>
        </div>
        <div id=""scheduleContent"" class=""gridContainer"">
            <section id=""a1"" class=""pt-5"">
                <div class=""row section-header"">
                    <div class=""col-6"">
                        <h2>
                            ");
                       // The detail section repeats the nav label as its heading, so both come
                       // from the same SchedulerCommon key.
                       Write(TranslationProvider.GetLabel("SchedulerCommon","detailLabel"));
            WriteLiteral(@"
                        </h2>
                    </div>
                </div>
                <table class=""tableEdit"">
                    <tr class=""trLine"">
                        <td class=""formLabel"">
                            <label class=""formLabel"">");
                                                 Write(TranslationProvider.GetLabel("SchedulerCommon","aliasLabel"));
            WriteLiteral("</label>\r\n                        </td>\r\n                        <td>\r\n                            ");
                       // Alias and Description are written via Write, so any markup in them is
                       // encoded rather than rendered.
                       Write(Model.ScheduleBaseInfos.Alias);
            WriteLiteral(@"
                        </td>
                    </tr>
                    <tr class=""trLine"">
                        <td class=""formLabel"">
                            <label class=""formLabel"">");
                                                 Write(TranslationProvider.GetLabel("SchedulerCommon","descriptionLabel"));
            WriteLiteral("</label>\r\n                        </td>\r\n                        <td>\r\n                            ");
                       Write(Model.ScheduleBaseInfos.Description);
            WriteLiteral(@"
                        </td>
                    </tr>
                </table>
            </section>
            <section id=""a2"">
                <div class=""row section-header"">
                    <div class=""col-6"">
                        <h2>
                            ");
                       Write(TranslationProvider.GetLabel("SchedulerCommon","parametersLabel"));
            WriteLiteral("\r\n                        </h2>\r\n                    </div>\r\n                </div>\r\n\r\n                ");
           // The parameters partial receives only Model.ScheduleParameters as its model, not the
           // whole page model.
           Write(await Html.PartialAsync("~/Areas/Import/Views/ScheduleParameter/ScheduleParameter.cshtml", Model.ScheduleParameters));
            WriteLiteral(@"
            </section>
            <section id=""a3"">
                <div class=""col-12 px-0"">
                    <div class=""col-12 d-flex flex-row px-0"">
                        <div class=""col-6 pl-0"">
                            <h2>
                                ");
                           Write(TranslationProvider.GetLabel("ScheduleHistory","archiveLabel"));
            WriteLiteral("\r\n                            </h2>\r\n                        </div>\r\n                    </div>\r\n                    ");
               // Rendered without a model. The Status column takes its cell template from the
               // element with id statesExecution, which must be in the page before grid rows are
               // drawn.
               Write(await Html.PartialAsync("~/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml"));
            WriteLiteral("\r\n\r\n                    ");
               // The grid named Schedule lists the schedule's past executions. Its Ajax data
               // source reads pages of 20 rows from GetHistorical, routes errors to
               // TelerikGridErrorHandler, and passes the anonymous route object new {Area,
               // Model.ScheduleBaseInfos.ScheduleId}. C# names that member ScheduleId, so the
               // request carries a value called ScheduleId. Column resizing and reordering are
               // enabled, and selection persists across pages.
               Write(Html.Kendo().Grid<ScheduleHistoryGridViewModel>()
                    .Name("Schedule")
                    .Mobile()
                    .Scrollable(s=>s.Height("auto"))
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            
                            // Overrides only the Filter entry of the column menu with a translated
                            // label. Other menu texts keep their defaults.
                            message.Filter(TranslationProvider.GetLabel("Generic.Labels","Filter")); // Menu item translatione
                        });
                    })
                    .Columns(column =>
                    {
                        // Checkbox selection column, fixed at 42 pixels. The extra CSS class lets
                        // page styles or scripts target these cells.
                        column.Select().Width(42).HtmlAttributes(new {@class = "checkboxScheduleHistory"});
                        // Builds the eye link's href once on the server, with the Kendo template
                        // expression #=Id# passed as the id route value, pointing at
                        // HistoryDetail. Sorting, filtering and grouping are turned off for this
                        // link column.
                        column.Bound(c => c.Id)
                            .Title(TranslationProvider.GetLabel("SchedulerCommon","detailLabel"))
                            .ClientTemplate("<a class='decoration-none fa fa-eye' href='" + @Url.Action("HistoryDetail", "ScheduleHistoryDetail", new { Area = "Import", id = "#=Id#" }) + @"'></a>")                     
                            .Sortable(false)
                            .Filterable(false)
                            .Groupable(false)
                            .Width(50);
                        // Plain bound columns follow the grid-wide settings. Sorting works on
                        // several columns at once, shows the sort order index, and lets a column
                        // be unsorted. Paging offers 10 page buttons, a refresh button and sizes
                        // 10/20/50/100. Filters allow two conditions, and string operators are
                        // cleared and replaced with the eight translated ones.
                        column.Bound(c => c.StartTime).Title(TranslationProvider.GetLabel("SchedulerCommon","dateLabel"));
                        column.Bound(c => c.Duration).Title(TranslationProvider.GetLabel("SchedulerCommon","durationLabel"));
                        // Status uses the StatusFilter script function for its filter input
                        // instead of a free-text box, and renders cells through the
                        // statesExecution template.
                        column.Bound(c => c.Status).Title(TranslationProvider.GetLabel("ScheduleHistory","statusLabel"))
                            .Filterable(filterable => filterable.UI("StatusFilter"))
                           .ClientTemplateId("statesExecution");
                        
                        column.Bound(c => c.UserName).Title(TranslationProvider.GetLabel("ScheduleHistory","userLabel"));
                        // The General group contains two count columns whose headers are icons,
                        // not text. Neither can be filtered.
                        column.Group(group =>
                        {
                            group.Title(TranslationProvider.GetLabel("ScheduleHistory","generalLabel"))
                                .Columns(general =>
                                {
                                    // Warning count, marked by a red triangle icon. The same icon
                                    // is used for warnings in the other groups.
                                    general.Bound(x => x.GeneralWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                    // Error count, marked by a red cross icon.
                                    general.Bound(x => x.GeneralErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                    
                                });
                        });
                        
                        // The Metadata group lists add, delete, update, warning, error and total
                        // counts, each with an icon header and no filter.
                        column.Group(group =>
                        {
                            group.Title(TranslationProvider.GetLabel("ScheduleHistory","metadataLabel"))
                                .Columns(meta =>
                                {
                                    // Icon mapping shared with the Associations group: plus for
                                    // added, trash for deleted, edit for updated.
                                    meta.Bound(x => x.MetadataAddCount).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Filterable(false);
                                    meta.Bound(x => x.MetadataDeleteCount).ClientHeaderTemplate("<i class=\"fas fa-trash-alt\"></i>").Filterable(false);
                                    meta.Bound(x => x.MetadataUpdateCount).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Filterable(false);
                                    meta.Bound(x => x.MetadataWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                    meta.Bound(x => x.MetadataErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                    // The sum icon marks the total column of the group.
                                    meta.Bound(x => x.MetadataTotalCount).ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>").Filterable(false);
                                });
                        });
                        // The Associations group mirrors Metadata column for column. Its total
                        // binds AssociationTotalCount, whose name differs in form from the other
                        // Associations* fields.
                        column.Group(group =>
                        {
                            group.Title(TranslationProvider.GetLabel("ScheduleHistory","associationsLabel"))
                                .Columns(meta =>
                                {
                                    meta.Bound(x => x.AssociationsAddCount).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Filterable(false);
                                    meta.Bound(x => x.AssociationsDeleteCount).ClientHeaderTemplate("<i class=\"fas fa-trash-alt\"></i>").Filterable(false);
                                    meta.Bound(x => x.AssociationsUpdateCount).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Filterable(false);
                                    meta.Bound(x => x.AssociationsWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                    meta.Bound(x => x.AssociationsErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                    // Total associations count, shown under the sum icon.
                                    meta.Bound(x => x.AssociationTotalCount).ClientHeaderTemplate("<i class=\"k-icon k-i-sum\"></i>").Filterable(false);
                                });
                        });
                        
                    })
                    .Pageable(pageable =>pageable
                        .Refresh(true)
                        .ButtonCount(10)
                        .PageSizes(new []{10, 20, 50, 100}))
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .ShowIndexes(true))
                    .Groupable()
                    .Filterable(f=> f.Extra(true).Operators(o=> o.ForString(s=> s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels","Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels","NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels","Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels","End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NotNullOrEmpty"))
                            )
                    ))
                    .Mobile()
                    .PersistSelection(true)
                    .DataSource(dataSource => dataSource.Ajax()
                            .Events(events => events.Error("TelerikGridErrorHandler"))
                            .PageSize(20)
                            .Read(read => read.Action("GetHistorical", "ScheduleHistory", new {Area ="Import",Model.ScheduleBaseInfos.ScheduleId}))
                    ).Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder=>reorder.Columns(true))
                    
                    
                    );
            // Closes the archive section and the containers opened by the page header markup.
            WriteLiteral("\r\n                </div>\r\n            </section>\r\n        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are set before ExecuteAsync runs.
        /// TranslationProvider.GetLabel(section, key) supplies every label not produced by
        /// Html.Translation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<ScheduleHistoryViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
