/*
 * Renders the associations section of a metadata instance page: one block per associated metadata
 * type in the model, each with a header, optional add and delete buttons, an empty-state message
 * and a Kendo grid of associated instances. A shared script block comes first and defines the
 * client functions that the grids call by name for cell templates, data-bound, selection-change
 * and column-menu events, and for the delete confirmation. Inside the loop, each type gets its own
 * ids from its MetadataTypeId and AssociationLinkTerminationId, so the script can find each grid
 * and its buttons through the enclosing associationInfoContainer. Labels come from the injected
 * TranslationProvider.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Security.Claims;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.AdvancedModule.Models;
    using CalreVik.Front.UI.Areas.AdvancedModule.ViewModels.Associations;
    using CalreVik.Front.UI.Areas.Common.Models.Associations;
    using CalreVik.Front.UI.Helpers;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using CalreVik.Front.UI.Resources;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.ViewFeatures.Buffers;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using Newtonsoft.Json;

    /// <summary>
    /// Razor page typed to AssociatedMetadataTypeListViewModel and tied to the _AssociationGrid
    /// view under the AdvancedModule Metadata views.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_AdvancedModule_Views_Metadata__AssociationGrid : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Associations.AssociatedMetadataTypeListViewModel>
    {
        /// <summary>
        /// Static controller attribute for the anchor tag helper on the add button, shared by every
        /// render and every loop pass; its Value is also copied into AnchorTagHelper.Controller.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Association", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Static action attribute paired with the controller attribute above, so the add button
        /// targets Association/AssociationInstanceCreate.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "AssociationInstanceCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Injected before ExecuteAsync runs; it supplies every translated label, the grid filter
        /// operator names and the texts of the delete dialog.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// HTML helper typed to the page model; the Kendo grid builder, the Translation extension
        /// and PartialAsync are called on it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Associations.AssociatedMetadataTypeListViewModel> Html { get; private set; }
        /// <summary>
        /// Execution context of the tag helper currently being rendered; it is set by Begin and
        /// replaced by End on the scope manager, so it only holds a value between those two calls.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the rendered text of one tag helper attribute between EndWriteTagHelperAttribute
        /// and its assignment to the helper property or route value.
        /// </summary>
        private string __tagHelperStringValueBuffer = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily created scope manager, so pages that never reach a tag helper do not allocate
        /// one; it wires the page's writing-scope start and end methods into each Begin/End pair.
        /// </summary>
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
        /// <summary>
        /// Anchor tag helper instance, created anew for each add button inside the loop before its
        /// attributes are set.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in a fixed order: the shared script with the helper functions, the
        /// top-level empty message, then one header, message and grid block per associated metadata
        /// type. Client functions referenced by the grids are defined before any grid markup, so
        /// the grid events find them when they run.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Blank line written ahead of the script block.
            WriteLiteral("\r\n");
            // Starts the shared script. generateColumn builds an HTML-encoded link whose href is
            // its second argument plus a previousMetadata query value;
            // generateColumnForPredefinedListField splits a comma-separated value into list items,
            // so "A,B" yields two li elements and an undefined value goes to the else branch
            // below.
            WriteLiteral("\r\n<script>\r\n\r\n    const interpretedFields = [\"KPI\", \"PersonalData\", \"IsReferenceData\"];\r\n\r\n    /**\r\n     * Generate a template for a grid cell and allows you to redirect on the metadata instance details page of this metadata\r\n     */\r\n    function generateColumn(fieldValue, metadataRedirectUrl, previousMetadataInstance) {\r\n        return \"<a href='\" + kendo.htmlEncode(metadataRedirectUrl) + \"?previousMetadata=\" + kendo.htmlEncode(encodeURIComponent(previousMetadataInstance)) + \"'>\" + kendo.htmlEncode(fieldValue) + \"</a>\";\r\n    }\r\n\r\n    function generateColumnForPredefinedListField(fieldValue) {\r\n        if (fieldValue !== undefined)\r\n        {\r\n            var template = \"<ul class='list-unstyled m-0'>\";\r\n            var listValues = fieldValue.split(',');\r\n            if (listValues.length > 0)\r\n            {\r\n                for (var itera = 0; itera < listValues.length; itera++)\r\n                {\r\n                    template += \"<li>\" + kendo.htmlEncode(listValues[itera]) +\"</li>\";\r\n                }\r\n            }\r\n            template += \"</ul>\";\r\n            return template;\r\n        } else\r");
            // Closes the list helper with an empty string for undefined values.
            // generateColumnBoolean only reacts to the string 'True': KPI and PersonalData get
            // their own icons, IsReferenceData gets one icon when fieldAssociation is true and
            // another when it is not.
            WriteLiteral(@"
        {
            return """";
        }
    }
    function generateColumnBoolean(fieldValue, internalName, fieldAssociation) {
        var returnUrl = """";
        if (fieldValue === 'True') {
            if (internalName === 'KPI') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/FieldValues/kpiData.png' />"";
            } else if (internalName === 'PersonalData') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/FieldValues/personalData.png' />"";
            } else if (internalName === 'IsReferenceData' && fieldAssociation != undefined && fieldAssociation == true) {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/FieldValues/refDataAssociation.png' />"";
            } else if (internalName === 'IsReferenceData') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/FieldValues/refDataMetadata.png' />"";
            } else {
                retu");
            // Any other field that is 'True' gets a green check. A value other than 'True' gets a
            // red cross only outside interpretedFields, so KPI, PersonalData and IsReferenceData
            // cells stay empty when false. The delete handler below collects AssociationInstanceId
            // from every selected row of the grid whose element it receives.
            WriteLiteral(@"rnUrl = ""<i class='fas fa-check text-success justify-content-center d-flex' ></i>"";
            }
        }
        else if (!interpretedFields.includes(internalName)) {
            returnUrl = ""<i class='fas fa-times text-danger justify-content-center d-flex'></i>"";
        }
        return returnUrl;
    }

    /**
     * On confirm delete popin, we retrieve all row selected and delete them with Ajax call
     */
    function ConfirmDeleteAssociatedMetadataInstances(gridHtml)
    {
        // We retrieve the grid of the action
        var grid = $(""#"" + gridHtml.id).data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            // We return the association instances ID to delete
            items.push(item.AssociationInstanceId);
        }
        var request = { selectedItems: items };

        $.ajax({
            ");
            // Opens the POST target of the delete request; the URL is resolved on the server so
            // the script gets the correct area path.
            WriteLiteral("type: \"POST\",\r\n            url: \'");
            // Server-side URL of the DeleteAssociatedMetadataList action in the Association
            // controller, AdvancedModule area.
            Write(Microsoft.AspNetCore.Mvc.UrlHelperExtensions.Action(Url, "DeleteAssociatedMetadataList", "Association", new { area = "AdvancedModule" }));
            // On success the handler shows the notification, clears the selection, removes each
            // previously selected row from the data source by its data item and reloads the portal
            // menu. Errors only show the notification, so rows stay in the grid. booleanFilter
            // turns the filter input into a drop-down list.
            WriteLiteral(@"',
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                var grid = $(""#"" + gridHtml.id).data(""kendoGrid"");
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid

                for (var i = 0; i < selectedElements.length; i++) {
                    var dataItem = grid.dataItem(selectedElements[i]);
                    grid.dataSource.remove(dataItem);
                }

                menu.LoadPortalMenu();
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    function booleanFilter(element) {
        console.log(element);
       element.kendoDropDownList({
            dataTextField: ""text"",
           dataValueField: ""value"",
           dataSource: [
                   { text: dynamicGrid.filterGridBoolTranslationTrue, value: ""True"" }
        ");
            // The data-bound handler switches the enclosing associationInfoContainer by row count:
            // with zero rows it shows the message, hides the grid and delete button and shows the
            // parent add controls; with rows it hides the isParentGrid wrapper with !important.
            WriteLiteral(@"       ]
       });
    }

    /**
    * On end grid loading, mask the grid if no data to display
    */
    function onDataBoundAssociatedMetadataInstanceGrid(e)
    {
        var grid = $(e.sender.element);
        var associationInfoContainer = $(grid).closest("".associationInfoContainer"");
        if (e.sender.dataSource.data().length === 0)
        {
            // We show the label ""Any Association""
            $("".messageContainer"", associationInfoContainer).show();
            // We mask the grid
            $("".associationGridContainer"", associationInfoContainer).hide();
            // We hide the delete button
            $("".deleteButton"", associationInfoContainer).hide();
            $("".isParentGrid"", associationInfoContainer).show();
            $("".add-parent-button"", associationInfoContainer).show();
        } else 
        {
            $("".isParentGrid"", associationInfoContainer).attr('style', 'display:none !important');
            $("".deleteButton"", associationInfoCo");
            // With rows it also clears the inline style of the delete button. The change handler
            // passes the grid and its container's delete button to DisabledWrappedButtonGrid so
            // the button follows the selection. The ready handler's condition is completed by the
            // count written next.
            WriteLiteral(@"ntainer).attr('style', '');
        }
    }



    // Enabled/disabled button delete according to the selected data
    function onChangeAssociatedMetadataInstance(e)
    {
        // We retrieve the grid
        var grid = $(e.sender.element);
        // We retrieve the associationGrid bloc
        var associationInfoContainer = $(grid).closest("".associationInfoContainer"");
        DisabledWrappedButtonGrid(grid, $("".deleteButton"", associationInfoContainer));
    }

    $(document)
        .ready(function()
        {
            if (");
            // Server-side count of associated metadata types written into the script, so a model
            // with no types gives the condition 0 === 0 and the top-level message is shown.
            Write(Model.AssociatedMetadataTypes.Count);
            // The top-level message container starts hidden and only the ready handler above shows
            // it; every per-type block is written inside the col-12 wrapper opened here.
            WriteLiteral(" === 0)\r\n            {\r\n                $(\'#messageContainer\').show();\r\n            }\r\n\r\n        });\r\n\r\n</script>\r\n\r\n<div class=\"col-12\">\r\n    <div id=\"messageContainer\" class=\"mb-4\" style=\"display: none\">\r\n        <span class=\"body\" style=\"margin-left: 50px; margin-bottom: 50px;\">\r\n            ");
            // Translated empty-association text for the page-wide message.
            Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));
            WriteLiteral("\r\n        </span>\r\n    </div>\r\n");

            // Loop index over the associated metadata types; each pass writes one header, dialog,
            // message and grid block and the index is advanced at the end of the pass.
            int iMetadataType = 0;
            while (iMetadataType < Model.AssociatedMetadataTypes.ToList().Count) //for each association metadata type
            {
                CalreVik.Front.UI.Areas.Common.Models.Associations.AssociatedMetadataTypeViewModel metadataType = Model.AssociatedMetadataTypes[iMetadataType];
                // Association definition id of the current type, passed as a route value to the
                // create action.
                long associationDefinitionId = Model.AssociatedMetadataTypes[iMetadataType].AssociationDefinitionId;
                string metadataTypeAssoName = metadataType.AssociationInstanceLabelName;
                long linkTerminationId = metadataType.AssociationLinkTerminationId;
                long metadataTypeId = metadataType.MetadataTypeId;
                // Per-type suffix that keeps DOM ids apart; for MetadataTypeId 12 and link
                // termination 7 it is "_12_7", giving grid "AssociatedMetadataInstance_12_7",
                // delete button "delete-AssociatedMetadataInstance_12_7" and add button
                // "add-AssociatedMetadataInstance_12_7".
                var uniqueCtrl = "_" + metadataTypeId + "_" + linkTerminationId;
                string gridName = "AssociatedMetadataInstance" + uniqueCtrl; //generate uniqueId of grid for kendo component and javascript function
                string buttonDeleteId = "delete-" + gridName; //generate uniqueld id for button
                string buttonAddId = "add-" + gridName;

                // Column-menu hook written once per type. For each menu link it keeps the
                // checkbox, reads its data index and, when that grid column has a header template,
                // replaces the link text with the checkbox and that template, so the menu shows
                // the same icon and label as the header.
                WriteLiteral(@"        <script>
   //copy html in header grid template to menu init
   function onMenuInit(e) {
        var elements = $(e.container.find("".k-menu-link""));
        var gridName = '");
                // Current grid name written into the script as a string literal.
                Write(gridName);
                WriteLiteral(@"';
        //retrieve current grid for association
        var grid = e.sender;
        //loop all menu link for replace html
       for (var i = 0; i < elements.length; i++) {
            //retrieve input check box mandatory for display column in grid
            var input = $(elements[i]).find(""input"");
            var index = $(input).data('index');
            //retrieve hearder template in columns grid by data index previous retrieve
            var headertemplate = grid.columns[index].headerTemplate;
            if (typeof headertemplate !== ""undefined"") {
                //necessary empty html to column menu and append new tag html with input
                $(elements[i]).empty();
                $(elements[i]).append(input);
                $(elements[i]).append(headertemplate);
            }
        }
    }
        </script>
        <div class=""associationInfoContainer"">
            <div class=""row section-header associations-grid-header"">
                ");
                // Header row of the block; the left half holds the association label as the title.
                WriteLiteral("<div class=\"col-6 d-flex align-items-center\">\r\n                    <h2>");
                // Association instance label of the current type as the section heading.
                Write(metadataTypeAssoName);
                WriteLiteral("</h2>\r\n                </div>\r\n\r\n                <div class=\"buttons-action col-6 text-right mb-0\">\r\n");
                // The add button is only written when creation is allowed for this type.
                if (@metadataType.AllowCreation)
                {
                    WriteLiteral("                        ");
                    // Opens the anchor tag helper scope; the lambda holds the button's inner
                    // markup and only runs when the content is requested after the helper has run.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1e8d874b278cf80980d0261f8ec92d43ec2496aa4fd9d858a157928d08a471cb17203", async() => {
                        WriteLiteral("\r\n                            <div");
                        // Class of the inner button: iconBtn-blue always, plus add-parent-button
                        // when the type is a parent, which the data-bound handler shows when the
                        // grid is empty.
                        BeginWriteAttribute("class", " class=\"", 9630, "\"", 9703, 2);
                        WriteAttributeValue("", 9638, "iconBtn-blue", 9638, 12, true);
                        WriteAttributeValue(" ", 9650, @metadataType.IsParent ? "add-parent-button" : "", 9651, 52, false);
                        EndWriteAttribute();
                        // Button id built from the grid name so each type's add button is
                        // distinct.
                        BeginWriteAttribute("id", " id=\"", 9704, "\"", 9721, 1);
                        WriteAttributeValue("", 9709, buttonAddId, 9709, 12, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                <div class=\"tooltipText\">");
                        // Translated tooltip of the add button.
                        Write(Html.Translation("Generic.Labels", "addButton"));
                        WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                            </div>\r\n                        ");
                    }
                    );
                    // A fresh anchor helper is created and registered with the context before any
                    // of its properties are set.
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
                    __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
                    // Area attribute written through the attribute buffer, then copied both to the
                    // helper property and to the output attributes.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral("AdvancedModule");
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Controller and action come from the static attributes, so the link points to
                    // AssociationInstanceCreate in the Association controller.
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_0.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    // Route values are set through the RouteValues dictionary; if it were null,
                    // the asp-route-* assignments could not be made, so the page stops with an
                    // InvalidOperationException.
                    if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
                    {
                        throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-metadataInstanceId", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
                    }
                    // Model.MetadataInstanceId is written as text into the buffer and stored as
                    // the metadataInstanceId route value.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(Model.MetadataInstanceId);
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataInstanceId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-metadataInstanceId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataInstanceId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // The current association definition id becomes the associationDefinitionId
                    // route value.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(associationDefinitionId);
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["associationDefinitionId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-associationDefinitionId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["associationDefinitionId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // The metadata type id of the current type becomes the metadataTypeId route
                    // value.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(metadataType.MetadataTypeId);
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataTypeId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-metadataTypeId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataTypeId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // The link termination id becomes the linkTerminationId route value, so
                    // together the four route values identify which association to create from
                    // which instance.
                    BeginWriteTagHelperAttribute();
                    WriteLiteral(metadataType.AssociationLinkTerminationId);
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["linkTerminationId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-linkTerminationId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["linkTerminationId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    // Anchor class is wrapperBtnTop plus isParentGrid for parent types; the
                    // data-bound handler hides or shows this wrapper by row count.
                    BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "class", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    AddHtmlAttributeValue("", 9471, "wrapperBtnTop", 9471, 13, true);
                    AddHtmlAttributeValue(" ", 9484, @metadataType.IsParent ? "isParentGrid" : "", 9485, 47, false);
                    EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                    // The anchor is hidden from the start when a parent already exists for this
                    // type.
                    BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "style", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                    AddHtmlAttributeValue("", 9540, @metadataType.ParentAlreadyExist ? "display: none;" : "", 9540, 55, false);
                    EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                    // The helper runs and turns the route values into the href.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    // If the helper left the content untouched, the child lambda is executed now
                    // to supply the button markup.
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    // The finished anchor is written, then the scope is ended; End must pair with
                    // the Begin above or later tag helper scopes would nest wrongly.
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n");
                }
                // Spacer between the add and delete buttons.
                WriteLiteral("\r\n\r\n");
                // The confirmation dialog and delete button are only written when deletion is
                // allowed; the same flag adds the checkbox column to the grid below.
                if (@metadataType.AllowDeletion)
                {
                    // We generate object dialog data for confirm deletion popin
                    CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                                                                                                                                                    TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteAssociations"),
                                                                                                                                                                    new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>
                                                                                                                                                                    {
                                                                                                                                                                        new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "function(){ConfirmDeleteAssociatedMetadataInstances(" + gridName + ")}", false)
                                                                                                                                                                    },
                                                                                                                                                                    "confirmDeleteDialog",
                                                                                                                                                                    true, 550, 300);
                    // The confirmation popin is rendered from the shared partial. Its confirm
                    // action calls ConfirmDeleteAssociatedMetadataInstances with the grid name
                    // unquoted, so the browser resolves it to the grid element and the function
                    // reads that element's id.
                    Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));
                    // The delete button starts with disableBtn; the selection-change handler
                    // enables it once rows are selected.
                    WriteLiteral("                            <div class=\"wrapperBtnTop disableBtn deleteButton\"");
                    // Click opens the dialog by its popin name, giving onclick="showDialog(
                    // 'name')".
                    BeginWriteAttribute("onclick", " onclick=\"", 11415, "\"", 11468, 4);
                    WriteAttributeValue("", 11425, "showDialog(", 11425, 11, true);
                    WriteAttributeValue(" ", 11436, "\'", 11437, 2, true);
                    WriteAttributeValue("", 11438, deleteDialogModel.PopInName, 11438, 28, false);
                    WriteAttributeValue("", 11466, "\')", 11466, 2, true);
                    EndWriteAttribute();
                    // Delete button id unique per type, built from the grid name.
                    BeginWriteAttribute("id", " id=\"", 11469, "\"", 11489, 1);
                    WriteAttributeValue("", 11474, buttonDeleteId, 11474, 15, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                                        <div class=\"iconBtn-dark\">\r\n                                            <div class=\"tooltipText\">");
                    // Translated tooltip of the delete button.
                    Write(Html.Translation("Generic.Labels", "deleteButton"));
                    WriteLiteral("</div>\r\n                                            <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                        </div>\r\n                                    </div>\r\n");
                }
                // Per-type empty message, hidden until the data-bound handler finds zero rows in
                // this block's grid.
                WriteLiteral(@"                </div>
            </div>

            <div class=""messageContainer mb-3"" style=""display: none"">
                <span class=""body"" style=""margin-left: 50px; margin-bottom: 50px;"">
                    ");
                // Same translated no-association text as the page-wide message.
                Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));
                WriteLiteral(@"
                </span>
            </div>

            <div class=""associationGridContainer"">
                ");
                // Grid over the current type's AssociatedMetadata list; its Name is the DOM id
                // used by the script and the delete dialog. The pager offers 10, 20, 50 or 100
                // rows with ten page buttons and no refresh button.
                Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.AssociatedMetadataStructureGridViewModel>(@metadataType.AssociatedMetadata).Name(gridName)
                    .Pageable(pageable => pageable.Refresh(false).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 })) //defined number of data displayed per page
                    .Mobile()
                    .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        // Checkbox column for row selection, present only when deletion is
                        // allowed, so rows cannot be selected otherwise.
                        if (@metadataType.AllowDeletion)
                        {
                            columns.Select().Width(42);
                        }

                        // Hidden and left out of the column menu; the instance id stays in each
                        // row's data for the cell templates.
                        columns.Bound(instance => instance.MetadataInstanceId) //display id
                            .IncludeInMenu(false)
                            .Hidden(true);
                        // Narrow untitled column with an eye icon linking to
                        // AssociationInstanceAction; sorting, filtering and grouping are off since
                        // it holds only a link.
                        columns.Bound(i => i.AssociationInstanceId).Width(70)
                            .Title(" ")
                            .Filterable(false)
                            .Groupable(false)
                            .Sortable(false)
                            .ClientTemplate("<a class='decoration-none fa fa-eye' href='" +
                                Url.Action("AssociationInstanceAction", "Association", new { area = "AdvancedModule", id = @Model.MetadataInstanceId, AssociationInstanceId = "#=AssociationInstanceId#", metadataTypeId = @metadataType.MetadataTypeId, previousMetadataInstance = @Model.MetadataInstanceId }) + "'></a>");

                        // Fields are copied once so they can be indexed; position jField matches
                        // the FieldValues index in each row.
                        var fieldList = @metadataType.Fields.ToList();
                        for (int jField = 0; jField < fieldList.Count; jField++) //for each fields of metadata type
                        {
                            // Each field adds one column; a column's template reads FieldValues at
                            // the same position, so fields and values must share the same order.
                            CalreVik.Front.UI.Areas.AdvancedModule.Models.FieldGridViewModel field = fieldList[jField];
                            bool visible = false;
                            // Fields belonging to the association itself use DisplayInList for
                            // visibility and a link icon in the header; fields of the associated
                            // metadata type use DisplayInAssociation.
                            if (field.FieldFromAssociation == true)
                            {
                                visible = field.DisplayInList;
                                // Boolean columns render through generateColumnBoolean with
                                // fieldAssociation true, so IsReferenceData shows the association
                                // icon.
                                if (field.DataType == "Boolean")
                                {
                                    // The index is written into the template text, so jField 2
                                    // gives data.FieldValues[2]?.Value; the header label is
                                    // HTML-encoded because the header template inserts raw HTML.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!visible)
                                        .ClientTemplate($"#=generateColumnBoolean(data.FieldValues[{jField}]?.Value, '{field.InternalName}', true)#")
                                        .HeaderHtmlAttributes(new { data_type = field.DataType })
                                        .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>")
                                        .Filterable(f =>
                                        {
                                            // Boolean filtering uses the booleanFilter drop-down,
                                            // one condition only and just equal or not equal, with
                                            // translated labels.
                                            f.UI("booleanFilter").Extra(false).Operators(operators => operators
                                                .ForString(str => str.Clear()
                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                ));
                                        });
                                }
                                else if (field.DataType == "PredefinedList")
                                {
                                    // Predefined lists render each comma-separated choice as a
                                    // list item.
                                    columns.Bound(instance => instance.FieldValues[jField].Value) //display multiple choice list
                                        .Title(field.LabelName)
                                        .Hidden(!visible)
                                        .ClientTemplate($"#=generateColumnForPredefinedListField(data.FieldValues[{jField}].Value)#")
                                        .HeaderHtmlAttributes(new { data_type = field.DataType });
                                }
                                else
                                {
                                    // Other association fields link each value through
                                    // generateColumn with the row's MetadataInstanceId and
                                    // PreviousMetadataInstance, and stay selectable in the column
                                    // menu.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .IncludeInMenu(true)
                                        .Hidden(!field.DisplayInList)
                                        .ClientTemplate($"#=generateColumn(data.FieldValues[{jField}].Value, data.MetadataInstanceId, data.PreviousMetadataInstance)#")
                                        .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>");
                                }
                            }
                            else
                            {
                                // Visibility for fields of the associated type follows
                                // DisplayInAssociation.
                                visible = field.DisplayInAssociation;
                                // Same boolean rendering with fieldAssociation false, so
                                // IsReferenceData shows the metadata icon instead.
                                if (field.DataType == "Boolean")
                                {
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!visible)
                                        .ClientTemplate($"#=generateColumnBoolean(data.FieldValues[{jField}]?.Value, '{field.InternalName}', false)#")
                                        .HeaderHtmlAttributes(new { data_type = field.DataType })
                                        .Filterable(f =>
                                        {
                                            // Same drop-down filter and equal or not-equal
                                            // operators as the association boolean column.
                                            f.UI("booleanFilter").Extra(false).Operators(operators => operators
                                                .ForString(str => str.Clear()
                                                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                ));
                                        });
                                }
                                else if (field.DataType == "PredefinedList")
                                {
                                    // Same list rendering as for association fields, without a
                                    // link-icon header.
                                    columns.Bound(instance => instance.FieldValues[jField].Value) //display multiple choice list
                                        .Title(field.LabelName)
                                        .Hidden(!visible)
                                        .ClientTemplate($"#=generateColumnForPredefinedListField(data.FieldValues[{jField}].Value)#")
                                        .HeaderHtmlAttributes(new { data_type = field.DataType });
                                }
                                else
                                {
                                    // Plain values link through generateColumn; no header template
                                    // is given, so onMenuInit leaves these menu entries as they
                                    // are.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .IncludeInMenu(true)
                                        .Hidden(!visible)
                                        .ClientTemplate($"#=generateColumn(data.FieldValues[{jField}].Value, data.MetadataInstanceId, data.PreviousMetadataInstance)#");
                                }
                            }
                        }
                    })
                    .Pageable()
                    .Groupable()
                    .Sortable()
                    .Events(e => e.DataBound("onDataBoundAssociatedMetadataInstanceGrid")
                    .Change("onChangeAssociatedMetadataInstance")
                    .ColumnMenuInit("onMenuInit") //call this function when menu open
                    )
                    .ColumnMenu(c => c.Enabled(true).Filterable(true))
                    .Filterable(f =>
                    {
                        // Grid-wide string filter with two conditions allowed and translated names
                        // for each operator; boolean columns override this with their own settings
                        // above.
                        f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))));
                    })
                    .HtmlAttributes(new { @class = "mb-3" })
                    .PersistSelection() //persist data selection
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                );
                // Closes the grid container and this type's associationInfoContainer.
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
                // Advances to the next associated metadata type; the loop ends when the index
                // reaches the type count.
                iMetadataType++;
            }
            // Closes the col-12 wrapper opened after the script.
            WriteLiteral("</div>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
