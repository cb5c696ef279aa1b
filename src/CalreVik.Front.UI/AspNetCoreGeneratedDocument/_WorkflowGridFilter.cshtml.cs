/*
 * Renders the workflow filter panel from a list of workflow results. It first writes a global
 * client array, `transition`, that lists the next transitions a user may pick for each workflow
 * and each state. After that it writes only a translated notice when the list is empty, or
 * otherwise a tab strip with one grouped, Ajax-bound grid per workflow. The grids' client handlers
 * are defined before the grids that name them. They read `transition` to build each state's
 * transition dropdown, keep group checkboxes in step with row selection, and post the chosen
 * transition for selected rows. The closing ready handler must follow the tab strip it selects.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using System.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Html;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.BLL.Core.Services.Globalization.Behaviors;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Framework.Core;
    using CalreVik.Front.UI.Areas.Common.Models.Breadcrumb;
    using CalreVik.Front.UI.Areas.Organization.Models.Workflows;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_Workflows__WorkflowGridFilter : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<CalreVik.Front.UI.Areas.Organization.Models.Workflows.WorkFlowResultFilter>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output is written top to bottom in one pass, and the browser relies on that order:
        /// `transition` and the handler functions must exist before any grid binds and fires its
        /// events.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {




WriteLiteral("\r\n");

WriteLiteral("\r\n");

// `transition` is declared even for an empty model, so the variable always exists on the page;
// loadDataSourceDropDownForTransition later scans it by workflow id.
WriteLiteral("<script type=\"text/javascript\">\r\n    var transition = [];\r\n");

            foreach (CalreVik.Front.UI.Areas.Organization.Models.Workflows.WorkFlowResultFilter workFlow in Model)
            {
WriteLiteral("        ");

// Each workflow becomes { workflowid, transitionNextByStates }. The id is written unquoted, so it
// is a JavaScript number. The client compares it with !== to the grid's data-workflowid, which
// jQuery's data() also turns into a number; e.g. data-workflowid="12" reads as 12 and matches
// workflowid: 12.
WriteLiteral(" var transitionNextByWorkflow = { workflowid: ");

              Write(workFlow.WorkflowId);

WriteLiteral(", transitionNextByStates: [] };\r\n");

                // States are walked by index with ElementAt. Each becomes { stateId,
                // transitionNext }, is filled by the inner loop, and is then pushed onto its
                // workflow, so a workflow's states keep model order.
                for (int stateIndex = 0; stateIndex < workFlow.TransitionNextByStates.Count(); stateIndex++) {
                    TransitionNextMetadataInstanceByWorkflows state = workFlow.TransitionNextByStates.ElementAt(stateIndex);
WriteLiteral("            ");

WriteLiteral(" var transitionNextByState = { stateId: ");

              Write(state.StateId);

WriteLiteral(", transitionNext: [] };\r\n");

                    foreach (CalreVik.Front.UI.Areas.Common.Models.Workflows.TransitionNextModel transitionNext in state.TransitionNext) {
WriteLiteral("                ");

// Value sits between quotes, so the client always sees a string; the dropdown uses it as
// dataValueField and posts the selected one as transitionId.
WriteLiteral(" var transitionNext = { Value: \"");

                          Write(transitionNext.Value);

WriteLiteral("\", Text: \"");

                                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(transitionNext.Text ?? string.Empty)));

WriteLiteral("\" };\r\n                ");

// Transitions are pushed one at a time, so a state with no next transition ends with an empty
// array, and that later hides the state's dropdown instead of creating it.
WriteLiteral("transitionNextByState.transitionNext.push(transitionNext);\r\n");

                    }
WriteLiteral("            ");

WriteLiteral("transitionNextByWorkflow.transitionNextByStates.push(transitionNextByState);\r\n");

                }
WriteLiteral("        ");

WriteLiteral("transition.push(transitionNextByWorkflow);\r\n");

            }
// Group header template for the State column. It reads the state id from the group's first item,
// so every group is expected to hold at least one row. The buttonSelectChild checkbox selects or
// clears the group's rows. When StateId is truthy (a 0 or missing id is not), the template also
// adds the #transitionValue_{stateId} input and the change button, which starts with
// icon-btn-disabled until gridChange sees a selected row in that state.
WriteLiteral("</script>\r\n<script type=\"text/x-kendo-template\" id=\"groupsTemplateHtml\">\r\n    <span class=\"d-inline-flex w-100\">\r\n        <span class=\"d-flex align-items-center flex-grow-1\">\r\n            <input type=\"checkbox\" class=\"buttonSelectChild\" data-stateid=\"#=items[0].StateId#\" />\r\n            <label class=\"mb-0 ml-1\">#=data.value#</label>\r\n        </span>\r\n        #if (items[0].StateId){#\r\n            <span class=\"d-flex align-items-center\">\r\n                <input id=\"transitionValue_#=items[0].StateId#\" class=\"transitionNext h-100\" data-stateid=\"#=items[0].StateId#\" />\r\n                <span class=\"wrapperBtn\">\r\n                    <span class=\"header-grid-transition grid-icon-btn icon-btn-light icon-green kendo-button-tooltip mx-0 icon-btn-disabled\" data-stateid=\"#=items[0].StateId#\" data-tooltip=\"");

              // The button tooltip is translated on the server when the page is written, not in
              // the browser.
              Write(Html.Translation("UI.Organization.Workflow", "buttonChangeTransition"));

WriteLiteral("\">\r\n                        <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-exchange-alt\"></i></span>\r\n                    </span>\r\n                </span>\r\n            </span>\r\n        #} else {#\r\n        #}#\r\n    </span>\r\n\r\n</script>\r\n\r\n\r\n");

            // An empty model writes only the translated notice. No grid scripts, styles, tab strip
            // or ready handler are written, so nothing later on the page may expect them.
            if (!Model.Any())
            {
WriteLiteral("    <div class=\"col-12 text-left\">\r\n        ");

                  Write(TranslationProvider.GetLabel("UI.Organization.Workflow", "noMetadataInstance"));

WriteLiteral("\r\n    </div>\r\n");

            }
            else
            {
// Compiles the group header template once for all grids. gridDataBound runs after each data load:
// it takes the workflow id from the grid's data-workflowid and builds that workflow's transition
// dropdowns. While the data is grouped it hides the StateId column and the #actionWorkflow{id}
// element, and shows them otherwise. It then binds label clicks that open the instance summary
// pop-in, 700 by 800, for the id in data-instanceid.
WriteLiteral("    <script type=\"text/javascript\">\r\n        var groupsTemplateHtml = kendo.template($(\"#groupsTemplateHtml\").html());\r\n\r\n        function gridDataBound() {\r\n\r\n            var workflowid = $(this.element[0]).data(\"workflowid\");\r\n            loadDataSourceDropDownForTransition(workflowid);\r\n\r\n            var groups = this.dataSource.group();\r\n            if (groups.length > 0) {\r\n                this.hideColumn(\"StateId\");\r\n                $(\"#actionWorkflow\" + workflowid).addClass(\"d-none\");\r\n            }\r\n            else {\r\n                this.showColumn(\"StateId\");\r\n                $(\"#actionWorkflow\" + workflowid).removeClass(\"d-none\");\r\n            }\r\n\r\n\r\n            // OPEN POPIN SUMMERY FOR INSTANCE\r\n            $(\"#Grid\" + workflowid + \" .metadataInstanceLabel\")\r\n                .on(\"click\",\r\n                    function () {\r\n                        var metadataId = $(this).data(\"instanceid\");\r\n                        var url = '");

                  // The summary address comes from server-side routing; the client only appends
                  // ?metadataInstanceId= and the id.
                  Write(Url.Action("MetadataInstanceSummary", "AdvancedModuleSummary", new { area = "ImpactAnalysis" }));

// The transition-button handler is removed before it is added, so repeated data loads leave a
// single handler. The header select-all checkbox copies its state to every group checkbox and
// triggers their change, so selection runs through the group logic below. A checked group checkbox
// selects the rows from its grouping row up to the next one, skipping group footers.
WriteLiteral("' + \"?metadataInstanceId=\" + metadataId;\r\n                        var title = $(this).text();\r\n                        var width = 700;\r\n                        var height = 800;\r\n                        openSummaryPopin(url, title, width, height);\r\n                    });\r\n\r\n            // EVENTS CLICK CHANGE TRANSITION UP GRIP\r\n            $(\"#Grid\" + workflowid + \" .buttonGridTransition\")\r\n                .off(\"click\", changeTransitionClick)\r\n                .on(\"click\", changeTransitionClick);\r\n\r\n            $(\"#Grid\" + workflowid + \" .grid-header-select-all .k-select-checkbox\")\r\n                .on(\"change\", function () {\r\n                    $(\"#Grid\" + workflowid + \" .buttonSelectChild\")\r\n                      .prop(\"checked\", $(this).prop(\"checked\"))\r\n                      .trigger(\"change\");\r\n                })\r\n\r\n            $(\"#Grid\" + workflowid + \" .buttonSelectChild\")\r\n                .on(\"change\", function () {\r\n                    var grids = $(this).parents(\".k-grid\");\r\n                    grid = grids.data(\"kendoGrid\");\r\n                    var");

// Clearing a group collects its rows' MetadataInstanceIds and keeps the selected rows whose id is
// not among them. It then clears the whole selection and re-selects those; e.g. selected instances
// 1, 2 and 5, with the group holding 1 and 2, leaves only 5 selected.
WriteLiteral(" currentGroupRow = $(this).closest(\".k-grouping-row\");\r\n                    var childSelect = currentGroupRow.nextUntil(\".k-grouping-row\", \":not('.k-group-footer')\");\r\n                    if ($(this).prop(\"checked\")) {\r\n                        grid.select(childSelect);\r\n                    }\r\n                    else {\r\n                        // Get MetadataInstanceIds to exclude from childSelect\r\n                        var excludeIds = [];\r\n                        childSelect.each(function () {\r\n                            var dataItem = grid.dataItem($(this));\r\n                            if (dataItem) {\r\n                                excludeIds.push(dataItem.MetadataInstanceId);\r\n                            }\r\n                        });\r\n\r\n                        // Get current full selection and keep only rows not in childSelect\r\n                        var currentSelection = grid.select();\r\n                        var remainingSelection = currentSelection.filter(function () {\r\n                      ");

// The forced change event is what runs gridChange after a programmatic select, so the button
// states follow the selection. Each row checkbox then finds its group in the grid's data by
// StateId and reads the current selection as data items.
WriteLiteral("      var dataItem = grid.dataItem($(this));\r\n                            return dataItem && excludeIds.indexOf(dataItem.MetadataInstanceId) === -1;\r\n                        });\r\n\r\n                        // Clear selection and re-select only the remaining rows\r\n                        grid.clearSelection();\r\n                        if (remainingSelection.length > 0) {\r\n                            grid.select(remainingSelection);\r\n                        }\r\n                    }\r\n                    grid.trigger(\"change\"); // We force the event to update the grid because the `select` function doesn't do it.\r\n                });\r\n\r\n                // Define event on row item checkbox\r\n                $(\"#Grid\" + workflowid + \" .k-select-checkbox\")\r\n                .on(\"change\", function (e) {\r\n                    var grid = $(\"#Grid\" + workflowid).data(\"kendoGrid\");\r\n                    var dataItem = grid.dataItem($(e.target).closest(\"tr\"));\r\n\r\n                    var pageData = grid.dataSource.data();\r\n\r\n   ");

// Group checkboxes are set checked only when every item of that group is selected, matched by uid;
// e.g. two of three rows selected leaves them unchecked. change is not triggered here, since that
// would rerun the group handler and rewrite the selection.
WriteLiteral("                 var group = pageData.find(g => g.items[0].StateId == dataItem.StateId);\r\n                    var currentSelection = grid.select();\r\n                    var selectedDataItems = currentSelection.map(function() {return grid.dataItem($(this))}).toArray();\r\n\r\n                    // If every metadata item in the group (workflow status) is selected, then the status checkbox must be selected; otherwise, we deselect it.\r\n                    // WARNING : Don't apply trigger change because if you deselect a metadata, it deselects the entire group\r\n                    $(\"#Grid\" + workflowid + \" .buttonSelectChild\")\r\n                    .prop(\"checked\", group.items.every(gi => selectedDataItems.some(si => si.uid === gi.uid)));\r\n                })\r\n        }\r\n\r\n        // DISABLE BUTTON IF GRID NO GROUPS AND SELECT = 0\r\n        function gridChange() {\r\n            var workflowid = $(this.element[0]).data(\"workflowid\");\r\n           \r\n            var allChangeTransitionButtons = $(\"#Grid\" + workflowid + \" .h");

// gridChange reduces the selection to its distinct StateIds and enables a state's
// change-transition button only when that state is among them. E.g. rows in states 3, 3 and 7 give
// [3, 7], so those two buttons lose icon-btn-disabled and every other button gets it.
// changeTransitionClick finds the grid from the clicked element's .grid ancestor, falling back to
// #Grid plus its data-workflowid.
WriteLiteral("eader-grid-transition\")\r\n\r\n            var selectItems = this.select();\r\n\r\n            var allSelectedStateIds = [...new Set(selectItems.map(i => this.dataItem(selectItems[i]).StateId))];\r\n               \r\n            for (var i = 0; i < allChangeTransitionButtons.length; i++) {\r\n                var group = $(allChangeTransitionButtons[i]);\r\n                if(allSelectedStateIds.includes(group.data(\"stateid\"))){\r\n                    group.removeClass(\"icon-btn-disabled\");\r\n                }else{\r\n                    group.addClass(\"icon-btn-disabled\");\r\n                }\r\n            }\r\n\r\n        }\r\n\r\n\r\n        function changeTransitionClick() {\r\n            var id = $(this)[0].attributes[1].value;\r\n            var grid = $(this).parents(\".grid\").data(\"kendoGrid\");\r\n            if (typeof grid === \"undefined\") {\r\n                var workflowId = $(this).data(\"workflowid\");\r\n                grid = $(\"#Grid\" + workflowId).data(\"kendoGrid\");\r\n            }\r\n\r\n            var selectedItems = grid.select();\r\n    ");

// Only selected rows whose StateId equals the id read from the clicked button are sent, so
// selected rows of other states are left out. Each is paired with the value of that state's
// #transitionValue_{stateId} dropdown. The list is posted as form data. On success the returned
// notification is shown and the grid is re-read; a failed request is only logged to the console.
WriteLiteral("        var parameter = { changeTransitions: [] }\r\n            for (var i = 0; i < selectedItems.length; i++) {\r\n                var row = selectedItems[i];\r\n                var data = grid.dataItem(row);\r\n                if (data.StateId == id) {\r\n                    var idDropdown = \"#transitionValue_\" + data.StateId;\r\n                    var dropdownValue = $(idDropdown).val();\r\n                    parameter.changeTransitions.push({\r\n                        metadataId: data.MetadataInstanceId,\r\n                        transitionId: dropdownValue\r\n                    });\r\n                }\r\n            }\r\n\r\n            //CALL AJAX FOR CHANGE TRANSITION\r\n            var url = '");

                  Write(Url.Action("ChangeTransitionMetadataInstance", "WorkflowsFilter", new { area = "Organization" }));

// loadDataSourceDropDownForTransition skips every entry of `transition` except the grid's
// workflow. For each state it turns the matching .transitionNext input into a Kendo dropdown of
// Text and Value, or hides the input when no next transition exists. Each pass strips all handlers
// from every .header-grid-transition button before rebinding the click, so one handler remains
// however many states run.
WriteLiteral("';\r\n            $.ajax({\r\n                type: \"POST\",\r\n                url: url,\r\n                data: parameter,\r\n                dataType: \"json\",\r\n\r\n                success: function (result) {\r\n                    loadNotification(result);\r\n                    grid.dataSource.read();\r\n                },\r\n                error: function (result, status, error) {\r\n                    console.log(\"error\");\r\n                }\r\n            });\r\n        }\r\n\r\n        // LOAD DATA SOURCE FOR SELECT TRANSITION BEFORE CHANGE\r\n        function loadDataSourceDropDownForTransition(workflowid) {\r\n            for (var i = 0; i < transition.length; i++) {\r\n                if (workflowid !== transition[i].workflowid) {\r\n                    continue;\r\n                }\r\n                for (var iState = 0; iState < transition[i].transitionNextByStates.length; iState++) {\r\n                    var state = transition[i].transitionNextByStates[iState];\r\n                    var transitionNext = state.transitionNext;\r\n\r\n     ");

// cacheGridFilterOptions returns Domains, MetadataTypes and States, each replaced by an empty
// array when missing. mapGridColumnDropdownValues picks one of them by column field (State,
// MetadataType or DomainLabel) and returns an empty array for any other field or missing list.
WriteLiteral("               if (transitionNext.length >= 1) {\r\n                        $(\".transitionNext[data-stateid='\" + state.stateId + \"']\").kendoDropDownList({\r\n                            dataTextField: \"Text\",\r\n                            dataValueField: \"Value\",\r\n                            dataSource: transitionNext\r\n                        });\r\n                    }\r\n                    else {\r\n                        $(\".transitionNext[data-stateid='\" + state.stateId + \"']\").css({ \"display\": \"none\" });\r\n                    }\r\n                    $(\".header-grid-transition\").off()\r\n                        .on(\"click\", changeTransitionClick);\r\n                }\r\n            }\r\n        }\r\n\r\n        function cacheGridFilterOptions(filterOptions){\r\n            return {\r\n                Domains: filterOptions.Domains || [],\r\n                MetadataTypes: filterOptions.MetadataTypes || [],\r\n                States: filterOptions.States || []\r\n            }\r\n        }\r\n\r\n        function mapGridColumnDropdownValues(op");

WriteLiteral("tions, columnProperty) {\r\n            var values = [];\r\n\r\n            if (columnProperty === \"State\") {\r\n                values = options.States || [];\r\n            } else if (columnProperty === \"MetadataType\") {\r\n                values = options.MetadataTypes || [];\r\n            } else if (columnProperty === \"DomainLabel\") {\r\n                values = options.Domains || [];\r\n            }\r\n\r\n            return values;\r\n        }\r\n    </script>\r\n    <style>\r\n        .buttons-action > a:last-child > div {\r\n            margin-right: 0 !important;\r\n        }\r\n\r\n        .k-grid-content {\r\n            overflow-x: hidden;\r\n        }\r\n\r\n        #tabstrip h2 {\r\n            line-height: 1;\r\n            font: inherit bold;\r\n            margin: 0;\r\n        }\r\n\r\n            #tabstrip h2 span {\r\n                background: none;\r\n                vertical-align: top;\r\n            }\r\n\r\n        #tabstrip p {\r\n            margin: 0;\r\n            padding: 0;\r\n        }\r\n\r\n        div[data-field=\"State\"] > a.k-button {\r\n        ");

WriteLiteral("    display: none !important;\r\n        }\r\n\r\n\r\n        div[data-field=\"State\"] {\r\n            padding-right: 1.5em;\r\n        }\r\n\r\n        .k-tabstrip-top > .k-tabstrip-items .k-item {\r\n            margin-bottom: -2px;\r\n        }\r\n\r\n        .k-tabstrip-items .k-item.k-state-active {\r\n            background-color: inherit !important;\r\n        }\r\n\r\n        .k-tabstrip-items .k-link {\r\n            padding: 5px 20px 8px 20px;\r\n        }\r\n\r\n        ul.k-tabstrip-items > li.k-state-active > span.k-link {\r\n            margin-bottom: -2px;\r\n        }\r\n\r\n        .k-tabstrip-items .k-item.k-state-active {\r\n            padding-bottom: -2px !important;\r\n        }\r\n\r\n        li.k-state-default span.k_link {\r\n            margin-bottom: 3px;\r\n        }\r\n\r\n        .liveMetadataState {\r\n            left: 37px !important;\r\n            top: 25px !important;\r\n        }\r\n\r\n        .liveMetadataIcon {\r\n            max-width: 32px !important;\r\n            max-height: 32px !important;\r\n            height: 32px !important;\r\n           ");

WriteLiteral(" width: 32px !important;\r\n        }\r\n    </style>\r\n");

              // One tab per workflow in model order, labelled with its WorkflowLabel. Each tab's
              // grid is named "Grid" plus WorkflowId, the same id every client handler rebuilds
              // from data-workflowid, so the two must stay aligned.
              Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .HtmlAttributes(new { @class = " h-100" })
                .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
                .Items(tabstrip =>
                {
                    // grid is declared inside the loop body, so each deferred Content lambda
                    // captures its own workflow rather than the last one.
                    for (int indexList = 0; indexList < Model.Count(); indexList++) {
                        WorkFlowResultFilter grid = Model.ElementAt(indexList);
                        tabstrip.Add()
                            .Text(grid.WorkflowLabel)
                            .ContentHtmlAttributes(new { @class = "fullHeightTabstrip border-distinct-item" })
                            .Content(item => new HelperResult(async writer =>
                            {
                                // Tab content is written through a HelperResult, so output goes to
                                // the tab's writer between PushWriter and PopWriter. The pop must
                                // come after the grid markup, or later output would land in the
                                // tab.
                                PushWriter(writer);
WriteLiteral("\r\n    <div class=\"col-12 px-0\" style=\"max-height:1px;\">\r\n        <div class=\"col-12 px-0\">\r\n            ");

                                // Rows are MetadataInstanceByWorkflowModel items, read by Ajax 20
                                // per page from MetadataInstancesByWorkflow, with
                                // filterByMetadataType(workflowId) supplying extra request data.
                                // They are grouped by State from the start, which is why
                                // gridDataBound normally hides StateId and the workflow actions.
                                Write(Html.Kendo().Grid<MetadataInstanceByWorkflowModel>().Name("Grid" + grid.WorkflowId)
                                    .ColumnMenu(ConfigureColumnMenu)
                                    .Columns(columns =>
                                    {
                                        // Checkbox column for row selection; its header class is
                                        // what the select-all handler in gridDataBound targets.
                                        columns.Select().Width(42).HeaderHtmlAttributes(new { @class = "grid-header-select-all" });
                                        // The State column shows the group header template, so
                                        // every group row gets its state checkbox and transition
                                        // controls. Its filter UI, like those of the next two
                                        // columns, calls gridDropdownFilter with the workflow id
                                        // and a field name that mapGridColumnDropdownValues
                                        // switches on.
                                        columns.Bound(p => p.State).Width(180).Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridState"))
                                            .ClientGroupHeaderTemplate("#=groupsTemplateHtml(data)#").Filterable(f => f.UI("function(element) { gridDropdownFilter(element, " + grid.WorkflowId + ", 'State'); }")).Sortable(false);
                                        columns.Bound(p => p.MetadataType).Filterable(f => f.UI("function(element) { gridDropdownFilter(element, " + grid.WorkflowId + ", 'MetadataType'); }")).Sortable().Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridMetadataType"));
                                        columns.Bound(p => p.DomainLabel).Filterable(f => f.UI("function(element) { gridDropdownFilter(element, " + grid.WorkflowId + ", 'DomainLabel'); }")).Sortable().Title(TranslationProvider.GetLabel("Generic.Labels", "domain"));
                                        // #: HTML-encodes the label. The wrapping div's
                                        // metadataInstanceLabel class and data-instanceid are what
                                        // the summary click handler reads.
                                        columns.Bound(p => p.MetadataInstanceLabel).Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridMetadataInstance")).ClientTemplate("<div class='metadataInstanceLabel' data-instanceid='#=data.MetadataInstanceId#'>#:data.MetadataInstanceLabel#</div>");
                                    })
                                    .Filterable()


                                    .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[]{ 10, 20, 50, 100 }).Responsive(false)).NoRecords()
                                    .HtmlAttributes(new { data_workflowid = grid.WorkflowId, @class = "grid" })
                                    .Sortable().Scrollable(s => s.Height("auto"))
                                    .Events(e => e.Change("gridChange").DataBound("gridDataBound").ColumnMenuInit("removeColumnMenuOption"))

                                    .DataSource(dataSource => dataSource
                                        .Ajax()
                                        .PageSize(20)
                                        .Events(events => events.RequestEnd("populateGridFilterOptions"))
                                        .Read(read => read.Action("MetadataInstancesByWorkflow", "WorkflowsFilter", new { area = "Organization" }).Data("function(){ var result = filterByMetadataType(" + grid.WorkflowId + "); return result;}"))
                                        .Group(g => g.Add(c => c.State))
                                    )
                                );
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");
                                PopWriter();
                            }));
                    }
                }));
// Selects the first tab once the page is ready so one grid shows, and recomputes grid heights now
// and on every resize. It reads the strip's kendoTabStrip data, so it must come after the tab
// strip.
WriteLiteral("    <script>\r\n        //WARNING : let script after body\r\n        //initialize tabstrip for workflow grid and add properties to adaptative grid height\r\n        $(document).ready(function () {\r\n            // TODO : Not use js for init tabstrip => use kendo component\r\n            var tabstrip = $(\"#tabstrip\").data(\"kendoTabStrip\");\r\n            tabstrip.select(0)\r\n            $(window)\r\n                .resize(function () {\r\n                    defineHeightForGridScrollable();\r\n                });\r\n            defineHeightForGridScrollable();\r\n        });\r\n\r\n    </script>\r\n");
            }
WriteLiteral("\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked for injection are set before the page runs; TranslationProvider
        /// supplies the column titles and the empty-list notice above.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<CalreVik.Front.UI.Areas.Organization.Models.Workflows.WorkFlowResultFilter>> Html { get; private set; }
        /// <summary>
        /// Used by every grid's column menu; only the Filter caption is replaced with the
        /// translated label, and other menu texts keep their defaults.
        /// </summary>
        private void ConfigureColumnMenu(GridColumnMenuSettingsBuilder<MetadataInstanceByWorkflowModel> columnMenu)
        {
            columnMenu.Messages(message =>
            {
                message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
            });
        }
    }
}
#pragma warning restore 1591
