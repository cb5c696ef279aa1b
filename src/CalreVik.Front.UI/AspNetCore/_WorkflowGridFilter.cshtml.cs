#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Organization_Views_Workflows__WorkflowGridFilter), "mvc.1.0.view", "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using CalreVik.Front.UI.Areas.Organization.Models;

    #line default
    #line hidden
    #line 15 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using CalreVik.Front.UI.Areas.Organization.Models.Workflows;

    #line default
    #line hidden
    #line 16 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using CalreVik.BLL.Core.Services.Globalization;

    #line default
    #line hidden
    
    #line 17 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #line 19 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #line 20 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"

    #line default
    #line hidden
    #line 2 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    using CalreVik.Front.UI.Areas.Common.Models.Workflows;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5b44f8b15be8c4d81e656d83c99c61c5500050f9", @"/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Organization/Views/_ViewImports.cshtml")]
    public class Areas_Organization_Views_Workflows__WorkflowGridFilter : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<WorkFlowResultFilter>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(221, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
  
    Layout = null;

#line default
#line hidden
            BeginContext(323, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(435, 59, true);
            WriteLiteral("<script type=\"text/javascript\">\r\n    var transition = [];\r\n");
            EndContext();
#line 10 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
     foreach (var workflow in Model)
    {

#line default
#line hidden
            BeginContext(537, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(547, 46, true);
            WriteLiteral(" var transitionNextByWorkflow = { workflowid: ");
            EndContext();
            BeginContext(594, 15, false);
#line 12 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                                                         Write(workflow.WorkflowId);

#line default
#line hidden
            EndContext();
            BeginContext(609, 33, true);
            WriteLiteral(", transitionNextByStates: [] };\r\n");
            EndContext();
#line 13 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
         for (var iStates = 0; iStates < workflow.TransitionNextByStates.Count(); iStates++)
        {
            var state = workflow.TransitionNextByStates.ElementAt(iStates);

#line default
#line hidden
            BeginContext(927, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(941, 40, true);
            WriteLiteral(" var transitionNextByState = { stateId: ");
            EndContext();
            BeginContext(982, 30, false);
#line 16 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                                                                  Write(state.StateId);

#line default
#line hidden
            EndContext();
            BeginContext(1012, 25, true);
            WriteLiteral(", transitionNext: [] };\r\n");
            EndContext();
#line 17 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
             foreach (var next in state.TransitionNext)
            {

#line default
#line hidden
            BeginContext(1136, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(1154, 32, true);
            WriteLiteral(" var transitionNext = { Value: \"");
            EndContext();
            BeginContext(1187, 20, false);
#line 19 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                                                            Write(next.Value);

#line default
#line hidden
            EndContext();
            BeginContext(1207, 10, true);
            WriteLiteral("\", Text: \"");
            EndContext();
            BeginContext(1218, 29, false);
#line 19 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                                                                          Write(Html.Raw(JavaScriptEncoder.Default.Encode(next.Text ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(1247, 22, true);
            WriteLiteral("\" };\r\n                ");
            EndContext();
            BeginContext(1271, 60, true);
            WriteLiteral("transitionNextByState.transitionNext.push(transitionNext);\r\n");
            EndContext();
#line 21 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
            }

#line default
#line hidden
            BeginContext(1346, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(1360, 79, true);
            WriteLiteral(" transitionNextByWorkflow.transitionNextByStates.push(transitionNextByState);\r\n");
            EndContext();
#line 23 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
        }

#line default
#line hidden
            BeginContext(1450, 8, true);
            WriteLiteral("        ");
            EndContext();
            BeginContext(1460, 45, true);
            WriteLiteral(" transition.push(transitionNextByWorkflow);\r\n");
            EndContext();
#line 25 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
    }

#line default
#line hidden
            BeginContext(1512, 644, true);
            WriteLiteral(@"</script>
<script type=""text/x-kendo-template"" id=""groupsTemplateHtml"">
    <div class='row'>
        <div class='col-6'>
            <input type=""checkbox"" class=""buttonSelectChild"" data-stateid=""#=items[0].StateId#"" />
            <label>#=data.value#</label>
        </div>
        #if (items[0].StateId){#
            <div class='col-6 text-right buttons-action'>
                <input id=""transitionValue_#=items[0].StateId#"" class=""transitionNext"" data-stateid=""#=items[0].StateId#"" />
                <button class='btn btn-primary fixed headerGridTransition' data-stateid=""#=items[0].StateId#"" disabled>
                    ");
            EndContext();
            BeginContext(2157, 115, false);
#line 37 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
               Write(TranslationProvider.GetLabel("UI.Organization.Workflow", "buttonChangeTransition"));

#line default
#line hidden
            EndContext();
            BeginContext(2272, 111, true);
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n        #} else {#\r\n        #}#\r\n    </div>\r\n\r\n</script>\r\n\r\n\r\n");
            EndContext();
#line 48 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
 if (!Model.Any())
{

#line default
#line hidden
            BeginContext(2406, 44, true);
            WriteLiteral("    <div class=\"col-12 text-left\">\r\n        ");
            EndContext();
            BeginContext(2451, 111, false);
#line 50 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
   Write(TranslationProvider.GetLabel("UI.Organization.Workflow", "noMetadataInstance"));

#line default
#line hidden
            EndContext();
            BeginContext(2562, 14, true);
            WriteLiteral("\r\n    </div>\r\n");
            EndContext();
#line 52 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
}
else
{

#line default
#line hidden
            BeginContext(2590, 986, true);
            WriteLiteral(@"    <script type=""text/javascript"">
        var groupsTemplateHtml = kendo.template($(""#groupsTemplateHtml"").html());

        function gridDataBound()
        {

            var workflowid = $(this.element[0]).data(""workflowid"");
            loadDataSourceDropDownForTransition(workflowid);

            var groups = this.dataSource.group();
            if (groups.length > 0 )
            {
                this.hideColumn(""StateId"");
                $(""#actionWorkflow"" + workflowid).addClass(""d-none"");
            }
            else
            {
                this.showColumn(""StateId"");
                $(""#actionWorkflow"" + workflowid).removeClass(""d-none"");
            }


            // OPEN POPIN SUMMERY FOR INSTANCE
            $("".metadataInstanceLabel"")
                .on(""click"",
                    function()
                    {
                        var metadataId = $(this).data(""instanceid"");
                        var url = '");
            EndContext();
            BeginContext(3577, 92, false);
#line 94 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                              Write(Url.Action("MetadataInstanceSummary", "AdvancedModuleSummary", new { Area = "ImpactAnalysis" }));

#line default
#line hidden
            EndContext();
            BeginContext(3669, 3768, true);
            WriteLiteral(@"' + ""?metadataInstanceId="" + metadataId;
                        var title = $(this).text();
                        var width = 700;
                        var height = 800;
                        openSummaryPopin(url, title, width, height);
                    });

            // EVENTS CLICK CHANGE TRANSITION UP GRIP
            $("".buttonGridTransition"")
                .off(""click"", changeTransitionClick)
                .on(""click"", changeTransitionClick);

            $("".buttonSelectChild"")
                .on(""change"", function ()
                {
                    var grids = $(this).parents("".k-grid"");
                    grid = grids.data(""kendoGrid"");
                    var currentGroupRow = $(this).closest("".k-grouping-row"");
                    var childSelect = currentGroupRow.nextUntil("".k-grouping-row"", "":not('.k-group-footer')"");
                    if ($(this).prop(""checked""))
                    {
                        grid.select(childSelect);
                    }
                    else
                    {
                        childSelect.removeClass('k-state-selected');
                        childSelect.find(""input:checked"").prop(""checked"", false);
         ");
            WriteLiteral(@"               var stateid = $(this).data(""stateid"");
                        $("".headerGridTransition[data-stateid='"" + stateid + ""']"").prop(""disabled"", true);
                    }
                });
        }

        // DISABLE BUTTON IF GRID NO GROUPS AND SELECT = 0
        function gridChange()
        {
            var workflowid = $(this.element[0]).data(""workflowid"");
            var groups = this.dataSource.group();
            if (groups.length === 0 && this.select().length > 0)
            {
                $("".buttonGridTransition[data-workflowid='"" + workflowid + ""']"").attr('disabled', false);
            }
            else
            {
                $("".buttonGridTransition[data-workflowid='"" + workflowid + ""']"").attr('disabled', true);
            }

            // ENABLED BUTTON CHANGE TRANSITION SELECT IN GROUP
            if (groups.length > 0 && this.select().length > 0)
            {
                var selectItems = this.select();
                for (var i = 0; i < selectItems.length; i++)
                {
                    var item = this.dataItem(selectItems[i]);
   ");
            WriteLiteral(@"                 $("".headerGridTransition[data-stateid='"" + item.StateId + ""']"").prop(""disabled"", false);
                }
            }
            else
            {
                $("".headerGridTransition"").prop(""disabled"", true);
            }

        }


        function changeTransitionClick()
        {
            var id = $(this)[0].attributes[1].value;
            console.log(id)
            var grid = $(this).parents("".grid"").data(""kendoGrid"");
            if (typeof grid === ""undefined"")
            {
                var workflowId = $(this).data(""workflowid"");
                grid = $(""#Grid"" + workflowId).data(""kendoGrid"");
            }

            var selectedItems = grid.select();
            var parameter = { changeTransitions :[]}
            for (var i = 0; i < selectedItems.length; i++)
            {
                var row = selectedItems[i];
                var data = grid.dataItem(row);
                if (data.StateId == id) {
                    var idDropdown = ""#transitionValue_"" + data.StateId;
                    var dropdownValue = $(idDropdown).val();
                    parameter.changeTransitions.push({
                        metadataId: data.MetadataInstanceId,
                        transitionId: dropdownValue
                    });
                }
            }

            //CALL AJAX FOR CHANGE TRANSITION
            var url = '");
            EndContext();
            BeginContext(7438, 64, false);
#line 188 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
                  Write(Url.Action("ChangeTransitionMetadataInstance", "WorkflowsFilter"));

#line default
#line hidden
            EndContext();
            BeginContext(7502, 3516, true);
            WriteLiteral(@"';
            $.ajax({
                type: ""POST"",
                url: url,
                data: parameter,
                dataType: ""json"",

                success: function (result)
                {
                    loadNotification(result);
                    grid.dataSource.read();
                },
                error: function (result, status, error)
                {
                    console.log(""error"");
                }
            });
        }

        // LOAD DATA SOURCE FOR SELECT TRANSITION BEFORE CHANGE
        function loadDataSourceDropDownForTransition(workflowid)
        {
            for (var i = 0; i < transition.length; i++)
            {
                if (workflowid !== transition[i].workflowid)
                {
                    continue;
                }
                for (var iState = 0; iState < transition[i].transitionNextByStates.length; iState ++)
                {
   ");
            WriteLiteral(@"                 var state = transition[i].transitionNextByStates[iState];
                    var transitionNext = state.transitionNext;

                    if (transitionNext.length >= 1)
                    {
                        $("".transitionNext[data-stateid='"" + state.stateId + ""']"").kendoDropDownList({
                            dataTextField: ""Text"",
                            dataValueField: ""Value"",
                            dataSource: transitionNext
                        });
                    }
                    else
                    {
                        $("".transitionNext[data-stateid='"" + state.stateId + ""']"").css({ ""display"": ""none"" });
                    }
                    $("".headerGridTransition"").off()
                        .on(""click"", changeTransitionClick);
                }
            }
        }

    </script>
    <style>
        .buttons-action > a:last-child > div {
            margin-right: 0 !important;
        }

        .k-grid-content {
            overflow-x: hidden;
       ");
            WriteLiteral(@" }

        #tabstrip h2 {
            line-height: 1;
            font: inherit bold;
            margin: 0;
        }

            #tabstrip h2 span {
                background: none;
                vertical-align: top;
            }

        #tabstrip p {
            margin: 0;
            padding: 0;
        }

        div[data-field=""State""] > a.k-button {
            display: none !important;
        }


        div[data-field=""State""] {
            padding-right: 1.5em;
        }

        .k-tabstrip-top > .k-tabstrip-items .k-item {
            margin-bottom: -2px;
        }

        .k-tabstrip-items .k-item.k-state-active {
            background-color: inherit !important;
        }

        .k-tabstrip-items .k-link {
            padding: 5px 20px 8px 20px;
        }

        ul.k-tabstrip-items > li.k-state-active > span.k-link {
            margin-bottom: -2px;
        }

        .k-tabstrip-items .k-item.k-state-active {
            padding-bottom: -");
            WriteLiteral(@"2px !important;
        }

        li.k-state-default span.k_link {
            margin-bottom: 3px;
        }

        .liveMetadataState {
            left: 37px !important;
            top: 25px !important;
        }

        .liveMetadataIcon {
            max-width: 32px !important;
            max-height: 32px !important;
            height: 32px !important;
            width: 32px !important;
        }
    </style>
");
            EndContext();
            BeginContext(11024, 5698, false);
#line 385 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
Write(Html.Kendo().TabStrip()
        .Name("tabstrip").Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
        .Items(tabstrip =>
        {
            for (var i = 0; i < Model.Count(); i++)
            {
                var grid = Model.ElementAt(i);
                tabstrip.Add().Text(grid.WorkflowLabel)
                    .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" }).Content(item => new Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                    {
                        PushWriter(__razor_template_writer);
                        BeginContext(11492, 104, true);
                        WriteLiteral("\r\n            <div class=\"col-12\">\r\n                <div class=\"col-12 mt-1 px-0\">\r\n                    ");
                        EndContext();
                        BeginContext(11598, 5036, false);
                        Write(Html.Kendo().Grid<MetadataInstanceByWorkflowModel>()
                                    .Name("Grid" + grid.WorkflowId.ToString())
                                    .ColumnMenu(ConfigureColumnMenu)
                                    .Columns(ConfigureColumns)
                                    .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 })).NoRecords(no => no.TemplateId("noData"))
                                    .HtmlAttributes(new { @data_WorkflowId = grid.WorkflowId, @class = "grid" })
                                    .Navigatable()
                                    .Sortable()
                                    .Scrollable(s => s.Height("auto"))
                                    .Groupable(true)
                                    .Events(e => { e.Change("gridChange").DataBound("gridDataBound"); })
                                    .DataSource(dataSource => dataSource

                                        .Ajax()
                                        .PageSize(20)
                                        .Read(read => read.Action("MetadataInstancesByWorkflow", "WorkflowsFilter", new { Area = "Organization" }).Data("function(){ var result = filterByMetadataType(" + grid.WorkflowId.ToString() + "); return result;}"))
                                         .Group(g => g.Add(c => c.State))
                                        )
                                    );
                        EndContext();
                        BeginContext(16635, 64, true);
                        WriteLiteral("\r\n                </div>\r\n            </div>\r\n                  ");
                        EndContext();
                        PopWriter();
                    }));
            }
        }));

#line default
#line hidden
            EndContext();
            BeginContext(16747, 627, true);
            WriteLiteral(@"    <script>
        //WARNING : let script after body
        //initialize tabstrip for workflow grid and add properties to adaptative grid height
        $(document).ready(function () {
            // TODO : Not use js for init tabstrip => use kendo component
            var tabstrip = $(""#tabstrip"").data(""kendoTabStrip"");
            tabstrip.select(0)
            $(window).resize(function () {
                DefineTabstripWithGridHeight();
                DefineTabstripHeight();
            })
            DefineTabstripWithGridHeight();
            DefineTabstripHeight();
        });

    </script>
");
            EndContext();
#line 469 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
}

#line default
#line hidden
            BeginContext(17379, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
#line 29 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
 
    void ConfigureColumnMenu(GridColumnMenuSettingsBuilder<MetadataInstanceByWorkflowModel> columnMenu)
    {
        columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter")));
    }


#line default
#line hidden
#line 34 "/Areas/Organization/Views/Workflows/_WorkflowGridFilter.cshtml"
 
    void ConfigureColumns(GridColumnFactory<MetadataInstanceByWorkflowModel> columns)
    {
        columns.Select().Width(42);
        columns.Bound(p => p.State).Width(180).Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridState")).ClientGroupHeaderTemplate("#=groupsTemplateHtml(data)#").Groupable(true).Filterable(true).Sortable(true);
        columns.Bound(p => p.MetadataType).ClientGroupHeaderTemplate("#=groupsTemplateHtml(data)#").Groupable(true).Filterable(true).Sortable(true).Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridMetadataType"));
        columns.Bound(p => p.MetadataInstanceLabel).Title(TranslationProvider.GetLabel("UI.Organization.Workflow", "headerGridMetadataInstance")).ClientTemplate("<div class='metadataInstanceLabel' data-instanceid='#=data.MetadataInstanceId#'>#:data.MetadataInstanceLabel#</div>").Groupable(false);
    }


#line default
#line hidden

        #region Injected properties

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<IEnumerable<WorkFlowResultFilter>> Html { get; private set; }
        #endregion
    }
}
#pragma warning restore 1591
