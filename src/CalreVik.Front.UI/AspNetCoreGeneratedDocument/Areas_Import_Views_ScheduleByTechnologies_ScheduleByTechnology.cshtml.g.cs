#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #nullable restore
    using global::System;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Kendo.Mvc.UI;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_ScheduleByTechnologies_ScheduleByTechnology : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies.ScheduleByTechnologyViewModel>
    {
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
  
    ViewBag.Title = Html.PageTitle("ScheduleImport");
    ViewBag.ActiveMenuPath = Model.ActiveMenu;

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
<style>
    input#Priority {
        max-width: 80px;
    }
</style>

<script id=""DaysOfTheWeek"" type=""text/x-kendo-template"">
    <ul>
        #for(var i = 0;i < data.DaysOfWeek.length ; i++){#
        #if( data.DaysOfWeek[i].Selected){#
        <li>
            #:data.DaysOfWeek[i].Text#
        </li>
        #}#
        #}#
    </ul>
</script>
<script id=""ParameterSchedule"" type=""text/x-kendo-template"">
    <div class=""text-center"">
        <i class=""fas fa-info-circle myPopover""
           data-toggle=""popover""
           data-placement=""right""
           data-trigger=""hover""
           data-html=""true""
           data-popover-content=""\\#parametersElementSchedule_#=data.Id#""></i>
        <div id=""parametersElementSchedule_#=data.Id#"" class=""d-none"">

            #for(var i = 0 ; i < data.Parameter.Settings.length ; i++){#

            <div class=""row"">
                <div class=""col-6"">
                    #:data.Parameter.Settings[i].SettingLabel#
                </div");
            WriteLiteral(@">
                <div class=""col-6"">
                    #:data.Parameter.Settings[i].StringValue#
                </div>
            </div>
            #}#

        </div>
    </div>
</script>


<script>

    var frequencyScheduleImmediateId = ");
#nullable restore
#line 53 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                 Write(Model.FrequencyScheduleImmediate);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n    function elementsSelectedIngrid() {\r\n        var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++) {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            items.push(item.Id);\r\n        }\r\n\r\n        var data = { \'schedulesId\': items };\r\n        return data;\r\n    }\r\n\r\n    function callAjaxEventSchedule(url) {\r\n        var data = elementsSelectedIngrid();\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: url,\r\n            data: data,\r\n            dataType: \"json\",\r\n            success: function (result) {\r\n                loadNotification(result);\r\n                $(\".scheduleActionButton\").map(function (i, button) { $(button).addClass(\"disableBtn\") });\r\n\r\n                var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n                grid.dataSource.read();\r\n            },\r\n            error: function (result, status, error) {\r\n                /");
            WriteLiteral("/loadNotification(result);\r\n            }\r\n        });\r\n    }\r\n\r\n    function disableOrEnableSchedules()\r\n    {\r\n        var url = \'");
#nullable restore
#line 102 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
              Write(Url.Action("DisableOrEnableSchedules", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n\r\n    function launchSchedules()\r\n    {\r\n        var url = \'");
#nullable restore
#line 107 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
              Write(Url.Action("LaunchSchedules", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n        var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n        grid.dataSource.read();\r\n    }\r\n    function stopSchedules()\r\n    {\r\n        var url = \'");
#nullable restore
#line 112 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
              Write(Url.Action("StopSchedules", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n    function ConfirmDeleteSchedule()\r\n    {\r\n        var url = \'");
#nullable restore
#line 116 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
              Write(Url.Action("DeleteSchedule", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n    function DataBound()\r\n    {\r\n        $(\".myPopover\").popover(\r\n            {\r\n                html: true,\r\n                content: function ()\r\n                {\r\n                    var elementId = $(this).attr(\"data-popover-content\");\r\n                    return $(elementId).html();\r\n                }\r\n            });\r\n    }\r\n\r\n    function ChangeGrid()\r\n    {\r\n        var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n        var scheduleIds = [];\r\n        for (var i = 0; i < selectedElements.length; i++)\r\n        {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            scheduleIds.push(item.Id);\r\n        }\r\n\r\n        var canBeExecutedUrl = \"");
#nullable restore
#line 155 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                          Write(Url.Action("SchedulesCanBeExecuted", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBeAbortedUrl = \"");
#nullable restore
#line 156 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                          Write(Url.Action("SchedulesCanBeAborted", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBePausedUrl = \"");
#nullable restore
#line 157 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                         Write(Url.Action("SchedulesCanBePaused", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBeEnabledUrl = \"");
#nullable restore
#line 158 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                         Write(Url.Action("SchedulesCanBeEnabled", "ScheduleByTechnology", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        CallAjaxAndManageButton(canBeExecutedUrl, scheduleIds, \"launchSchedules\");\r\n        CallAjaxAndManageButton(canBeAbortedUrl, scheduleIds, \"stopSchedules\");\r\n        CallAjaxAndManageButton(canBePausedUrl, scheduleIds, \"disableSchedules\");\r\n        CallAjaxAndManageButton(canBeEnabledUrl, scheduleIds, \"enableSchedules\");\r\n\r\n        DisabledWrappedButtonGrid($(\"#ScheduleGrid\"), $(\"#DeleteSchedule\"));\r\n    }\r\n\r\n    function CallAjaxAndManageButton(url, scheduleIds, buttonName)\r\n    {\r\n        if (scheduleIds.length > 0)\r\n        {\r\n            var data = { \"scheduleIds\": scheduleIds };\r\n            $.post(url,\r\n                data,\r\n                function(boolResult)\r\n                {\r\n                    if (boolResult) {\r\n                        $(\"#\" + buttonName).removeClass(\"disableBtn\");\r\n                    }\r\n                    else {\r\n                        $(\"#\" + buttonName).addClass(\"disableBtn\");\r\n                    }\r\n                });\r\n        } else\r\n        {\r\n            ");
            WriteLiteral(@"$(""#"" + buttonName).addClass(""disableBtn"");
        }
    }
</script>

<div class=""row d-flex justify-content-center"">
    <div id=""scheduleByTechnology"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 d-flex align-items-center pl-0"">
                        <h1>
                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "70dc470c2ae215fe83839a0d1c8260b9b48bbedc0d1236ed3ae6da412a8f99d715611", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 209 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                  WriteLiteral(Model.ActiveMenu);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line 210 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                       Write(Model.ScheduleTechnologyLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            <!-- Button for add schedule -->\r\n                            <a");
            BeginWriteAttribute("href", " href=\"", 7081, "\"", 7204, 1);
#nullable restore
#line 215 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
WriteAttributeValue("", 7088, Url.Action("CreateScheduleImport", "Schedule", new { Area = "Import", ScheduleTechnologyId = Model.ScheduleTechnologyId }), 7088, 116, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtnTop\">\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 217 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </a>\r\n\r\n");
#nullable restore
#line 221 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                              
                                var deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(
                                                                    TranslationProvider.GetLabel("SchedulerByTechnology", "headerDeleteDialogMultiple"),
                                                                    TranslationProvider.GetLabel("SchedulerByTechnology", "labelDeleteDialogMultiple"),
                                                                    new global::System.Collections.Generic.List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>
                                                                    {
                                                                        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteSchedule", false)
                                                                    },
                                                                    "confirmDeleteDialog", true, 550, 300, null);
                              

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
#nullable restore
#line 232 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn scheduleActionButton\" onclick=\"launchSchedules()\" id=\"launchSchedules\">\r\n                                <div class=\"iconBtn\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 235 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("SchedulerByTechnology", "buttonLaunchSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-play\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            <!-- Button for stop Schedules  -->\r\n                            <div class=\"wrapperBtnTop disableBtn scheduleActionButton\" onclick=\"stopSchedules()\" id=\"stopSchedules\">\r\n                                <div class=\"iconBtn\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 242 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("SchedulerByTechnology", "buttonStopSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-stop\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- Button for disable Schedules  -->\r\n                            <div class=\"wrapperBtnTop disableBtn scheduleActionButton\" onclick=\"disableOrEnableSchedules()\" id=\"disableSchedules\">\r\n                                <div class=\"iconBtn\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 250 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("SchedulerByTechnology", "buttonDisableSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-pause\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <!-- Button for enable Schedules  -->\r\n                            <div class=\"wrapperBtnTop disableBtn scheduleActionButton\" onclick=\"disableOrEnableSchedules()\" id=\"enableSchedules\">\r\n                                <div class=\"iconBtn\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 258 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("SchedulerByTechnology", "buttonEnableSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fa fa-pause position-relative\"><i style=\"left: -7px;\" class=\"fa fa-slash position-absolute\"></i></i></span>\r\n                                </div>\r\n                            </div>\r\n                            <div class=\"wrapperBtnTop disableBtn scheduleActionButton\"");
            BeginWriteAttribute("onclick", " onclick=\"", 11153, "\"", 11206, 4);
            WriteAttributeValue("", 11163, "showDialog(", 11163, 11, true);
            WriteAttributeValue(" ", 11174, "\'", 11175, 2, true);
#nullable restore
#line 264 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
WriteAttributeValue("", 11176, deleteDialogModel.PopInName, 11176, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 11204, "\')", 11204, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"DeleteSchedule\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 266 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n            </div>\r\n            <div id=\"scheduleByTechnologyContent\" class=\"col-12 px-0 gridContainer\">\r\n                    ");
#nullable restore
#line 277 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
               Write(await Html.PartialAsync("~/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n                    ");
#nullable restore
#line 280 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
               Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies.ScheduleGridViewModel>()
                .Name("ScheduleGrid")
                .Scrollable(s => s.Height("auto"))
                .ColumnMenu((columnMenu) =>
                {
                    columnMenu.Messages((message) =>
                    {
                        message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                    });
                })
                .Columns(column =>
                {
                    column.Select().Width(41);
                    column.Template($"#if(Status != 'BeingProcessed' && Status != 'AwaitingProcessing' && Status != 'BeingImported' ){{# <a class='decoration-none fas fa-edit' href='" + Url.Action("ScheduleImportAction", "Schedule", new { Area = "Import", ScheduleId = "#=Id#" }) + "'></a>#}#").Title(" ").Width(42);
                    column.Bound(p => p.Id).Filterable(false).Sortable(false).Groupable(false).Title(TranslationProvider.GetLabel("Generic.Labels", "Historical")).ClientTemplate("<div class='text-center'><a href='" + Url.Action("History", "ScheduleHistory", new { Area = "Import" }) + "/#=data.Id#'><i class='fas fa-eye'></i></a></div>").Width(120);
                    column.Bound(p => p.Alias).Title(TranslationProvider.GetLabel("SchedulerCommon", "aliasLabel"));
                    column.Bound(p => p.LabelAgent).Title(TranslationProvider.GetLabel("SchedulerCommon", "agentLabel"));
                    column.Bound(p => p.Description).Title(TranslationProvider.GetLabel("SchedulerCommon", "descriptionLabel"));
                    column.Bound(p => p.ScheduleFrequency).Title(TranslationProvider.GetLabel("SchedulerCommon", "peridocityLabel")).Filterable(filterable => filterable.UI("FrequencyFilter"));
                    column.Bound(p => p.DaysOfWeek).Filterable(false).Sortable(false).Groupable(false).Title(TranslationProvider.GetLabel("SchedulerCommon", "daysLabel")).ClientTemplateId("DaysOfTheWeek");
                    column.Bound(p => p.BeginHours).Title(TranslationProvider.GetLabel("SchedulerCommon", "hoursLabel")).ClientTemplate("#if(!data.IsImmediate){##=data.BeginHours##}#");
                    column.Bound(p => p.Parameter.Settings).Filterable(false).Sortable(false).Groupable(false).ClientTemplateId("ParameterSchedule").Title(TranslationProvider.GetLabel("SchedulerCommon", "parametersLabel"));
                    column.Bound(p => p.Status).Filterable(filterable => filterable.UI("StatusFilter")).Title(TranslationProvider.GetLabel("SchedulerByTechnology", "stateLastLaunchLabel")).ClientTemplateId("statesExecution");
                    column.Bound(p => p.LastDateRun).Title(TranslationProvider.GetLabel("SchedulerByTechnology", "dateLastLaunchLabel"));
                    column.Bound(p => p.Activated).Title(TranslationProvider.GetLabel("Generic.Labels", "active")).ClientTemplate("#if(data.Activated){# <i class=\'fas fa-check text-success\'></i>#}else{#<i class=\'fas fa-times text-danger\'></i>#}#");
                    column.Bound(c => c.Priority).Width(130).ClientHeaderTemplate(TranslationProvider.GetLabel("SchedulerByTechnology", "priorityLabel") + " <i class=\"fas fa-info-circle fa-lg\" data-toggle=\"tooltip\" data-placement=\"top\" title=\"" + TranslationProvider.GetLabel("SchedulerByTechnology", "priorityTooltipMessage") + "\"></i>");

                })
                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new[] { 10, 20, 50, 100 }))
                .Sortable(sortable => sortable
                    .AllowUnsort(true)
                    .SortMode(Kendo.Mvc.UI.GridSortMode.MultipleColumn)
                    .ShowIndexes(true)
                )
                .Groupable()
                .ToolBar(t => t.Save().SaveText(TranslationProvider.GetLabel("Generic.Labels", "saveButton")).CancelText(TranslationProvider.GetLabel("Generic.Labels", "cancelButton")))
                .Editable(editable => editable.Mode(Kendo.Mvc.UI.GridEditMode.InCell))
                .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s
                    .Clear()
                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                .Mobile()
                .PersistSelection(true)
                .Events(c => c
                .Change("ChangeGrid")
                .DataBound("DataBound"))
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .PageSize(20)
                    .Filter(f => f.Add(r => r.Activated).IsEqualTo(true))
                    .Events(events => events.Error("TelerikGridErrorHandler"))
                    .Model(model =>
                    {
                        model.Id(p => p.Id);
                        model.Field(f => f.Id).Editable(false);
                        model.Field(f => f.Parameter.Settings).Editable(false);
                        model.Field(f => f.Activated).Editable(false);
                        model.Field(f => f.Alias).Editable(false);
                        model.Field(f => f.BeginHours).Editable(false);
                        model.Field(f => f.DaysOfWeek).Editable(false);
                        model.Field(f => f.Description).Editable(false);
                        model.Field(f => f.LastDateRun).Editable(false);
                        model.Field(f => f.LastUserRun).Editable(false);
                        model.Field(f => f.Parameter).Editable(false);
                        model.Field(f => f.ScheduleFrequency).Editable(false);
                        model.Field(f => f.Status).Editable(false);
                        model.Field(f => f.StatusLabel).Editable(false);
                        model.Field(f => f.LabelAgent).Editable(false);
                        model.Field(f => f.Priority).Editable(true);
                    })
                    .Read(read => read.Action("GetSchedule", "ScheduleByTechnology", new { Area = "Import", ScheduleTechnologyId = Model.ScheduleTechnologyId }))
                    .Update(update => update.Action("UpdateSchedulePriorities", "ScheduleByTechnology", new { Area = "Import" }))
                    .Batch(true)
                    .ServerOperation(false))
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))

                );

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n\r\n            <script type=\"text/javascript\">\r\n    function StatusFilter(element)\r\n    {\r\n        element.kendoDropDownList({\r\n            dataTextField: \"Text\",\r\n            dataValueField: \"Value\",\r\n            dataSource: {\r\n                transport: {\r\n                    read: \'");
#nullable restore
#line 389 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                  Write(Url.Action("GetSchedulesExecutionStatus", "ScheduleExecutionStatus", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n                }\r\n            }\r\n        });\r\n    }\r\n\r\n    function FrequencyFilter(element)\r\n    {\r\n        element.kendoDropDownList({\r\n            dataTextField: \"Text\",\r\n            dataValueField: \"Value\",\r\n            dataSource: {\r\n                transport: {\r\n                    read: \'");
#nullable restore
#line 408 "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml"
                  Write(Url.Action("GetSchedulesFrequenciesValueLabel", "ScheduleFrequencies", new { Area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
                }
            }
        });
    }

            </script>
        </div>
</div>

<script>
    $(document).ready(function () {
        DefineHeightContent('#scheduleByTechnology', '#scheduleByTechnologyContent');
        DefineTabstripWithGridAndActionBtnHeight();
        $(window).resize(function () {
            DefineHeightContent('#scheduleByTechnology', '#scheduleByTechnologyContent');
            DefineTabstripWithGridAndActionBtnHeight();
        })
    })
</script>");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies.ScheduleByTechnologyViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
