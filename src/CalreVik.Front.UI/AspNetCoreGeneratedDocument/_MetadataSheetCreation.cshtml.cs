#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Portal_Views_PortalMetadata__MetadataSheetCreation), "mvc.1.0.view", "/Areas/Portal/Views/PortalMetadata/_MetadataSheetCreation.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.TagHelpers;
#nullable restore
#line (1,2)-(1,51) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,67) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,2)-(3,28) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (4,2)-(4,32) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (5,2)-(5,41) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (6,2)-(6,26) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,2)-(7,25) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#nullable disable
#nullable restore
#line (8,2)-(8,48) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (9,2)-(9,45) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (10,2)-(10,65) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (11,2)-(11,70) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (12,2)-(12,69) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (13,2)-(13,28) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (14,2)-(14,62) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (15,2)-(15,20) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (16,2)-(16,69) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (17,2)-(17,23) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (18,2)-(18,31) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line (19,2)-(19,37) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"
using System.Collections.Concurrent;

#line default
#line hidden
#nullable disable
#nullable restore
#line (20,2)-(20,34) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (21,29)-(21,121) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (22,54)-(22,119) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (23,73)-(23,132) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (24,54)-(24,112) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (25,57)-(26,76) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (27,54)-(27,107) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (28,2)-(28,68) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line (29,2)-(29,64) "Globalization_UI/Globalization_UI/Areas/Portal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9029338e0a74815af74fbafba65a13b2121dce28", @"/Areas/Portal/Views/PortalMetadata/_MetadataSheetCreation.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1cb3fe2200971165bc9a2336a5705049d641cb4d", @"/Areas/Portal/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"282f3f0ad479607619ce729f5351753a4554631a", @"/Areas/Portal/Views/_ViewStart.cshtml")]
    internal sealed class Areas_Portal_Views_PortalMetadata__MetadataSheetCreation : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<script>\r\n    var metadataTypeId = ");
            Write(Model.MetadataTypeId);
            WriteLiteral(";\r\n    var originMetadataInstanceId = ");
            Write(Model.Id);
            WriteLiteral(";\r\n    var urlMetadataCreation = '");
            Write(Url.Action("MetadataInstanceCreateCard", "PortalMetadata", new { area = "Portal" }));
            WriteLiteral("';\r\n    var portalBreadCrumb = '");
            Write(Model.InitialMetadataBreadcrumb);
            WriteLiteral("';\r\n    var titleAddCard = '");
            Write(TranslationProvider.GetLabel("UI.Portal.RelatedMetadata", "addCard"));
            WriteLiteral("';\r\n    var domainId = ");
            Write(Model.DomainId);
            WriteLiteral(";\r\n\r\n\r\n    $(document)\r\n        .ready(\r\n            function()\r\n            {\r\n\r\n                var parameter = { metadataTypeId: metadataTypeId, originMetadataId: originMetadataInstanceId, portalBreadCrumb : portalBreadCrumb, domainId: domainId}\r\n                var url = '");
            Write(Url.Action("GetAssociatedMetadataType", "PortalMetadata", new { area = "Portal" }));
            WriteLiteral(@"';
                $.ajax({
                    type: ""POST"",
                    url: url,
                    data: parameter,
                    dataType: ""json"",
                    success: function(result)
                    {
                        loadTemplateForSheetCreation(result);
                    },
                    error: function(result, status, error)
                    {
                        console.log(""error"");
                    }
                });
            }
        );

    function loadTemplateForSheetCreation(data)
    {
        var template = kendo.template($(""#metadataTypeSheet"").html());
        var result = template(data);
        $(""#metadataTypeSelectionForSheetCreation"").html(result);

        defineHeightForContentWithBtn();
    }

    function changeMetadataType(metadataTypeId, associationDefinitionId)
    {
        var parameters = { id: metadataTypeId, associationDefinitionId: associationDefinitionId, originMetadataId: originMetadataInstanceId }
        $.ajax({
            type: ""POST"",
            url: urlMetadataCreation,
            data: parameters,
            dataType: ""json"",
            success: function (result)
            {
                loadTemplateForSheetCreation(result);
            },
            error: function (result, status, error)
            {
                console.log(""error"");
            }
        });
    }

</script>

<div id=""metadataTypeSelectionForSheetCreation""></div>

<script type=""text/kendo-template"" id=""metadataTypeSheet"">
    # if(data.AssociationDefinitions.length > 0){#
    <div id=""create-sheet-btn"" class=""d-flex flex-row justify-content-around align-content-center"">
        <button class=""btn btn-secondary dropdown-toggle fixed mt-1 dropdown-btn-action"" type=""button"" data-toggle=""dropdown"" aria-haspopup=""true"" aria-expanded=""false"">
            <span>
                #: titleAddCard #
            </span>
        </button>
        <ul class=""dropdown-menu"" aria-labelledby=""dropdownMenuButton"">
            #for (var i = 0 ; i < data.AssociationDefinitions.length ; i++){#
            <li class=""dropdown-item text-center"" data-associationdefinitionId=""data.AssociationDefinitions[i].AssociationDefinitionId"">
                <a href=""#:data.AssociationDefinitions[i].LinkToMetadataCreation#"">
                    #:data.AssociationDefinitions[i].Text#
                </a>
            </li>
            #}#
        </ul>
    </div>

    #}#
</script>");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
