/*
 * Renders a grid of connection technology cards; clicking a card loads that technology's parameter
 * form into the page. A Kendo ListView named "technology-list" fetches its items over Ajax from
 * GetConnectionTechnologies on ConnectivityConnection. It draws each item with the client template
 * whose id is "template". Each card's onclick passes its TechnologyId to the inline
 * technologyClick function. That function sends a GET to GetAllParametersForTechnology and puts
 * the returned HTML into #parameters-container, replacing what was there.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionTechnology), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionTechnology.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Fluent;
    using global::System.Threading.Tasks;
    using global::System.Collections.Generic;
    using global::Kendo.Mvc.UI;
    using global::Kendo.Mvc.UI.Fluent;
    #nullable restore
using CalreVik.Front.UI.Areas.Import.Models.Connection;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionTechnology.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionTechnology : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ConnectivityConnectionActionViewModel>
    {
        #line hidden
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The literal stops inside the JavaScript string quotes so the action URL can be
            // written between them. The URL is resolved once, when the view renders, and every
            // click reuses it.
            WriteLiteral("\r\n\r\n<script>\r\n    function technologyClick(technologyId) {\r\n\r\n        var url = \'");
#nullable restore
              // The route carries area "Import". If no route matches, Url.Action returns null and
              // the script gets an empty URL string.
              Write(Url.Action("GetAllParametersForTechnology", "ConnectivityConnection", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            // showSpinner runs before sending and hideSpinner runs in complete, which jQuery calls
            // after both success and error, so the spinner is hidden either way. In the template,
            // #:Field# writes the item's field HTML-encoded. Each item therefore needs
            // TechnologyId, ImagePath and TechnologyName.
            WriteLiteral("';\r\n\r\n        var data = { \"technologyId\": technologyId }\r\n        $.ajax({\r\n            type: \"GET\",\r\n            url: url,\r\n            data: data,\r\n            beforeSend: function () {\r\n                showSpinner();\r\n            },\r\n            complete: function () {\r\n                hideSpinner();\r\n            },\r\n            success: function (result) {\r\n                $(\"#parameters-container\").html(result);\r\n            },\r\n            error: function (result, status, error) {\r\n            }\r\n        });\r\n    }\r\n</script>\r\n\r\n<script type=\"text/x-kendo-tmpl\" id=\"template\">\r\n    <div class=\"col-auto p-0\">\r\n       <div class=\"col-auto p-0\">\r\n          <div class=\"technology-card d-flex flex-column align-items-center justify-content-center clickable-element\" onclick=\"technologyClick(#:TechnologyId#)\">\r\n            <img class=\"technology-image mt-auto\" src=\"#:ImagePath#\" alt=\"#:TechnologyName# image\" />\r\n            <h2 class=\"title-technology-card mt-auto mb-3\">\r\n                #:TechnologyName#\r\n    ");
            WriteLiteral("        </h2>\r\n         </div>\r\n       </div>\r\n    </div>\r\n</script>\r\n\r\n    ");
#nullable restore
// ClientTemplateId must equal the id of the template script above ("template"). If they differ,
// the list cannot find its item markup.
Write(Html.Kendo().ListView<ConnectionTechnologyViewModel>().Name("technology-list")
    .Bordered(false)
    .HtmlAttributes(new { style = "min-height: 60vh;" })
    .TagName("div")
    .ClientTemplateId("template")
    .DataSource(dataSource =>
    {
        // Items come from this read action after the page loads, not from the page model, so the
        // list fills only when that request succeeds.
        dataSource.Ajax()
        .Read(read => read.Action("GetConnectionTechnologies", "ConnectivityConnection"));
    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Properties marked RazorInject are set by the view activator before ExecuteAsync runs.
        /// The default! initializer only satisfies nullability until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Url is the helper that builds the parameters URL embedded in technologyClick.
        /// </summary>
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
        #line hidden
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is typed to the page model; its Kendo() extension starts the ListView builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<ConnectivityConnectionActionViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
