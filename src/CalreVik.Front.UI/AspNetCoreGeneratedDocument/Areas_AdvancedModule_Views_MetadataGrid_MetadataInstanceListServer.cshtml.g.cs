[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_MetadataGrid_MetadataInstanceListServer), "mvc.1.0.view", "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc.UI;
#nullable restore
#line 1 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"

#line default
#line hidden
#nullable disable
    using CalreVik.Front.UI;
#nullable restore
#line 3 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
using CalreVik.BLL.Services.Meta.MetadataInstances;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Metadata;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Export;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_MetadataGrid_MetadataInstanceListServer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", "title-picture", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createMetadataInstance"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("metadataInstanceCreate submenu-btn d-flex align-items-center"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 10 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
  
    ViewBag.ActiveMenuPath = Model.MenuKey;
    ViewBag.Title = Html.PageTitle("AdvancedModuleMetadataInstancesList");

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"container\" class=\"col-11 px-0 page-content-container\">\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n\r\n                ");
#nullable restore
#line 19 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
           Write(Html.HiddenFor(m => m.ActiveLanguageId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                ");
#nullable restore
#line 20 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
           Write(Html.HiddenFor(m => m.ActiveDomainId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                <div class=\"col-12 px-0 d-flex flex-row\" id=\"metadata-grid\">\r\n                    <div class=\"col-9 pt-2 pl-0\">\r\n                        <h1 class=\"d-flex align-items-center\">\r\n                            ");
#nullable restore
#line 24 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                       Write(Html.Raw(Model.TypeIcon));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataTypePicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "24262860272db4b7c0975ead2e432d1382f72d273ac41b8484348a372b654cc89344", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper);
#nullable restore
#line 25 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId = Model.MetadataType.Id;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("metadataTypeId", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.Class = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line 26 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                       Write(Model.MetadataType.InternalName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n");
#nullable restore
#line 28 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                        if (!string.IsNullOrEmpty(Model.MetadataType.InternalDescription))
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <div id=\"MetadataTypeDescription\" class=\"cut-multiline-text-3 float-left kendo-label-tooltip mt-3\" data-tooltip=\"");
#nullable restore
#line 29 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                                                                Write(Model.MetadataType.InternalDescription);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">");
#nullable restore
#line 29 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                                                                                                                        Write(Model.MetadataType.InternalDescription);

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
#nullable restore
#line 30 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </div>\r\n                    <div class=\"col-3 pr-0\">\r\n                        <div class=\"row m-0\">\r\n                            <div class=\"col-12 buttons-action pr-0\">\r\n\r\n                                ");
#nullable restore
#line 36 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                           Write(await Html.PartialAsync("~/Areas/AdvancedModule/Views/MetadataGrid/_DomainsSelectorMetadataInstanceListServer.cshtml", Model.DomainSelector));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                                ");
#nullable restore
#line 38 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                           Write(Html.Kendo()
                                .Window()
                                .Name("confirm-save-user-grid-option")
                                .Title(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "headerSaveUserGridOptionDialog"))
                                .Modal(true)
                                .LoadContentFrom("ConfirmSaveUserGridOption", "MetadataGrid", new { area = "AdvancedModule" })
                                .Draggable(false)
                                .Pinned(false)
                                .Width(700)
                                .Visible(false)
                                .Actions(actions => actions.Clear().Close())
                                .Events(events => events.Open("openTelerikPopIn").Close("closeTelerikPopIn")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                                <div class=\"wrapperBtnTop\" id=\"user-grid-save\">\r\n                                    <div class=\"icon-btn-light icon-green kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 49 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                      Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                        <span><i class=\"far fa-save\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n\r\n\r\n                                <div id=\"reset-grid-options-container\" class=\"wrapperBtn \">\r\n                                    <div class=\"icon-btn-light icon-orange kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 56 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                        Write(Html.Translation("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "resetGridoptionsButtonTooltipLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\"><i class=\"fa-regular fa-rotate-left\"></i></span>\r\n                                    </div>\r\n                                    <ul class=\"dropdown-contextual-menu item-shadow border-distinct-item dropdown dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n                                        <li id=\"last-save-user-grid-options\" style=\"display:none;\" onclick=\"resetGridWithOptionsSaved()\">\r\n                                            <span>");
#nullable restore
#line 59 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                             Write(Html.Translation("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "resetGridOptionsLastSaveButtonLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                        </li>\r\n                                        \r\n                                        <li id=\"basic-user-grid-options\"  onclick=\"resetGridWithBasicOptions()\">\r\n                                            <span>");
#nullable restore
#line 63 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                             Write(Html.Translation("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "resetGridOptionsBasicDisplayButtonLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                        </li>
                                    </ul>
                                </div>

                                <div id=""more-actions-btn"" class=""wrapperBtn "">
                                    <div class=""icon-btn-light kendo-button-tooltip"" data-tooltip=""");
#nullable restore
#line 68 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                              Write(Html.Translation("Generic.Labels", "moreActionsBtnLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\">\r\n                                        <span class=\"d-flex align-items-center justify-content-center\"><i class=\"fa-regular fa-ellipsis iconLg \"></i></span>\r\n                                    </div>\r\n                                    <ul class=\"dropdown-contextual-menu item-shadow border-distinct-item dropdown dropdown-menu dropdown-menu-right\" aria-labelledby=\"dropdownMenuButton\" x-placement=\"bottom-start\" style=\"position: absolute; transform: translate3d(0px, 35px, 0px); top: 0px; left: 0px; will-change: transform;\">\r\n");
#nullable restore
#line 71 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                          if (Model.HaveEditionRight)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            <li>\r\n                                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "24262860272db4b7c0975ead2e432d1382f72d273ac41b8484348a372b654cc820412", async() => {
                WriteLiteral("\r\n                                                    <i class=\"far fa-plus-circle\"></i>\r\n                                                    <span>");
#nullable restore
#line 77 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                     Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span>\r\n                                                ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 76 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                             WriteLiteral("AdvancedModule");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 76 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                                                   WriteLiteral("Metadata");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-controller", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 76 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                                                                                 WriteLiteral("MetadataInstanceCreate");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-action", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#nullable restore
#line 76 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                                                                                                                                            WriteLiteral(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                            </li>\r\n");
#nullable restore
#line 80 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                        }

#line default
#line hidden
#nullable disable

#nullable restore
#line 82 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                          if (Model.AbleToDelete)
                                        {
                                            DeleteMetadataModel deleteModel = new DeleteMetadataModel
                                            {
                                                DeletionMode = MetadataDeletionMode.AdvancedModuleList
                                            };

#line default
#line hidden
#nullable disable
#nullable restore
#line 89 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                       Write(await Html.PartialAsync("~/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml", deleteModel));

#line default
#line hidden
#nullable disable
#nullable restore
#line 90 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 93 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                          if (Model.AbleToTransfer)
                                        {

#line default
#line hidden
#nullable disable
#nullable restore
#line 95 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                       Write(Html.Kendo()
                                            .Window()
                                            .Name("confirm-transfer-domain")
                                            .Title(TranslationProvider.GetLabel("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "headerTransferDomainDialog"))
                                            .Modal(true)
                                            .LoadContentFrom("ConfirmTransferDomain", "MetadataGrid", new { area = "AdvancedModule", metadataId = Model.MetadataType.Id })
                                            .Draggable(false)
                                            .Pinned(false)
                                            .Width(600)
                                            .Visible(false)
                                            .Actions(actions => actions.Clear().Close())
                                            .Events(events => events.Open("openTelerikPopIn").Close("closeTelerikPopIn")));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                            <li id=""domain-transfer"">
                                                <i class=""far fa-right-left-large""></i>
                                                <span>");
#nullable restore
#line 106 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                 Write(Html.Translation("UI.AdvancedModule.UIAdvancedModuleMetadataInstanceList", "transferDomainButtonLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n\r\n                                            </li>\r\n");
#nullable restore
#line 109 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 111 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                          if (Model.HaveEditionRight
                                          || Model.AbleToDelete
                                          || Model.AbleToTransfer)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            <li><hr class=\"dropdown-divider\"></li>\r\n");
#nullable restore
#line 115 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                        <!-- Export action -->\r\n                                        ");
#nullable restore
#line 118 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                   Write(await Html.PartialAsync("~/Areas/Common/Views/Export/_PopInContainer.cshtml", new ExportPopinViewModel(){
                                              DisplayExportButton = true,
                                              OriginEntityId = Model.MetadataType.Id.Value,
                                              ExportContextKey = "AdvancedModuleGrid"
                                        }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                        
                                    </ul>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>

        <div class=""col-12 gridContainer border-distinct-item mt-0 flex-fill"" id=""metadataInstanceList"">

            <div");
            BeginWriteAttribute("id", " id=\"", 11151, "\"", 11202, 1);
#nullable restore
#line 129 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
WriteAttributeValue("", 11156, string.Concat("metadataInstances",Model.MetadataType.Id.ToString()), 11156, 46, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></div>\r\n        </div>\r\n\r\n        <script>\r\n             var columns = [];\r\n\r\n             //WARNING : let script after body\r\n             $(document).ready(function () {\r\n                $(window)\r\n                    .resize(function () {\r\n                        defineHeightForGridScrollable();\r\n                    });\r\n                defineHeightForGridScrollable();\r\n\r\n\r\n                 // Generate all columns for the grid\r\n                 var activeWorkflow = \'");
#nullable restore
#line 141 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                   Write(Model.HasActiveWorkflow);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' === \"True\";\r\n                 // Generate the grid\r\n                 createGrid(\'");
#nullable restore
#line 143 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                        Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', ");
#nullable restore
#line 143 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                           Write(Json.Serialize(Model.Fields));

#line default
#line hidden
#nullable disable
            WriteLiteral(", activeWorkflow, ");
#nullable restore
#line 143 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                                                                              Write(Json.Serialize(Model.States));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                     \'");
#nullable restore
#line 144 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                 Write(Model.MetadataType.ShowCreationUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 145 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                 Write(Model.MetadataType.ShowCreationTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 146 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                 Write(Model.MetadataType.ShowUpdateUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 147 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                 Write(Model.MetadataType.ShowUpdateTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\"\r\n                 );\r\n\r\n                 var gridName = \"#metadataInstances\" + ");
#nullable restore
#line 150 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                   Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(@";
                 // Hide column menu for select column
                 $(gridName + ' .k-header-column-menu').eq(0).hide();

                 // Affect grid, before loading grid options
                 DynamicGrid.name = gridName;
                 DynamicGrid.grid = $(""#metadataInstances"" + metadataTypeId).data(""kendoGrid"");
                 DynamicGrid.loadOption();

                 $(""#user-grid-save"")
                     .on(""click"",
                         function () {
                             var window = $(""#confirm-save-user-grid-option"").data(""kendoWindow"");
                             window.center().open();
                     });

                 $(""#domain-transfer"")
                     .on(""click"",
                         function () {
                             if ($(this).hasClass(""submenu-item-disable""))
                             {
                                 return;
                             }
                             var window = $(""#confirm-transfer-domain"")");
            WriteLiteral(@".data(""kendoWindow"");
                             window.center().open();
                     });
             });

             function closeUserGridOptionWindow() {
                 var window = $(""#confirm-save-user-grid-option"").data(""kendoWindow"");
                 window.close();
             }

             function closeTransferDomainWindow() {
                 var window = $(""#confirm-transfer-domain"").data(""kendoWindow"");
                 window.close();
             }

             ////masked button delete if no items selected
             function onChangeMetadataInstance() {
                 var gridName = ""#metadataInstances"" + ");
#nullable restore
#line 186 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                   Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n");
#nullable restore
#line 189 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                  if (Model.AbleToDelete)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("manageDeleteButtonAccess(gridName);\r\n");
#nullable restore
#line 191 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 193 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                  if (Model.AbleToTransfer)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("manageTransferButtonAccess(gridName);\r\n");
#nullable restore
#line 195 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"            }

             function manageDeleteButtonAccess(gridName) {
                 var grid = $(gridName).data(""kendoGrid"");
                 var selectedElements = grid.select();
                 var enableBtn = selectedElements.length > 0 ? true : false;

                 for (var i = 0; i < selectedElements.length; i++) {
                     var item = grid.dataItem(selectedElements[i]);
                     if (!item.IsDeletable) {
                         enableBtn = false;
                         break;
                     }
                 }

                 $('#delete-metadata').toggleClass(""submenu-item-disable"", !enableBtn)
             }

             function manageTransferButtonAccess(gridName) {
                 var grid = $(gridName).data(""kendoGrid"");
                 var selectedElements = grid.select();
                 var enableBtn = selectedElements.length > 0 ? true : false;

                 for (var i = 0; i < selectedElements.length; i++) {
       ");
            WriteLiteral(@"              var item = grid.dataItem(selectedElements[i]);
                     if (!item.IsTransferable) {
                         enableBtn = false;
                         break;
                     }
                 }

                 $('#domain-transfer').toggleClass(""submenu-item-disable"", !enableBtn)

             }

             function confirmTransferDomain(transferDomainId) {
                 showSpinner();
                 var grid = $(""#metadataInstances"" + ");
#nullable restore
#line 227 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                                Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(@").data(""kendoGrid"");
                 var selectedElements = grid.select();

                 var items = [];

                 for (var i = 0; i < selectedElements.length; i++) {
                     var item = grid.dataItem(selectedElements[i]);
                     items.push(item.Id);
                 }

                 var parameters = {
                     metadataIds: items,
                     domainId: transferDomainId
                 };
                 $.ajax({
                     type: ""POST"",
                      url: """);
#nullable restore
#line 242 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                       Write(Url.Action("TransferSelectedMetadataToDomain", "MetadataGrid", new { area = "AdvancedModule"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                     data: parameters,
                    success: function (result) {
                        loadNotification(result.Notifications);
                         setTimeout(() => {

                            grid.dataSource.page(1);
                            grid.dataSource.read();
                            grid.refresh();
                         }, 500);
                     },
                     complete: function(){
                         closeTransferDomainWindow();
                         hideSpinner();
                     }
                 });
             }

        </script>

        <script type=""text/javascript"">
            var metadataTypeId = '");
#nullable restore
#line 264 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                             Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlSaveUserGridOption = \'");
#nullable restore
#line 265 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                            Write(Url.Action("SaveUSerGridOption", "ProfileUser", new { area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadUserGridOption = \'");
#nullable restore
#line 266 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                              Write(Url.Action("LoadUserGridOption", "ProfileUser", new { area = "Common"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadingGridData = \"");
#nullable restore
#line 267 "D:\Developpement\ms-live\CalreVik.Front\Areas\AdvancedModule\Views\MetadataGrid\MetadataInstanceListServer.cshtml"
                                          Write(Url.Action("GetMetadataInstancesListServer", "MetadataGrid", new { area = "AdvancedModule", metadataTypeId = Model.MetadataType.Id }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n\r\n\r\n\r\n\r\n        </script>\r\n    </div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
