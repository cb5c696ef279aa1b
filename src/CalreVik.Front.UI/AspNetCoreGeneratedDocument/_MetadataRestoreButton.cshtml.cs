/*
 * Renders a restore button, a confirmation window and inline script that link the two for
 * restoring deleted metadata items. Clicking the button centres and opens the window, whose
 * content comes from ConfirmRestoreMetadata on RecycleBin in the Organization area. The script
 * defines closeWindow and confirmRestoreMetadata, which nothing in this view calls itself.
 * confirmRestoreMetadata sends a PUT carrying metadata ids and a restoreDescendants flag, then
 * either reloads the page or refreshes the recycle-bin grid. The model's RestorationMode is
 * written into the page at render time and decides three things: the button's initial state, where
 * the ids come from, and what happens after a successful restore.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Metadata__MetadataRestoreButton), "mvc.1.0.view", "/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Services.Meta.MetadataInstances;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models;
    using Kendo.Mvc.UI.Fluent;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    
    #line 1 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    #line 3 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    #line 4 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.TagHelpers;
    
    #line default
    #line hidden
    #line 5 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 6 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 7 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 9 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 10 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 11 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 12 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 13 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 14 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 15 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 16 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 18 "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/_ViewImports.cshtml"
    
    #line default
    #line hidden
    #pragma warning disable 0105
    /// <summary>
    /// Typed on RestoreMetadataModel, so Model.RestorationMode and Model.MetadataId are available
    /// to the markup and to the script text below.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_Metadata__MetadataRestoreButton : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.RestoreMetadataModel>
    {
        #pragma warning restore 1998
        /// <summary>
        /// Provides the confirmation window's title from the UI.Organization.RecycleBin category.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the RestoreMetadata URL once, at render time, and that URL is then embedded in
        /// the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Organization.Models.RecycleBin.RestoreMetadataModel> Html { get; private set; }
        #pragma warning disable 1998
        /// <summary>
        /// The button markup is written before the script. This order matters because the script
        /// binds its click handler immediately, with no document-ready wait, so
        /// #restore-metadata-btn must already exist when the script runs.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<div");
            // Opens a class attribute that is built from two values, a fixed one and the
            // mode-dependent one that follows.
            BeginWriteAttribute("class", " class=\"", 320, "\"", 423, 2);
            // The true flag writes wrapperBtn as a literal. For example, in RecycleBinPage mode
            // the result is class="wrapperBtn disableBtn".
            WriteAttributeValue("", 328, "wrapperBtn", 328, 10, true);
#nullable restore
#line (4,93)-(4,173) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
// In RecycleBinPage mode the button starts with disableBtn because no grid row is selected yet.
// In MetadataSheet mode it starts enabled. The false flag marks the value as HTML-encoded rather
// than literal.
WriteAttributeValue(" ", 338, Model.RestorationMode == MetadataRestorationMode.RecycleBinPage ? "disableBtn" : "", 339, 84, false);

#line default
#line hidden
#nullable disable
            // Closes the class attribute. The id written next is the selector the script uses
            // twice: to bind the click and to disable the button again after a restore.
            EndWriteAttribute();
            WriteLiteral(" id=\"restore-metadata-btn\">\r\n    <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line (5,71)-(5,138) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
          // The translated label fills the data-tooltip attribute. Its opening quote comes from
          // the literal just before and its closing quote from the literal just after.
          Write(Html.Translation("UI.Organization.RecycleBin", "restoreButtonLabel"));

#line default
#line hidden
#nullable disable
            // Finishes the tooltip attribute, adds the undo icon and closes both divs.
            WriteLiteral("\">\r\n        <span class=\"d-flex align-items-center justify-content-center\"><i class=\"fa-regular fa-trash-undo iconLg\"></i></span>\r\n    </div>\r\n</div>\r\n\r\n");
#nullable restore
#line (9,2)-(27,5) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
// The id confirm-restore-metadata-window is what the script looks up with data("kendoWindow") to
// open and close this window. The size is fixed at 700 by 230, and Visible(false) keeps the window
// hidden until the button is clicked.
Write(Html.Kendo().Window()
    .Name("confirm-restore-metadata-window")
    .Title(TranslationProvider.GetLabel("UI.Organization.RecycleBin", "headerRestoreMetadataDialog"))
    .Modal(true)
    .LoadContentFrom("ConfirmRestoreMetadata", "RecycleBin", new { area = "Organization"})
    .Draggable()
    .Resizable()
    .Width(700)
    .Height(230)
    .Visible(false)
    .Actions(actions =>
    {
        // Clear removes the default title-bar buttons, and Close then adds back only the close
        // button.
        actions.Clear()
                .Close();
    }).Events(events =>
    {
        // These are names of page-level functions, passed as strings, so they must exist globally
        // on the hosting page.
        events.Open("openTelerikPopIn")
                .Close("closeTelerikPopIn");
    }));

#line default
#line hidden
#nullable disable
            // confirmRestoreMetadata closes the dialog, shows the spinner and only then sends the
            // PUT. Because hideSpinner sits in complete, it runs after either success or error.
            // Each click on the button centres the window again before opening it.
            WriteLiteral(@"
<script type=""text/javascript""> 

    $(""#restore-metadata-btn"").on(""click"",
        function () {
            var window = $(""#confirm-restore-metadata-window"").data(""kendoWindow"");
            window.center().open();
        });

    function closeWindow() {
        var window = $(""#confirm-restore-metadata-window"").data(""kendoWindow"");
        window.close();
    }

    function confirmRestoreMetadata(restoreDescendants) {
        var restoreMetadataWindow = $(""#confirm-restore-metadata-window"").data(""kendoWindow"");
        restoreMetadataWindow.close();
        showSpinner();
        var parameters = getRestoreMetadataParameters(restoreDescendants);

        $.ajax({
            type: ""PUT"",
            url: """);
#nullable restore
#line (52,18)-(52,78) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
           // The URL is placed between double quotes that come from the surrounding literals,
           // which makes it a plain JavaScript string.
           Write(Url.Action("RestoreMetadata", "RecycleBin", new { area = "Organization" }));

#line default
#line hidden
#nullable disable
            // On success the page is updated first and then the server's notifications are shown.
            // The error handler shows notifications as well.
            WriteLiteral(@""",
            data: parameters,
            dataType: ""json"",
            success: function (result) {
                confirmRestoreMetadataSuccess();
                loadNotification(result.notifications);
            },
            error : function(result){
                loadNotification(result.notifications);
            },
            complete: function () {
                hideSpinner();
            }
        });
    }

    function confirmRestoreMetadataSuccess() {
        if('");
#nullable restore
#line (72,11)-(72,32) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
      // Both sides are enum names written at render time, so the test is settled when the page is
      // built. For example, 'MetadataSheet' == 'MetadataSheet' is true only for a single-item
      // page.
      Write(Model.RestorationMode);

#line default
#line hidden
#nullable disable
            // Joins the two render-time values into a JavaScript string comparison.
            WriteLiteral("' == '");
#nullable restore
#line (72,41)-(72,75) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
         // Writes the MetadataSheet enum name as the right-hand side of the comparison.
         Write(MetadataRestorationMode.MetadataSheet);

#line default
#line hidden
#nullable disable
            // The else branch runs in RecycleBinPage mode. The selected ids must be read before
            // clearSelection, or the list would be empty. For example, with ['a','b'] selected and
            // previewMetadataId 'b', the preview is hidden and previewMetadataId is cleared. The
            // button is disabled again because the selection is now empty, and the grid is re-read
            // after a 1000 ms delay.
            WriteLiteral(@"'){
                window.location.reload();
        }else{
            var metadataIds = getElementsSelectedInGrid('recycle-bin-grid');
            if(metadataIds.includes(previewMetadataId)){
                hideMetadataPreview();
                previewMetadataId = null;
            }
            restoreAction = true;
            var grid = $('#recycle-bin-grid').data(""kendoGrid"");
            grid.clearSelection();
            $(""#restore-metadata-btn"").addClass(""disableBtn"")
            setTimeout(function () { grid.dataSource.read(); }, 1000);
        }
    }

    function getRestoreMetadataParameters(restoreDescendants) {
        var metadataIds = [];
        if('");
#nullable restore
#line (95,11)-(95,32) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
      // This is the same render-time comparison as before, but here it chooses where the ids come
      // from.
      Write(Model.RestorationMode);

#line default
#line hidden
#nullable disable
            WriteLiteral("' == '");
#nullable restore
#line (95,41)-(95,75) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
         // Writes the MetadataSheet enum name as the right-hand side of this second comparison.
         Write(MetadataRestorationMode.MetadataSheet);

#line default
#line hidden
#nullable disable
            WriteLiteral("\'){\r\n            metadataIds.push(\'");
#nullable restore
#line (96,31)-(96,52) "/Users/devuser/Documents/WebStorm/3288-repo/front/CalreVik.Front.UI/Areas/Common/Views/Metadata/_MetadataRestoreButton.cshtml"
                        // In MetadataSheet mode the model's single MetadataId is pushed as a
                        // quoted string, so the array holds exactly one element.
                        Write(Model.MetadataId);

#line default
#line hidden
#nullable disable
            // In any other mode the ids are the grid's current selection. The returned object
            // becomes the PUT data, and restoreDescendants is passed through from the caller
            // unchanged.
            WriteLiteral(@"');

        }else{
            metadataIds = getElementsSelectedInGrid('recycle-bin-grid');
        }
        return {
            metadataIds: metadataIds,
            restoreDescendants: restoreDescendants
        };
    }
                                 
</script>");
        }
    }
}
#pragma warning restore 1591
