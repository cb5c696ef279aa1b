/*
 * Renders one task's detail block as HTML from a MetadataTaskActionViewModel, but only when the
 * model lists at least one possible next state; otherwise the page writes nothing but a few line
 * breaks. The block is a row of four columns keyed by the task Id. The first holds the creator's
 * picture, name and a date. The second is a read-only view of subject, assignment, deadline and
 * description. The third is a hidden editor filled by the _TasksEditor partial, and the fourth
 * holds state, edit, save, cancel and delete buttons gated by the UserIsAssigned, UserIsCreator
 * and UserCanDeleteTasks flags. The state history follows, with one _TasksHistoryComments partial
 * per entry, and the embedded Id keeps the element ids of different tasks on one page distinct.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Tasks__TaskDetail), "mvc.1.0.view", "/Areas/Common/Views/Tasks/_TaskDetail.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Abstractions;
    using global::Microsoft.AspNetCore.Mvc.Diagnostics;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using CalreVik.BLL.Core.Entities.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

#line default
#line hidden
#nullable disable
    // The page is typed to MetadataTaskActionViewModel, so Model and the injected Html helper both
    // work with that view model.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Tasks/_TaskDetail.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Common_Views_Tasks__TaskDetail : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskActionViewModel>
    #nullable disable
    {
        #line hidden
        #pragma warning disable 0649
        /// <summary>
        /// Points at the tag helper context that is open between a Begin and End call on the scope
        /// manager. After End it is reassigned to whatever context encloses it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        /// <summary>
        /// Runs the tag helpers collected in an execution context, here only the user picture
        /// helper. One runner is kept per page instance and reused for every tag helper element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager below. It stays null until the first
        /// tag helper element is rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The manager is built on first access and then reused. This means a render whose
                // model has no next states never creates it.
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager receives the page's own start and end writing-scope methods, so
                    // content produced inside a tag helper element is buffered instead of going
                    // straight to the response.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the picture tag helper instance for the element being rendered. A fresh instance
        /// is created on each pass through the picture element.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.UserPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper;
        /// <summary>
        /// Static and read-only, so one attribute object carrying the avatar CSS classes is shared
        /// by every render. It is both copied into the helper's Class property and added to the
        /// output attributes.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "item-list-user-avatar img-fluid pt-1", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning restore 1998
#nullable restore
        /// <summary>
        /// Set by the page activator before ExecuteAsync runs. Here it supplies the localized
        /// tooltip text for the creation and update date labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
#nullable disable
#nullable restore
        /// <summary>
        /// Typed helper used for hidden inputs, raw label output, the Translation extension and
        /// partial rendering. Like the other injected properties, it is assigned before rendering
        /// starts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Tasks.MetadataTaskActionViewModel> Html { get; private set; }
#nullable disable
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment in document order. Every task-specific element sits inside the
        /// single check on PossibleNextTaskStates, so an empty list renders no task markup, no
        /// buttons and no history.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 18 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
     // Count() walks the whole sequence to compare with zero. The same sequence is enumerated
     // again later to build the next-state menu.
     if (Model.PossibleNextTaskStates.Count() != 0)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"item-list-separator\">\r\n        <div");
            // Starts an id attribute made of two parts, a literal prefix and the Id. For example,
            // Id 42 gives id="tasksContainer_42", the outer container of this task.
            BeginWriteAttribute("id", " id=\"", 430, "\"", 459, 2);
            WriteAttributeValue("", 435, "tasksContainer_", 435, 15, true);
#nullable restore
#line 21 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The false flag marks this part as a model value, so it is HTML-encoded when written, unlike the
// literal prefix before it.
WriteAttributeValue("", 450, Model.Id, 450, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"row py-2\">\r\n            ");
#nullable restore
#line 22 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
       // The input name and its id differ on purpose in form. With Id 42, the name is
       // "42userIsAssigned" but the explicit id attribute overrides the generated one to
       // "42_userIsAssigned". Scripts selecting by id must use the underscore form.
       Write(Html.Hidden(Model.Id.ToString() + "userIsAssigned", Model.UserIsAssigned, new { id = Model.Id.ToString() + "_userIsAssigned" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            ");
#nullable restore
#line 23 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
       // Same pattern as above for the creator flag. Id 42 gives name "42userIsCreator" and id
       // "42_userIsCreator".
       Write(Html.Hidden(Model.Id.ToString() + "userIsCreator", Model.UserIsCreator, new { id = Model.Id.ToString() + "_userIsCreator" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            <div");
            // Opens the first column, task-information_{Id}, which groups the creator avatar,
            // creator name, date and the hidden Id.
            BeginWriteAttribute("id", " id=\"", 735, "\"", 766, 2);
            WriteAttributeValue("", 740, "task-information_", 740, 17, true);
#nullable restore
#line 24 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 757, Model.Id, 757, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"col-2 user-information-item-separator d-flex align-items-center\">\r\n                <div class=\"row \">\r\n                    <div class=\"col-6 d-flex justify-content-center\">\r\n                        ");
            // Opens a tag helper scope for the UserPicture element and makes it the current
            // execution context. The empty async lambda is the element's child content, since the
            // element has no body.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("UserPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c4c81cb5195c64c85feeee98cecd9008a29ae79ab5a9878e7ca6beae242f63767784", async() => {
            }
            );
            // The helper must be created and added to the context before its properties are set.
            // RunAsync only processes helpers that were added here.
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.UserPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper);
            // Asks the picture helper to refresh its image cache. The value is also recorded below
            // as a refreshImgCache attribute on the context.
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.RefreshImgCache = 
#nullable restore
#line 26 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                              true;

#line default
#line hidden
#nullable disable
            // Each AddTagHelperAttribute call mirrors a property just set, so the helper can also
            // see the value among the context's attributes.
            __tagHelperExecutionContext.AddTagHelperAttribute("refreshImgCache", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.RefreshImgCache, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.ImageFormat = 
#nullable restore
#line 26 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                            UserPicturePredefinedFormats.Medium

#line default
#line hidden
#nullable disable
            ;
            __tagHelperExecutionContext.AddTagHelperAttribute("format", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.ImageFormat, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The class string comes from the shared static attribute, so every task avatar gets
            // the same classes.
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The picture shown is that of Model.TaskCreator, not of the current user, and it sits
            // next to the CreationUser name written below.
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.User = 
#nullable restore
#line 28 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                   Model.TaskCreator

#line default
#line hidden
#nullable disable
            ;
            __tagHelperExecutionContext.AddTagHelperAttribute("user", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.User, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Properties must all be set before this call, because the helper reads them while
            // producing its output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Child content is only evaluated if the helper did not set content itself. Here that
            // runs the empty body lambda.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the helper's finished output, including its tag and attributes, into the page
            // at this point.
            Write(__tagHelperExecutionContext.Output);
            // End must pair with the Begin above. It closes the scope and restores the previous
            // context, which here is none.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"CreationUser col-6 pl-0 d-flex align-items-center\">\r\n                        <div class=\"row\">\r\n                            <div class=\"col-12 d-flex justify-content-center\">\r\n                                <span class=\"by-author align-bottom mt-auto d-block text-center\">");
#nullable restore
#line 32 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                            // Write HTML-encodes the creator name, so markup
                                                                                                            // characters in it appear as text.
                                                                                                            Write(Model.CreationUser);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n");
#nullable restore
#line 34 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                             // Shows exactly one date. With no UpdateDateTime the creation date
                             // appears under the creation label; once an update time exists, the
                             // update date replaces it. For example, a task created Monday and
                             // edited Tuesday shows only Tuesday's date.
                             if (!Model.UpdateDateTime.HasValue)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <div class=\"col-12 d-flex justify-content-center kendo-label-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 36 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                   // Html.Raw writes the translated label into the
                                                                                                                                   // data-tooltip attribute as-is, without encoding.
                                                                                                                                   Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "creationDateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                        <span>");
#nullable restore
#line 37 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                         // Prints the preformatted creation date string from the
                                         // model, not the raw date value.
                                         Write(Model.StringCreationDateTime);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                </div>\r\n");
#nullable restore
#line 39 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                            }
                            else
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <div class=\"col-12 d-flex justify-content-center kendo-label-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 41 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                   // Update branch: the same layout as the creation
                                                                                                                                   // branch, but with the update label key and the
                                                                                                                                   // update date string.
                                                                                                                                   Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "updateDateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                        <span>");
#nullable restore
#line 42 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                         Write(Model.StringUpdateDateTime);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                </div>\r\n");
#nullable restore
#line 44 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        </div>\r\n                    </div>\r\n                    <div class=\"TaskId\" style=\"display: none\">\r\n                        <span>");
#nullable restore
#line 48 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                         // A hidden element carrying the task Id as text inside this task's
                         // information column.
                         Write(Model.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div");
            // Opens the read-only column, task-content-readonly_{Id}. It shares its column classes
            // with the hidden editor column below, so swapping which one is visible keeps the
            // row's widths.
            BeginWriteAttribute("id", " id=\"", 2740, "\"", 2776, 2);
            WriteAttributeValue("", 2745, "task-content-readonly_", 2745, 22, true);
#nullable restore
#line 51 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 2767, Model.Id, 2767, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"col-xl-7 col-lg-6 col-md-5 pr-0\">\r\n                <div class=\"row d-flex justify-content-between\">\r\n                    <div class=\"col-9\">\r\n                        <div class=\"row mb-2\">\r\n                            <div class=\"col-12 d-flex flex-row\">\r\n                                <div class=\"col-auto px-0\">\r\n                                    <span class=\"mr-2 secondary-color-text fw-600\">");
#nullable restore
#line 57 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                     // Subject label from the Translation extension,
                                                                                     // followed by the task name in a span with id
                                                                                     // {Id}_taskNameReader.
                                                                                     Write(Html.Translation("TasksFeatureLabels", "taskSubject"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : </span>\r\n                                </div>\r\n                                <div class=\"col-9 pl-0\">\r\n                                    <div class=\"TaskName font-weight-bold\">\r\n                                        <span");
            BeginWriteAttribute("id", " id=\"", 3506, "\"", 3542, 1);
#nullable restore
#line 61 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// This single-value attribute would be dropped if its value were null or false. A string built by
// concatenation is never null, so the id is always written; Id 42 gives "42_taskNameReader".
WriteAttributeValue("", 3511, Model.Id.ToString() + "_taskNameReader", 3511, 31, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 61 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                 // The task name is encoded on output, and this span
                                                                                                 // is the read-only copy shown while the editor is
                                                                                                 // hidden.
                                                                                                 Write(Model.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"row mb-2\">\r\n                            <div class=\"col-auto\">\r\n                                <div>\r\n                                    <div>\r\n                                        <span class=\"secondary-color-text fw-600\">");
#nullable restore
#line 69 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                     Write(Html.Translation("TasksFeatureLabels", "assignmentLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                        <span class=\"font-weight-bold\"");
            BeginWriteAttribute("id", " id=\"", 4152, "\"", 4194, 1);
#nullable restore
#line 70 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 4157, Model.Id.ToString() + "_taskAssignmentReader", 4157, 37, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 70 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                         // Shows the role or user label the task is assigned
                                                                                                         // to, in span {Id}_taskAssignmentReader.
                                                                                                         Write(Model.RoleOrUserLabelAssignment);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n\r\n                            <div class=\"col-auto\">\r\n                                <div class=\"TaskDeadLine\">\r\n                                    <span class=\"secondary-color-text fw-600\">");
#nullable restore
#line 76 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                     Write(Html.Translation("TasksFeatureLabels", "deadLineLabelWithCommas"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                    <span class=\"font-weight-bold\"> ");
#nullable restore
#line 77 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                    // The deadline is shown from its preformatted string
                                                                    // and carries no id, unlike the name, assignment and
                                                                    // description spans.
                                                                    Write(Model.StringDeadLine);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                </div>\r\n\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div class=\"Description\">\r\n                    <span");
            BeginWriteAttribute("id", " id=\"", 4987, "\"", 5030, 1);
#nullable restore
#line 85 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// Description span id, for example "42_taskDescriptionReader" for Id 42.
WriteAttributeValue("", 4992, Model.Id.ToString() + "_taskDescriptionReader", 4992, 38, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 85 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                         Write(Model.Description);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                </div>\r\n            </div>\r\n\r\n            <div");
            BeginWriteAttribute("id", " id=\"", 5121, "\"", 5155, 2);
            // Opens the editor column, task-content-editor_{Id}. It starts with display:none, so
            // only the read-only column is visible on first render.
            WriteAttributeValue("", 5126, "task-content-editor_", 5126, 20, true);
#nullable restore
#line 89 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 5146, Model.Id, 5146, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"col-xl-7 col-lg-6 col-md-5 pr-0\" style=\"display:none;\">\r\n                ");
#nullable restore
#line 90 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
           // PartialAsync renders the editor partial with the whole view model and returns its
           // HTML, which Write then inserts. The editor markup is therefore present on the page
           // even when it is hidden.
           Write(await Html.PartialAsync("~/Areas/Common/Views/Tasks/_TasksEditor.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n            <div");
            BeginWriteAttribute("id", " id=\"", 5356, "\"", 5383, 2);
            // Opens the button column, task-buttons_{Id}, which holds the state dropdown and the
            // action buttons.
            WriteAttributeValue("", 5361, "task-buttons_", 5361, 13, true);
#nullable restore
#line 92 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 5374, Model.Id, 5374, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"col-xl-3 col-lg-4 col-md-5 pl-0\">\r\n                <div class=\"row d-flex justify-content-end m-0\">\r\n                    <div class=\"col-auto pl-0\">\r\n                        <div class=\"row mb-1\">\r\n                            <div class=\"col-12 d-flex justify-content-end pr-0\">\r\n                                <div");
            BeginWriteAttribute("id", " id=\"", 5708, "\"", 5736, 1);
#nullable restore
#line 96 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The dropdown wrapper id is {Id}_States, for example "42_States".
WriteAttributeValue("", 5713, Model.Id.ToString() + "_States", 5713, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"dropdown\">\r\n                                    <span class=\"stateTitleLabel\">");
#nullable restore
#line 97 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                     Write(Html.Translation("TasksFeatureLabels", "stateLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" : </span>\r\n                                    <button");
            // Builds the button class from five parts. Four are fixed and one depends on the user,
            // for example "btn btn-sm task-state-button dropdown-toggle mr-0" for an assigned user
            // or the creator.
            BeginWriteAttribute("class", " class=\"", 5966, "\"", 6108, 5);
            WriteAttributeValue("", 5974, "btn", 5974, 3, true);
            WriteAttributeValue(" ", 5977, "btn-sm", 5978, 7, true);
            WriteAttributeValue(" ", 5984, "task-state-button", 5985, 18, true);
#nullable restore
#line 98 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// Users who are neither assigned nor creator get the task-state-button-readonly class instead of
// dropdown-toggle. The data-toggle attribute and the menu of next states are still written in both
// cases; only this class differs.
WriteAttributeValue(" ", 6002, Model.UserIsAssigned || Model.UserIsCreator ? "dropdown-toggle" : "task-state-button-readonly", 6003, 100, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 6103, "mr-0", 6104, 5, true);
            EndWriteAttribute();
            WriteLiteral(" type=\"button\" id=\"dropdownMenuButton\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                                        ");
#nullable restore
#line 99 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                   // The button text is the current state, HTML-encoded.
                                   Write(Model.CurrentTaskState);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </button>\r\n                                    <div");
            BeginWriteAttribute("id", " id=\"", 6368, "\"", 6402, 1);
#nullable restore
#line 101 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The menu container id is {Id}_DdNextStates, holding one item per possible next state.
WriteAttributeValue("", 6373, Model.Id.ToString() + "_DdNextStates", 6373, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"dropdown-menu dropdown-menu-right task-dropdown-menu-item\">\r\n");
#nullable restore
#line 102 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                         // The list is non-empty here because the whole block
                                         // requires a non-zero count, so the menu always has at
                                         // least one item.
                                         foreach (var state in Model.PossibleNextTaskStates)
                                        {
                                            

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            <a class=\"dropdown-item\" id=\"nextState\"");
            // Builds onclick from six parts into a call such as move(42, 'Closed'). The Id and the
            // state's InternalName are encoded model values, while move(, the comma, the quotes
            // and ) are literals.
            BeginWriteAttribute("onclick", " onclick=\"", 6696, "\"", 6748, 6);
            WriteAttributeValue("", 6706, "move(", 6706, 5, true);
#nullable restore
#line 104 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 6711, Model.Id, 6711, 9, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6720, ",", 6720, 1, true);
            WriteAttributeValue(" ", 6721, "\'", 6722, 2, true);
#nullable restore
#line 104 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The state's InternalName, not its display label, is what gets passed to move.
WriteAttributeValue("", 6723, state.InternalName, 6723, 23, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6746, "\')", 6746, 2, true);
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 104 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                      // The visible item text is the state's label from
                                                                                                                                      // GetLabel, encoded on output.
                                                                                                                                      Write(state.GetLabel());

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\r\n");
#nullable restore
#line 105 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"row mb-1\">\r\n                            <div class=\"col-12 d-flex justify-content-end pr-0\">\r\n");
#nullable restore
#line 112 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                // Edit, save and cancel are offered only to a user who is assigned
                                // to the task or who created it. Others see no edit controls even
                                // though the editor markup is present.
                                if (Model.UserIsAssigned || Model.UserIsCreator)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <div class=\"wrapperBtn mt-0\"");
            BeginWriteAttribute("id", " id=\"", 7284, "\"", 7308, 2);
            WriteAttributeValue("", 7289, "edit-task_", 7289, 10, true);
#nullable restore
#line 113 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 7299, Model.Id, 7299, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" onclick=\"showTaskEditorSection(this.id)\">\r\n                                        <div");
            BeginWriteAttribute("class", " class=\"", 7397, "\"", 7518, 4);
            WriteAttributeValue("", 7405, "icon-btn-light", 7405, 14, true);
            WriteAttributeValue(" ", 7419, "icon-green", 7420, 11, true);
            WriteAttributeValue(" ", 7430, "kendo-button-tooltip", 7431, 21, true);
#nullable restore
#line 114 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The edit button drops its right margin exactly when the delete button below is absent. That
// condition is the negation of UserCanDeleteTasks || UserIsCreator, so mr-0 goes on whichever
// button ends the visible row.
WriteAttributeValue(" ", 7451, !Model.UserCanDeleteTasks && !Model.UserIsCreator ? "mr-0" : "", 7452, 66, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-tooltip=\"");
#nullable restore
#line 114 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                                                                                                                                          Write(Html.Translation("Generic.Labels", "modifyLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                            <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-pen-to-square\"></i></span>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div class=\"wrapperBtn mt-0\"");
            BeginWriteAttribute("id", " id=\"", 7930, "\"", 7956, 2);
            // The save button, update-task_{Id}, starts hidden and carries the editor container id
            // and the metadata id in data attributes.
            WriteAttributeValue("", 7935, "update-task_", 7935, 12, true);
#nullable restore
#line 119 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 7947, Model.Id, 7947, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // data-taskid becomes taskEditorContainer_{Id} and data-metadataid becomes
            // metadata_{MetadataId}, for example "taskEditorContainer_42".
            WriteLiteral(" data-taskid=\"taskEditorContainer_");
#nullable restore
#line 119 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                                                               Write(Model.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-metadataid=\"metadata_");
#nullable restore
#line 119 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                                                                                                                          Write(Model.MetadataId);

#line default
#line hidden
#nullable disable
            // In an inline handler the bare name id resolves to the element's own id property.
            // updateTask therefore receives "update-task_42", not the number.
            WriteLiteral("\" onclick=\"updateTask(id)\" style=\"display:none;\">\r\n                                        <div class=\"icon-btn-light icon-green kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 120 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                           Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                            <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-save\"></i></span>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div class=\"wrapperBtn mt-0\"");
            BeginWriteAttribute("id", " id=\"", 8596, "\"", 8622, 2);
            WriteAttributeValue("", 8601, "cancel-task_", 8601, 12, true);
#nullable restore
#line 124 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 8613, Model.Id, 8613, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The cancel button, cancel-task_{Id}, calls refreshUpdatedTask with the bare Id, for
            // example refreshUpdatedTask(42). Unlike the save and edit handlers, it does not pass
            // the element id.
            BeginWriteAttribute("onclick", " onclick=\"", 8623, "\"", 8662, 3);
            WriteAttributeValue("", 8633, "refreshUpdatedTask(", 8633, 19, true);
#nullable restore
#line 124 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 8652, Model.Id, 8652, 9, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 8661, ")", 8661, 1, true);
            EndWriteAttribute();
            // The cancel button always ends its group with mr-0 and starts hidden like the save
            // button.
            WriteLiteral(" style=\"display:none;\">\r\n                                        <div class=\"icon-btn-light icon-orange kendo-button-tooltip  mr-0\" data-tooltip=\"");
#nullable restore
#line 125 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                          Write(Html.Translation("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                            <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-undo\"></i></span>\r\n                                        </div>\r\n                                    </div>\r\n");
#nullable restore
#line 128 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 129 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                // Deletion is allowed for users with the delete permission or for
                                // the creator. Assignment alone does not show this button.
                                if (Model.UserCanDeleteTasks || Model.UserIsCreator)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <div");
            BeginWriteAttribute("id", " id=\"", 9330, "\"", 9364, 1);
#nullable restore
#line 131 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
// The wrapper id is {Id}_deleteButton, around an inner delete-task_{Id} element.
WriteAttributeValue("", 9335, Model.Id.ToString() + "_deleteButton", 9335, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <div class=\"wrapperBtn mt-0\"");
            BeginWriteAttribute("id", " id=\"", 9436, "\"", 9462, 2);
            WriteAttributeValue("", 9441, "delete-task_", 9441, 12, true);
#nullable restore
#line 132 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 9453, Model.Id, 9453, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // deleteTask receives the element id, for example "delete-task_42", so the handler has
            // to take the number from that string.
            WriteLiteral(" onclick=\"deleteTask(this.id)\">\r\n                                            <div class=\"icon-btn-light kendo-button-tooltip mr-0\" data-tooltip=\"");
#nullable restore
#line 133 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                                                                                   Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                                <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-trash-alt\"></i></span>\r\n                                            </div>\r\n                                        </div>\r\n                                    </div>\r\n");
#nullable restore
#line 137 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 143 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
         // The history container is written only when there is at least one entry. With no
         // history, no tasksCommentsContainer_{Id} element exists at all.
         if (Model.TaskStateHistories.Any())
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div");
            BeginWriteAttribute("id", " id=\"", 10257, "\"", 10294, 2);
            WriteAttributeValue("", 10262, "tasksCommentsContainer_", 10262, 23, true);
#nullable restore
#line 145 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
WriteAttributeValue("", 10285, Model.Id, 10285, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#nullable restore
#line 146 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                // Entries render in the sequence's own order, each wrapped in its own bordered
                // row.
                foreach (var tasksHistoryComment in Model.TaskStateHistories)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <div class=\"row d-flex justify-content-start taskHistoryBorder \">\r\n");
#nullable restore
#line 148 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                         // RenderPartialAsync writes straight into the output instead of returning
                         // content. Each call gets a single history entry as its model, not the
                         // task view model.
                         await Html.RenderPartialAsync("~/Areas/Common/Views/Tasks/_TasksHistoryComments.cshtml", tasksHistoryComment);

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </div>\r\n");
#nullable restore
#line 150 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </div>\r\n");
#nullable restore
#line 152 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Closes the tasksContainer_{Id} element opened at the start of the guarded block.
            WriteLiteral("    </div>\r\n");
#nullable restore
#line 154 "C:\Melmenex\Metadata-20280620-Publish-Melrazo-Downgrade-NetCore-Version-8.0.1_FormalitiesTools\CalreVik.Front.UI\Areas\Common\Views\Tasks\_TaskDetail.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
