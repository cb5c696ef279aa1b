#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.ApplicationBuilderExtensions;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
#nullable restore
#line 2 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
using CalreVik.Front.UI.App.Resources.Glo;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/FieldValues/_TrackingDetails.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_FieldValues__TrackingDetails : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.FieldValues.TrackingDetailsModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "metadataInstanceCreateOrUpdateBy", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"
<div class=""tableEdit"" id=""trackingContainer"">
    <div class=""trLine"">
        <div class=""col-12 formLabel"">
            <i class=""fas fa-plus""></i>
            <label>");
#nullable restore
#line 13 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
             Write(Model.CreationTime.Value.ToString("g"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n            <label>");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5bdd05ff7abf27003365a86ced2e6afce195b18b210cabd4b2415438dff3c3695314", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 14 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
WriteLiteral("UI.AdvancedModule.MetadataInstanceAction");

#line default
#line hidden
#nullable disable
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
            WriteLiteral("</label>\r\n            <label>");
#nullable restore
#line 15 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
             Write(Model.UserFullNameCreation);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 17 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
     if (Model.UpdateTime.HasValue)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"        <div class=""trLine"">
            <div class=""col-12 formLabel"">
                <i class=""fas fa-retweet""></i>
                <label>");
#nullable restore
#line 21 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
                 Write(Model.UpdateTime.Value.ToString("g"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                <label>\r\n                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "5bdd05ff7abf27003365a86ced2e6afce195b18b210cabd4b2415438dff3c3698449", async() => {
                }
                );
                __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                BeginWriteTagHelperAttribute();
#nullable restore
#line 22 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
WriteLiteral("UI.AdvancedModule.MetadataInstanceAction");

#line default
#line hidden
#nullable disable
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
                WriteLiteral("\r\n                </label>\r\n                <label> ");
#nullable restore
#line 25 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
                    Write(Model.UserFullNameUpdate);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 28 "Areas\Common\Views\FieldValues\_TrackingDetails.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.FieldValues.TrackingDetailsModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
