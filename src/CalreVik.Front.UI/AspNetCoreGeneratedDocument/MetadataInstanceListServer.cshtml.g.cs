#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_Metadata_MetadataInstanceListServer), "mvc.1.0.view", "/Areas/AdvancedModule/Views/Metadata/MetadataInstanceListServer.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line 1 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using System;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using System.Collections.Generic;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 6 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 7 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 9 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 10 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 11 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Abstractions;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 12 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 13 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 14 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 16 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Framework.DependencyInjection;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 17 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 19 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 20 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 21 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 22 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Framework.Exceptions;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 23 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 24 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 26 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 27 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.Authentication;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 28 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 29 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 30 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 31 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 32 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 33 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 35 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 1 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Models.Shared;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Areas.AdvancedModule.Models;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Models.Shared.Tooltip;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 5 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using CalreVik.Front.UI.Models.Shared.Dialogs;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 6 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
    #nullable disable
#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/Metadata/MetadataInstanceListServer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_Metadata_MetadataInstanceListServer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createMetadataInstance"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Metadata", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "MetadataInstanceCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("metadataInstanceCreate wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0649
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        #pragma warning restore 0649
        private string __tagHelperStringValueBuffer;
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
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 8 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
  
    ViewBag.ActiveMenuPath = Model.MenuKey;
    ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "AdvancedModuleMetadataInstancesList");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
<div class=""row d-flex justify-content-center"">
    <div id=""container"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <div class=""col-12 px-0 d-flex flex-row"">
                    <div class=""col-9 pt-2 pl-0"">
                        <h1>
                            ");
#nullable restore
#line 18 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                       Write(Html.Raw(Model.TypeIcon));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataTypePicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "dfbe11a5457077217c945a3d4bbdf67ac740ae4e6b27d9894875252c1f9e41d38268", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper);
#nullable restore
#line 19 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId = Model.MetadataType.Id;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("metadataTypeId", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line 20 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                       Write(Model.MetadataType.InternalName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                        <div id=\"MetadataTypeDescription\" class=\"infos cut-multiline-text-3 float-left\">");
#nullable restore
#line 22 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                                                                   Write(Model.MetadataType.InternalDescription);

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
#nullable restore
#line 23 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                        TooltipViewModel tooltipModel = new TooltipViewModel()
                        {
                            Text = Model.MetadataType.InternalDescription,
                            Id = "MetadataTypeDescription",
                            Position = TooltipPosition.Top
                        };

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
#nullable restore
#line 29 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                   Write(await Html.PartialAsync("~/Views/Shared/Tooltip/_Tooltip.cshtml", tooltipModel));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                    </div>
                    <div class=""col-3 pr-0"">
                        <div class=""buttons-action pr-0"">
                            <div class=""wrapperBtnTop"" id=""usergridsave"">
                                <div class=""iconBtn-green"">
                                    <div class=""tooltipText"">");
#nullable restore
#line 34 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n");
#nullable restore
#line 38 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                             if (Model.HaveEditionRight)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dfbe11a5457077217c945a3d4bbdf67ac740ae4e6b27d9894875252c1f9e41d312884", async() => {
                WriteLiteral("\r\n                                    <div class=\"iconBtn-blue\">\r\n                                        <div class=\"tooltipText\">");
#nullable restore
#line 41 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                            Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                    </div>\r\n                                ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            BeginWriteTagHelperAttribute();
            WriteLiteral("AdvancedModule");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#nullable restore
#line 37 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                                                                      WriteLiteral(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 45 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 47 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                            if (Model.AbleToDelete)
                            {
                                DialogViewModel deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteMetadataInstances"), new List<DialogActionViewModel>()
                                {
                                    new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteMetadataInstances", false)
                                }, "confirmDeleteDialog", true, 550, 300, null);

#line default
#line hidden
#nullable disable
#nullable restore
#line 53 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                           Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <div class=\"wrapperBtnTop disableBtn\" onclick=\"showDialog('");
#nullable restore
#line 55 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                                                 Write(deleteDialogModel.PopInName);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"')"" id=""delete-metadata-instances"">
                                    <div class=""iconBtn-dark"">
                                        <div class=""tooltipText"">");
#nullable restore
#line 57 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                            Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n");
#nullable restore
#line 60 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                            <div class=""wrapperBtnTop disableBtn"" id=""export"">
                                <div class=""iconBtn-purple mr-0"">
                                    <div class=""tooltipText"">");
#nullable restore
#line 63 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                        Write(Html.Translation("Generic.Labels", "Export"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-file-export""></i></span>
                                </div>
                            </div>


                        </div>
                    </div>
                </div>
            </div>
        </div>

        <script>
            function parameterExportClose() {
                this.refresh();
            }
        </script>
        ");
#nullable restore
#line 79 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
   Write(Html.Kendo().Window().Name("popInExport").HtmlAttributes(new { id = "popInExport" }).LoadContentFrom("PopInExport", "Export", new { area = "Common", actEntityId = Model.MetadataType.Id }).Modal(true).Title(TranslationProvider.GetLabel("PopInParameterExport", "titlePopin")).Events(e => { e.Close("parameterExportClose"); }).Draggable(false).Pinned(false).Visible(false).Width("600"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n        <div class=\"col-12 gridContainer fullHeightTabstrip\" id=\"metadataInstanceList\">\r\n            <div id=\"");
#nullable restore
#line 83 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                Write("metadataInstances" + Model.MetadataType.Id.ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral(@"""></div>
        </div>

        <script>
            var columns = [];

            //WARNING : let script after body
            $(document).ready(function () {
                DefineHeightContent('#container', '#metadataInstanceList')
                DefineTabstripWithGridHeight();
");
            WriteLiteral("                    $(window)\r\n                        .resize(function () {\r\n                            DefineHeightContent(\'#container\', \'#metadataInstanceList\')\r\n                            DefineTabstripWithGridHeight();\r\n                        });\r\n\r\n\r\n                // Generate all columns for the grid\r\n                var activeWorkflow = \'");
#nullable restore
#line 100 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                  Write(Model.HasActiveWorkflow);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"' === ""True"";
                // Generate the grid
                createGrid('");
#nullable restore
#line 102 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                       Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', ");
#nullable restore
#line 102 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                            Write(Json.Serialize(Model.Fields));

#line default
#line hidden
#nullable disable
            WriteLiteral(", activeWorkflow, ");
#nullable restore
#line 102 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                                                                          Write(Json.Serialize(Model.States));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                    \'");
#nullable restore
#line 103 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowCreationUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                    \'");
#nullable restore
#line 104 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowCreationTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                    \'");
#nullable restore
#line 105 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowUpdateUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                    \'");
#nullable restore
#line 106 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowUpdateTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\"\r\n                );\r\n\r\n                var gridName = \"#metadataInstances\" + ");
#nullable restore
#line 109 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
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

                $(""#export"").click(function () {
                    // If there is no selected element, disable the button for the export method of selected elements
                    var selectedElements = $(""#metadataInstances"" + metadataTypeId).data(""kendoGrid"").select();
                    if (selectedElements.length === 0) {
                        $('input[id=ExtractSelectedMetadata]').attr(""disabled"", true);
                    }

                    //Show pop-in
                    $(""#popInExport"").data(""kendoWindow"").center().open();

                });
");
            WriteLiteral(@"                    $(""#usergridsave"")
                        .on(""click"",
                            function () {
                                DynamicGrid.saveOption();
                            });
            });

            ////masked button delete if no items selected
            function onChangeMetadataInstance() {
");
#nullable restore
#line 135 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                    if (Model.AbleToDelete)
                    {

#line default
#line hidden
#nullable disable
                WriteLiteral("                ");
#nullable restore
#line 136 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
           Write(Html.Raw("DisabledWrappedButtonGrid($(\"#metadataInstances\" + metadataTypeId), $(\"#delete-metadata-instances\"));"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 137 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"            }
        </script>

        <script type=""text/javascript"">
            var metadataTypeId = '");
#nullable restore
#line 141 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                             Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlSaveUserGridOption = \'");
#nullable restore
#line 142 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                            Write(Url.Action("SaveUSerGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadUserGridOption = \'");
#nullable restore
#line 143 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                            Write(Url.Action("LoadUserGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadingGridData = \"");
#nullable restore
#line 144 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                                        Write(Url.Action("GetMetadataInstancesListServer", "Metadata", new { area = "AdvancedModule", metadataTypeId = Model.MetadataType.Id }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""";

            function ConfirmDeleteMetadataInstances() {
                var grid = $(""#metadataInstances"" + metadataTypeId).data(""kendoGrid"");

                var selectedElements = grid.select();
                var items = [];
                for (var i = 0; i < selectedElements.length; i++) {
                    var item = grid.dataItem(selectedElements[i]);
                    items.push(item.Id);
                }

                var request = { selectedItems: items };
                $.ajax({
                    type: ""POST"",
                    url: """);
#nullable restore
#line 158 "D:\Dev\CalreVik\CalreVik.UI\Areas\AdvancedModule\Views\Metadata\MetadataInstanceListServer.cshtml"
                     Write(Url.Action("MetadataInstancesDelete", "Metadata", new { area = "AdvancedModule" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                    data: request,
                    dataType: ""json"",
                    success: function (result) {
                        loadNotification(result.notifications);
                        grid.clearSelection();
                        setTimeout(function () { DynamicGrid.grid.dataSource.read(); }, 1000);
                    },
                    error: function (result, status, error) {
                        loadNotification(result);
                        setTimeout(function () { DynamicGrid.grid.dataSource.read(); }, 1000);
                    }
                });
            }

           
        </script>
    </div>
</div>

");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public  Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public  Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public  Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public  Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public  Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
