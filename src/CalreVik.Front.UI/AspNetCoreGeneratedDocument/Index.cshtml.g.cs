#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_CustomInterface_Index), "mvc.1.0.view", "/Areas/Administration/Views/CustomInterface/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Claims;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;
    using Newtonsoft.Json;
    using Microsoft.Net.Http.Headers;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Extensions;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Authentication;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
    using Kendo.Mvc.UI.Fluent;
#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/CustomInterface/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_CustomInterface_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.CustomInterface.CustomInterfaceViewModel>
    {
        #line hidden
        #pragma warning disable 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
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
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 1 "/mnt/d/work/Repositories/ralvetra/CalreVik.Front.UI/Areas/Administration/Views/CustomInterface/Index.cshtml"
  
    ViewBag.Title = Html.PageTitle("CustomInterface");
    ViewBag.ActiveMenuPath = "Administration_Custom_Interface";
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"customInterfaceContainer\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"w-100 my-auto\">\r\n                <div class=\"breadcrumbs\"></div>\r\n\r\n                <h1 class=\"d-flex align-items-center\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "57484780cc672a0eb6af0192f45b401c64fb7040fc6a74f33bf6dcbabe31c6235858", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration_Custom_Interface");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("Menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
#nullable restore
#line 15 "/mnt/d/work/Repositories/ralvetra/CalreVik.Front.UI/Areas/Administration/Views/CustomInterface/Index.cshtml"
               Write(Html.Translation("Generic.Labels", "interface"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"customInterfaceContent\" class=\"flex-fill\">\r\n            <div class=\"row mx-0 d-flex justify-content-center h-100\">\r\n                <div class=\"col-12 px-0 h-100\">\r\n                    ");
#nullable restore
#line 22 "/mnt/d/work/Repositories/ralvetra/CalreVik.Front.UI/Areas/Administration/Views/CustomInterface/Index.cshtml"
               Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .HtmlAttributes(new {@class=" h-100"})
                .Animation(animation =>
                {
                    animation.Open(effect => effect.Fade(FadeDirection.In));
                })
                .Items(tabstrip =>
                {
                    tabstrip.Add()
                    .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "welcomeMessageTitle"))
                    .ContentHtmlAttributes(new {@class="fullHeightTabstrip border-distinct-item"})
                    .Selected(true)
                    .Content(item => new HelperResult(async __razor_template_writer =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <section id=\"a4\" class=\"px-0\">\r\n                            ");
                        Write(await Html.PartialAsync("_Welcome", Model.HomePageWelcomeMessage));
                        WriteLiteral("\r\n                        </section>\r\n                    ");
                        PopWriter();
                    }));
                    tabstrip.Add()
                    .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "marketplaceMessageTitle"))
                    .ContentHtmlAttributes(new {@class="fullHeightTabstrip border-distinct-item"})
                    .Content(item => new HelperResult(async __razor_template_writer =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <section id=\"a4\" class=\"px-0\">\r\n                            ");
                        Write(await Html.PartialAsync("_Welcome", Model.MarketplaceWelcomeMessage));
                        WriteLiteral("\r\n                        </section>\r\n                    ");
                        PopWriter();
                    }));
                    tabstrip.Add()
                    .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "themeTitle"))
                    .ContentHtmlAttributes(new {@class="fullHeightTabstrip border-distinct-item"})
                    .Content(item => new HelperResult(async __razor_template_writer =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <section id=\"a1\" class=\"px-0\">\r\n                            <div class=\"row\">\r\n                                ");
                        Write(await Html.PartialAsync("_Theme", Model.Theme));
                        WriteLiteral("\r\n                            </div>\r\n                        </section>\r\n                    ");
                        PopWriter();
                    }));
                    tabstrip.Add()
                    .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "logoTitle"))
                    .ContentHtmlAttributes(new {@class="fullHeightTabstrip border-distinct-item"})
                    .Content(item => new HelperResult(async __razor_template_writer =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <section id=\"a2\" class=\"px-0\">\r\n                            ");
                        Write(await Html.PartialAsync("_Logo", Model.Logo));
                        WriteLiteral("\r\n                        </section>\r\n                    ");
                        PopWriter();
                    }));
                    tabstrip.Add()
                    .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "labelTitle"))
                    .ContentHtmlAttributes(new {@class="fullHeightTabstrip border-distinct-item"})
                    .Content(item => new HelperResult(async __razor_template_writer =>
                    {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <section id=\"a3\" class=\"px-0\">\r\n                            ");
                        Write(await Html.PartialAsync("_Label", Model));
                        WriteLiteral("\r\n                        </section>\r\n                    ");
                        PopWriter();
                    }));
                }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n           \r\n\r\n\r\n            <script>\r\n                function previewMainColor(e) {\r\n                    $('#font-color-preview').css(\"background-color\", e.value);\r\n                }\r\n\r\n                function previewSecondaryColor(e) {\r\n                    $('#font-color-preview-secondary').css(\"background-color\", e.value);\r\n                }\r\n\r\n\r\n                function cancelMainColorChanges() {\r\n                    $('#font-color-preview').css(\"background-color\", $('#MainColor_Value')[0].value);\r\n                }\r\n\r\n\r\n                function cancelSecondaryColorChanges() {\r\n                    $('#font-color-preview-secondary').css(\"background-color\", $('#SecondaryColor_Value')[0].value);\r\n                }\r\n\r\n                function cancelFontColorChanges() {\r\n                    $('#font-color-preview').css(\"color\", $('#FontColor_Value')[0].value );\r\n                    $('#font-color-preview-secondary').css(\"color\", $('#FontColor_Value')[0].value );\r");
            WriteLiteral("\n                }\r\n\r\n                function changeColor(e) {\r\n                    var container = $(e.sender.element).closest('div.color-select');\r\n                    var element = $(\"input:hidden.colorValue\", container);\r\n                    element.attr('value', e.value);\r\n                }\r\n\r\n                function previewFontColor(e) {\r\n                    $('#font-color-preview').css(\"color\", e.value );\r\n                    $('#font-color-preview-secondary').css(\"color\", e.value );\r\n                }\r\n            </script>\r\n        </div>\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.CustomInterface.CustomInterfaceViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
