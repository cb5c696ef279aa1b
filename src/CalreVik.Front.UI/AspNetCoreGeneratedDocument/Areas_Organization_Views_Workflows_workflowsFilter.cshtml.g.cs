#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Organization_Views_Workflows_workflowsFilter), "mvc.1.0.view", "/Areas/Organization/Views/Workflows/workflowsFilter.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using Kendo.Mvc.UI;

    #line default
    using Kendo.Mvc.UI.Fluent;

    #line default
    using CalreVik.Contracts;

    #line default

    #line default

    #line default

    #line default

    #line default
    using CalreVik.Front.BLL.MVC.Models;

    #line default
    using CalreVik.Front.BLL.MVC.TagHelpers;

    #line default
    using CalreVik.Front.UI;

    #line default
    using Microsoft.AspNetCore.Mvc;

    #line default
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    using Microsoft.AspNetCore.Razor.TagHelpers;

#nullable restore
#line 1 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#nullable restore
#line 1 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.BLL.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.BLL.Services.Security;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 38 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 39 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 40 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 41 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 42 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 43 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 44 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 45 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 46 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 48 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 50 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Organization/Views/Workflows/workflowsFilter.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Organization_Views_Workflows_workflowsFilter : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "workflowManagement", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelFilterWorkflow", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "labelFilterType", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "OrganizationWorkflow");

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");

            WriteLiteral("\r\n");

            WriteLiteral("\r\n");
            Write(
#nullable restore
#line 10 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
          await Html.PartialAsync("Popins/_SummaryPopin")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"container\" class=\"col-11 px-0 page-content-container\">\r\n\r\n        <div id=\"page-header\" class=\"page-detail page-content-row\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <h1 class=\"d-flex align-items-center\">\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a07698", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 14 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("Organization_Workflow");

#line default
#line hidden
#nullable disable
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
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a09445", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 15 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 15 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"workflowFilterContent\" class=\"flex-fill\">\r\n            <div class=\"row d-flex justify-content-center\">\r\n                <div class=\"col-11 filter\">\r\n                    <div class=\" filter-workflows-container\">\r\n                        <div class=\"filter-workflow d-flex flex-row justify-content-between align-items-center\">\r\n                            <label>\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a011874", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 28 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("UI.Organization.Workflow");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 28 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </label>\r\n                            ");
            Write(
#nullable restore
#line 30 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
                       Html.Kendo().DropDownTree()
                           .AutoWidth(true)
                           .Name("WorkflowDropdownTree")
                           .HtmlAttributes(new { style = "width: 100%" })
                           .CheckAll(true)
                           .AutoClose(false)
                           .DataTextField("Text")
                           .DataValueField("Value")
                           .Checkboxes(checkboxes => checkboxes.Name("checkedWorkflow").CheckChildren(false))
                           .Events(e => e.Change("WorkflowTreeChange"))
                           .DataSource(dataSource => dataSource.Read(read =>
                            {
                                read.Action("WorkflowFilter", "WorkflowsFilter", new { Area = "Organization" })
                                    .Data("filterByMetadataTypeForThree");
                            }))

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                        </div>\r\n                        <div class=\"filter-metadataType d-flex flex-row justify-content-between align-items-center\">\r\n                            <label>\r\n                                ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a015483", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 48 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("UI.Organization.Workflow");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 48 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            </label>\r\n                            ");
            Write(
#nullable restore
#line 50 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
                       Html.Kendo().DropDownTree()
                           .AutoWidth(true)
                           .Name("MetadataTypeDropdownTree")
                           .HtmlAttributes(new { style = "width: 100%" })
                           .Events(e => e.Change("MetadataTypeTreeChange"))
                           .CheckAll(true)
                           .AutoClose(false)
                           .DataTextField("Text")
                           .DataValueField("Value")
                           .Checkboxes(checkboxes => checkboxes.Name("checkedMetadataType").CheckChildren(false))
                           .Events(e => e.Change("MetadataTypeTreeChange"))
                           .DataSource(dataSource => dataSource.Read(read => read.Action("MetadataTypeFilter", "WorkflowsFilter", new { Area = "Organization" })
                                .Data("filterByWorkflow")))

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\r\n                        </div>\r\n                        <div class=\"buttons-action\">\r\n                            <button class=\"filter-workflow-apply fixed valid-filter\">\r\n                                <i class=\"fa fa-check-circle\"></i>\r\n                                <span>\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a019275", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 70 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 70 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_3.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                </span>\r\n                            </button>\r\n                            <button class=\"filter-workflow-cancel fixed\">\r\n                                <i class=\"fas far fa-window-close\"></i>\r\n                                <span>\r\n                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "37158ae4265f02bcec8779902f14598aaffbe8fd7894201bf2a84e96c8fe31a021529", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 78 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 78 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_4.Value;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                </span>\r\n                            </button>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"row mx-0 d-flex justify-content-center h-100\">\r\n                <div id=\"workflowFilterResult\" class=\"col-12 px-0 h-100\"></div>\r\n                \r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    var url = window.location.pathname.split('/');\r\n    if (url[1] == \"Organization\" && url[2] == \"WorkflowsFilter\" && url[3] == \"MetadataInstancesByWorkflow\") {\r\n        var filter = $('.filter');\r\n        filter[0].setAttribute('style', 'display: none;');\r\n    }\r\n\r\n    // three view workflow change\r\n    function WorkflowTreeChange()\r\n    {\r\n        //if workflow not selected items refresh data source\r\n        if (workflowTree.value().length === 0)\r\n        {\r\n            workflowTree.dataSource.read();\r\n        }\r\n        //if metadata type not selected items refres");
            WriteLiteral(@"h
        if (metadataTypeTree.value().length === 0)
        {
            metadataTypeTree.dataSource.read();
        }
    }


    // three view METADATA TYPE  change
    function MetadataTypeTreeChange()
    {
        //if workflow not selected items refresh data source
        if (workflowTree.value().length === 0)
        {
            workflowTree.dataSource.read();
        }
        //if metadata type not selected refresh data source
        if (metadataTypeTree.value().length === 0)
        {
            metadataTypeTree.dataSource.read();
        }
    }

    //filter dropdown three workflow by workflow selected
    function filterByMetadataTypeForThree()
    {
        var metadataTypesId = [];
        if (typeof metadataTypeTree !== ""undefined"")
        {
            var selectItems = metadataTypeTree.value();
            for (var i = 0; i < selectItems.length; i++)
            {
                metadataTypesId.push(Number(selectItems[i]));
            }
        }
");
            WriteLiteral("        return { metadataTypesId: metadataTypesId };\r\n    }\r\n\r\n    // Filter dropdown three workflow by meta data type selected\r\n    function filterByWorkflow()\r\n    {\r\n        if (typeof workflowTree !== \"undefined\")\r\n        {\r\n            var workflowsId = [];\r\n            var selectItems = workflowTree.value();\r\n            for (var i = 0; i < selectItems.length; i++)\r\n            {\r\n                workflowsId.push(Number(selectItems[i]));\r\n            }\r\n\r\n            return { workflowsId: workflowsId };\r\n        }\r\n        return {};\r\n    }\r\n\r\n    //filter data grid\r\n    function filterByMetadataType(workflowId)\r\n    {\r\n        if (typeof metadataTypeTree !== \"undefined\")\r\n        {\r\n            var metadataTypesId = [];\r\n            var selectItems = metadataTypeTree.value();\r\n\r\n            for (var i = 0; i < selectItems.length; i++)\r\n            {\r\n                metadataTypesId.push(Number(selectItems[i]));\r\n            }\r\n            var parameters = { workflowId: workflowId, metadataTypesId: met");
            WriteLiteral(@"adataTypesId };
            return parameters;
        }
        else
        {
            return {};
        }
    }

    function generateParameter()
    {
        var filterByWorkflow = [];
        var selectItemsWorkflow = workflowTree.value();
        for (var i = 0; i < selectItemsWorkflow.length; i++)
        {
            filterByWorkflow.push(Number(selectItemsWorkflow[i]));
        }
        var filterByMetadataType = [];
        var selectItemsMetadataType = metadataTypeTree.value();
        for (var i = 0; i < selectItemsMetadataType.length; i++)
        {
            filterByMetadataType.push(Number(selectItemsMetadataType[i]));
        }

        var parameter = {
            workflowsId: filterByWorkflow,
            metadataTypesId: filterByMetadataType
        }

        return parameter;
    }

    // Call ajax and display template
    function loadInstance()
    {
        var parameter = generateParameter();
        var url = '");
#nullable restore
#line 207 "C:\PATH_MASTER\ZALDATIX-CONTROL-MasterClient\src\CalreVik.Front.UI\Areas\Organization\Views\Workflows\workflowsFilter.cshtml"
              Write(Url.Action("GetWorkflow", "WorkflowsFilter", new { Area = "Organization" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';

        $.ajax({
            type: ""POST"",
            url: url,
            data: parameter,
            dataType: ""html"",
            beforeSend: function()
            {
                showSpinner();

            },
            complete: function()
            {
                hideSpinner();
            },
            success: function(result)
            {
                $(""#workflowFilterResult"").html(result);
            },
            error: function(result, status, error)
            {
                console.log(""error"");
            }
        });
    }


    // LOAD DOCUMENT
    $(document)
        .ready(
            function ()
            {
                //Define global var for simplicity code
                workflowTree = $(""#WorkflowDropdownTree"").data(""kendoDropDownTree"");
                metadataTypeTree = $(""#MetadataTypeDropdownTree"").data(""kendoDropDownTree"");
                //Select all data for first call
                workflowTree.one(""d");
            WriteLiteral(@"ataBound"",
                    function()
                    {
                        this.value(this.dataSource.data()
                            .map(function(d)
                            {
                                return d.Value;
                            }));
                    });
                metadataTypeTree.one(""dataBound"",
                    function()
                    {
                        this.value(this.dataSource.data().map(function(d)
                        {
                            return d.Value;
                        }));
                    });
                //First call for return all metadata instance by workflow
                loadInstance();
                $("".filter-workflow-apply"")
                    .on(""click"",
                        function()
                        {
                            loadInstance();
                        });

                $("".filter-workflow-cancel"")
                    .on(""click"",
");
            WriteLiteral("                        function()\r\n                        {\r\n                            loadInstance();\r\n                        });\r\n            });\r\n</script>");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
