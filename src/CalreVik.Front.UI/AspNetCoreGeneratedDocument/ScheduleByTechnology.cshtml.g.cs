#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_ScheduleByTechnologies_ScheduleByTechnology), "mvc.1.0.view", "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    #line 1 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 2 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 3 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Kendo.Mvc.Extensions;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 4 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 5 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Controllers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 6 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 7 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 8 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 9 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Framework;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 10 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Framework.Helpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 11 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Html;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 12 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 13 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http.Extensions;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 14 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http.Features;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 15 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Localization;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 16 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 17 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 18 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 19 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 20 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using System.Security.Claims;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 21 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using System;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 22 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using System.Collections.Generic;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 23 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 24 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.TagHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 25 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 26 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 27 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 28 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 29 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 30 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 31 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 32 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 33 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Newtonsoft.Json;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 34 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Html;

    #line default
    #line hidden
    #nullable disable
    #nullable restore
    #line 35 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #nullable disable
    using CalreVik.Front.UI.Models.Shared.Dialogs;
#nullable restore
#line 2 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
using Kendo.Mvc.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
using System.Collections.Generic;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
using CalreVik.Front.BLL.Schedule.Settings;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Import_Views_ScheduleByTechnologies_ScheduleByTechnology : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ScheduleByTechnologyViewModel>
    #nullable disable
    {
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<ScheduleByTechnologyViewModel> Html { get; private set; } = default!;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
            #nullable restore
#line 9 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
 ViewBag.Title = Html.PageTitle("ScheduleImport");

#line default
#line hidden
#nullable disable

            #nullable restore
#line 10 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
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
#line 71 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                  Write(Model.FrequencyScheduleImmediate);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n\r\n    function callAjaxEventSchedule(url) {\r\n\r\n        var data = { \'schedulesId\': getElementsSelectedInGrid(\'ScheduleGrid\') };\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: url,\r\n            data: data,\r\n            dataType: \"json\",\r\n            beforeSend: function () {\r\n                showSpinner();\r\n            },\r\n            success: function (result) {\r\n                loadNotification(result);\r\n                $(\".scheduleActionButton\").map(function (i, button) { $(button).addClass(\"disableBtn\") });\r\n\r\n                var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n                grid.dataSource.read();\r\n            },\r\n            error: function (result, status, error) {\r\n                //loadNotification(result);\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            }\r\n        });\r\n    }\r\n\r\n    function disableOrEnableSchedules()\r\n    {\r\n        var url = \'");
            #nullable restore
#line 101 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
             Write(Url.Action("DisableOrEnableSchedules", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n\r\n    function launchSchedules()\r\n    {\r\n        var url = \'");
            #nullable restore
#line 106 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
             Write(Url.Action("LaunchSchedules", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n        var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n        grid.dataSource.read();\r\n    }\r\n\r\n    function changeTriggerSchedules() {\r\n        var changedSchedulePopin = $(\"#update-schedule-window\").data(\"kendoWindow\");\r\n\r\n        var url = \'");
            #nullable restore
#line 114 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
             Write(Url.Action("ChangeTriggerSchedules", "Schedule", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        var elements = getElementsSelectedInGridAsString(\'ScheduleGrid\');\r\n        var data = { \'scheduleIds\': elements };\r\n        $.ajax({\r\n            url: url,\r\n            type: \'POST\',\r\n            data: data,\r\n            success: function (result) {\r\n                changedSchedulePopin.content(result);\r\n                changedSchedulePopin.title(\"");
            #nullable restore
#line 122 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                       Write(Html.Raw(TranslationProvider.GetLabel("Scheduler", "editTitleSchedule")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n\r\n                changedSchedulePopin.center().open();\r\n            },\r\n            error: function (e) {\r\n                console.log(e);\r\n            }\r\n        });\r\n    }\r\n\r\n    function stopSchedules()\r\n    {\r\n        var url = \'");
            #nullable restore
#line 132 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
             Write(Url.Action("StopSchedules", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n    function ConfirmDeleteSchedule()\r\n    {\r\n        var url = \'");
            #nullable restore
#line 136 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
             Write(Url.Action("DeleteSchedule", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        callAjaxEventSchedule(url);\r\n    }\r\n    function DataBound()\r\n    {\r\n        enableGridGrouping();\r\n        $(\".myPopover\").popover(\r\n            {\r\n                html: true,\r\n                content: function ()\r\n                {\r\n                    var elementId = $(this).attr(\"data-popover-content\");\r\n                    return $(elementId).html();\r\n                }\r\n            });\r\n    }\r\n\r\n    function ChangeGrid()\r\n    {\r\n        var grid = $(\"#ScheduleGrid\").data(\"kendoGrid\");\r\n        var selectedElements = grid.select();\r\n        var scheduleIds = [];\r\n        for (var i = 0; i < selectedElements.length; i++)\r\n        {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            scheduleIds.push(item.Id);\r\n        }\r\n\r\n        var canBeExecutedUrl = \"");
            #nullable restore
#line 161 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                           Write(Url.Action("SchedulesCanBeExecuted", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBeAbortedUrl = \"");
            #nullable restore
#line 162 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                          Write(Url.Action("SchedulesCanBeAborted", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBePausedUrl = \"");
            #nullable restore
#line 163 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                         Write(Url.Action("SchedulesCanBePaused", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n        var canBeEnabledUrl = \"");
            #nullable restore
#line 164 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                          Write(Url.Action("SchedulesCanBeEnabled", "ScheduleByTechnology", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n        CallAjaxAndManageButton(canBeExecutedUrl, scheduleIds, \"launchSchedules\");\r\n        CallAjaxAndManageButton(canBeAbortedUrl, scheduleIds, \"stopSchedules\");\r\n        CallAjaxAndManageButton(canBePausedUrl, scheduleIds, \"disableSchedules\");\r\n        CallAjaxAndManageButton(canBeEnabledUrl, scheduleIds, \"enableSchedules\");\r\n\r\n        if (scheduleIds.length > 0) {\r\n            $(\"#change-trigger-schedules\").removeClass(\"disableBtn\");\r\n        } else {\r\n            $(\"#change-trigger-schedules\").addClass(\"disableBtn\");\r\n        }\r\n        DisabledWrappedButtonGrid($(\"#ScheduleGrid\"), $(\"#DeleteSchedule\"));\r\n    }\r\n\r\n    function CallAjaxAndManageButton(url, scheduleIds, buttonName)\r\n    {\r\n        if (scheduleIds.length > 0)\r\n        {\r\n            var data = { \"scheduleIds\": scheduleIds };\r\n            $.post(url,\r\n                data,\r\n                function(boolResult)\r\n                {\r\n                    if (boolResult) {\r\n                        $(\"#\" + buttonName).removeClass(\"disableBtn\"");
            WriteLiteral(");\r\n                    }\r\n                    else {\r\n                        $(\"#\" + buttonName).addClass(\"disableBtn\");\r\n                    }\r\n                });\r\n        } else\r\n        {\r\n            $(\"#\" + buttonName).addClass(\"disableBtn\");\r\n        }\r\n    }\r\n</script>\r\n\r\n\r\n");
            #nullable restore
#line 202 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
Write(Html.Kendo().Window()
    .Name("update-schedule-window") // The name of the window is mandatory. It specifies the "id" attribute of the widget.
    .Content("") // The window content is initially empty and will be loaded later in code.
    .Draggable() // Enable dragging.
    .Resizable() // Enable resizing.
    .Modal(true) // Sets if the Window should be modal.
    .Width(700)
    .Height(560)
    .Visible(false));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"scheduleByTechnology\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 d-flex flex-row px-0\">\r\n                    <div class=\"col-6 d-flex align-items-center pl-0\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "adc57146d319a37eef834ddaf2afa91042bcd9fe0e7447e2ab8aefd2da44520f17248", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            #nullable restore
#line 227 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
WriteLiteral(Model.ActiveMenu);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
#nullable restore
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            #nullable restore
#line 228 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                       Write(Model.ScheduleTechnologyLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">
                            <!-- Button for add schedule -->
                            <a");
            BeginWriteAttribute("href", " href=\"", 8170, "\"", 8293, 1);
            WriteAttributeValue("", 8177, 
#nullable restore
#line 234 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                                                                             Url.Action("CreateScheduleImport", "Schedule", new { area = "Import", technologyId = Model.ScheduleTechnologyId })

#line default
#line hidden
#nullable disable
            , 8177, 116, false);
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtnTop\">\r\n                                <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
            #nullable restore
#line 235 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                 Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-plus-circle""></i>
                                    </span>
                                </div>
                            </a>

");
            #nullable restore
#line 242 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                             DialogViewModel deleteDialogModel = new DialogViewModel(
                    TranslationProvider.GetLabel("SchedulerByTechnology", "headerDeleteDialogMultiple"),
                    TranslationProvider.GetLabel("SchedulerByTechnology", "labelDeleteDialogMultiple"),
                    new List<DialogActionViewModel>()
                    {
                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteSchedule", false)
                    },
                    "confirmDeleteDialog",
                    true
                    );

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
            #nullable restore
#line 252 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"

                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""changeTriggerSchedules()"" id=""change-trigger-schedules"">
                                <div class=""icon-btn-light icon-green kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
#line 254 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                                Write(Html.Translation("SchedulerByTechnology", "buttonChangeTriggerSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-clock""></i>
                                    </span>
                                </div>
                            </div>

                            <div class=""wrapperBtnTop disableBtn scheduleActionButton"" onclick=""launchSchedules()"" id=""launchSchedules"">
                                <div class=""icon-btn-light icon-green kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
#line 260 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                                Write(Html.Translation("SchedulerByTechnology", "buttonLaunchSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-play""></i>
                                    </span>
                                </div>
                            </div>

                            <!-- Button for stop Schedules  -->
                            <div class=""wrapperBtnTop disableBtn scheduleActionButton"" onclick=""stopSchedules()"" id=""stopSchedules"">
                                <div class=""icon-btn-light icon-red kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
#line 267 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                              Write(Html.Translation("SchedulerByTechnology", "buttonStopSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-stop""></i>
                                    </span>
                                </div>
                            </div>
                            <!-- Button for disable Schedules  -->
                            <div class=""wrapperBtnTop disableBtn scheduleActionButton"" onclick=""disableOrEnableSchedules()"" id=""disableSchedules"">
                                <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
#line 274 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                           Write(Html.Translation("SchedulerByTechnology", "buttonDisableSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-pause""></i>
                                    </span>
                                </div>
                            </div>
                            <!-- Button for enable Schedules  -->
                            <div class=""wrapperBtnTop disableBtn scheduleActionButton"" onclick=""disableOrEnableSchedules()"" id=""enableSchedules"">
                                <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
            #nullable restore
#line 281 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                           Write(Html.Translation("SchedulerByTechnology", "buttonEnableSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-pause position-relative"">
                                            <i style=""left: -2px;"" class=""far fa-slash position-absolute""></i>
                                        </i>
                                    </span>
                                </div>
                            </div>
                            <div class=""wrapperBtnTop disableBtn scheduleActionButton""");
            BeginWriteAttribute("onclick", " onclick=\"", 13689, "\"", 13742, 4);
            WriteAttributeValue("", 13699, "showDialog(", 13699, 11, true);
            WriteAttributeValue(" ", 13710, "\'", 13711, 2, true);
            WriteAttributeValue("", 13712, 
#nullable restore
#line 290 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                                                                                                                                                     deleteDialogModel.PopInName

#line default
#line hidden
#nullable disable
            , 13712, 28, false);
            WriteAttributeValue("", 13740, "\')", 13740, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"DeleteSchedule\">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
            #nullable restore
#line 291 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                                                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center"">
                                        <i class=""far fa-trash-alt""></i>
                                    </span>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>

        </div>
        <div id=""scheduleByTechnologyContent"" class=""col-12 gridContainer border-distinct-item flex-fill"">
            ");
            #nullable restore
#line 304 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
       Write(await Html.PartialAsync("~/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n            ");
            #nullable restore
#line 307 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
       Write(Html.Kendo().Grid<ScheduleGridViewModel>()
            .Name("ScheduleGrid")
            .Scrollable(s => s.Height("auto"))
            .ColumnMenu(columnMenu =>
            {
                columnMenu.Messages(message =>
                {
                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                });
            })
            .Columns(column =>
            {
                column.Select().Width(41);
                column.Bound(p => p.Id).Filterable(false).Sortable(false).Groupable(false).Title(TranslationProvider.GetLabel("Generic.Labels", "Historical"))
                    .ClientTemplate("<div class='text-center'><a href='" + Url.Action("History", "ScheduleHistory", new { area = "Import" }) + "/#=data.Id#'><i class='far fa-eye'></i></a></div>")
                    .Width(120);
                column.Bound(p => p.Alias).Title(TranslationProvider.GetLabel("SchedulerCommon", "aliasLabel"));
                column.Bound(p => p.LabelConnection).Title(TranslationProvider.GetLabel("SchedulerCommon", "connectionLabel"));
                column.Bound(p => p.Description).Title(TranslationProvider.GetLabel("SchedulerCommon", "descriptionLabel"));
                column.Bound(p => p.ScheduleFrequency).Filterable(filterable => { filterable.UI("FrequencyFilter"); }).Title(TranslationProvider.GetLabel("SchedulerCommon", "peridocityLabel"));
                column.Bound(p => p.DaysOfWeek).Filterable(false).Sortable(false).Groupable(false).Title(TranslationProvider.GetLabel("SchedulerCommon", "daysLabel")).ClientTemplateId("DaysOfTheWeek");
                column.Bound(p => p.BeginHours).Title(TranslationProvider.GetLabel("SchedulerCommon", "hoursLabel")).ClientTemplate("#if(!data.IsImmediate){##=data.BeginHours##}#");
                column.Bound(p => p.Parameter.Settings).Filterable(false).Sortable(false).Groupable(false).ClientTemplateId("ParameterSchedule").Title(TranslationProvider.GetLabel("SchedulerCommon", "parametersLabel"));
                column.Bound(p => p.LastDateRun).Width(160).Title(TranslationProvider.GetLabel("SchedulerByTechnology", "dateLastLaunchLabel"));
                column.Bound(p => p.Status).Width(80).Filterable(filterable => { filterable.UI("StatusFilter"); }).Title(TranslationProvider.GetLabel("SchedulerByTechnology", "stateLastLaunchLabel")).ClientTemplateId("statesExecution");
                column.Bound(p => p.Activated).Width(90).Title(TranslationProvider.GetLabel("Generic.Labels", "active")).ClientTemplate("#if(data.Activated){# <i class='fas fa-check text-success'></i>#}else{#<i class='fas fa-times text-danger'></i>#}#");
                column.Bound(c => c.Priority).Width(100).EditorTemplateName("PriorityEditor").ClientHeaderTemplate(TranslationProvider.GetLabel("SchedulerByTechnology", "priorityLabel") + " <i class=\"fas fa-info-circle\" data-toggle=\"tooltip\" data-placement=\"top\" title=\"" + TranslationProvider.GetLabel("SchedulerByTechnology", "priorityTooltipMessage") + "\"></i>");

            })
            .Pageable(pageable => pageable
                .Refresh(true)
                .ButtonCount(10)
                .PageSizes(new int[] { 10, 20, 50, 100 })
                .Responsive(false)
            )
            .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
            .Groupable(g =>
            {
                g.Messages(m =>
                {
                    m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"));
                });
            })
            .ToolBar(t => t.Save().SaveText(TranslationProvider.GetLabel("Generic.Labels", "saveButton")).CancelText(TranslationProvider.GetLabel("Generic.Labels", "cancelButton")))
            .HtmlAttributes(new { @class = "toolbar-transparent" })
            .Editable(editable => editable.Mode(GridEditMode.InCell))
            .Filterable(f =>
                f.Extra(true)
                    .Operators(o => o.ForString(
                        s => s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                    )))
            .Mobile()
            .PersistSelection(true)
            .Events(c => c.Change("ChangeGrid").DataBound("DataBound").ColumnMenuInit("removeColumnMenuOption").Group("disableGridGrouping"))
            .DataSource(dataSource => dataSource
                    .Ajax()
                    .PageSize(20)
                    .Filter(f =>
                    {
                        f.Add(r => r.Activated).IsEqualTo(true);
                    })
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
                        model.Field(f => f.LabelConnection).Editable(false);
                        model.Field(f => f.Priority).Editable(true);
                    })
                    .Read(read => read.Action("GetSchedule", "ScheduleByTechnology", new { area = "Import", technologyId = Model.ScheduleTechnologyId }))
                    .Update(update => update.Action("UpdateSchedulePriorities", "ScheduleByTechnology", new { area = "Import" }))
                    .Batch(true)
                    .ServerOperation(false)
            )
            .Resizable(resize => resize.Columns(true))
            .Reorderable(reorder => reorder.Columns(true))
        );

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>

        <script type=""text/javascript"">
            function StatusFilter(element)
            {
                element.kendoDropDownList({
                    dataTextField: ""Text"",
                    dataValueField: ""Value"",
                    dataSource: {
                        transport: {
                            read: '");
            #nullable restore
#line 425 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                             Write(Url.Action("GetSchedulesExecutionStatus", "ScheduleExecutionStatus", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'
                        }
                    }
                });
            }

            function FrequencyFilter(element)
            {
                element.kendoDropDownList({
                    dataTextField: ""Text"",
                    dataValueField: ""Value"",
                    dataSource: {
                        transport: {
                            read: '");
            #nullable restore
#line 440 "G:\projets\MDM\repo\CalreVik.Front.UI\Areas\Import\Views\ScheduleByTechnologies\ScheduleByTechnology.cshtml"
                             Write(Url.Action("GetSchedulesFrequenciesValueLabel", "ScheduleFrequencies", new { area = "Import" }));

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

        $(window)
            .resize(function () {
                defineHeightForGridScrollable();
            });
        defineHeightForGridScrollable();
    })
</script>");
        }
        #pragma warning restore 1998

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
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "title-picture", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
