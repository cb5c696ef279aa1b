#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/FilterMenu/_SelectedFilterMenuElement.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_FilterMenu__SelectedFilterMenuElement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Search.FullText.FullTextSearchFilterViewModel>
        #nullable disable
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n    <div class=\"mt-2\">\r\n        <div class=\"fullTextFilterHistory d-flex h-100 flex-row px-2\"");
            BeginWriteAttribute("id", " id=\"", 179, "\"", 209, 2);
            WriteAttributeValue("", 184, "tag_", 184, 4, true);
#nullable restore
#line 5 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\FilterMenu\_SelectedFilterMenuElement.cshtml"
WriteAttributeValue("", 188, Model.FilterIdByType, 188, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-elementId=\"");
#nullable restore
#line 5 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\FilterMenu\_SelectedFilterMenuElement.cshtml"
                                                                                    Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n            <span class=\"fullTextFilterHistoryLabel mr-2\">\r\n                ");
#nullable restore
#line 7 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\FilterMenu\_SelectedFilterMenuElement.cshtml"
           Write(Model.FilterName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n            <i");
            BeginWriteAttribute("id", " id='", 376, "'", 409, 2);
            WriteAttributeValue("", 381, "delete_", 381, 7, true);
#nullable restore
#line 9 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\FilterMenu\_SelectedFilterMenuElement.cshtml"
WriteAttributeValue("", 388, Model.FilterIdByType, 388, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-elementId=\"");
#nullable restore
#line 9 "C:\Work\TestMeta\CalreVikWebApp\CalreVikWebApp\Views\FilterMenu\_SelectedFilterMenuElement.cshtml"
                                                                                                                 Write(Model.FilterId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" class=\"fas fa-times guidedSearchFilter removeFilter pt-1\"></i>\r\n        </div>\r\n    </div>");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Search.FullText.FullTextSearchFilterViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
