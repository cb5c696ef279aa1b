#pragma warning disable 1591

#nullable restore
#line (2,10)-(2,18) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Metadata__MetadataInstanceDeleteButton), "mvc.1.0.view", "/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using System;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using System.Threading.Tasks;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_Metadata__MetadataInstanceDeleteButton : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.DeleteMetadataModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line (3,2)-(17,4) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"

    int confirmDeleteMetadataIdentifier = new Random().Next();

#line default
#line hidden
#nullable disable
            WriteLiteral("<script>\r\n\r\n    function openDeleteMetadataWindow() {\r\n        if ($(\"#delete-metadata\").hasClass(\"submenu-item-disable\"))\r\n        {\r\n            return;\r\n        }\r\n        var window = $(\"#confirm-delete-metadata-window\" + ");
#nullable restore
#line (24,60)-(24,96) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
Write(confirmDeleteMetadataIdentifier);

#line default
#line hidden
#nullable disable
            WriteLiteral(").data(\"kendoWindow\");\r\n        window.center().open();\r\n    }\r\n\r\n    function closeConfirmDeleteMetadataWindow() {\r\n        var window = $(\"#confirm-delete-metadata-window\" + ");
#nullable restore
#line (28,60)-(28,96) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
Write(confirmDeleteMetadataIdentifier);

#line default
#line hidden
#nullable disable
            WriteLiteral(").data(\"kendoWindow\");\r\n        window.close();\r\n    }\r\n\r\n    function confirmDeleteMetadata() {\r\n        var deleteDescendantsRadioButton = $(\"#delete-metadata-radio-group\" + ");
#nullable restore
#line (34,95)-(34,131) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
Write(confirmDeleteMetadataIdentifier);

#line default
#line hidden
#nullable disable
            WriteLiteral(").getKendoRadioGroup();\r\n\r\n        var deleteDescendants = deleteDescendantsRadioButton.value() === \"descendants\";\r\n\r\n        confirmDeleteMetadataInstance(deleteDescendants);\r\n    }\r\n\r\n    function getDeleteMetadataParameters(deleteDescendants) {\r\n        var initialMetadataId;\r\n        var items = [];\r\n\r\n        if (\'");
#nullable restore
#line (43,14)-(43,36) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
      Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' != \'");
#nullable restore
#line (43,42)-(43,101) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
      Write(MetadataDeletionMode.AdvancedModuleList);

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            var metadataId = \'");
#nullable restore
#line (44,30)-(44,52) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
      Write(Model.MetadataId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        }\r\n\r\n        if (\'");
#nullable restore
#line (47,13)-(47,35) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
     Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (47,40)-(47,90) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
     Write(MetadataDeletionMode.Portal);

#line default
#line hidden
#nullable disable
            WriteLiteral("\') {\r\n            initialMetadataId = \'");
#nullable restore
#line (48,34)-(48,61) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
          Write(Model.InitialMetadataId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        }\r\n\r\n        if (\'");
#nullable restore
#line (51,13)-(51,35) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
     Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (51,40)-(51,102) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
     Write(MetadataDeletionMode.AdvancedModuleList);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
            var grid = DynamicGrid.grid;
            var selectedElements = grid.select();
            for (var i = 0; i < selectedElements.length; i++) {
                var item = grid.dataItem(selectedElements[i]);
                items.push(item.Id);
            }
        }

        return {
            metadataId: metadataId,
            initialMetadataId: initialMetadataId,
            deleteDescendants: deleteDescendants,
            selectedItems: items
        }
    }
</script>

<div>

");
#nullable restore
#line (73,5)-(115,43) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"

        string deleteUrl = "";
        string actionControllerArea = "";
        string actionRouteControllerArea = "";

        if (Model.DeletionMode == MetadataDeletionMode.Portal)
        {
            deleteUrl = "PortalMetadataInstanceDelete";
            actionControllerArea = "Portal";
            actionRouteControllerArea = "PortalMetadata";
        }
        else if (Model.DeletionMode == MetadataDeletionMode.AdvancedModuleList)
        {
            deleteUrl = "MetadataInstancesDelete";
            actionControllerArea = "AdvancedModule";
            actionRouteControllerArea = "Metadata";
        }
        else if (Model.DeletionMode == MetadataDeletionMode.ImpactAnalysis)
        {
            deleteUrl = "MetadataInstanceDelete";
            actionControllerArea = "ImpactAnalysis";
            actionRouteControllerArea = "ImpactAnalysisMetadata";
        }
        else
        {
            deleteUrl = "MetadataInstanceDelete";
            actionControllerArea = "AdvancedModule";
            actionRouteControllerArea = "Metadata";
        }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"        <script>
            function confirmDeleteMetadataInstance(deleteDescendants) {
                showSpinner();
                var parameters = getDeleteMetadataParameters(deleteDescendants);
                $.ajax({
                    url: '");
#nullable restore
#line (114,25)-(114,111) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
Write(Url.Action(deleteUrl, actionRouteControllerArea, new { area = actionControllerArea }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                    type: 'POST',
                    data: parameters,
                    success: function (result) {
                        if ('");
#nullable restore
#line (118,31)-(118,53) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (118,58)-(118,121) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(MetadataDeletionMode.ImpactAnalysis);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
                            if (result.requirePortalRefresh) {
                                menu.LoadPortalMenu();
                            }
                            deleteNodeInDiagram(result.metadataInstance.Id, parameters.deleteDescendants);
                        } else if ('");
#nullable restore
#line (123,37)-(123,59) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
        Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (123,64)-(123,123) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
        Write(MetadataDeletionMode.AdvancedModuleList);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
                            DynamicGrid.grid.clearSelection();
                            loadNotification(result.notifications);
                            if (result.requirePortalRefresh) {
                                // Ensure metadata is deleted before reloading portal menu
                                setTimeout(function () { menu.LoadPortalMenu(); }, 1000);
                            }
                        } else {
                            // The advanced module answers NextURL, the portal redirectToUrl.
                            window.location.href = result.NextURL || result.redirectToUrl;
                        }
                    },
                    error: function (result, status, error) {
                        if ('");
#nullable restore
#line (134,31)-(134,53) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (134,58)-(134,117) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(MetadataDeletionMode.AdvancedModuleList);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
                            loadNotification(result.notifications);
                        }
                        console.log(""error"");
                    },
                    complete: function () {
                        hideSpinner();
                        closeConfirmDeleteMetadataWindow();
                        if ('");
#nullable restore
#line (142,31)-(142,53) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(Model.DeletionMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \'");
#nullable restore
#line (142,58)-(142,117) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
  Write(MetadataDeletionMode.AdvancedModuleList);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"') {
                            setTimeout(function () { DynamicGrid.grid.dataSource.read(); }, 1000);
                        }
                    }

                });
            }
        </script>
");
#nullable restore
#line (150,5)-(174,37) 2 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
Write(Html.Kendo().Window()
    .Name("confirm-delete-metadata-window" + confirmDeleteMetadataIdentifier.ToString())
    .Title(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"))
    .Modal(true)
    .Content(item => new HelperResult(async writer =>
    {
        PushWriter(writer);
        WriteLiteral("<div>\r\n");
        await Html.RenderPartialAsync("~/Areas/Common/Views/Metadata/_ConfirmMetadataDeleteWindow.cshtml", confirmDeleteMetadataIdentifier);
        WriteLiteral("                  </div>");
        PopWriter();
    }))
    .Draggable()
    .Resizable()
    .Width(700)
    .Height(215)
    .Visible(false)
    .Actions(actions => actions
        .Clear()
        .Close()
    )
    .Events(events => events
        .Open("openTelerikPopIn")
        .Close("closeTelerikPopIn")
    ));

#line default
#line hidden
#nullable disable
            WriteLiteral("        <li onclick=\"openDeleteMetadataWindow()\" id=\"delete-metadata\">\r\n            <i class=\"fa-regular fa-trash-alt\"></i>\r\n            <span>\r\n                ");
#nullable restore
#line (183,17)-(183,78) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
           Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </span>\r\n        </li>\r\n");
#nullable restore
#line (186,2)-(186,7) 1 "/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataInstanceDeleteButton.cshtml"
WriteLiteral("</div>");

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Metadata.DeleteMetadataModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
