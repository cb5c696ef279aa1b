/*
 * Renders the edit control for one field value, choosing the control by the name of the field's
 * data type. ExecuteAsync first builds one attribute dictionary from the field's flags and the
 * user's rights. It then writes hidden inputs that send the field's identity and flags back with
 * the form. A switch on the data type emits a text box, a Kendo widget, a file upload, a list
 * partial or a reference link, and most branches pass the shared dictionary after adding their own
 * style and class entries. A footer then shows translated notes for mandatory fields and initial
 * values, and every tag helper runs through one execution context whose Begin must be paired with
 * an End.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/FieldValues/EditorTemplates/_EditorFieldValue.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_FieldValues_EditorTemplates__EditorFieldValue : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel>
    {
        /// <summary>
        /// These attribute instances are built once and reused on every render. The first two give
        /// the attachment checkbox its hidden and type attributes. The last two are the item keys
        /// that the translation helper receives for the mandatory note and the initial-value note.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("hidden", new global::Microsoft.AspNetCore.Html.HtmlString("hidden"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "checkbox", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isMandatory", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "isAutomatic", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper being built. Each Begin on the scope manager
        /// replaces it, and the matching End restores the previous one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so that an attribute value can be assigned to a tag helper
        /// property as a string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The manager is created on first use and wired to the page's writing-scope methods, so a
        /// tag helper's body is written into its own buffer and not straight into the page output.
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
        /// Both helper fields are reassigned for each tag they serve, so they only ever hold the
        /// instance for the latest tag.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole editor in document order. Write HTML-encodes values, while WriteLiteral
        /// and Html.Raw emit their text as it is.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
    // Dictionary.Add throws on a duplicate key. For that reason, later steps that may meet an
    // existing "style" or "class" entry check ContainsKey and append to it instead.
    Dictionary<string, Object> htmlAttributes = new Dictionary<string, Object>();

    // required
    if (Model.Field.IsMandatory)
    {
        htmlAttributes.Add("required", "required");

        // The red border depends only on the string Value, whatever the data type. A mandatory
        // decimal field whose Value is null, empty or whitespace therefore also gets the border.
        if (string.IsNullOrWhiteSpace(Model.FieldValue.Value))
        {
            htmlAttributes.Add("style", "border: 2px solid red;");
        }
    }

    // initial value
    if(Model.FieldValue.IsInitialValue)
    {
        htmlAttributes.Add("class", "color-info");
        // The onchange handler is attached only when the value is an initial value, alongside the
        // color-info class it presumably clears.
        htmlAttributes.Add("onchange", "removeColorInitialValue(this)");
    }

    // automatic
    if (Model.Field.RefreshInitialValueOnUpdate)
    {
        // For example, an instance id of 0 flags the field even when it is insert-only. A nonzero
        // id flags it only when the field is not insert-only.
        if(Model.MetadataInstanceId == 0 || !Model.Field.InsertOnly)
        {
            htmlAttributes.Add("data-automaticField", true);
        }
    }

    // workflow mustBeValidated
    if (Model.FieldValue.MustBeValidated || Model.TranslationNeedUpdate)
    {
        // If an initial value already set "color-info", the class becomes "color-info
        // updateWorkflowFieldValueWarning". Otherwise the warning class stands alone.
        if (htmlAttributes.ContainsKey("class"))
        {
            htmlAttributes["class"] += " updateWorkflowFieldValueWarning";
        }
        else
        {
            htmlAttributes.Add("class", "updateWorkflowFieldValueWarning");
        }
    }

    // Readonly
    var readonlyField = (!Model.FieldValue.IsNew && (!Model.HaveEditionFieldValueRight || Model.Field.InsertOnly)
                        || Model.FieldValue.IsNew && !Model.HaveCreationFieldValueRight);
    // && binds tighter than ||, so the rule is (existing value and (no edit right or insert-only))
    // or (new value and no creation right). For example, an existing value of an insert-only field
    // is read-only even when the user has the edit right. The rich text case reuses this flag.
    if (readonlyField)
    {
        htmlAttributes.Add("readonly", "readonly");
    }

    // Autocompletion
    if (Model.Field.DataType.InternalName == "String" ||
        Model.Field.DataType.InternalName == "MultilineText" ||
        Model.Field.DataType.InternalName == "RichMultilineText")
    {
        // Only the three text types can get autocompletion. The hidden ApplyAutoComplete input is
        // written at once, ahead of the other hidden fields.
        if (Model.Field.ApplyAutoComplete)
        {
            Write(Html.HiddenFor(m => m.Field.ApplyAutoComplete));
            htmlAttributes.Add("onkeyup", "autoComplete.keyUp(event)");
        }
    }

    // data-fieldName is added for every data type, so any control that receives the dictionary
    // carries the field's internal name.
    htmlAttributes.Add("data-fieldName", Model.Field.InternalName);
            WriteLiteral("\r\n");
// These hidden inputs are written before any control and for every data type, so the field id,
// name, mandatory flag, edit right and initial-value flag are posted back whatever control
// follows.
Write(Html.HiddenFor(m => m.FieldValue.FieldId, Model.Field.Id));
            WriteLiteral("\r\n\r\n");
Write(Html.HiddenFor(m => Model.Field.InternalName, Model.Field.InternalName));
            WriteLiteral("\r\n");
Write(Html.HiddenFor(m => Model.Field.IsMandatory, Model.Field.IsMandatory));
            WriteLiteral("\r\n");
Write(Html.HiddenFor(m => m.Field.Id, Model.Field.Id));
            WriteLiteral("\r\n");
Write(Html.HiddenFor(m => m.CategoryRights.Edit, Model.CategoryRights.Edit));
            WriteLiteral("\r\n");
Write(Html.HiddenFor(m => m.FieldValue.IsInitialValue, Model.FieldValue.IsInitialValue));
            WriteLiteral("\r\n\r\n");
// The attribute dictionary only reaches the controls of the cases that pass it. The file, list and
// reference cases build their markup without it. An unmatched type name writes no control, only
// the hidden inputs and the footer.
switch (Model.Field.DataType.InternalName) 
{
    case "FileAttachment":
        // The download box, delete icon and hidden checkbox appear only when an uploaded file name
        // is present. The upload widget below is shown either way.
        if (!string.IsNullOrEmpty(Model.FieldValue.AttachedFileUploaded))
        {
            var valueToDisplay = Model.FieldValue.AttachedFileLogicalName;
            // The data-fieldId on the box and on the icon lets the script find the box to hide for
            // this field.
            WriteLiteral("            <div class=\"downloadAttachedFile\" data-fieldId=\"");
            Write(Model.FieldValue.FieldId);
            WriteLiteral("\">\r\n                <i class=\"fas fa-trash-alt deleteAttachedFile\" style=\"color: red; cursor: pointer\" data-fieldId=\"");
            Write(Model.FieldValue.FieldId);
            WriteLiteral("\"></i>\r\n                <span style=\"white-space: pre-line\">");
            Write(valueToDisplay);
            WriteLiteral("</span>\r\n            </div>\r\n            ");
            // Each tag helper follows the same order: Begin a context, create and add the helper,
            // set its attributes, run it, fill the content if no helper changed it, write the
            // output, then End.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagOnly, "d4a46c91fba79484e0d8604b8b3e75e7ac4a8ca37aeb95e4114623c75b8984f012764", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // asp-for binds the checkbox to AttachedFileIsDeleted. The explicit id set next is
            // what the script's '#' + fieldId selector looks for.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => Model.FieldValue.AttachedFileIsDeleted);
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "id", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The checkbox id is the bare FieldId, the same value as the data-fieldId on the icon,
            // which lets deleteFile match the two.
            AddHtmlAttributeValue("", 3260, Model.FieldValue.FieldId, 3260, 25, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            BeginWriteTagHelperAttribute();
            // The checkbox value attribute is taken from the current AttachedFileIsDeleted value,
            // written out as text.
            WriteLiteral(Model.FieldValue.AttachedFileIsDeleted);
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("value", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Value, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper changed the content, the body delegate is run so that the element
            // still gets its default content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this context. Every Begin must have a matching End, or later tag helpers
            // would nest inside a stale scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
        }

        // These hidden inputs are written even when no file exists, so the deleted flag and the
        // stored file name round-trip through every post.
        Write(Html.HiddenFor(m => m.FieldValue.AttachedFileIsDeleted));
        Write(Html.HiddenFor(m => m.FieldValue.AttachedFileUploaded));
        Write(Html.ValidationMessageFor(m => m.FieldValue.AttachedFileUploaded));

        // Clicking the trash icon reads the icon's data-fieldid, hides the matching download box,
        // and sets the hidden checkbox to checked with the value true.
        WriteLiteral("        <script>\r\n\r\n            // Deletes the html file element when the users click on the small recycle bin icon\r\n            $(\".deleteAttachedFile\").on(\"click\", deleteFile);\r\n            /**\r\n            * Permit to delete the file currently store in the database of the model, and refresh display\r\n            */\r\n            function deleteFile() {\r\n\r\n                var fieldId = $(this).data(\"fieldid\");\r\n\r\n                if (fieldId != undefined) {\r\n                    $('.downloadAttachedFile[data-fieldId=\"' + fieldId + '\"]').hide();\r\n                    $('#' + fieldId).prop(\"checked\", true);\r\n                    $('#' + fieldId).prop(\"value\", true);\r\n                }\r\n            }\r\n\r\n\r\n        </script>\r\n");
        // The chosen file posts under "FieldValue.AttachedFile". The widget allows a single file
        // and caps it at 20971520 bytes (20 × 1024 × 1024). It also calls deleteFile on select,
        // with the widget rather than the icon as this.
        Write(Html.Kendo().Upload()
            .Name("FieldValue.AttachedFile")
            .Multiple(false)
            .HtmlAttributes(new { @class = "files" })
            .ShowFileList(true)
            .Validation(validator => validator.MaxFileSize(20971520))
            .Events(events => { events.Select("deleteFile"); })
        );
        break;
    case "PredefinedList":
        // The list partial receives the whole model. When MultiSelectValues is null, nothing is
        // rendered for this field.
        if (Model.Field.MultiSelectValues != null)
        {
       Write(await Html.PartialAsync("~/Areas/Common/Views/FieldValues/EditorTemplates/_EditorValueList.cshtml", Model));
        }
        break;
    case "String":
        // The "type" key is added only here, since the other cases use controls that set their own
        // input type.
        htmlAttributes.Add("type", "text");
       Write(Html.TextBoxFor(m => m.FieldValue.StringValue, htmlAttributes));
       Write(Html.ValidationMessageFor(m => m.FieldValue.StringValue));
        break;
    case "LongInteger":
        // With a mandatory empty value the style becomes "border: 2px solid red; width:100%".
        // Otherwise it is just "width:100%".
        if (htmlAttributes.ContainsKey("style"))
        {
            htmlAttributes["style"] += " width:100%";
        }
        else
        {
            htmlAttributes.Add("style", "width:100%");
        }
        htmlAttributes.Add("title", "numeric");
       // The "n0" format and Decimals(0) keep whole numbers both in display and in typed input.
       Write(Html.Kendo().NumericTextBoxFor(model => model.FieldValue.IntegerValue)
            .HtmlAttributes(htmlAttributes)
            .Format("n0")
            .Decimals(0)
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.IntegerValue));
        break;
    case "Decimal":
        if (htmlAttributes.ContainsKey("style"))
        {
            htmlAttributes["style"] += " width:100%";
        }
        else
        {
            htmlAttributes.Add("style", "width:100%");
        }
        htmlAttributes.Add("title", "numeric");
       // Unlike the integer box, no format or decimal count is set, so the widget's defaults
       // apply.
       Write(Html.Kendo().NumericTextBoxFor(model => model.FieldValue.DecimalValue)
            .HtmlAttributes(htmlAttributes)
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.DecimalValue));
        break;
    case "MultilineText":
       // MultilineText binds the same StringValue as String and only swaps the text box for a
       // textarea.
       Write(Html.TextAreaFor(m => m.FieldValue.StringValue, htmlAttributes));
       Write(Html.ValidationMessageFor(m => m.FieldValue.StringValue));
        break;
    case "RichMultilineText":
        // Currently updating the item state, if in this state, our field is in read only mode, no modification possible
        if (readonlyField)
        {
       // The hidden input keeps StringValue in the post, because no editor is written in the
       // read-only case.
       Write(Html.HiddenFor(m => Model.FieldValue.StringValue, Model.FieldValue.StringValue));
            // The rich text is shown as HTML, cleaned of the markup that could run a script.
            Write(Html.Raw(new Ganss.Xss.HtmlSanitizer().Sanitize(Model.FieldValue.StringValue ?? string.Empty)));
            break;
        }
            // Nothing is inserted before the appended text. The only style set earlier ends with
            // ";", giving "border: 2px solid red;height: 300px; width: 90%;".
            if (htmlAttributes.ContainsKey("style"))
            {
                htmlAttributes["style"] += "height: 300px; width: 90%;";
            }
            else
            {
                htmlAttributes.Add("style", "height: 300px; width: 90%;");
            }
            htmlAttributes.Add("aria_label", "editor");
       // Encoded(false) makes the editor submit its HTML unencoded. The editor's content can be
       // resized through the toolbar, but its content area cannot.
       Write(Html.Kendo().EditorFor(m => m.FieldValue.StringValue)
                .HtmlAttributes(htmlAttributes)
                .Resizable(resizable => resizable
                    .Content(false)
                    .Toolbar(true)
                )
                .Encoded(false)
                .Events(e => {
                    // Keyup passes the event and the editor to autoComplete.keyUp. Select resets
                    // the body text color and closes #autoCompleteContainer.
                    e.Keyup("function(e){autoComplete.keyUp(e,$(this))}").Select("function(e){e.sender.body.style.color = '';autoComplete.closed($(\"#autoCompleteContainer\"),true);}");
                })
                .Tools(tools => tools
                    .Clear()
                    .Bold()
                    .Italic()
                    .Underline()
                    .FontSize()
                    .JustifyLeft()
                    .JustifyCenter()
                    .JustifyRight()
                    .JustifyFull()
                    .InsertUnorderedList()
                    .InsertOrderedList()
                    .Indent()
                    .CreateLink()
                    .ViewHtml()
                    .ForeColor()
                )
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.StringValue));
        break;
    // DateTime and Date both bind DateTimeValue and differ only in the widget and class used. Time
    // binds the separate TimeValue.
    case "DateTime":
        if (htmlAttributes.ContainsKey("style"))
        {
            // Appending leaves no gap after an earlier style. "border: 2px solid red;" followed by
            // "width: 100%;" still gives valid CSS because the first style ends with ";".
            htmlAttributes["style"] += "width: 100%;";
        }
        else
        {
            htmlAttributes.Add("style", "width: 100%");
        }
        if (htmlAttributes.ContainsKey("class"))
        {
            htmlAttributes["class"] += " dateTimePicker";
        }
        else
        {
            htmlAttributes.Add("class", @"dateTimePicker");
        }
       Write(Html.Kendo().DateTimePickerFor(m => m.FieldValue.DateTimeValue)
            .HtmlAttributes(htmlAttributes)
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.DateTimeValue));
        break;
    case "Date":
        if (htmlAttributes.ContainsKey("style"))
        {
            htmlAttributes["style"] += "width: 100%;";
        }
        else
        {
            htmlAttributes.Add("style", "width: 100%");
        }
        if (htmlAttributes.ContainsKey("class"))
        {
            htmlAttributes["class"] += " datePicker";
        }
        else
        {
            htmlAttributes.Add("class", @"datePicker");
        }
       // The calendar's start and depth views are set here. The class and style are handled the
       // same way as in the DateTime case.
       Write(Html.Kendo().DatePickerFor(m => m.FieldValue.DateTimeValue)
            .Start(CalendarView.Year)
            .Depth(CalendarView.Decade)
            .HtmlAttributes(htmlAttributes));
       Write(Html.ValidationMessageFor(m => m.FieldValue.DateTimeValue));
        break;
    case "Time":
        if (htmlAttributes.ContainsKey("style"))
        {
            htmlAttributes["style"] += "width: 100%;";
        }
        else
        {
            htmlAttributes.Add("style", "width: 100%");
        }
        if (htmlAttributes.ContainsKey("class"))
        {
            htmlAttributes["class"] += " timePicker";
        }
        else
        {
            htmlAttributes.Add("class", @"timePicker");
        }
       Write(Html.Kendo().TimePickerFor(m => m.FieldValue.TimeValue)
            .HtmlAttributes(htmlAttributes)
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.TimeValue));
        break;
    case "Boolean":
        // The switch receives data-validate set to "false" on top of the shared attributes.
        htmlAttributes.Add("data-validate", "false");
       Write(Html.Kendo().SwitchFor(m => m.FieldValue.BooleanValue)
            .HtmlAttributes(htmlAttributes)
        );
       Write(Html.ValidationMessageFor(m => m.FieldValue.BooleanValue));
        break;
    // For example, a details link L and an instance id of 12 produce href "L?previousMetadata=12".
    // The link text is the encoded Value.
    case "ReferenceField":
        WriteLiteral("            <a class=\"body\"");
        // The 3 tells the writer that the href has three parts: the link, the literal query key
        // and the instance id.
        BeginWriteAttribute("href", " href='", 11007, "'", 11100, 3);
        WriteAttributeValue("", 11014, Model.FieldValue.ParentMetadataDetailsLink, 11014, 43, false);
        WriteAttributeValue("", 11057, "?previousMetadata=", 11057, 18, true);
        WriteAttributeValue("", 11075, Model.MetadataInstanceId, 11075, 25, false);
        EndWriteAttribute();
        WriteLiteral(">");
        Write(Model.FieldValue.Value);
        WriteLiteral("</a>\r\n");
        break;
}
            // The footer div is always written, even when neither note applies.
            WriteLiteral("<div class=\"fieldInfoInput\">\r\n");
    if (Model.Field.IsMandatory)
    {
            WriteLiteral("        <span class=\"text-danger\">\r\n            ");
            // The translation body is only whitespace. The visible text is expected to come from
            // the helper, keyed by item key and group key.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d4a46c91fba79484e0d8604b8b3e75e7ac4a8ca37aeb95e4114623c75b8984f035554", async() => {
                WriteLiteral("\r\n            ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
            // The group key is written through the attribute buffer and then copied into GroupKey
            // as a plain string.
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n        </span>\r\n");
    }
            WriteLiteral("\r\n\r\n");
    // The note for an initial value uses the item key "isAutomatic" within the same group as the
    // mandatory note.
    if (Model.FieldValue.IsInitialValue)
    {
            WriteLiteral("        <span class=\"color-info\">\r\n            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d4a46c91fba79484e0d8604b8b3e75e7ac4a8ca37aeb95e4114623c75b8984f038229", async() => {
                WriteLiteral("\r\n            ");
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.Administration.MetadataTypeAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n        </span>\r\n");
    }
            WriteLiteral("</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set by the view activator before ExecuteAsync runs. The default!
        /// initializers leave them null until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
