/*
 * Renders the task panel for one metadata item: page styles, a hidden delete form that holds the
 * confirmation popin, a comment dialog for state changes, an optional creation section, and one
 * container per task filled by the task-detail partial. The embedded script sends create, edit,
 * delete and state-change requests to the MetadataTasks actions in the Common area. After a
 * successful change it calls refreshUpdatedTask, which replaces the contents of the matching
 * taskContent_{id} container with HTML rendered by the server. The server loop and the script
 * therefore both depend on that id pattern. The script variables globalTaskId and
 * globalNextstateInternalName carry state from move() to updateTaskState(), so move() must run
 * before the dialog is confirmed.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Areas.Common.Models.Tasks;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Tasks/_Tasks.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Common_Views_Tasks__Tasks : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel>
    #nullable disable
    {
        /// <summary>
        /// Holds the context of the form element currently open between the scope manager's Begin
        /// and End calls; ExecuteAsync reads its Output after the tag helpers run.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for __tagHelperScopeManager; it stays null until the property is first
        /// read.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        /// <summary>
        /// Creates the scope manager on first use and reuses it afterwards, wired to the page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope so that tag helper bodies are
        /// written into their own buffer.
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
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order; the only awaited work is rendering partials and
        /// running the form's tag helpers.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n<style>\r\n    .dropdown-menu {\r\n        padding-bottom: 0;\r\n        padding-top: 0;\r\n    }\r\n\r\n    .RoleOrPerson {\r\n        height: 60px;\r\n    }\r\n\r\n    .tooltipTop {\r\n        top: -35px !important;\r\n    }\r\n\r\n        .tooltipTop::after {\r\n            top: 22px !important;\r\n        }\r\n\r\n    .k-icon.k-clear-value.k-i-close {\r\n        display: none !important;\r\n    }\r\n\r\n    .table {\r\n        border-collapse: separate !important;\r\n        border-spacing: 0 6px !important;\r\n    }\r\n</style>\r\n");
#nullable restore
 
    // Built before the form so that the popin partial rendered inside the form body can use it;
    // "DTPN" is the same key that deleteTask passes to showDialog, so both must change together.
    DialogViewModel deleteTaskDialogModel = new DialogViewModel(
        TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
        TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTask"),
        new List<DialogActionViewModel>
        {
            new DialogActionViewModel(TranslationProvider.GetLabel(
                "Generic.Labels", "confirmButton"), "ConfirmDeleteTask")
        },
        "deleteTaskDialogModel",
        true,
        550, 300, "DTPN"
    );

#nullable disable

            WriteLiteral("\r\n");
            // Opens the form element; the lambda is its body and writes the confirmation popin,
            // but it runs only when the element's content is requested.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "6d90d13da593060ad865935537023c503183c80efe90c0d769a575d3fb6cb55e7556", async() => {
                WriteLiteral("\r\n    ");
#nullable restore
Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteTaskDialogModel));

#nullable disable
                WriteLiteral("\r\n");
            }
            );
            // Two helpers are attached to the same element: one builds the form's action URL, the
            // other runs when the end of the form is written.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The action comes from the static MetadataTaskDelete attribute, the area is the
            // literal "Common" and the controller is MetadataTasks. The id attribute added as
            // plain HTML is the form that deleteTask fills with the task id.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Common");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            // If no helper has set the content, SetOutputContentAsync runs the body lambda, so the
            // popin is written into the form.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End must pair with the Begin above; it restores any outer element's context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // When the dropdown's selected index is 0, userAssignmentDataBound selects the value
            // stored in the element's taskDefaultAssignement attribute. In the template, items
            // with Type "User" get a user icon and all other items get a tag icon; "#:" writes
            // ItemName HTML-encoded.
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
Write(Html.TranslationString("TasksFeatureLabels", "commentLabel"));

#nullable disable
            WriteLiteral(" :\r\n    <div class=\"hiddenEdit\">\r\n        <textarea class=\"hiddenEdit\"");
            // The placeholder text is a translated label written as an encoded attribute value.
            BeginWriteAttribute("placeholder", " placeholder=\"", 2889, "\"", 3011, 1);
#nullable restore
WriteAttributeValue("", 2903, Html.TranslationString("TasksFeatureLabels", "commentStringPlaceHolder"), 2903, 108, false);

#nullable disable
            EndWriteAttribute();
            WriteLiteral(" id=\"editor\" style=\"width: 100%; height: 200px\"></textarea>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    var content = \"");
#nullable restore
              Write(Html.Raw(TranslationProvider.GetLabel("TasksFeatureLabels", "commentTaskStateEditorTitle")));

#nullable disable
            // The dialog is created hidden. Its open handler empties the editor so that a comment
            // from an earlier transition is not sent again. The confirm action runs
            // updateTaskState.
            WriteLiteral("\";\r\n    var editor = $(\"#editor\");\r\n\r\n    var dialog = $(\"#editorDialog\").kendoDialog({\r\n        width: \"500px\",\r\n        title: content,\r\n        visible: false,\r\n        actions: [\r\n            { text: \'");
#nullable restore
               Write(Html.TranslationString("Generic.Labels", "confirmButton"));

#nullable disable
            WriteLiteral("\', primary: false, action: updateTaskState },\r\n            { text: \'");
#nullable restore
               Write(Html.TranslationString("Generic.Labels", "cancelButton"));

#nullable disable
            WriteLiteral("\', primary: true }\r\n        ],\r\n        open: function () {\r\n            editor.val(\'\');\r\n        }\r\n    }).data(\"kendoDialog\");\r\n\r\n    var globalTaskId;\r\n    var globalNextstateInternalName;\r\n\r\n    function updateTaskState() {\r\n       var data = { taskId: globalTaskId, nextStateInternalName: globalNextstateInternalName, comment: editor.val()}\r\n\r\n       $.ajax({\r\n            method: \"POST\",\r\n            url: \"");
#nullable restore
            // updateTaskState posts the task id, the target state name and the comment to
            // MoveTaskToNextState. On success it shows the returned notifications and re-renders
            // only that task's container.
            Write(Url.Action("MoveTaskToNextState", "MetadataTasks", new { area = "Common" }));

#nullable disable
            // GetParamsChild turns a filter request into a text parameter. For example,
            // {filter:{filters:[{value:"ab"}]}} gives {text:"ab"}, and a request with no filter or
            // an empty filters array gives {text:""}.
            WriteLiteral("\",\r\n            data: data,\r\n           dataType: \"json\",\r\n           success: function (r) {\r\n               loadNotification(r.notifications);\r\n               refreshUpdatedTask(globalTaskId);\r\n           },\r\n           error: function (result, status, error) {\r\n               loadNotification(result);\r\n               console.log(error)\r\n           }\r\n       });\r\n    }\r\n\r\n    function GetParamsChild(val) {\r\n        return {\r\n            \"text\": val.filter && val.filter.filters[0] ? val.filter.filters[0].value : \"\"\r\n        };\r\n    }\r\n\r\n</script>\r\n\r\n\r\n\r\n");
#nullable restore
 // The creation section is rendered only when the model allows creating and assigning tasks.
 // createNewTask reads its inputs (#txtTaskName, #txtDescription, #datepickerForDeadLine,
 // #usersAndRoles) from that section.
 if (Model.UserCanCreateAndAssignTasks)
{
    
Write(await Html.PartialAsync("~/Areas/Common/Views/Tasks/_TaskCreation.cshtml", Model));

}

#nullable disable
            WriteLiteral("<div class=\"row d-flex justify-content-center\">\r\n    <div class=\"col-11\">\r\n        <div id=\"tblTasks\"");
            BeginWriteAttribute("class", " class=\"", 5005, "\"", 5013, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
             // Writes one container per task action; a task with Id 42 gets id taskContent_42,
             // which the script uses to find and refresh it.
             foreach (var metadataTaskActionViewModel in Model.MetadataTaskActionViewModels)
            {

#nullable disable
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 5123, "\"", 5148, 2);
            WriteAttributeValue("", 5128, "taskContent_", 5128, 12, true);
#nullable restore
WriteAttributeValue("", 5140, metadataTaskActionViewModel.Id, 5140, 8, false);

#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
                    
                    // RenderPartialAsync writes the task detail straight into the current output,
                    // so it needs no Write wrapper.
                    await Html.RenderPartialAsync("~/Areas/Common/Views/Tasks/_TaskDetail.cshtml", metadataTaskActionViewModel);

#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
            }

#nullable disable
            // createNewTask sends the deadline as a UTC string, or as "" when no date is picked.
            // MetadataId is written into the script as a bare literal, not a quoted string.
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    //Add event handler\r\n    function createNewTask() {\r\n        showSpinner();\r\n         var txtTaskName = $(\"#txtTaskName\");\r\n        var txtDescription = $(\"#txtDescription\");\r\n        var deadlineDatePicker = $(\"#datepickerForDeadLine\").data(\"kendoDatePicker\");\r\n        var userAssignmentMultiSelect = $(\"#usersAndRoles\").data(\"kendoDropDownList\");\r\n        var deadLineSelected = (deadlineDatePicker.value() != null) ? deadlineDatePicker.value().toUTCString() : \"\";\r\n        var data = { metadataId: ");
#nullable restore
                            Write(Model.MetadataId);

#nullable disable
            WriteLiteral(", name: txtTaskName.val(), description: txtDescription.val(), assignment: userAssignmentMultiSelect.value(), deadLine: deadLineSelected };\r\n                processingAddTask = true;\r\n                $.ajax({\r\n                method: \"POST\",\r\n                url: \"");
#nullable restore
                Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { area = "Common" }));

#nullable disable
            // On a successful create, addTaskInTable appends an empty container, and
            // refreshUpdatedTask then fills it from the server. processingAddTask is cleared only
            // when isSuccess is true or the request fails. addTaskInTable also resets and hides
            // the creation section, then waits 500 ms before smooth-scrolling tabstripTasks to its
            // bottom.
            WriteLiteral(@""",
                data : data,
                dataType: ""json"",
                success: function (r)
                {
                    hideSpinner();
                    if (r.isSuccess) {
                        addTaskInTable(r.taskId);
                        processingAddTask = false;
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
        $(""#tblTasks"").append(newTaskDiv);
        refreshUpdatedTask(taskId);
        resetCreationSection();
        hideTaskCreationSection();
        setTimeout(
        ");
            // updateTask takes the part after the first underscore as the key. For example,
            // "task_17_x" gives "17", and a data-metadataid of "meta_5" gives "5". That key is
            // used to look up the edit fields named taskNameModifier_, taskDescriptionModifier_,
            // userAssignmentTask_ and datepickerForDeadLine_.
            WriteLiteral(@"    function () {
                var tblTasks = document.getElementById('tabstripTasks');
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
        var data = { taskId: taskId, metadataId: metadataId, name: taskName, description: taskDescription, assignment: taskUserAssignment, deadLine: taskDeadLine }
        $.ajax({
            method: """);
            WriteLiteral("POST\",\r\n            url: \"");
#nullable restore
            // Create and edit both post to MetadataTaskAction; an edit request also includes
            // taskId.
            Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { area = "Common" }));

#nullable disable
            // After a successful edit only that task's container is refreshed; notifications are
            // shown whether or not isSuccess is true.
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
        showDialog(""DTPN"");
    }

    //refresh only the updated task
    function refreshUpdatedTas");
            // refreshUpdatedTask posts the task id to GetTaskDetailForMetadata, expects an HTML
            // fragment back, and replaces the contents of taskContent_{taskId}. Errors are only
            // logged to the console.
            WriteLiteral("k(taskId) {\r\n        var data = { taskId: taskId };\r\n        $.ajax({\r\n            method: \"POST\",\r\n            url: \"");
#nullable restore
            Write(Url.Action("GetTaskDetailForMetadata", "MetadataTasks", new { area = "Common" }));

#nullable disable
            // move opens the dialog before setting the globals; this is enough because
            // updateTaskState reads them only when the user confirms.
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
        /// <summary>
        /// Injected properties are assigned before ExecuteAsync runs; TranslationProvider supplies
        /// the labels read directly in code, while Html.TranslationString writes labels as encoded
        /// markup.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel> Html { get; private set; }
        /// <summary>
        /// Runs the form's tag helpers for the context passed to RunAsync.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static and read-only, so every instance of the page shares these attribute objects,
        /// which never change.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "MetadataTaskDelete", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "MetadataTasks", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("deletetionTasksForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
