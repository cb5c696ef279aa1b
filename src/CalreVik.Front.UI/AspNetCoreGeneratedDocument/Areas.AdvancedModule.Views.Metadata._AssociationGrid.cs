/*
 * Renders the list of metadata associated with one metadata instance. It first writes a shared
 * client script block: cell template functions, the bulk delete call and the grid event handlers.
 * Then, for each associated metadata type, it writes a header with add and delete buttons, a
 * hidden "no association" message and a Kendo grid whose columns come from that type's fields.
 * Model.MetadataIsDeleted is read on both sides: on the server it removes the buttons and action
 * columns, and in the browser it stops cell links. The script must come before the grids, because
 * their templates and events call these functions by name.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_AdvancedModule_Views_Metadata__AssociationGrid), "mvc.1.0.view", "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Html;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Areas.AdvancedModule.Models;
    using CalreVik.Front.UI.Areas.Common.Models.Associations;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    
    /// <summary>
    /// Ties this view class to the same view path that the assembly-level registration above uses.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class @Areas_AdvancedModule_Views_Metadata__AssociationGrid : Microsoft.AspNetCore.Mvc.Razor.RazorPage<AssociatedMetadataTypeListViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one pass in document order. The only awaited call is the
        /// rendering of the confirm popin partial inside the loop.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // interpretedFields lists the boolean fields that show an image when true.
            // generateColumnBoolean leaves them blank when false instead of drawing a red cross.
            WriteLiteral(@"
<script>

    const interpretedFields = ['");
#nullable restore
#line 14 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                         Write("KPI");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 14 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                                            Write("PersonalData");

#line default
#line hidden
#nullable disable
            WriteLiteral("\', \'");
#nullable restore
#line 14 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                                                                                            Write("IsReferenceData");

#line default
#line hidden
#nullable disable
            // The first condition compares the page-level flag, written as the text of a C# bool
            // ("True" or "False"), with "False". So a link gets an href only while the current
            // metadata is not deleted. The separate per-row metadataIsDeleted argument only adds
            // the crossed-text class. The link points to the row's metadata URL with
            // previousMetadata appended.
            WriteLiteral(@"'];

    /**
     * Generate a template for a grid cell and allows you to redirect on the metadata instance details page of this metadata
     */
    function generateColumn(fieldValue, metadataRedirectUrl, previousMetadataInstance, metadataIsDeleted) {
        var redirectUrl = """";
        if ('");
#nullable restore
#line 19 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
         // Emits "True" or "False" inside quotes, so the script compares strings, not booleans.
         Write(Model.MetadataIsDeleted);

#line default
#line hidden
#nullable disable
            // generateColumnForPredefinedListField returns "" for an undefined value. For the
            // Ranking field a non-empty value is used as an image src, and an empty one gives an
            // empty span. Any other field is split on commas into one list item per part:
            // "Red,Blue" gives two items, and "" gives one empty item. Every item gets the
            // crossed-text class when the row is flagged deleted.
            WriteLiteral("\' == \"False\") {\r\n\r\n            redirectUrl = \" href = \'\" + kendo.htmlEncode(metadataRedirectUrl) + \"?previousMetadata=\" + kendo.htmlEncode(previousMetadataInstance) + \"\'\";\r\n        }\r\n        var cssClass = \"\"\r\n        if (metadataIsDeleted) {\r\n            cssClass = \" class = \'crossed-text\'\";\r\n        }\r\n        return \"<a\" + redirectUrl + cssClass+ \">\" + kendo.htmlEncode(fieldValue) + \"</a>\";\r\n    }\r\n\r\n    function generateColumnForPredefinedListField(fieldValue, metadataIsDeleted, fieldInternalName) {\r\n        if (fieldValue !== undefined)\r\n        {\r\n            if (fieldInternalName == \'");
#nullable restore
#line 32 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                 // Ranking is the one predefined-list field whose value is treated
                                 // as an image path rather than a list of labels.
                                 Write("Ranking");

#line default
#line hidden
#nullable disable
            // generateColumnBoolean shows an icon only when the value is the string 'True'. KPI
            // and PersonalData get their own images. IsReferenceData uses the association image
            // when fieldAssociation is true and the metadata image otherwise. Other fields get a
            // green check. For any other value, fields outside interpretedFields get a red cross
            // and interpreted ones get "". For example, KPI with 'False' gives an empty cell. The
            // delete function collects AssociationInstanceId from every selected row and posts
            // them with the anti-forgery token taken from the page.
            WriteLiteral("\') {\r\n                if (fieldValue !== \"\") {\r\n                    return \"<img style=\'width:25px;height:25px;\' src=\'\" + kendo.htmlEncode(fieldValue) + \"\'/>\";\r\n                }else{\r\n                    return \"<span></span>\"\r\n                }\r\n            } \r\n            else {\r\n                var cssClass = \"\"\r\n                if (metadataIsDeleted) {\r\n                    cssClass = \" class = \'crossed-text\'\";\r\n                }\r\n\r\n                var template = \"<ul class=\'list-unstyled m-0\'>\";\r\n                var listValues = fieldValue.split(\',\');\r\n                if (listValues.length > 0)\r\n                {\r\n                    for (var itera = 0; itera < listValues.length; itera++)\r\n                    {\r\n                        template += \"<li\" + cssClass + \">\" + kendo.htmlEncode(listValues[itera]) + \"</li>\";\r\n                    }\r\n                }\r\n                template += \"</ul>\";\r\n                return template;\r\n            }\r\n        } else\r\n        {\r\n            return \"\";\r\n        }\r\n    }\r\n    function generateColum" +
                @"nBoolean(fieldValue, internalName, fieldAssociation) {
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
                returnUrl = ""<i class='fas fa-check text-success justify-content-center d-flex' ></i>"";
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
        var request = { selectedItems: items, __RequestVerificationToken: $(""input[name=__RequestVerificationToken]"").val() };

        $.ajax({
            type: ""POST"",
            url: '");
#nullable restore
#line 106 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
             // Target of the bulk delete POST. The ids travel as the selectedItems form field.
             Write(Url.Action("DeleteAssociatedMetadataList", "Association", new { area = "AdvancedModule"}));

#line default
#line hidden
#nullable disable
            // On success, all selected data items are gathered before any is removed, so each
            // removal works on an item already resolved rather than on rows the grid redraws after
            // a removal. Selection is then cleared, the tab indicator is recomputed, and the
            // portal menu is reloaded only when the server sets requirePortalRefresh.
            // booleanFilter offers only a "True" choice. onDataBound swaps an empty grid for its
            // message, hides delete and shows the parent add button. With rows, it hides the
            // parent add button and clears the delete button's inline style. onChange passes the
            // grid and its delete button to DisabledWrappedButtonGrid on each selection change.
            WriteLiteral(@"',
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                var grid = $(""#"" + gridHtml.id).data(""kendoGrid"");
                var selectedElements = grid.select();
                loadNotification(result.notifications);
                
                var dataItems = [];
                for (var i = 0; i < selectedElements.length; i++) {
                    var dataItem = grid.dataItem(selectedElements[i]);
                    dataItems.push(dataItem);
                    
                }

                for(var i = 0; i < dataItems.length; i++) {
                    grid.dataSource.remove(dataItems[i]);
                }
                grid.clearSelection(); // call delete selection the grid
                associationInstanceManagement.generateTabstripIndicator();
                if (result.requirePortalRefresh) {
                    menu.LoadPortalMenu();
                }
            },
            error: function(result, status, error)
            {
                loadNotification(result.notifications);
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
            ]
        });
    }

    /**
    * On end grid loading, mask the grid if no data to display
    */
    function onDataBoundAssociatedMetadataInstanceGrid(e)
    {
        enableGridGrouping();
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
            $("".deleteButton"", associationInfoContainer).attr('style', '');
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
#nullable restore
#line 202 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
            // The number of associated types is written straight into the script. When it is 0 no
            // grid block is rendered, so the page-level message, found by id, is the only one
            // shown.
            Write(Model.AssociatedMetadataTypes.Count);

#line default
#line hidden
#nullable disable
            // The page-level message uses the id messageContainer and starts hidden. The per-grid
            // messages use the class messageContainer, so the two are shown independently.
            WriteLiteral(" === 0)\r\n            {\r\n                $(\'#messageContainer\').show();\r\n            }\r\n\r\n        });\r\n\r\n</script>\r\n\r\n<div class=\"col-12\">\r\n    <div id=\"messageContainer\" class=\"mb-4\" style=\"display: none\">\r\n        <span class=\"body\" style=\"margin-left: 50px; margin-bottom: 50px;\">\r\n            ");
#nullable restore
#line 216 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
       // The same translated "no association" label is reused in each per-grid message below.
       Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </span>\r\n    </div>\r\n");
#nullable restore
#line 219 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
     // Index over Model.AssociatedMetadataTypes. Each pass renders one complete
     // associationInfoContainer block, and the index is advanced only at the end of the block.
     int iMetadataType = 0;

    while (iMetadataType < Model.AssociatedMetadataTypes.ToList().Count)
    {

        var metadataType = Model.AssociatedMetadataTypes[iMetadataType];
        // Same value as metadataType.AssociationDefinitionId. It is passed as
        // associationDefinitionId to the create action.
        var linkDefinitionId = Model.AssociatedMetadataTypes[iMetadataType].AssociationDefinitionId;
        string associationType = metadataType.AssociationInstanceLabelName;
        var associationLinkTerminationId = metadataType.AssociationLinkTerminationId;
        var metadataTypeId = metadataType.MetadataTypeId;
        // Suffix built from the type id and the link termination id. For type 5 and termination 2
        // it is "_5_2", so gridName is "AssociatedMetadataInstance_5_2" and the buttons are
        // "delete-AssociatedMetadataInstance_5_2" and "add-AssociatedMetadataInstance_5_2". Ids
        // stay distinct only while no two blocks share both ids.
        var currentNumber = "_" + metadataTypeId + "_" + associationLinkTerminationId;
        string gridName = "AssociatedMetadataInstance" + currentNumber;
        var buttonDeleteId = "delete-" + gridName;
        var buttonAddId = "add-" + gridName;

#line default
#line hidden
#nullable disable
            // onMenuInit rebuilds each column menu entry from that entry's checkbox plus the
            // column's headerTemplate, so the menu shows the same icon and label as the header.
            // Entries whose column has no headerTemplate, or whose data-index matches no column,
            // keep their default content. removeColumnMenuOption runs last on every call.
            WriteLiteral(@"        <script>
            //copy html in header grid template to menu init
            function onMenuInit(e) {
                var elements = $(e.container.find("".k-menu-link""));
                var gridName = '");
#nullable restore
#line 231 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                               // The grid name is emitted as a quoted JavaScript string.
                               Write(gridName);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
                //retrieve current grid for association
                var grid = e.sender;
                //loop all menu link for replace html
                for (var i = 0; i < elements.length; i++) {
                    //retrieve input check box mandatory for display column in grid
                    var input = $(elements[i]).find(""input"");
                    var index = $(input).data('index');
                    //retrieve hearder template in columns grid by data index previous retrieve
                    if (grid.columns[index] != undefined) {
                        var headertemplate = grid.columns[index].headerTemplate;
                        if (typeof headertemplate !== ""undefined"") {
                            //necessary empty html to column menu and append new tag html with input
                            $(elements[i]).empty();
                            $(elements[i]).append(input);
                            $(elements[i]).append(headertemplate);
                        }
                    }
                }
                removeColumnMenuOption(e);

            }
        </script>
        <div class=""associationInfoContainer"">
            <div class=""row section-header associations-grid-header"">
                <div class=""col-6 d-flex align-items-center"">
                    <h2>");
#nullable restore
#line 257 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                   // The block title is the association's label name. It is written encoded like
                   // the other Write calls.
                   Write(associationType);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</h2>
                </div>

                <div class=""buttons-action col-6 text-right d-flex align-items-center mb-0"">
");
#nullable restore
#line 260 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                     // No add or delete button is rendered for a deleted metadata. This matches
                     // the grid, which also drops its selection and view columns in that case.
                     if (!Model.MetadataIsDeleted)
                    {
                        // The create link carries the current instance, the association
                        // definition, the metadata type and the link termination. These are the
                        // four values that identify which association to add.
                        if (metadataType.AllowCreation)
                        {


#line default
#line hidden
#nullable disable
            WriteLiteral("                            <a");
            BeginWriteAttribute("href", " href=\"", 12008, "\"", 12287, 1);
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
WriteAttributeValue("", 12014, Url.Action("AssociationInstanceCreate", "Association", new { area = "AdvancedModule", metadataInstanceId = Model.MetadataInstanceId, associationDefinitionId = linkDefinitionId, metadataTypeId = metadataType.MetadataTypeId, linkTerminationId = metadataType.AssociationLinkTerminationId }), 12014, 273, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"wrapperBtn");
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                                                                                                                                                                                      // The isParentGrid class is what onDataBound shows
                                                                                                                                                                                                      // for an empty grid and forces hidden once the grid
                                                                                                                                                                                                      // has rows.
                                                                                                                                                                                                      Write(metadataType.IsParent ? " isParentGrid" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral("\"");
            BeginWriteAttribute("style", " style=\"", 12287, "\"", 12346, 1);
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
// When a parent already exists, the add link starts hidden through this inline style, whatever the
// class toggling later does.
WriteAttributeValue("", 12295, metadataType.ParentAlreadyExist ? "display: none;" : "", 12295, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <div");
            BeginWriteAttribute("class", " class=\"", 12363, "\"", 12468, 4);
            WriteAttributeValue("", 12371, "icon-btn-light", 12371, 14, true);
            WriteAttributeValue(" ", 12385, "icon-blue", 12386, 10, true);
            WriteAttributeValue(" ", 12395, "kendo-button-tooltip", 12396, 21, true);
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
// The add-parent-button class is the second selector that onDataBound shows when the grid is
// empty.
WriteAttributeValue(" ", 12416, metadataType.IsParent ? "add-parent-button" : "", 12417, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 12469, "\"", 12486, 1);
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
// Add button id derived from gridName, so it is distinct per block as described above.
WriteAttributeValue("", 12474, buttonAddId, 12474, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-tooltip=\"");
#nullable restore
#line 264 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                                                                                                                                                                                                                                                                        Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-plus-circle iconLg""></i></span>
                                </div>
                            </a>
");
#nullable restore
#line 267 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                        }

                        // The confirm action is JavaScript text. gridName is inserted unquoted,
                        // for example
                        // "function(){ConfirmDeleteAssociatedMetadataInstances(AssociatedMetadataInstance_5_2)}".
                        // The browser resolves that name to the element with that id, and the
                        // delete function then reads its id to find the Kendo grid.
                        if (metadataType.AllowDeletion)
                        {
                            var deleteDialogModel = new DialogViewModel(
                                TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteAssociations"),
                                new List<DialogActionViewModel>()
                                {
                                    new DialogActionViewModel(
                                        TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),
                                        @"function(){ConfirmDeleteAssociatedMetadataInstances(" + gridName + ")}",
                                        false)
                                },
                                "confirmDeleteDialog",
                                true);

#line default
#line hidden
#nullable disable

#nullable restore
#line 281 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                       // The confirm popin is rendered for each deletable block before its button,
                       // so showDialog can find it by PopInName.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            // The delete button starts with disableBtn. onChangeAssociatedMetadataInstance updates
            // it from the selection, and onDataBound hides it or clears its style.
            WriteLiteral("                            <div class=\"wrapperBtn disableBtn deleteButton\"");
            BeginWriteAttribute("onclick", " onclick=\"", 13204, "\"", 13257, 4);
            WriteAttributeValue("", 13214, "showDialog(", 13214, 11, true);
            WriteAttributeValue(" ", 13225, "\'", 13226, 2, true);
#nullable restore
#line 282 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
// onclick opens the popin by its PopInName, which is wrapped in quotes as a string argument.
WriteAttributeValue("", 13227, deleteDialogModel.PopInName, 13227, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 13255, "\')", 13255, 2, true);
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 13258, "\"", 13278, 1);
#nullable restore
#line 282 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
// Delete button id derived from gridName.
WriteAttributeValue("", 13263, buttonDeleteId, 13263, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 283 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                                                                                                     Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                    <span class=""d-flex align-items-center justify-content-center""><i class=""far fa-trash-alt iconLg""></i></span>
                                </div>
                            </div>
");
#nullable restore
#line 286 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
                        }
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n            </div>\r\n\r\n            <div class=\"messageContainer mb-2\" style=\"display: none\">\r\n                <span class=\"body\" style=\"margin-left: 50px; margin-bottom: 50px;\">\r\n                    ");
#nullable restore
#line 291 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
               // Per-grid empty message, revealed by onDataBound when the grid's data source has
               // no rows.
               Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </span>\r\n            </div>\r\n\r\n            <div class=\"associationGridContainer\">\r\n                ");
#nullable restore
#line 296 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
           // The grid is bound on the server to the type's AssociatedMetadata rows. It is named
           // gridName so the id-based jQuery lookups in the script reach the right Kendo grid.
           Write(Html.Kendo().Grid<AssociatedMetadataStructureGridViewModel>(metadataType.AssociatedMetadata)
                    .Name(gridName)
                    .Mobile()
                    .ColumnMenu(columnMenu =>
                    {
                        columnMenu.Messages(message =>
                        {
                            message.Filter(TranslationProvider.GetLabel(
                                "Generic.Labels",
                                "Filter"));
                        });
                    })
                    .Columns(columns =>
                    {
                        // The row's MetadataInstanceId is kept as a hidden column and left out of
                        // the column menu, so users cannot show it.
                        columns.Bound(instance => instance.MetadataInstanceId).IncludeInMenu(false).Hidden(true);
                        if (!Model.MetadataIsDeleted)
                        {
                            if (metadataType.AllowDeletion)
                            {
                                // The checkbox column exists only when deletion is allowed. With
                                // PersistSelection, selections survive paging, and grid.select()
                                // in the delete function reads them.
                                columns.Select().Width(42);
                            }

                            // The view-details link column. The associationInstanceId route value
                            // carries the template text for the row's AssociationInstanceId, and
                            // previousMetadataInstanceid points back to the current instance.
                            columns.Template("<a class='decoration-none fa fa-eye' href='" + Url.Action("AssociationInstanceAction", "Association",
                             new { area = "AdvancedModule", metadataInstanceId = Model.MetadataInstanceId, associationInstanceId = "#=AssociationInstanceId#", metadataTypeId = metadataType.MetadataTypeId, previousMetadataInstanceid = Model.MetadataInstanceId}) + "'></a>").Title(" ").Width(42);
                        }

                        // Column jField is bound to FieldValues[jField]. Each row's FieldValues
                        // must therefore be in the same order as the type's Fields, or cells show
                        // another field's value.
                        var fields = metadataType.Fields.ToList();

                        for (int jField = 0; jField < fields.Count; jField++)
                        {
                            var field = fields[jField];
                            var displayColumn = false;
                            // Fields from the association use DisplayInList for visibility and get
                            // a link icon in their header. Fields of the metadata itself use
                            // DisplayInAssociation.
                            if (field.FieldFromAssociation)
                            {
                                displayColumn = field.DisplayInList;

                                if (field.DataType == "Boolean")
                                {
                                    // The template uses ?.Value, so a row without that entry
                                    // passes undefined. Since undefined is not 'True', the cell
                                    // shows a cross unless the field is an interpreted one. The
                                    // true argument selects the association image for
                                    // IsReferenceData.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!displayColumn)
                                        .ClientTemplate($"#=generateColumnBoolean(data.FieldValues[{jField}]?.Value, '{field.InternalName}', true)#")
                                        .HeaderHtmlAttributes(new { data_datatype = field.DataType, data_column_type_id = field.Id }, true)
                                        .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0 cut-text d-inline'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>")
                                        .Filterable(f =>
                                        {
                                            // The boolean filter uses the one-choice dropdown,
                                            // allows a single condition (Extra false), and keeps
                                            // only the equal and not-equal string operators.
                                            f.UI("booleanFilter")
                                                .Extra(false)
                                                .Operators(operators =>
                                                    operators.ForString(str => str.Clear()
                                                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))));
                                        });
                                }
                                else if (field.DataType == "PredefinedList")
                                {
                                    // The deleted argument is always false, so association-field
                                    // list items are never crossed out.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!displayColumn)
                                        .ClientTemplate($"#=generateColumnForPredefinedListField(data.FieldValues[{jField}].Value, false, '{field.InternalName}')#")
                                        .HeaderHtmlAttributes(new { data_datatype = field.DataType, data_column_type_id = field.Id }, true);
                                }
                                else
                                {
                                    // Cells link to the row's metadata instance through
                                    // generateColumn with deleted set to false. The header label
                                    // is HTML-encoded before it is put into the header template.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                                .Title(field.LabelName)
                                                .IncludeInMenu(true)
                                                .Hidden(!field.DisplayInList)
                                                .HeaderHtmlAttributes(new { data_column_type_id = field.Id }, true)
                                                .ClientTemplate("#=generateColumn(data.FieldValues[" + jField + "].Value, data.MetadataInstanceId, data.PreviousMetadataInstance, false)#")
                                                .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0 cut-text d-inline'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>");
                                }
                            }
                            else
                            {
                                // From here on, visibility comes from DisplayInAssociation and
                                // headers keep their plain Title, without the link icon.
                                displayColumn = field.DisplayInAssociation;

                                if (field.DataType == "Boolean")
                                {
                                    // fieldAssociation is false here, so a true IsReferenceData
                                    // field shows the metadata image rather than the association
                                    // one.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!displayColumn)
                                        .ClientTemplate($"#=generateColumnBoolean(data.FieldValues[{jField}]?.Value, '{field.InternalName}', false)#")
                                        .HeaderHtmlAttributes(new { data_datatype = field.DataType, data_column_type_id = field.Id }, true)
                                        .Filterable(f =>
                                        {
                                            f.UI("booleanFilter")
                                                .Extra(false)
                                                .Operators(operators =>
                                                    operators.ForString(str => str.Clear()
                                                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))));
                                        });
                                }
                                else if (field.DataType == "PredefinedList")
                                {
                                    // Passes the row's MetadataIsDeleted, so list items of deleted
                                    // associated metadata are crossed out.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .Hidden(!displayColumn)
                                        .ClientTemplate($"#=generateColumnForPredefinedListField(data.FieldValues[{jField}].Value, data.MetadataIsDeleted, '{field.InternalName}')#")
                                        .HeaderHtmlAttributes(new { data_datatype = field.DataType, data_column_type_id = field.Id }, true);
                                }
                                else
                                {
                                    // Like the association branch, except the row's own deleted
                                    // flag both crosses out the link text and decides the class,
                                    // and no custom header template is set.
                                    columns.Bound(instance => instance.FieldValues[jField].Value)
                                        .Title(field.LabelName)
                                        .IncludeInMenu(true)
                                        .Hidden(!field.DisplayInAssociation)
                                        .HeaderHtmlAttributes(new { data_column_type_id = field.Id }, true)
                                        .ClientTemplate("#=generateColumn(data.FieldValues[" + jField + "].Value, data.MetadataInstanceId, data.PreviousMetadataInstance, data.MetadataIsDeleted)#");
                                }
                            }
                        }
                    })
                    .Pageable(pageable => 
                        pageable.Refresh(false)
                        .ButtonCount(10)
                        .PageSizes(new int[] { 10, 20, 50, 100 })
                        .Responsive(false))
                    .Groupable(g =>
                    {
                        // Placeholder text shown in the empty grouping area.
                        g.Messages(m => m.Empty(TranslationProvider.GetLabel("Generic.Labels", "groupingPlaceHolder")));
                    })
                    .Sortable()
                    .Events(e => e.DataBound("onDataBoundAssociatedMetadataInstanceGrid")
                    .Change("onChangeAssociatedMetadataInstance")
                    .ColumnMenuInit("onMenuInit")
                    .Group("disableGridGrouping"))
                    .ColumnMenu(c => c.Enabled(true).Filterable(true))
                    .Filterable(f => 
                        f.Extra(true)
                        .Operators(o =>
                            o.ForString(s => s.Clear()
                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                        )))
                    .HtmlAttributes(new { @class = "mb-2", @data_association_definition = metadataType.AssociationDefinitionId })
                    .PersistSelection(true)
                    .Resizable(resize => resize.Columns(true))
                    .Scrollable(s => s.Height("auto"))
                    .Reorderable(reorder => reorder.Columns(true)));

#line default
#line hidden
#nullable disable
            // Closes the grid container and the block's associationInfoContainer.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
#nullable restore
#line 457 "UI\Areas\AdvancedModule\Views\Metadata\_AssociationGrid.cshtml"
        // Moves to the next associated type. The loop condition re-reads the count each pass.
        iMetadataType++;
    }

#line default
#line hidden
#nullable disable
            // Closes the col-12 wrapper opened before the loop.
            WriteLiteral("</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Source of every translated label used above: messages, dialog texts, filter operators
        /// and grouping placeholder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the create, view and bulk-delete URLs, all in the AdvancedModule area.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Used for Kendo grid building, translations and rendering the confirm popin partial.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<AssociatedMetadataTypeListViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
