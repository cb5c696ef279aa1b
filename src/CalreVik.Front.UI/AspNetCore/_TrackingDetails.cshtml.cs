/*
 * Renders a tracking block that shows when a record was created and by whom and, only when an
 * update time is present, when it was last changed and by whom. ExecuteAsync writes fixed HTML
 * fragments between model values, and it runs a translation tag helper once for each label. Both
 * runs share one groupKey text and the static itemKey attribute, so both labels resolve to the
 * same translation entry. Each run opens a context on a lazily created scope manager and closes it
 * before the next fragment is written.
 */
#pragma checksum "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "d254684daa0f6b8d5e91ba6baaf92758f975c71b"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_FieldValues__TrackingDetails), "mvc.1.0.view", "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml")]
namespace AspNetCore {
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 1 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
    #line 2 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
    #line 3 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Shared;

#line default
#line hidden
    #line 4 "/Areas/Common/Views/_ViewImports.cshtml"

#line default
#line hidden
    #line 5 "/Areas/Common/Views/_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
    #line 6 "/Areas/Common/Views/_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    #line 2 "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    #line 3 "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d254684daa0f6b8d5e91ba6baaf92758f975c71b", @"/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_FieldValues__TrackingDetails : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.FieldValues.TrackingDetailsModel>
    {
        /// <summary>
        /// Holds the context of the tag helper that is currently running. Each Begin call on the
        /// scope manager replaces it, and each End call hands back the enclosing context.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered groupKey text, which is captured between
        /// BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use and then reused for the whole render, so both translation runs
        /// share one scope stack.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Passing the page's writing-scope methods lets tag helper content be buffered
                    // rather than written straight to the response.
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field is reused for both runs, and each run gives it a new instance from
        /// CreateTagHelper.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(83, 176, true);
            WriteLiteral("\r\n<div class=\"tableEdit\" id=\"trackingContainer\">\r\n    <div class=\"trLine\">\r\n        <div class=\"col-12 formLabel\">\r\n            <i class=\"fas fa-plus\"></i>\r\n            <label>");
            EndContext();
            BeginContext(260, 38, false);
            // The "g" format gives the short date and short time of the current culture, without
            // seconds. Calling .Value throws InvalidOperationException when CreationTime is null,
            // so the model must always carry a creation time.
            Write(Model.CreationTime.Value.ToString("g"));
            EndContext();
            BeginContext(298, 29, true);
            WriteLiteral("</label>\r\n            <label>");
            EndContext();
            BeginContext(327, 158, false);
            // The async body is empty, so the translation element has no child content. Any text
            // comes only from the tag helper itself.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d254684daa0f6b8d5e91ba6baaf92758f975c71b5269", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The group key is written into a buffer first. That buffered string is then assigned
            // to the helper and recorded as an output attribute, so both places hold the same
            // value.
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.MetadataInstanceAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The Value of the shared static attribute is typed as object and has to be cast to
            // string. The same attribute is then added to the context, so the helper and its
            // output both see the same itemKey.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper did not set its own content, SetOutputContentAsync renders the empty
            // child content into the output, so Write always receives finished output.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this context. This must happen before the next Begin, otherwise the second
            // label would nest inside the first.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(485, 29, true);
            WriteLiteral("</label>\r\n            <label>");
            EndContext();
            BeginContext(515, 26, false);
            // The name goes through Write, which HTML-encodes plain strings, so markup in a user
            // name shows as text.
            Write(Model.UserFullNameCreation);
            EndContext();
            BeginContext(541, 38, true);
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n");
            EndContext();
#line 16 "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml"
    // The update row, with its time, its label and the updating user's name, appears only when
    // UpdateTime has a value. With no update time the block holds just the creation row.
    if (Model.UpdateTime.HasValue)
    {

#line default
#line hidden
            BeginContext(622, 145, true);
            WriteLiteral("        <div class=\"trLine\">\r\n            <div class=\"col-12 formLabel\">\r\n                <i class=\"fas fa-retweet\"></i>\r\n                <label>");
            EndContext();
            BeginContext(768, 36, false);
            // Uses the same "g" short date and time format as the creation row. The HasValue check
            // above makes .Value safe here.
            Write(Model.UpdateTime.Value.ToString("g"));
            EndContext();
            BeginContext(804, 55, true);
            WriteLiteral("</label>\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(859, 158, false);
            // Repeats the creation-label sequence with the same groupKey and itemKey, so the
            // update row shows the same translated text as the creation row.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d254684daa0f6b8d5e91ba6baaf92758f975c71b8644", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.MetadataInstanceAction");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1017, 52, true);
            WriteLiteral("\r\n                </label>\r\n                <label> ");
            EndContext();
            BeginContext(1070, 24, false);
            // UserFullNameUpdate is read only inside this branch, so a record that was never
            // updated never needs it.
            Write(Model.UserFullNameUpdate);
            EndContext();
            BeginContext(1094, 46, true);
            WriteLiteral("</label>\r\n            </div>\r\n        </div>\r\n");
            EndContext();
#line 35 "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml"
    }

#line default
#line hidden
            BeginContext(1147, 6, true);
            // This closing tag sits outside the conditional, so the container div is closed
            // whether or not the update row was rendered.
            WriteLiteral("</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are filled from dependency injection when the page is activated.
        /// Their private setters keep the view from reassigning them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.FieldValues.TrackingDetailsModel> Html { get; private set; }
        /// <summary>
        /// A single runner instance serves every tag helper run in this page.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static and read-only, so every render and both translation runs share this one itemKey
        /// attribute instance.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "metadataInstanceCreateOrUpdateBy", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
