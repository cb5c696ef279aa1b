/*
 * Renders the task section for one metadata item: page styles, a hidden delete form that holds a
 * confirmation popin, a comment dialog for moving a task to its next state, an optional
 * task-creation partial, and one container per existing task filled by a detail partial. Client
 * scripts then create, edit, delete, move and refresh tasks by posting to MetadataTasks actions in
 * the Common area and swapping returned HTML into those containers. ExecuteAsync writes everything
 * in page order, and the tag-helper fields are only in use while the form element is processed,
 * between the scope manager's Begin and End. The injected properties must be set before
 * ExecuteAsync runs.
 */
namespace AspNetCore
{
    #pragma warning disable 1591

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8f15ea7645f8d5f9403852fa7d82c43b23a59a89", @"/Areas/Common/Views/Tasks/_Tasks.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Tasks__Tasks : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel>
    {
        /// <summary>
        /// Context of the tag-helper element being rendered; it is set by the scope manager's Begin
        /// and restored by End, so nested elements unwind to their parent's context.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and then reused for the life of the page instance; it is wired
        /// to the page's writing-scope methods so an element's child content is captured into a
        /// buffer instead of going straight to the output.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (this.__backed__tagHelperScopeManager == null)
                {
                    this.__backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return this.__backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Runs every tag helper that has been added to an execution context, in order, before the
        /// element's output is written.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// These attributes are static and shared by every render; the first three feed the form
        /// tag helper's route values, and the id is a plain HTML attribute the deleteTask script
        /// uses to find the form.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", (object)"MetadataTaskDelete", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-area", (object)"Common", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", (object)"MetadataTasks", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new Microsoft.AspNetCore.Html.HtmlString("deletetionTasksForm"), Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the form helper only while the delete form is rendered; it is recreated through
        /// CreateTagHelper on every render.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // The table rule uses separated borders with 6px vertical spacing, which spaces the
            // task rows apart; the close-icon rule hides the clear button on Kendo inputs.
            WriteLiteral("\r\n<style>\r\n    .dropdown-menu {\r\n        padding-bottom: 0;\r\n        padding-top: 0;\r\n    }\r\n\r\n    .RoleOrPerson {\r\n        height: 60px;\r\n    }\r\n\r\n    .tooltipTop {\r\n        top: -35px !important;\r\n    }\r\n\r\n        .tooltipTop::after {\r\n            top: 22px !important;\r\n        }\r\n\r\n    .k-icon.k-clear-value.k-i-close {\r\n        display: none !important;\r\n    }\r\n\r\n    .table {\r\n        border-collapse: separate !important;\r\n        border-spacing: 0 6px !important;\r\n    }\r\n</style>\r\n");
            // Confirmation model for deleting a task, with translated header, content and a single
            // confirm action named ConfirmDeleteTask; its last argument, DTPN, is the key the
            // deleteTask script passes to showDialog to open this popin.
            CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel deleteTaskDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), TranslationProvider.GetLabel("TasksFeatureLabels", "contentConfirmDeleteTask"), new System.Collections.Generic.List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>() { new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteTask", false) }, "deleteTaskDialogModel", true, 550, 300, "DTPN");
            WriteLiteral("\r\n");
            // Opens the delete form element; the lambda is its child content and only runs when
            // the output content is requested, placing the confirm popin inside the form next to
            // the hidden taskId input the script appends later.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8f15ea7645f8d5f9403852fa7d82c43b23a59a897545", async() => {
                WriteLiteral("\r\n    ");
                Microsoft.AspNetCore.Html.IHtmlContent __tmort_ht_token = await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteTaskDialogModel);
                Write(__tmort_ht_token);
                WriteLiteral("\r\n");
            }
            );
            // FormTagHelper builds the form's action URL from the action, controller and area
            // values; RenderAtEndOfFormTagHelper writes any content queued for the end of the
            // form.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Each helper property is assigned before RunAsync so the helper sees the route
            // values; the same attribute is also recorded on the context so it appears in the
            // element's attribute list.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the child-content lambda runs here to fill it;
            // without this the popin would not be rendered.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End must follow Write so the previous context, or none, is restored before the page
            // writes anything else.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // userAssignmentDataBound sets the assignment dropdown to the id stored in its
            // taskDefaultAssignement attribute, but only while the first item is selected; the
            // Kendo template shows a user icon when Type is "User" and a tag icon for any other
            // type.
            WriteLiteral("\r\n<script>\r\n    function userAssignmentDataBound(e) {\r\n        if (e.sender.selectedIndex == 0) {\r\n            var defaultItemId = e.sender.element[0].attributes[\"taskDefaultAssignement\"].value;\r\n            e.sender.value(defaultItemId);\r\n        }\r\n    }\r\n</script>\r\n\r\n<script id=\"usersAndRolesTemplate\" type=\"text/x-kendo-template\">\r\n    #\r\n    if(Type == (\"User\"))\r\n    {\r\n    #\r\n    <div class=\"col-12 d-flex flex-row userItem pl-0\">\r\n        <div class=\"col-auto pl-0\">\r\n            <i class=\"fa fa-user\"></i>\r\n        </div>\r\n        <div class=\"col-11 cell-clickable text-break px-0\">\r\n            #: ItemName #\r\n        </div>\r\n    </div>\r\n    #\r\n    }\r\n    else\r\n    {\r\n    #\r\n    <div class=\"col-12 d-flex flex-row roleItem pl-0\">\r\n        <div class=\"col-auto pl-0\">\r\n            <i class=\"fas fa-tags cell-clickable\"></i>\r\n        </div>\r\n        <div class=\"col-11 text-break px-0\">\r\n            #: ItemName #\r\n        </div>\r\n    </div>\r\n    #\r\n    }\r\n    #\r\n</script>\r\n\r\n<div id=\"editorDialog\">\r\n    ");
            Write(Html.TranslationString("TasksFeatureLabels", "commentLabel"));
            WriteLiteral(" :\r\n    <div class=\"hiddenEdit\">\r\n        <textarea class=\"hiddenEdit\"");
            // The placeholder is written as an attribute with a single value taken from the
            // translated comment placeholder label.
            BeginWriteAttribute("placeholder", " placeholder=\"", 2827, "\"", 2949, 1);
            WriteAttributeValue("", 2841, Html.TranslationString("TasksFeatureLabels", "commentStringPlaceHolder"), 2841, 108, false);
            EndWriteAttribute();
            WriteLiteral(" id=\"editor\" style=\"width: 100%; height: 200px\"></textarea>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    var content = \"");
            // The translated title is written unencoded into a JavaScript string and becomes the
            // comment dialog's title.
            Write(Html.Raw(TranslationProvider.GetLabel("TasksFeatureLabels", "commentTaskStateEditorTitle")));
            // The dialog starts hidden, its confirm button calls updateTaskState, and opening it
            // clears the textarea so no earlier comment carries over.
            WriteLiteral("\";\r\n    var editor = $(\"#editor\");\r\n\r\n    var dialog = $(\"#editorDialog\").kendoDialog({\r\n        width: \"500px\",\r\n        title: content,\r\n        visible: false,\r\n        actions: [\r\n            { text: \'");
            Write(Html.TranslationString("Generic.Labels", "confirmButton"));
            WriteLiteral("\', primary: false, action: updateTaskState },\r\n            { text: \'");
            Write(Html.TranslationString("Generic.Labels", "cancelButton"));
            // globalTaskId and globalNextstateInternalName are shared between move and
            // updateTaskState; move must run first, because it stores the task and target state
            // that updateTaskState then posts along with the comment.
            WriteLiteral("\', primary: true }\r\n        ],\r\n        open: function () {\r\n            editor.val(\'\');\r\n        }\r\n    }).data(\"kendoDialog\");\r\n\r\n    var globalTaskId;\r\n    var globalNextstateInternalName;\r\n\r\n    function updateTaskState() {\r\n       var data = { taskId: globalTaskId, nextStateInternalName: globalNextstateInternalName, comment: editor.val()}\r\n\r\n       $.ajax({\r\n            method: \"POST\",\r\n            url: \"");
#nullable restore
#line 142 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
    // Endpoint that moves a task to its next state; the JSON reply's notifications are shown, and
    // the task's container is reloaded on success.
    Write(Url.Action("MoveTaskToNextState", "MetadataTasks",new { area = "Common"}));

#line default
#line hidden
#nullable disable
            // GetParamsChild turns a Kendo filter into the request's text parameter: for a first
            // filter with value "ann" it returns { text: "ann" }, and with no filter it returns an
            // empty string.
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
#line 174 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
 // The creation partial appears only when the model says the user may create and assign tasks;
 // otherwise createNewTask has no inputs to read from.
 if (Model.UserCanCreateAndAssignTasks)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 176 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
     // The whole view model is passed, so the creation form can use the same metadata and
     // assignment data.
     Microsoft.AspNetCore.Html.IHtmlContent __tmort_ht_token = await Html.PartialAsync("~/Areas/Common/Views/Tasks/_TaskCreation.cshtml", Model);

#line default
#line hidden
#nullable disable
            Write(__tmort_ht_token);
#nullable restore
#line 176 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
                                                                                                        
}

#line default
#line hidden
#nullable disable
            // tblTasks is the list container that addTaskInTable appends new task containers to.
            WriteLiteral("<div class=\"row d-flex justify-content-center\">\r\n    <div class=\"col-11\">\r\n        <div id=\"tblTasks\"");
            BeginWriteAttribute("class", " class=\"", 4936, "\"", 4944, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
#line 182 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
             // Each task gets a wrapper whose id is "taskContent_" plus the task Id, for example
             // taskContent_42; refreshUpdatedTask replaces that wrapper's inner HTML, so the id
             // format must match the script. An empty list leaves the container empty.
             foreach (var taskDetail in Model.MetadataTaskActionViewModels)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 5054, "\"", 5079, 2);
            WriteAttributeValue("", 5059, "taskContent_", 5059, 12, true);
#nullable restore
#line 185 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
WriteAttributeValue("", 5071, taskDetail.Id, 5071, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
#line 186 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
                     // The detail partial writes straight into the page output inside the wrapper
                     // for that task.
                     await Html.RenderPartialAsync("~/Areas/Common/Views/Tasks/_TaskDetail.cshtml", taskDetail);

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 188 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
            }

#line default
#line hidden
#nullable disable
            // createNewTask reads the creation inputs and sends the deadline as a UTC string, or
            // an empty string when no date is picked; processingAddTask is set before the request
            // is sent.
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    //Add event handler\r\n    function createNewTask() {\r\n        showSpinner();\r\n         var txtTaskName = $(\"#txtTaskName\");\r\n        var txtDescription = $(\"#txtDescription\");\r\n        var deadlineDatePicker = $(\"#datepickerForDeadLine\").data(\"kendoDatePicker\");\r\n        var userAssignmentMultiSelect = $(\"#usersAndRoles\").data(\"kendoDropDownList\");\r\n        var deadLineSelected = (deadlineDatePicker.value() != null) ? deadlineDatePicker.value().toUTCString() : \"\";\r\n        var data = { metadataId: ");
#nullable restore
#line 202 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
                           // The model's MetadataId is written into the script's data object, so
                           // every new task is tied to the metadata this page shows.
                           Write(Model.MetadataId);

#line default
#line hidden
#nullable disable
            WriteLiteral(", name: txtTaskName.val(), description: txtDescription.val(), assignment: userAssignmentMultiSelect.value(), deadLine: deadLineSelected };\r\n                processingAddTask = true;\r\n                $.ajax({\r\n                method: \"POST\",\r\n                url: \"");
#nullable restore
#line 205 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
                 // Creation and update both post to MetadataTaskAction; only the update request
                 // carries a taskId.
                 Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { area = "Common"}));

#line default
#line hidden
#nullable disable
            // On a successful reply, addTaskInTable appends an empty taskContent_ wrapper, fills
            // it through refreshUpdatedTask, resets and hides the creation section, and after 500
            // ms scrolls tabstripTasks smoothly to the bottom.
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
            // updateTask takes the text after the first underscore of the element id, so "task_42"
            // gives task 42, and reads metadataId the same way from the data-metadataid attribute;
            // the other fields come from inputs suffixed with that task id.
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
#line 251 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
             // Same endpoint as creation; the reply's isSuccess decides whether the task's
             // container is reloaded.
             Write(Url.Action("MetadataTaskAction", "MetadataTasks", new { area = "Common"}));

#line default
#line hidden
#nullable disable
            // deleteTask removes any inputs already in the delete form before appending one hidden
            // taskId input, so only the chosen task is ever submitted, then opens the DTPN
            // confirmation popin.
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
    function refreshUpdatedTask(taskId) {
        var data = { taskId: taskId };
        $.ajax({
            method: ""POST"",
            url: """);
#nullable restore
#line 295 "/Areas/Common/Views/Tasks/_Tasks.cshtml"
               // Returns the HTML for one task's details, which refreshUpdatedTask puts into that
               // task's taskContent_ wrapper.
               Write(Url.Action("GetTaskDetailForMetadata", "MetadataTasks",new { area = "Common"}));

#line default
#line hidden
#nullable disable
            // move opens the comment dialog and then stores the task and target state that
            // updateTaskState will send when the user confirms.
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
        /// Supplies translated labels for the delete dialog and the comment dialog title.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the AJAX endpoint URLs written into the scripts, always with the Common area.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Renders the partials and translated strings, typed to this page's task view model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
