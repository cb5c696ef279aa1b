#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_FilterMenu__SelectedFilterMenuElement), "mvc.1.0.view", "/Views/FilterMenu/_SelectedFilterMenuElement.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using global::Microsoft.AspNetCore.Html;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
    #line default
    using global::Kendo.Mvc
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::Kendo.Mvc.UI
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::Kendo.Mvc.UI.Fluent
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.BLL.Core
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.BLL.Services
    #nullable disable
    ;
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers
    #nullable disable
    ;
    #nullable restore
    #line default
    #nullable disable
    #nullable restore
    #line default
    using global::CalreVik.Front.UI
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.Front.UI.Models
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::CalreVik.Front.UI.Models.Search.FullText
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Collections.Generic
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Linq
    #nullable disable
    ;
    #nullable restore
    #line default
    using global::System.Threading.Tasks
    #nullable disable
    ;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/FilterMenu/_SelectedFilterMenuElement.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_FilterMenu__SelectedFilterMenuElement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Search.FullText.FullTextSearchFilterViewModel>
    #nullable disable
    {
        #line hidden
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n    <div class=\"mt-2\">\r\n        <div class=\"fullTextFilterHistory d-flex h-100 flex-row align-items-center px-2\"");
            BeginWriteAttribute("id", " id=\"", 198, "\"", 228, 2);
            WriteAttributeValue("", 203, "tag_", 203, 4, true);
#nullable restore
#line 3 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
WriteAttributeValue("", 207, Model.FilterIdByType, 207, 21, false);

#line default
#line hidden
            #nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-elementId=\"");
#nullable restore
#line 3 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
                                                                                                                                               Write(Model.FilterId);

#line default
#line hidden
            #nullable disable
            WriteLiteral("\" data-elementName=\"");
#nullable restore
#line 3 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
                                                                                                                                                                         Write(Model.FilterName);

#line default
#line hidden
            #nullable disable
            WriteLiteral("\">\r\n            <span class=\"fullTextFilterHistoryLabel mr-2\">\r\n                ");
#nullable restore
#line 5 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
           Write(Model.FilterName);

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n            </span>\r\n            <i");
            BeginWriteAttribute("id", " id='", 432, "'", 465, 2);
            WriteAttributeValue("", 437, "delete_", 437, 7, true);
#nullable restore
#line 7 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
WriteAttributeValue("", 444, Model.FilterIdByType, 444, 21, false);

#line default
#line hidden
            #nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-elementId=\"");
#nullable restore
#line 7 "/.azure/aspnetcorewebapp-0f17c2ff-ff35-41a6-a89c-3f785cf32f35/CalreVik.Front.UI/Views/FilterMenu/_SelectedFilterMenuElement.cshtml"
                                                                                                                Write(Model.FilterId);

#line default
#line hidden
            #nullable disable
            WriteLiteral("\" class=\"fas fa-times removeFilter pt-0\"></i>\r\n        </div>\r\n    </div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Search.FullText.FullTextSearchFilterViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
