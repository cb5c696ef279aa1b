#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Tasks__Tasks), "mvc.1.0.view", "/Areas/Common/Views/Tasks/_Tasks.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #line hidden
    #nullable restore
#line (1,2)-(1,66) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,48) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,2)-(3,60) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (4,2)-(4,48) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Common.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (5,2)-(5,51) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line (6,2)-(6,51) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,2)-(7,48) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Shared;

#line default
#line hidden
#nullable disable
#nullable restore
#line (8,2)-(8,46) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (1,2)-(1,30) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,52) 2 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Tasks/_Tasks.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA256", @"593fbd3f479f5a8722ca6a9b55d8c0486a9ddc1106ecd612972d0af09b0ca03b", @"/Areas/Common/Views/Tasks/_Tasks.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA256", @"d6f60216d711858c10123cd2fa369eef7bfcb39e5136346bf195a498cd9990da", @"/Areas/Common/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA256", @"6072ca2ca66f961b065d11d98d3d14d65ed34168df1ec0abb5392ea077793285", @"/Areas/Common/Views/Shared/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_Tasks__Tasks : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel>
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<style>\r\n    .dropdown-menu {\r\n        padding-bottom: 0;\r\n        padding-top: 0;\r\n    }\r\n\r\n\r\n    .tooltipTop {\r\n        top: -35px !important;\r\n    }\r\n\r\n        .tooltipTop::after {\r\n            top: 22px !important;\r\n        }\r\n\r\n    .k-icon.k-clear-value.k-i-close {\r\n        display: none !important;\r\n    }\r\n\r\n    .table {\r\n        border-collapse: separate !important;\r\n        border-spacing: 0 6px !important;\r\n    }\r\n</style>\r\n");
#nullable restore
#line (42,1)-(42,208) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
DialogViewModel deleteTaskDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTask"), new List<DialogActionViewModel> {
      new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
      "ConfirmDeleteTask",
      false
  )
}, htmlTag: null, overridePopInName: "deleteTaskDialogModel", width: 550, height: 300);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "108f5a49adb5999cc9a6fa42f3ae225b241a0d0f2f1bf4645f2a9df9dc5cf6f07478", async() => {
                WriteLiteral("\r\n    ");
#nullable restore
#line (65,5)-(65,101) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteTaskDialogModel));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
#nullable restore
#line (61,19)-(62,57) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
#nullable restore
#line (62,49)-(62,57) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
WriteLiteral("Common");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (63,25)-(63,70) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_1.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
<script>
    function userAssignmentDataBound(e) {
        if (e.sender.selectedIndex == 0) {
            var defaultItemId = e.sender.element[0].attributes[""taskDefaultAssignement""].value;
            e.sender.value(defaultItemId);
        }
    }
</script>

<script id=""usersAndRolesTemplate"" type=""text/x-kendo-template"">
    #
    if(Type == (""User""))
    {
    #
    <div class=""col-12 d-flex flex-row userItem pl-0"">
        <div class=""col-auto pl-0"">
            <i class=""fa fa-user""></i>
        </div>
        <div class=""col-11 cell-clickable text-break px-0"">
            #: ItemName #
        </div>
    </div>
    #
    }
    else
    {
    #
    <div class=""col-12 d-flex flex-row roleItem pl-0"">
        <div class=""col-auto pl-0"">
            <i class=""fas fa-tags cell-clickable""></i>
        </div>
        <div class=""col-11 text-break px-0"">
            #: ItemName #
        </div>
    </div>
    #
    }
    #
</script>

<div id=""editorDialog"">
    ");
#nullable restore
#line (122,5)-(122,103) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Html.TranslationString("TasksFeatureLabels", "commentLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" :\r\n    <div class=\"hiddenEdit\">\r\n        <textarea class=\"hiddenEdit\"");
            BeginWriteAttribute("placeholder", " placeholder=\"", 2836, "\"", 2958, 1);
#nullable restore
#line (123,47)-(123,154) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
WriteAttributeValue("", 2850, Html.TranslationString("TasksFeatureLabels", "commentStringPlaceHolder"), 2850, 108, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" id=\"editor\" style=\"width: 100%; height: 200px\"></textarea>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    var content = \"");
#nullable restore
#line (129,20)-(129,97) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("TasksFeatureLabels", "commentTaskStateEditorTitle")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""";
    var editor = $(""#editor"");

    var dialog = $(""#editorDialog"").kendoDialog({
        width: ""500px"",
        title: content,
        visible: false,
        actions: [
            { text: '");
#nullable restore
#line (139,21)-(139,90) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Html.TranslationString("Generic.Labels", "confirmButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("', primary: false, action: updateTaskState },\r\n            { text: \'");
#nullable restore
#line (140,21)-(140,89) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Html.TranslationString("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"', primary: true }
        ],
        open: function () {
            editor.val('');
        }
    }).data(""kendoDialog"");

    var globalTaskId;
    var globalNextstateInternalName;

    function updateTaskState() {
       var data = { taskId: globalTaskId, nextStateInternalName: globalNextstateInternalName, comment: editor.val()}

       $.ajax({
            method: ""POST"",
            url: """);
#nullable restore
#line (155,18)-(155,104) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Url.Action("MoveTaskToNextState", "MetadataTasks", new { Area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
            data: data,
           dataType: ""json"",
           success: function (r) {
               loadNotification(r.notifications);
               refreshUpdatedTask(globalTaskId);
           },
           error: function (result, status, error) {
               loadNotification(result);
               console.log(error)
           }
       });
    }

    function GetParamsChild(val) {
        return {
            ""text"": val.filter && val.filter.filters[0] ? val.filter.filters[0].value : """"
        };
    }

</script>


");
#nullable restore
#line (180,1)-(187,1) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
if(Model.UserCanCreateAndAssignTasks)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"page-content-row\">\r\n\r\n        ");
#nullable restore
#line (183,9)-(183,104) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(await Html.PartialAsync("~/Areas/Common/Views/Tasks/_TaskCreation.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n");
#nullable restore
#line (186,5)-(186,12) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("<div id=\"tasks-container\" class=\"flex-fill row mx-0 d-flex justify-content-center\" style=\"overflow: hidden auto;\">\r\n    <div id=\"no-task-content\"");
            BeginWriteAttribute("class", " class=\"", 5044, "\"", 5160, 3);
            WriteAttributeValue("", 5052, "align-items-center", 5052, 18, true);
            WriteAttributeValue(" ", 5070, "justify-content-center", 5071, 23, true);
#nullable restore
#line (188,92)-(188,169) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
WriteAttributeValue(" ", 5093, Model.MetadataTaskActionViewModels.Any() ? "d-none" : "d-flex", 5094, 66, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" >\r\n            <span style=\"display: block;  opacity: 0.5;\">\r\n            ");
#nullable restore
#line (190,13)-(190,86) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("TasksFeatureLabels", "noTaskFound")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </div>\r\n    <div id=\"tasks-list\"");
            BeginWriteAttribute("class", " class=\"", 5411, "\"", 5485, 2);
            WriteAttributeValue("", 5419, "col-12", 5419, 6, true);
#nullable restore
#line (194,55)-(194,132) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
WriteAttributeValue(" ", 5425, Model.MetadataTaskActionViewModels.Any() ? "" : "d-none", 5426, 59, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div id=\"tblTasks\"");
            BeginWriteAttribute("class", " class=\"", 5519, "\"", 5527, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n");
#nullable restore
#line (196,21)-(199,17) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
                foreach (var taskViewModel in Model.MetadataTaskActionViewModels)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <div");
            BeginWriteAttribute("id", " id=\"", 5651, "\"", 5676, 2);
            WriteAttributeValue("", 5656, "taskContent_", 5656, 12, true);
#nullable restore
#line (200,52)-(200,60) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
WriteAttributeValue("", 5668, taskViewModel.Id, 5668, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
#line (201,25)-(201,140) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
                        await Html.RenderPartialAsync("~/Areas/Common/Views/Tasks/_TaskDetail.cshtml", taskViewModel);

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </div>\r\n");
#nullable restore
#line (203,21)-(203,26) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </div>\r\n        </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n        //Add event handler\r\n        function createNewTask() {\r\n\r\n\r\n            showSpinner();\r\n             var txtTaskName = $(\"#txtTaskName\");\r\n            var txtDescription = $(\"#txtDescription\");\r\n            var deadlineDatePicker = $(\"#datepickerForDeadLine\").data(\"kendoDatePicker\");\r\n            var userAssignmentMultiSelect = $(\"#usersAndRoles\").data(\"kendoDropDownList\");\r\n            var deadLineSelected = (deadlineDatePicker.value() != null) ? deadlineDatePicker.value().toUTCString() : \"\";\r\n            var data = { metadataId: ");
#nullable restore
#line (217,38)-(217,60) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Model.MetadataId);

#line default
#line hidden
#nullable disable
            WriteLiteral(", name: txtTaskName.val(), description: txtDescription.val(), assignment: userAssignmentMultiSelect.value(), deadLine: deadLineSelected };\r\n                    processingAddTask = true;\r\n                    $.ajax({\r\n                    method: \"POST\",\r\n                    url: \"");
#nullable restore
#line (220,26)-(220,108) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { Area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                    data : data,
                    dataType: ""json"",
                    success: function (r)
                    {
                        hideSpinner();
                        if (r.isSuccess) {
                            addTaskInTable(r.taskId);
                            processingAddTask = false;
                            metadataTasksManagement.refreshTasksTabIndicator();
                        }
                        loadNotification(r.notifications);
                    },
                    error: function (result, status, error) {
                        processingAddTask = false;
                        hideSpinner();
                        loadNotification(result);
                    }
                    });
            };

        function addTaskInTable(taskId) {
            var newTaskDiv = document.createElement(""div"")
            var divTaskId = ""taskContent_"" + taskId;
            newTaskDiv.setAttribute(""id"", divTaskId);
            $(""#tblTasks"").append(n");
            WriteLiteral(@"ewTaskDiv);
            refreshUpdatedTask(taskId);
            resetCreationSection();
            hideTaskCreationSection();
            manageDisplayingTasks(true);
            setTimeout(
                function () {
                    var tblTasks = document.getElementById('tasks-container');
                    tblTasks.scrollTo({
                        top: tblTasks.scrollHeight,
                                    behavior: 'smooth'
                    });}
                ,500);
        }

        //Edit event handler
        function updateTask(id) {
            var taskId = id.split('_')[1];
            var targetedTask = $('#' + id);
            var metadataId = targetedTask[0].attributes['data-metadataid'].nodeValue.split('_')[1];
            var taskName = $('#taskNameModifier_' + taskId)[0].value;
            var taskDescription = $('#taskDescriptionModifier_' + taskId)[0].value;
            var taskUserAssignment = $('#userAssignmentTask_' + taskId)[0].value;
            var taskDeadLine = $(""#datepickerForDeadLine_"" + taskId)[0].value;
     ");
            WriteLiteral(@"       var data = { taskId: taskId, metadataId: metadataId, name: taskName, description: taskDescription, assignment: taskUserAssignment, deadLine: taskDeadLine }
            $.ajax({
                method: ""POST"",
                url: """);
#nullable restore
#line (271,22)-(271,104) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { Area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                data: data,
                dataType: ""json"",
                success: function (r) {
                    if (r.isSuccess) {
                        processingUpdateTask = false;
                        refreshUpdatedTask(taskId);
                    }
                    loadNotification(r.notifications);
                },
                error: function (result, status, error) {
                    processingUpdateTask = false;
                    loadNotification(result);
                }
            });
    }

        //Delete event handler.
        function deleteTask(id) {
            var inputCreate = $(""<input></input>"");
            var id = id.split('_')[1];
            inputCreate.addClass(""d-none"");
            inputCreate.attr(""type"", ""text"");
            inputCreate.attr(""name"", ""taskId"");
            inputCreate.attr(""value"", id);
            $(""#deletetionTasksForm input"").remove();
            $(""#deletetionTasksForm"").append(inputCreate);
           showDialog(""deleteTaskDialogModel"");
        }

        //refresh o");
            WriteLiteral("nly the updated task\r\n        function refreshUpdatedTask(taskId) {\r\n            var data = { taskId: taskId };\r\n            $.ajax({\r\n                method: \"POST\",\r\n                url: \"");
#nullable restore
#line (312,22)-(312,115) 1 "D:\Source\WEB\CalreVik.Front.UI\Areas\Common\Views\Tasks\_Tasks.cshtml"
Write(Url.Action("GetTaskDetailForMetadata", "MetadataTasks", new { Area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                data: data,
               dataType: ""html"",
               success: function (view) {
                   $('#taskContent_' + taskId).html(view);
               },
               error: function (result, status, error) {
                   console.log(error)
               }
           });
        }

        function move(taskId, nextStateInternaName)
        {
            dialog.open();
            globalTaskId = taskId
            globalNextstateInternalName = nextStateInternaName;
        }

</script>
");
        }
        #pragma warning restore 1998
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
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel> Html { get; private set; }
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "MetadataTaskDelete", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "MetadataTasks", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("deletetionTasksForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
