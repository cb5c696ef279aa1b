/*
 * Renders the history page of one schedule from a ScheduleHistoryViewModel, writing HTML and an
 * inline script in document order from ExecuteAsync. Model values are fixed into that script at
 * render time. The schedule state flags decide which action buttons lose their disabled look, and
 * the schedule, technology and agent ids go into the AJAX payloads for launch, disable, enable,
 * filter editing and connection creation. The markup then builds a header with a menu picture and
 * a close link, a section nav, the detail, optional filter, parameters and archive sections, a
 * Kendo grid of past executions, and two pop-in partials. Each tag helper element goes through the
 * same sequence on a shared scope manager: begin, create and register the helper, set attributes,
 * run, write the output, end.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_ScheduleHistory_ScheduleHistory), "mvc.1.0.view", "/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical;
    using Kendo.Mvc.UI;
    using CalreVik.Contracts;
    using CalreVik.BLL.Services;
    using CalreVik.BLL.Core.Services;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Framework;
    using CalreVik.BLL.Core;
    using CalreVik.Framework.DAL;
    using CalreVik.BLL.Core.Entities;
    #line hidden
    using TagHelpers = global::Microsoft.AspNetCore.Mvc.TagHelpers;
    /// <summary>
    /// Ties this page class to the view path it serves, the same path registered at assembly level
    /// for the framework's view lookup.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/ScheduleHistory/ScheduleHistory.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_ScheduleHistory_ScheduleHistory : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical.ScheduleHistoryViewModel>
    {
        /// <summary>
        /// Context of the tag helper element being processed. Begin replaces it with a new one and
        /// End restores the enclosing one, so it only holds a usable element between those two
        /// calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the helpers registered on a context; this one runner serves every tag helper
        /// element on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives each attribute value captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. It is overwritten for every captured attribute and read
        /// right after the capture ends.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access from StartTagHelperWritingScope and EndTagHelperWritingScope,
        /// then reused. Every Begin and End on this page therefore works on one stack of nested
        /// contexts.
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
        /// Holds the MenuPicture helper of the title. Each render replaces it with a fresh instance
        /// from CreateTagHelper.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        /// <summary>
        /// Holds the close link's anchor helper, which is likewise replaced by a fresh instance on
        /// each render.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Awaits tag helper runs and partial renders one after another, so the page is written
        /// strictly top to bottom with no parallel work.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // Stored in ViewBag before any output is written, so the layout and partials rendered
            // in this request can read the active menu through ViewData.
            ViewBag.ActiveMenuPath = Model.ScheduleBaseInfos.ActiveMenu;
            // The script runs once the document is ready: it applies the button state, hooks the
            // scroll handler of #scheduleContent, and binds the create-connection click. That
            // click target is written only in the connection branch for users allowed to open
            // connections. On other pages the jQuery selector matches nothing and no handler is
            // attached.
            WriteLiteral(@"
<script type=""text/javascript"">
    $(document)
    .ready(function () {
    setButtonDisable();


    $('#scheduleContent').scroll(scrollEventAction);

    $(""#add-create-connection"").click(function () {
    createConnection();
    });
    });

    function setButtonDisable() {
    if (");
            // bool.ToString() yields "True" or "False", and lowering it gives the JavaScript
            // literals true and false, which matters because JavaScript identifiers are
            // case-sensitive. With CanBeExecuted set, the script reads if (true == true) and
            // removes disableBtn from #launchSchedules. Otherwise the button keeps the class it
            // starts with in the markup.
            Write(Model.ScheduleState.CanBeExecuted.ToString().ToLower());
            WriteLiteral(" == true) {\r\n\r\n    $(\'#launchSchedules\').removeClass(\"disableBtn\");\r\n    }\r\n\r\n    if (");
            // Same pattern for the pause button. CanBeDisabled false leaves if (false == true), so
            // #disableSchedules keeps its disabled look.
            Write(Model.ScheduleState.CanBeDisabled.ToString().ToLower());
            WriteLiteral(" == true) {\r\n    $(\'#disableSchedules\').removeClass(\"disableBtn\");\r\n\r\n    }\r\n\r\n    if (");
            // Same pattern for #enableSchedules, driven by CanBeEnabled. The three flags are
            // checked independently, so any combination of the three buttons can come up active.
            Write(Model.ScheduleState.CanBeEnabled.ToString().ToLower());
            WriteLiteral(" == true) {\r\n    $(\'#enableSchedules\').removeClass(\"disableBtn\");\r\n\r\n    }\r\n\r\n    }\r\n\r\n    function StatusFilter(element)\r\n    {\r\n    element.kendoDropDownList({\r\n    dataTextField: \"Text\",\r\n    dataValueField: \"Value\",\r\n    dataSource: {\r\n    transport: {\r\n    read: \'");
            // StatusFilter turns the Status column's filter input into a Kendo drop-down whose
            // items are read from GetSchedulesExecutionStatus. Each item shows its Text and
            // filters by its Value, and the grid refers to this function by name through
            // Filterable UI.
            Write(Url.Action("GetSchedulesExecutionStatus", "ScheduleExecutionStatus", new { area = "Import" }));
            WriteLiteral(@"'
    }
    }
    });
    }

    function callAjaxEventSchedule(url)
    {
    var scheduleIds = [];
    scheduleIds.push('");
            // The schedule id is written inside single quotes in script text, so it reaches the
            // server as a string. The payload wraps this one id in an array under schedulesId,
            // which lets this helper serve launch, disable and enable alike. Success hands the
            // JSON result to loadNotification; failures are only logged to the console.
            Write(Model.ScheduleBaseInfos.ScheduleId);
            WriteLiteral("\');\r\n\r\n    var data = { \'schedulesId\': scheduleIds };\r\n\r\n    $.ajax({\r\n    type: \"POST\",\r\n    url: url,\r\n    data: data,\r\n    dataType: \"json\",\r\n    success: function (result)\r\n    {\r\n    loadNotification(result);\r\n    },\r\n    error: function (result, status, error)\r\n    {\r\n    console.log(error);\r\n    }\r\n    });\r\n    }\r\n    function disableSchedule()\r\n    {\r\n    var url = \'");
            // disableSchedule and enableSchedule post to the same DisableOrEnableSchedules action
            // with the identical one-id payload, so the request itself does not say which way to
            // switch. Each greys out only its own button, right after sending and without waiting
            // for the reply.
            Write(Url.Action("DisableOrEnableSchedules", "ScheduleHistory", new { area = "Import" }));
            WriteLiteral(@"';
    callAjaxEventSchedule(url);

    $('#disableSchedules').addClass(""disableBtn"");
    }

    function enableSchedule()
    {
    var url = '");
            // Same URL and payload as disableSchedule; only the button that gets disableBtn
            // differs.
            Write(Url.Action("DisableOrEnableSchedules", "ScheduleHistory", new { area = "Import" }));
            WriteLiteral(@"';
    callAjaxEventSchedule(url);

    $('#enableSchedules').addClass(""disableBtn"");
    }

    function launchSchedules()
    {
    var url = '");
            // launchSchedules posts to LaunchSchedules through the shared helper. It marks
            // #launchSchedules disabled as soon as the request is sent, before any reply arrives.
            Write(Url.Action("LaunchSchedules", "ScheduleHistory", new { area = "Import" }));
            WriteLiteral(@"';
    callAjaxEventSchedule(url);
    $('#launchSchedules').addClass(""disableBtn"");
    }

    function editFilterSchedule()
    {
        var url = '");
            // editFilterSchedule posts a single scheduleId rather than an array, unlike
            // callAjaxEventSchedule. It opens #edit-filter-schedule-window only when the response
            // content type contains text/html, and any other successful response is ignored. The
            // window is reached through its kendoWindow data, so that widget must already exist on
            // the page.
            Write(Url.Action("EditFilterSchedules", "ScheduleHistory", new { area = "Import" }));
            WriteLiteral(@"';

        var data = { scheduleId: '");
            Write(Model.ScheduleBaseInfos.ScheduleId);
            WriteLiteral("' };\r\n\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: url,\r\n            data: data,\r\n            success: function (data, status, jqXHR)\r\n            { \r\n                if (jqXHR.getResponseHeader(\'content-type\').indexOf(\'text/html\') >= 0) {\r\n                         var window = $(\'#edit-filter-schedule-window\').data(\"kendoWindow\");\r\n                         window.content(data);\r\n                         window.open();\r\n                     }\r\n            },\r\n            error: function (result, status, error)\r\n            {\r\n            console.log(error);\r\n            }\r\n        });\r\n    }\r\n\r\n    function createConnection() {\r\n    showSpinner();\r\n    var data = { scheduleTechnologyId: \'");
            // createConnection shows the spinner first and hides it in complete, which jQuery runs
            // after either success or error, so the spinner is removed whatever the outcome. The
            // payload carries technology, agent and schedule ids, each written as a quoted string.
            Write(Model.ScheduleBaseInfos.ScheduleTechnologyId);
            WriteLiteral("\',\r\n                    agentId: \'");
            Write(Model.ScheduleBaseInfos.AgentId);
            WriteLiteral("\',scheduleId:\'");
            Write(Model.ScheduleBaseInfos.ScheduleId);
            WriteLiteral("\' };\r\n    $.ajax({\r\n    url: \'");
            // PrepareCreateConnection answers with HTML that is loaded into
            // #created-connection-window and opened. As in editFilterSchedule, a response that is
            // not HTML is dropped.
            Write(Url.Action("PrepareCreateConnection", "ConnectivityConnection", new { area = "Import" }));
            WriteLiteral(@"',
                type: 'POST',
                data: data,
                success: function (data, status, jqXHR) {
                     if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                         var window = $('#created-connection-window').data(""kendoWindow"");
                         window.content(data);
                         window.open();
                     }
                 },
                 error: function (e) {
                     console.log(e);
                 },
                 complete: function () {
                     hideSpinner();
                 }
             });
    }
</script>

<div class=""row d-flex justify-content-center h-100"">

    <div id=""scheduleContainer"" class=""col-11 px-0 page-content-container"">
        <div id=""page-header"" class=""page-detail page-content-row"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 d-flex flex-row px-0"">
");
            // The title is the menu picture for the active menu, followed by the technology label.
            WriteLiteral("                    <div class=\"col-6 d-flex align-items-center pl-0\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
            // Begin pushes a new execution context for the MenuPicture element onto the scope
            // manager. The empty async lambda is the element's body, because it has no child
            // content. The string argument identifies this element instance to the runtime.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9f7dcb12628ae49b212c61ed01f17a318b5563dba1843a4f30726fd642c4efda16197", async() => {
            }
            );
            // CreateTagHelper activates a fresh helper for this element, and Add registers it so
            // RunAsync will process it.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
#nullable restore
// BeginWriteTagHelperAttribute redirects the following write into a buffer, so the ActiveMenu
// value becomes the menu attribute string instead of page output. EndWriteTagHelperAttribute
// returns that string and restores the page writer.
BeginWriteTagHelperAttribute();
#nullable disable
            WriteLiteral(Model.ScheduleBaseInfos.ActiveMenu);
#nullable restore
__tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
#nullable disable
            // MenuInternalName gets the buffered ActiveMenu, the same value stored in ViewBag at
            // the top, so the picture and the active menu path agree.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The class value title-picture comes from a shared static attribute; it is assigned
            // to the helper and also recorded on the context.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // RunAsync processes the registered helpers. If none of them changed the content,
            // SetOutputContentAsync fills it from the body lambda, which is empty here. The output
            // is then written, and End pops back to the enclosing context so that the next Begin
            // starts from a balanced scope.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
       // Write HTML-encodes the technology label, so a character such as < shows as text rather
       // than markup.
       Write(Model.ScheduleBaseInfos.ScheduleTechnologyLabel);

#line default
#line hidden
#nullable disable
            // All three action buttons start with disableBtn in the markup. setButtonDisable
            // removes it on ready for each state flag that is true, and each click handler adds it
            // back once its request is sent.
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">

                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""launchSchedules()"" id=""launchSchedules"">
                                <div class=""icon-btn-light icon-green kendo-button-tooltip"" data-tooltip=""");
#nullable restore
                                                                                                        // Tooltips here use Html.Translation, while the
                                                                                                        // section labels use TranslationProvider.GetLabel;
                                                                                                        // both take a section name and a key.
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

                            <!-- Button for disable Schedules  -->
                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""disableSchedule()"" id=""disableSchedules"">
                                <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
#nullable restore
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
                            <div class=""wrapperBtn disableBtn scheduleActionButton"" onclick=""enableSchedule()"" id=""enableSchedules"">
                                <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
#nullable restore
                                                                               Write(Html.Translation("SchedulerByTechnology", "buttonEnableSchedules"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-pause position-relative\"><i style=\"left: -2px;\" class=\"far fa-slash position-absolute\"></i></i>\r\n                                    </span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            // The close link is an anchor tag helper whose body is the close icon with a
            // translated tooltip. The body lambda runs when the helper's child content is
            // produced, inside the anchor's scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9f7dcb12628ae49b212c61ed01f17a318b5563dba1843a4f30726fd642c4efda21699", async() => {
                WriteLiteral("\r\n                                <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
                                                                                               Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\">\r\n                                    <span class=\"d-flex align-items-center justify-content-center\">\r\n                                        <i class=\"far fa-times\"></i>\r\n                                    </span>\r\n                                </div>\r\n                            ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // id="closeBtn" is added as a plain HTML attribute that is passed through to the
            // output; it is not one of the anchor helper's asp- settings.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // asp-area is captured through the attribute buffer, the same way as MenuPicture's
            // menu value, and yields "Import".
            BeginWriteTagHelperAttribute();
#nullable restore
                                                                                                                                                                                             WriteLiteral("Import");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // asp-action Schedule and asp-controller ScheduleByTechnology come from static
            // attributes. Together with the area and the id route value below, the helper builds
            // the href for the Schedule action of ScheduleByTechnology in the Import area for this
            // technology.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            // The id route value can only be stored if the RouteValues dictionary exists. A null
            // dictionary stops rendering with an InvalidOperationException that names the
            // attribute, instead of a bare NullReferenceException.
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
#nullable restore
                                                                                                                                                                                                               BeginWriteTagHelperAttribute();
            WriteLiteral(Model.ScheduleBaseInfos.ScheduleTechnologyId);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The technology id, buffered as a string, becomes the id route value. For example, an
            // id of 7 yields the same link as Url.Action("Schedule", "ScheduleByTechnology", new {
            // area = "Import", id = "7" }).
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_4);
            // Same run, write and End sequence as for the menu picture. The anchor helper emits
            // the href, and the id and class HTML attributes are passed through.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // In the section nav, links nav-a1 to nav-a4 jump to sections a1 to a4 and call
            // scrollToNavAction with the section number; nav-a1 starts active.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-12 d-flex flex-row px-0\">\r\n                    <nav class=\"page-nav\">\r\n                        <a id=\"nav-a1\" href=\"#a1\" class=\"active\" onclick=\"scrollToNavAction(1)\">\r\n                            ");
#nullable restore
                       Write(TranslationProvider.GetLabel("SchedulerCommon", "detailLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </a>\r\n                        \r\n");
#nullable restore
                         // DisplayFilter gates both the nav-a2 link here and section a2 below.
                         // Changing one without the other leaves either a link with no target or a
                         // section with no link. With the filter hidden, the nav numbers run 1, 3,
                         // 4.
                         if (Model.DisplayFilter)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <a id=\"nav-a2\" href=\"#a2\" onclick=\"scrollToNavAction(2)\">\r\n                            ");
#nullable restore
                       Write(TranslationProvider.GetLabel("Generic.Labels", "filter"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </a>\r\n");
#nullable restore
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <a id=\"nav-a3\" href=\"#a3\" onclick=\"scrollToNavAction(3)\">\r\n                            ");
#nullable restore
                       Write(TranslationProvider.GetLabel("SchedulerCommon", "parametersLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                        </a>
                        <a id=""nav-a4"" href=""#a4"" onclick=""scrollToNavAction(4)"">
                            ");
#nullable restore
                       Write(TranslationProvider.GetLabel("ScheduleHistory", "archiveLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                        </a>
                    </nav>
                </div>
            </div>
        </div>
        <div id=""scheduleContent"" class=""gridContainer border-distinct-item d-flex flex-wrap justify-content-center flex-fill"">
            <div class=""col-12"" style=""max-height:1px;"">
                <div class=""row pb-4"" style=""overflow:hidden auto;"">
                    <section id=""a1""");
            // The class attribute is written from four parts, each carrying its own leading space.
            // The last part depends on DisplayFilter, so with the filter shown it reads col-12
            // px-0 pt-0 pb-2. The final false marks that part as a non-literal value, which gets
            // HTML-encoded.
            BeginWriteAttribute("class", " class=\"", 10044, "\"", 10103, 4);
            WriteAttributeValue("", 10052, "col-12", 10052, 6, true);
            WriteAttributeValue(" ", 10058, "px-0", 10059, 5, true);
            WriteAttributeValue(" ", 10063, "pt-0", 10064, 5, true);
#nullable restore
WriteAttributeValue(" ", 10068, Model.DisplayFilter ? "pb-2" : "", 10069, 34, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(@">
                        <div class=""row section-header"">
                            <div class=""col-6"">
                                <h2>
                                    ");
#nullable restore
                               Write(TranslationProvider.GetLabel("SchedulerCommon", "detailLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </h2>
                            </div>
                        </div>
                        <table class=""tableEdit mt-0"">
                            <tr class=""trLine"">
                                <td class=""formLabel schedule-parameter-label"">
                                    <label class=""formLabel"">");
#nullable restore
                                                        Write(TranslationProvider.GetLabel("SchedulerCommon", "aliasLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                                </td>
                                <td>
                                    ");
#nullable restore
                               // Alias and, below, Description are written HTML-encoded; a null
                               // value writes nothing into the cell.
                               Write(Model.ScheduleBaseInfos.Alias);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </td>
                            </tr>
                            <tr class=""trLine"">
                                <td class=""formLabel schedule-parameter-label"">
                                    <label class=""formLabel"">");
#nullable restore
                                                        Write(TranslationProvider.GetLabel("SchedulerCommon", "descriptionLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                                </td>
                                <td>
                                    ");
#nullable restore
                               Write(Model.ScheduleBaseInfos.Description);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </td>\r\n                            </tr>\r\n\r\n");
#nullable restore
                             // The connection row is skipped for CSV imports, so none of the four
                             // connection cases below appear for them.
                             if (!Model.ScheduleBaseInfos.IsCsvImport)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                <tr class=""trLine"">
                                    <td class=""formLabel schedule-parameter-label"">
                                        <label class=""formLabel"">");
#nullable restore
                                                            Write(TranslationProvider.GetLabel("SchedulerCommon", "connectionLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>
                                    </td>
                                    <td class=""pr-0"">
                                        <div class=""row d-flex align-items-center m-0"">
");
#nullable restore
                                             // The connection cell has four exclusive cases,
                                             // checked in this order. First, a named connection: a
                                             // link when AuthorizeGoToConnection is set, plain
                                             // text otherwise. Else, an existing connection with
                                             // the same parameters, offered as a link whose form
                                             // posts to attach it. Else, for users allowed to open
                                             // connections, a warning with a create button. Else,
                                             // a plain notice that no matching connection exists.
                                             if (Model.ScheduleBaseInfos.ConnectionName != null)                                       
                                            {
                                                if (Model.ScheduleBaseInfos.AuthorizeGoToConnection)
                                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                    <a");
            BeginWriteAttribute("href", " href='", 12577, "'", 12724, 1);
#nullable restore
// GotoConnection receives the named connection's ConnectionId as its id route value. The URL is
// written encoded as an attribute value inside single quotes.
WriteAttributeValue("", 12584, Url.Action("GotoConnection", "ScheduleHistory", new { area = "Import", id = Model.ScheduleBaseInfos.ConnectionId }), 12584, 140, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                        ");
#nullable restore
                                                   Write(Model.ScheduleBaseInfos.ConnectionName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    </a>\r\n");
#nullable restore
                                                }
                                                else
                                                {

#line default
#line hidden
#nullable disable
#nullable restore
                                                   Write(Model.ScheduleBaseInfos.ConnectionName);

#line default
#line hidden
#nullable disable
#nullable restore
                                                }
                                            }
                                            else if (Model.ScheduleBaseInfos.ConnectionIdWithSameParameters.HasValue)
                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                                    <div class=""alert alert-warning warningMessager m-0 col"">
                                                        <label class=""formLabel"">");
#nullable restore
                                                                            Write(TranslationProvider.GetLabel("SchedulerCommon", "connectionWithSameSettingFound"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</label>

                                                    </div>
                                                    <form id=""link-connection-to-schedule-form"" method=""post"" class=""d-none""");
            BeginWriteAttribute("action", " action='", 14013, "'", 14240, 1);
#nullable restore
// ConnectionIdWithSameParameters was checked with HasValue just above, so this form always posts
// a connection id next to the schedule id, with the page's antiforgery token.
WriteAttributeValue("", 14020, Url.Action("LinkConnectionToSchedule", "Schedule", new { area = "Import", scheduleId = Model.ScheduleBaseInfos.ScheduleId, connectionId = Model.ScheduleBaseInfos.ConnectionIdWithSameParameters }), 14020, 220, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
            Write(Html.AntiForgeryToken());
            // The visible anchor submits the hidden form through jQuery and returns false, so the
            // browser does not follow href="#" and the page does not jump to the top.
            WriteLiteral(@"</form>
                                                    <a class=""wrapperBtnTop col-auto p-1 d-flex justify-content-end"" href=""#"" onclick=""$('#link-connection-to-schedule-form').submit(); return false;""");
            WriteLiteral(">\r\n\r\n                                                        <div class=\"icon-btn-light icon-blue kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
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
                                            }
                                            else if (Model.ScheduleBaseInfos.AuthorizeGoToConnection)
                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                            <div class=""alert alert-warning warningMessager mb-0 col"">
                                                ");
#nullable restore
                                           // Html.Raw writes the message without encoding so that
                                           // the inserted <br/> tags render as line breaks. Only
                                           // the server's Environment.NewLine sequence is
                                           // replaced: where that is CR LF, a lone LF in the
                                           // message stays as it is.
                                           Write(Html.Raw(Model.ScheduleBaseInfos.CreateConnectionWarningMessage.Replace(Environment.NewLine, "<br/>")));

#line default
#line hidden
#nullable disable
            // The id add-create-connection is what the document-ready handler binds to
            // createConnection. The anchor has no href or onclick of its own.
            WriteLiteral(@"
                                            </div>
                                            <a id=""add-create-connection"" class=""wrapperBtnTop p-1 col-auto d-flex justify-content-end"">
                                                            <div class=""icon-btn-light icon-blue kendo-button-tooltip"" data-tooltip=""");
#nullable restore
                                                                                                            Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                                                <div class=\"tooltipText\">");
#nullable restore
                                                                                    Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                                                <span class=""d-flex align-items-center justify-content-center"">
                                                                    <i class=""far fa-plus-circle""></i>
                                                                </span>
                                                </div>
                                            </a>
");
#nullable restore
                                            }
                                            else
                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                            <div class=""alert alert-warning warningMessager mb-0 mt-2"">
                                                ");
#nullable restore
                                           Write(TranslationProvider.GetLabel("SchedulerCommon", "noConnectionWithSameSettingFound"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                            </div>\r\n");
#nullable restore
                                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n                        </td>\r\n                    </tr>\r\n");
#nullable restore
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                \r\n                </table>\r\n            </section>\r\n");
#nullable restore
             // The filter section is written only when DisplayFilter is set, matching the nav-a2
             // link.
             if (Model.DisplayFilter)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                <section id=""a2"" class=""col-12 px-0"">
                    <div class=""row section-header"">

                        <div class=""col-6 d-flex align-items-end"">

                            <h2>
                                ");
#nullable restore
                           Write(TranslationProvider.GetLabel("Generic.Labels", "filter"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                            </h2>

                        </div>
                        <div class=""buttons-action col-6"">
                            <div class=""wrapperBtn scheduleActionButton"" onclick=""editFilterSchedule()"" id=""edit-Filter-schedule"">
                                <div class=""icon-btn-light kendo-button-tooltip "" data-tooltip=""");
#nullable restore
                                                                                       // The filter button carries no disableBtn class, so
                                                                                       // unlike the header buttons it looks active from the
                                                                                       // start; a click calls editFilterSchedule.
                                                                                       Write(Html.Translation("SchedulerByTechnology", "editFilterSchedule"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                     <span class=""d-flex align-items-center justify-content-center"">
                                         <i class=""far fa-filter""></i>
                                     </span>
                                </div>
                            </div>
                        </div>

                    </div>

                    ");
#nullable restore
               // The ScheduleParameter partial renders the filter list here and the parameter list
               // in the next section, each from its own model: ScheduleFilters.ScheduleFilters
               // here, ScheduleParameters there.
               Write(await Html.PartialAsync("~/Areas/Import/Views/ScheduleParameter/ScheduleParameter.cshtml",Model.ScheduleFilters.ScheduleFilters));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </section>\r\n");
#nullable restore
            }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"           
            <section id=""a3"" class=""col-12 px-0"">
                <div class=""row section-header"">
                    <div class=""col-6"">
                        <h2>
                            ");
#nullable restore
                       Write(TranslationProvider.GetLabel("SchedulerCommon", "parametersLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h2>\r\n                    </div>\r\n                </div>\r\n                ");
#nullable restore
           Write(await Html.PartialAsync("~/Areas/Import/Views/ScheduleParameter/ScheduleParameter.cshtml",Model.ScheduleParameters));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n            </section>\r\n            <section id=\"a4\" class=\"col-12 px-0\">\r\n                <div class=\"col-12 px-0\">\r\n                    <div class=\"col-12 d-flex flex-row px-0\">\r\n                        <div class=\"col-6 pl-0\">\r\n                            <h2>\r\n                                ");
#nullable restore
                           Write(TranslationProvider.GetLabel("ScheduleHistory", "archiveLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </h2>\r\n                        </div>\r\n                    </div>\r\n                    ");
#nullable restore
               // The _StatesExecution partial is written just ahead of the grid, whose Status
               // column points to a client template with the id statesExecution.
               Write(await Html.PartialAsync("~/Areas/Import/Views/ClientTemplate/_StatesExecution.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            ");
#nullable restore
                       // The archive grid lists past executions of this schedule. Rows come from
                       // GetHistorical over Ajax with scheduleId as a route value, 20 per page by
                       // default, with page sizes of 10, 20, 50 or 100 and ten page buttons.
                       // Sorting allows several columns at once, shows sort indexes and allows
                       // unsorting. String filters offer exactly eight translated operators after
                       // Clear. Data source errors go to TelerikGridErrorHandler, and the column
                       // menu and grouping events call script functions by name.
                       Write(Html.Kendo().Grid<ScheduleHistoryGridViewModel>()
                            .Name("Schedule")
                            .Mobile()
                            .Scrollable(s => s.Height("auto"))
                            .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                            .Columns(column =>
                            {
                                // The checkbox column selects rows, and PersistSelection keeps the
                                // selected rows across pages.
                                column.Select().Width(42).HtmlAttributes(new { @class = "checkboxScheduleHistory" });

                                // In the detail column, each row gets an eye icon linking to
                                // HistoryDetail of ScheduleHistoryDetail, with the Kendo template
                                // expression for the row's Id passed as scheduleExecutionId. The
                                // column is excluded from sorting, filtering and grouping and is
                                // 50 pixels wide.
                                column.Bound(c => c.Id).ClientTemplate("<a class='decoration-none fa fa-eye' href='" + Url.Action("HistoryDetail", "ScheduleHistoryDetail", new { area = "Import", scheduleExecutionId = "#=Id#" }) + "'></a>").Title(TranslationProvider.GetLabel("SchedulerCommon", "detailLabel")).Sortable(false).Filterable(false).Groupable(false).Width(50);
                                column.Bound(c => c.StartTime).Title(TranslationProvider.GetLabel("SchedulerCommon","dateLabel"));
                                column.Bound(c => c.Duration).Title(TranslationProvider.GetLabel("SchedulerCommon","durationLabel"));
                                // Status uses the StatusFilter script function as its filter UI,
                                // so users filter by picking from statuses the server provides;
                                // its cells are drawn from the statesExecution client template.
                                column.Bound(c => c.Status).Title(TranslationProvider.GetLabel("ScheduleHistory","statusLabel")).Filterable(filterable => filterable.UI("StatusFilter")).ClientTemplateId("statesExecution");
                                column.Bound(c => c.UserName).Title(TranslationProvider.GetLabel("ScheduleHistory", "userLabel"));

                                // Three grouped header bands follow: general, metadata and
                                // associations. Their count columns show icon headers instead of
                                // text and cannot be filtered, but they stay sortable because
                                // Sortable is not turned off per column.
                                column.Group(group =>
                                {
                                    group.Title(TranslationProvider.GetLabel("ScheduleHistory", "generalLabel")).Columns(general =>
                                    {
                                        general.Bound(x => x.GeneralWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                        general.Bound(x => x.GeneralErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                    });
                                });
                                column.Group(group =>
                                {
                                    group.Title(TranslationProvider.GetLabel("ScheduleHistory","metadataLabel")).Columns(meta =>
                                    {
                                        // The metadata band holds added, deleted, updated, warning
                                        // and error counts, plus a total under the sigma icon.
                                        meta.Bound(x => x.MetadataAddCount).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Filterable(false);
                                        meta.Bound(x => x.MetadataDeleteCount).ClientHeaderTemplate("<i class=\"fas fa-trash-alt\"></i>").Filterable(false);
                                        meta.Bound(x => x.MetadataUpdateCount).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Filterable(false);
                                        meta.Bound(x => x.MetadataWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                        meta.Bound(x => x.MetadataErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                        meta.Bound(x => x.MetadataTotalCount).ClientHeaderTemplate("<i class=\"fas fa-sigma\"></i>").Filterable(false);
                                    });
                                });
                                // The associations band mirrors the metadata band with the same
                                // six icons, bound to the association counts. Its total field is
                                // named AssociationTotalCount, without the plural used by the
                                // other five fields.
                                column.Group(group =>
                                {
                                    group.Title(TranslationProvider.GetLabel("ScheduleHistory", "associationsLabel")).Columns(meta =>
                                    {
                                        meta.Bound(x => x.AssociationsAddCount).ClientHeaderTemplate("<i class=\"fas fa-plus-circle\"></i>").Filterable(false);
                                        meta.Bound(x => x.AssociationsDeleteCount).ClientHeaderTemplate("<i class=\"fas fa-trash-alt\"></i>").Filterable(false);
                                        meta.Bound(x => x.AssociationsUpdateCount).ClientHeaderTemplate("<i class=\"fas fa-edit\"></i>").Filterable(false);
                                        meta.Bound(x => x.AssociationsWarningCount).ClientHeaderTemplate("<i class=\"fas fa-exclamation-triangle text-danger\"></i>").Filterable(false);
                                        meta.Bound(x => x.AssociationsErrorCount).ClientHeaderTemplate("<i class=\"fas fa-times text-danger\"></i>").Filterable(false);
                                        meta.Bound(x => x.AssociationTotalCount).ClientHeaderTemplate("<i class=\"fas fa-sigma\"></i>").Filterable(false);
                                    });
                                });
                            })
                            .Pageable(pageable => pageable
                                .Refresh(true)
                                .ButtonCount(10)
                                .PageSizes(new int[] { 10, 20, 50, 100 })
                                .Responsive(false)
                            )
                            .Sortable(sortable => sortable
                                .AllowUnsort(true)
                                .SortMode(GridSortMode.MultipleColumn)
                                .ShowIndexes(true)
                            )
                            .Groupable(g => g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder"))))
                            .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s
                                .Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels","Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels","NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels","Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels","Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels","End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels","NotNullOrEmpty")))))
                            .Mobile()
                            .Events(c => c.ColumnMenuInit("removeColumnMenuOption").Group("disableGridGrouping").DataBound("enableGridGrouping"))
                            .PersistSelection(true)
                            .DataSource(dataSource => dataSource
                                .Ajax()
                                .PageSize(20)
                                .Read(read => read.Action("GetHistorical", "ScheduleHistory", new { area = "Import", scheduleId = Model.ScheduleBaseInfos.ScheduleId }))
                                .Events(events => events.Error("TelerikGridErrorHandler"))
                            )
                            .Resizable(resize => resize.Columns(true))
                            .Reorderable(reorder => reorder.Columns(true))
                       );

#line default
#line hidden
#nullable disable
            // Closes the archive section and the content and page containers, leaving only the
            // outer row open.
            WriteLiteral("\r\n                        </div>\r\n                    </section>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    ");
#nullable restore
// The create-connection and edit-filter pop-in partials are written after the page container,
// still inside the outer row.
Write(await Html.PartialAsync("~/Areas/Import/Views/ScheduleHistory/_ScheduleCreateConnectionContainerPopIn.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
#nullable restore
Write(await Html.PartialAsync("~/Areas/Import/Views/ScheduleHistory/_ScheduleEditFilterScheduleContainerPopIn.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set from dependency injection by the view activator
        /// before ExecuteAsync runs. TranslationProvider supplies the section, nav, table and grid
        /// labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds every action URL written into the script and into the connection links.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the view model. It supplies PartialAsync, AntiForgeryToken, Raw, the
        /// Kendo builder and the Translation calls used for tooltips.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.ScheduleHistorical.ScheduleHistoryViewModel> Html { get; private set; }
        #line hidden
        #pragma warning disable 1998
        #pragma warning restore 1998
        /// <summary>
        /// These attribute objects are created once and shared by every render of this page. Only
        /// values fixed in the markup live here; model-dependent values go through the attribute
        /// buffer instead.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "title-picture", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The id and class values are HtmlString, so they are written as given without a second
        /// round of encoding. They are plain HTML attributes, whereas the asp-action and
        /// asp-controller values are plain strings that the anchor helper reads.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("closeBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "Schedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "ScheduleByTechnology", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
