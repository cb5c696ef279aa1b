#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_ImpactAnalysis__ImpactAnalysisInstanceItemImpactAnalysis), "mvc.1.0.view", "/Areas/Common/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Net.Http;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
    using Microsoft.AspNetCore.Cors;
    using Microsoft.AspNetCore.Mvc;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.Controllers;
    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Common_Views_ImpactAnalysis__ImpactAnalysisInstanceItemImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisInstanceViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", (object) "item-list-user-avatar img-fluid pt-1", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", (object) "ImpactAnalysisForLoad", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.UserPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        #nullable restore
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<div class=\"col-12 px-3\"");
            BeginWriteAttribute("id", " id=\"", 352, "\"", 374, 2);
            WriteAttributeValue("", 357, "diagram_", 357, 8, true);
#nullable restore
#line (13,359)-(13,367) 13 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
WriteAttributeValue("", 365, Model.Id, 365, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-id=\'");
#nullable restore
#line (13,383)-(13,392) 13 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
      Write(Model.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'>
    <div class=""item-list-separator"">
        <div class=""row  py-2"">
            <div class=""col-2 user-information-item-separator"">
                <div class=""row "">
                    <div class=""col-6 d-flex justify-content-center"">
                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("UserPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e315dedfd716cefd5a2ebd64ac76299713d75024dc7cafa0af3a2f5ae95c671b7715", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.UserPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper);
#nullable restore
#line 24 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.RefreshImgCache = true;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("refreshImgCache", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.RefreshImgCache, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 25 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.ImageFormat = UserPicturePredefinedFormats.Medium;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("format", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.ImageFormat, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 26 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
#nullable restore
#line 27 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.User = Model.CreateUser;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("user", __CalreVik_Front_BLL_MVC_TagHelpers_UserPictureTagHelper.User, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                    </div>
                    <div class=""col-6 pl-0 CreationUser d-flex align-items-center"">
                        <div class=""row"">
                            <div class=""col-12 px-1 d-flex justify-content-center"">
                                <span class=""by-author align-bottom mt-auto d-block text-center"">
                                    ");
#nullable restore
#line (30,37)-(30,72) 30 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
      Write(Model.TrackingDetails.UserFullNameCreation);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                </span>
                            </div>
                            <div class=""col-12 px-1 d-flex justify-content-center"">
                                <div >
                                        <span class=""text-center kendo-label-tooltip""
                                               data-tooltip=""");
#nullable restore
#line (34,49)-(34,162) 34 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", Model.TrackingDetails.UpdateTime.HasValue ? "updateDateLabel" : "creationDateLabel")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                        ");
#nullable restore
#line (35,41)-(35,85) 35 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
      Write(Model.TrackingDetails.FormattedLastUpdateDateTime);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                        </span>
                                </div>
                            </div>
                        </div>


                    </div>
                    <div class=""TaskId"" style=""display: none"">
                        <span>");
#nullable restore
#line (44,33)-(44,44) 44 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                         Write(Model.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                    </div>
                </div>
            </div>
            <div class=""col-10"">
                <div class=""row mx-0"">
                    <div class=""col-auto d-flex align-items-top justify-content-center pb-2 pr-0"">
                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e315dedfd716cefd5a2ebd64ac76299713d75024dc7cafa0af3a2f5ae95c671b13625", async() => {
                WriteLiteral(@"

                            <div class=""icon-btn-light icon-blue"">
                                <span class=""d-flex align-items-center justify-content-center""><i class=""fas fa-eye""></i></span>
                            </div>
                        ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            BeginWriteTagHelperAttribute();
            WriteLiteral("ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
            WriteLiteral("ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-controller", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 52 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new global::System.InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-impactAnalysisId", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#nullable restore
#line 53 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                                                                                       WriteLiteral(Model.Id);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["impactAnalysisId"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-impactAnalysisId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["impactAnalysisId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 54 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                                                                         WriteLiteral(Model.MetadataId);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataId"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-metadataId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 55 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                                                                    WriteLiteral(Model.MenuKey);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["menuKey"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-menuKey", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["menuKey"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                    </div>
                    <div class=""col pr-0"">
                        <div class=""row d-flex justify-content-between"">
                            <div class=""col-12"">
                                <div class=""row mx-0"">
                                    <div class=""col-12 d-flex flex-row"">
                                        <div class=""row mx-0"">
                                            <div class=""col-auto px-0"">
                                                <span class=""mr-2 secondary-color-text fw-600"">");
#nullable restore
#line (61,97)-(61,184) 61 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                          Write(global::CalreVik.Front.BLL.MVC.HtmlHelpers.HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "labelDescription"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                            </div>
                                            <div class=""col px-0"">
                                                <div");
            BeginWriteAttribute("class", " class=\"", 3916, "\"", 3924, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                    <span>");
#nullable restore
#line (64,77)-(64,98) 64 "C:\TFS\CalreVik2\CalreVik.Front.UI\Areas\Common\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                    Write(Model.Description);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                                </div>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>

</div>

");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisInstanceViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
