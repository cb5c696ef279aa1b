/*
 * Renders the association panel for one metadata instance in three stages: a script block of
 * browser functions that all grids share, a page-level message for when there are no associated
 * types, and then one panel per associated metadata type. Each panel has a heading, an optional
 * add link, an optional delete button with its confirm popin, and a Kendo grid whose columns come
 * from that type's fields. Each grid loads its rows by Ajax from GetAssociatedMetadataInstances,
 * and its cell templates and events call the shared script functions by name. The delete popin
 * sends the selected AssociationInstanceIds to DeleteAssociatedMetadataList and then reloads that
 * grid.
 */
#pragma checksum "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "4a9f51b06c3446a4c69416c3eb3a7f7d56ffbb4b"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Razor.TagHelpers;
    #line 2 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #line 3 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #line 5 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using Kendo.Mvc.Extensions;

    #line default
    #line hidden
    #line 6 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 7 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using CalreVik.Framework.Tools.TypeExtensions;

    #line default
    #line hidden
    #line 8 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using Kendo.Mvc.Infrastructure;

    #line default
    #line hidden
    #line 9 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using System.Linq.Expressions;

    #line default
    #line hidden
    #line 10 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.Telerik.ExpressionBuilder;

    #line default
    #line hidden
    #line 11 "/Areas/AdvancedModule/Views/_ViewImports.cshtml"
    using CalreVik.Framework.Tools.Debugging;

    #line default
    #line hidden
    /// <summary>
    /// Each attribute pairs a view path with a SHA1 hash of its content; nothing in ExecuteAsync
    /// reads these values.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4a9f51b06c3446a4c69416c3eb3a7f7d56ffbb4b", @"/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/AdvancedModule/Views/_ViewImports.cshtml")]
    public class Areas_AdvancedModule_Views_Metadata__AssociationGrid : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Associations.AssociatedMetadataTypeListViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper being rendered; __tagHelperScopeManager.Begin sets
        /// it and End restores the outer one, so every Begin must be matched by an End.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// Holds the captured text of one tag helper attribute between EndWriteTagHelperAttribute
        /// and its copy into the anchor's RouteValues.
        /// </summary>
        private string __tagHelperStringValueBuffer = null;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order, so the order of the writes below is the order
        /// of the markup. The method is async because the tag helper run and the popin partial are
        /// awaited.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets a single write; the last argument is true
            // for literal text and false for a C# expression sent through Write, which
            // HTML-encodes it.
            BeginContext(270, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(423, 3113, true);
            // generateColumn HTML-encodes all three inputs. With the arguments the grid passes it,
            // generateColumn("Sales", "42", "7") gives <a href='42?previousMetadata=7'>Sales</a>.
            // generateColumnForPredefinedListField splits on commas, so "A,B" gives
            // <ul><li>A</li><li>B</li></ul> and undefined gives "". Because split always returns
            // at least one item, an empty string gives a list with one empty <li>.
            WriteLiteral(@"
<script>

    const specificField = [""KPI"", ""PersonalData"", ""IsReferenceData""];

    /**
     * Generate a template for a grid cell and allows you to redirect on the metadata instance details page of this metadata
     */
    function generateColumn(fieldValue, metadataRedirectUrl, previousMetadataInstance) {
        return ""<a href='"" + kendo.htmlEncode(metadataRedirectUrl) + ""?previousMetadata="" + kendo.htmlEncode(previousMetadataInstance) + ""'>"" + kendo.htmlEncode(fieldValue) + ""</a>"";
    }

    function generateColumnForPredefinedListField(fieldValue) {
        if (fieldValue !== undefined)
        {
            var template = ""<ul class='list-unstyled m-0'>"";
            var listValues = fieldValue.split(',');
            if (listValues.length > 0)
            {
                for (var itera = 0; itera < listValues.length; itera++)
                {
                    template += ""<li>"" + kendo.htmlEncode(listValues[itera]) +""</li>"";
                }
            }
            template += ""</ul>"";
            return template;
        } else
   ");
            // Continues the script text from the previous write, which stops in the middle of an
            // else branch, so the two literals must stay adjacent and in this order.
            // generateColumnBoolean treats only the exact string 'True' as true. A true KPI,
            // PersonalData or IsReferenceData value gets an image, and IsReferenceData uses the
            // association image only when fieldAssociation is true. Any other true value gets a
            // green check. A false value gets a red cross unless its internal name is in
            // specificField, in which case the cell stays empty.
            WriteLiteral(@"     {
            return """";
        }
    }
    function generateColumnBoolean(fieldValue, internalName, fieldAssociation) {
        var returnUrl = """";
        if (fieldValue === 'True') {
            if (internalName === 'KPI') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/ImpactAnalysis/kpiData.png' />"";
            } else if (internalName === 'PersonalData') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/ImpactAnalysis/personalData.png' />"";
            } else if (internalName === 'IsReferenceData' && fieldAssociation != undefined && fieldAssociation == true) {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/ImpactAnalysis/referenceDataAssociation.png' />"";
            } else if (internalName === 'IsReferenceData') {
                returnUrl = ""<img style='width:25px;height:25px;' src='../../../media/ImpactAnalysis/referenceData.png' />"";
            } else {
        ");
            // ConfirmDeleteAssociatedMetadataInstances receives the grid's element and finds its
            // Kendo grid through the element's id. It collects the AssociationInstanceId of every
            // selected row, which is why the grid has a select column and PersistSelection, and
            // sends them as selectedItems in a POST request.
            WriteLiteral("        returnUrl = \"<i class=\'fas fa-check text-success justify-content-center d-flex\' ></i>\";\r\n            }\r\n        }\r\n        else if (!specificField.includes(internalName)) {\r\n            returnUrl = \"<i class=\'fas fa-times text-danger justify-content-center d-flex\'></i>\";\r\n        }\r\n        return returnUrl;\r\n    }\r\n\r\n    /**\r\n     * On confirm delete popin, we retrieve all row selected and delete them with Ajax call\r\n     */\r\n    function ConfirmDeleteAssociatedMetadataInstances(gridHtml)\r\n    {\r\n        // We retrieve the grid of the action\r\n        var grid = $(\"#\" + gridHtml.id).data(\"kendoGrid\");\r\n\r\n        var selectedElements = grid.select();\r\n        var items = [];\r\n        for (var i = 0; i < selectedElements.length; i++)\r\n        {\r\n            var item = grid.dataItem(selectedElements[i]);\r\n            // We return the association instances ID to delete\r\n            items.push(item.AssociationInstanceId);\r\n        }\r\n        var request = { selectedItems: items };\r\n\r\n        $.ajax({\r\n    ");
            WriteLiteral("        type: \"POST\",\r\n            url: \"");
            EndContext();
            BeginContext(3537, 90, false);
#line 115 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
               // Puts the delete action URL between the quotes of the url option; Write
               // HTML-encodes it before it reaches the script.
               Write(Url.Action("DeleteAssociatedMetadataList", "Association", new {Area = "AdvancedModule"}));

#line default
#line hidden
            EndContext();
            BeginContext(3627, 2367, true);
            // On success the script shows a notification, clears the selection so the deleted ids
            // are not sent again, re-reads the data source to refresh the rows, and reloads the
            // portal menu. On error it only shows the notification, so the selection and rows stay
            // as they were. booleanFilter swaps the filter input for a drop-down whose only option
            // has the value "True".
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                console.log(""success"");
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid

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
               ]
       });
    }

    /**
     * On end grid loading, mask the grid if no data to display
     */
    function onDataBoundAssociatedMetadataInstanceGrid(e");
            // Looks up the enclosing .associationInfoContainer so that each grid changes only its
            // own panel. With zero rows it shows the panel message and isParentGrid elements and
            // hides the grid and delete button. Otherwise it hides isParentGrid with an inline
            // !important and clears the delete button's inline style. This makes a parent type's
            // add link visible only while its grid is empty.
            WriteLiteral(@")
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
        var grid = $(e.se");
            // The change handler passes the grid and its own panel's delete button to
            // DisabledWrappedButtonGrid whenever the selection changes. On document ready, the
            // page-level message is shown when the type count written below is zero.
            WriteLiteral("nder.element);\r\n        // We retrieve the associationGrid bloc\r\n        var associationInfoContainer = $(grid).closest(\".associationInfoContainer\");\r\n        DisabledWrappedButtonGrid(grid, $(\".deleteButton\", associationInfoContainer));\r\n    }\r\n\r\n    $(document)\r\n        .ready(function()\r\n        {\r\n            if (");
            EndContext();
            BeginContext(5995, 35, false);
#line 167 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
           // Writes the number of associated types as a script literal: with no types the script
           // reads "if (0 === 0)" and #messageContainer is shown.
           Write(Model.AssociatedMetadataTypes.Count);

#line default
#line hidden
            EndContext();
            BeginContext(6030, 296, true);
            // Starts the page-level message as hidden; only the ready handler above reveals it.
            WriteLiteral(" === 0)\r\n            {\r\n                $(\'#messageContainer\').show();\r\n            }\r\n\r\n        });\r\n\r\n</script>\r\n\r\n<div class=\"col-12\">\r\n    <div id=\"messageContainer\" class=\"mb-4\" style=\"display: none\">\r\n        <span class=\"body\" style=\"margin-left: 50px; margin-bottom: 50px;\">\r\n            ");
            EndContext();
            BeginContext(6327, 125, false);
#line 178 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
       // Writes the translated "no association" text, HTML-encoded, inside the page-level message.
       Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));

#line default
#line hidden
            EndContext();
            BeginContext(6452, 31, true);
            WriteLiteral("\r\n        </span>\r\n    </div>\r\n");
            EndContext();
#line 181 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
     // Each pass renders one complete panel: a script, a header with buttons, a panel message and
     // a grid.
     for (int iMetadataType = 0; iMetadataType < Model.AssociatedMetadataTypes.ToList().Count; iMetadataType++)
    {
        // Reads the type's identifiers once; later they go into route values, the grid name and
        // the data source read URL.
        var metadataType = Model.AssociatedMetadataTypes[iMetadataType];
        var associationdefinitionid = Model.AssociatedMetadataTypes[iMetadataType].AssociationDefinitionId;
        var label = metadataType.AssociationInstanceLabelName;
        var linkterminationid = metadataType.AssociationLinkTerminationId;
        var metadatatypeid = metadataType.MetadataTypeId;
        // A type with MetadataTypeId 5 and link termination 2 gives param "_5_2" and grid name
        // "AssociatedMetadataInstance_5_2". That name is the grid's element id and is also the
        // name the delete popin action refers to.
        var param = "_" + metadatatypeid + "_" + linkterminationid;
        string gridName = "AssociatedMetadataInstance" + param;

#line default
#line hidden
            BeginContext(7266, 177, true);
            // Writes onMenuInit for this panel. The column menu calls it by name through the
            // grid's ColumnMenuInit event.
            WriteLiteral(@"<script>
   //copy html in header grid template to menu init
   function onMenuInit(e) {
        var elements = $(e.container.find("".k-menu-link""));
        var gridName = '");
            EndContext();
            BeginContext(7444, 8, false);
#line 192 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                   // Places the grid name inside single quotes in the script; Write HTML-encodes
                   // it.
                   Write(gridName);

#line default
#line hidden
            EndContext();
            BeginContext(7452, 1048, true);
            // Each column menu entry holds a checkbox whose data-index points at a grid column.
            // When that column has a header template, the entry is emptied and rebuilt as the
            // checkbox followed by the template, so the menu shows the same link icon and label as
            // the header. Entries for columns without a header template keep their default text.
            // The associationInfoContainer opened after the script is the scope that the client
            // handlers find with closest().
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
            <div class=""row section-header"">
                <div class=""col-6"">
");
            WriteLiteral("                    <h2>");
            EndContext();
            BeginContext(8501, 9, false);
#line 215 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                   // Writes the association label as the panel heading, HTML-encoded.
                   Write(label);

#line default
#line hidden
            EndContext();
            BeginContext(8510, 96, true);
            WriteLiteral("</h2>\r\n                </div>\r\n\r\n                <div class=\"buttons-action col-6 text-right\">\r\n");
            EndContext();
#line 219 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                     // Only types with AllowCreation get the add link.
                     if (metadataType.AllowCreation)
                    {

#line default
#line hidden
            BeginContext(8683, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(8707, 871, false);
#line 220 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                   // Opens an anchor tag helper scope. The lambda writes the button body, and it
                   // runs only when the tag helper's content is requested after RunAsync.
                   __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "4a9f51b06c3446a4c69416c3eb3a7f7d56ffbb4b17429", async() => {
                        BeginContext(9177, 166, true);
                        WriteLiteral("\r\n                            <div class=\"iconBtn-blue AddAssociationButtonId\" id=\"AddAssociationButtonId\">\r\n                                <div class=\"tooltipText\">");
                        EndContext();
                        BeginContext(9344, 81, false);
#line 222 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                    Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
                        EndContext();
                        BeginContext(9425, 149, true);
                        WriteLiteral("</div>\r\n                                <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                            </div>\r\n                        ");
                        EndContext();
                    }
                    );
                    // Creates a new anchor tag helper for each panel and sets its area, controller
                    // and action from the static attributes, so the link targets
                    // AssociationInstanceCreate in the AdvancedModule area.
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
                    __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = (string)__tagHelperAttribute_0.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                    // RouteValues must exist before the asp-route-* entries are set by key; if it
                    // is null, the indexer assignment cannot proceed and an
                    // InvalidOperationException is thrown instead.
                    if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
                    {
                        throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-metadataInstanceId", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
                    }
                    // Captures whatever is written between Begin and EndWriteTagHelperAttribute as
                    // a string, here the instance id, so it can be stored as a route value.
                    BeginWriteTagHelperAttribute();
#line 221 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                                                                                                                                      WriteLiteral(Model.MetadataInstanceId);

#line default
#line hidden
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    // Four route values are added in this order: metadataInstanceId,
                    // associationDefinitionId, metadataTypeId and linkTerminationId. The anchor
                    // tag helper turns them into the link's URL. Each is also registered on the
                    // context as a single-quoted attribute.
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataInstanceId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-metadataInstanceId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataInstanceId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
                    BeginWriteTagHelperAttribute();
#line 221 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                                                                                                                                                                 WriteLiteral(associationdefinitionid);

#line default
#line hidden
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["associationDefinitionId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-associationDefinitionId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["associationDefinitionId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
                    BeginWriteTagHelperAttribute();
#line 221 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                                                                                                                                                                                                           WriteLiteral(metadataType.MetadataTypeId);

#line default
#line hidden
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataTypeId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-metadataTypeId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["metadataTypeId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
                    BeginWriteTagHelperAttribute();
#line 221 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                                                                                                                                                                                                                                                          WriteLiteral(metadataType.AssociationLinkTerminationId);

#line default
#line hidden
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["linkTerminationId"] = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-linkTerminationId", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["linkTerminationId"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
                    // Builds a class attribute from two parts: a type with IsParent true gets
                    // class 'wrapperBtnTop isParentGrid', and any other type gets only
                    // wrapperBtnTop. The isParentGrid class is what the data-bound handler shows
                    // or hides.
                    BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "class", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
                    AddHtmlAttributeValue("", 9114, "wrapperBtnTop", 9114, 13, true);
#line 220 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
    AddHtmlAttributeValue(" ", 9127, metadataType.IsParent ? "isParentGrid":"", 9128, 47, false);

#line default
#line hidden
                    EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                    // Runs the anchor tag helper. If it did not set content itself,
                    // SetOutputContentAsync runs the body lambda to fill it. Then the output is
                    // written and the scope is closed.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    EndContext();
                    BeginContext(9578, 2, true);
                    WriteLiteral("\r\n");
                    EndContext();
#line 223 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                    }

#line default
#line hidden
            BeginContext(9603, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
#line 226 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                     // Only types with AllowDeletion get the delete button and its confirm popin.
                     if (metadataType.AllowDeletion)
                    {
                        // The popin's single confirm action is a script string with the grid name
                        // as a bare identifier: for grid "AssociatedMetadataInstance_5_2" it reads
                        // function(){ConfirmDeleteAssociatedMetadataInstances(AssociatedMetadataInstance_5_2)}.
                        // The browser resolves that identifier to the element with that id, and
                        // the function reads the element's id.
                        var deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"), TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteAssociations"), new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel> { new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "function(){ConfirmDeleteAssociatedMetadataInstances(" + gridName + ")}", false) }, "confirmDeleteDialog");

#line default
#line hidden
            BeginContext(10804, 81, false);
#line 227 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
               // Renders the confirm popin through the shared partial, using the dialog model
               // built above.
               Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(10890, 78, true);
            // The button starts with disableBtn; only the grid's change handler, through
            // DisabledWrappedButtonGrid, changes its state once rows are selected.
            WriteLiteral("                            <div class=\"wrapperBtnTop disableBtn deleteButton\"");
            EndContext();
            // Assembles onclick from four parts, where the second part adds a space before its
            // quote. A PopInName of d1 gives onclick="showDialog( 'd1')".
            BeginWriteAttribute("onclick", " onclick=\"", 10968, "\"", 11021, 4);
            WriteAttributeValue("", 10978, "showDialog(", 10978, 11, true);
            WriteAttributeValue(" ", 10989, "\'", 10990, 2, true);
#line 228 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
WriteAttributeValue("", 10991, deleteDialogModel.PopInName, 10991, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 11019, "\')", 11019, 2, true);
            EndWriteAttribute();
            BeginContext(11022, 144, true);
            WriteLiteral(" id=\"buttonDeleteId\">\r\n                                <div class=\"iconBtn-dark\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(11167, 84, false);
#line 230 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                                                        // Writes the translated tooltip for the delete
                                                        // button.
                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            BeginContext(11251, 167, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n");
            EndContext();
#line 233 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
                    }

#line default
#line hidden
            BeginContext(11468, 222, true);
            // Unlike the page-level message, this one is found by class inside its panel, which is
            // how the data-bound handler shows it for an empty grid.
            WriteLiteral("                </div>\r\n            </div>\r\n\r\n            <div class=\"messageContainer mb-4\" style=\"display: none\">\r\n                <span class=\"body\" style=\"margin-left: 50px; margin-bottom: 50px;\">\r\n                    ");
            EndContext();
            BeginContext(11691, 125, false);
#line 237 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
               Write(TranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "noAssociation"));

#line default
#line hidden
            EndContext();
            BeginContext(11816, 117, true);
            WriteLiteral("\r\n                </span>\r\n            </div>\r\n\r\n            <div class=\"associationGridContainer\">\r\n                ");
            EndContext();
            BeginContext(11935, 8657, false);
#line 241 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
           // ServerOperation(false) makes the read action return all rows at once, with paging (20
           // per page), sorting, grouping and filtering done in the browser. The read URL carries
           // the association definition, the instance and the link termination, so each grid
           // receives only its own type's rows.
           Write(Html.Kendo().Grid<CalreVik.Front.UI.Areas.AdvancedModule.Models.AssociatedMetadataStructureGridViewModel>()
                .Name(gridName)
                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 }))
                .Mobile()
                .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                .Columns(columns =>
                {
                    // The checkbox column feeds grid.select(), which the delete confirmation
                    // reads.
                    columns.Select().Width(30); 
                    // Binds MetadataInstanceId as a hidden column and leaves it out of the column
                    // menu, so users cannot bring it back.
                    columns.Bound(instance => instance.MetadataInstanceId).IncludeInMenu(false).Hidden(true);
                    // Adds the eye icon link to AssociationInstanceAction. The Kendo template
                    // #=AssociationInstanceId# is meant to fill in each row's own association
                    // instance id on the client.
                    columns.Bound(i => i.AssociationInstanceId).Width(70).Title(" ").Filterable(false).Groupable(false).Sortable(false).ClientTemplate("<a class='decoration-none fa fa-eye' href='" + Url.Action("AssociationInstanceAction", "Association", new { Area = "AdvancedModule", metadataInstanceId = Model.MetadataInstanceId, associationInfoSelected = "#=AssociationInstanceId#", displayIdentifierMetadataType = metadataType.MetadataTypeId, associationMetadataInstanceId = Model.MetadataInstanceId }) + "'></a>");
                    // jField ties each column to FieldValues[jField], so every row's FieldValues
                    // must follow the same order as this type's Fields list.
                    var fields = metadataType.Fields.ToList();
                    for (int jField = 0; jField < fields.Count; jField++)
                    {
                        var field = fields[jField];
                        var columnHidden = false;
                        // Fields that come from the association are shown when DisplayInList is
                        // true and get a link-icon header. Other fields are shown when
                        // DisplayInAssociation is true. For example, an association field with
                        // DisplayInList false starts hidden but can still be switched on from the
                        // column menu.
                        if (field.FieldFromAssociation)
                        {
                            columnHidden = field.DisplayInList;
                            // Uses ?. in the template so that a missing FieldValues entry renders
                            // an empty cell instead of failing. The third argument true selects
                            // the association image for IsReferenceData. Filtering uses the
                            // booleanFilter drop-down, with only the equal and not-equal
                            // operators.
                            if (field.DataType == "Boolean")
                            {
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .Hidden(!columnHidden)
                                    .ClientTemplate(string.Format("#=generateColumnBoolean(data.FieldValues[{0}]?.Value, '{1}', true)#", jField, field.InternalName))
                                    .HeaderHtmlAttributes(new { datatype = field.DataType })
                                    .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>")
                                    .Filterable(f => f.UI("booleanFilter").Extra(false).Operators(operators => operators.ForString(str => str.Clear().IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")))));
                            }
                            else if (field.DataType == "PredefinedList")
                            {
                                // PredefinedList values are rendered as a bullet list. The
                                // datatype header attribute records the field's type on the header
                                // cell.
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .Hidden(!columnHidden)
                                    .ClientTemplate(string.Format("#=generateColumnForPredefinedListField(data.FieldValues[{0}].Value)#", jField))
                                    .HeaderHtmlAttributes(new { datatype = field.DataType });
                            }
                            else
                            {
                                // The label is HTML-encoded because the header template is
                                // inserted as markup, whereas Title is plain text.
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .IncludeInMenu(true)
                                    .Hidden(!field.DisplayInList)
                                    .ClientTemplate(string.Format("#=generateColumn(data.FieldValues[{0}].Value, data.MetadataInstanceId, data.PreviousMetadataInstance)#", jField))
                                    .ClientHeaderTemplate("<i class='fa fa-link mx-2'></i><label class='m-0'>" + System.Net.WebUtility.HtmlEncode(field.LabelName) + "</label>");
                            }
                        }
                        else
                        {
                            // These columns have no header template, so onMenuInit leaves their
                            // menu entries unchanged.
                            columnHidden = field.DisplayInAssociation;
                            if (field.DataType == "Boolean")
                            {
                                // Same as the association Boolean column but passes false, so a
                                // true IsReferenceData shows the plain reference-data image, and
                                // it has no link-icon header.
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .Hidden(!columnHidden)
                                    .ClientTemplate(string.Format("#=generateColumnBoolean(data.FieldValues[{0}]?.Value, '{1}', false)#", jField, field.InternalName))
                                    .HeaderHtmlAttributes(new { datatype = field.DataType }).Filterable(f => f.UI("booleanFilter").Extra(false).Operators(operators => operators.ForString(str => str.Clear().IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")))));
                            }
                            else if (field.DataType == "PredefinedList")
                            {
                                // Matches the association PredefinedList column, except that
                                // visibility follows DisplayInAssociation.
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .Hidden(!columnHidden)
                                    .ClientTemplate(string.Format("#=generateColumnForPredefinedListField(data.FieldValues[{0}].Value)#", jField))
                                    .HeaderHtmlAttributes(new { datatype = field.DataType });
                            }
                            else
                            {
                                // Cells link through generateColumn like the association text
                                // column, but the header is the plain title.
                                columns.Bound(instance => instance.FieldValues[jField].Value)
                                    .Title(field.LabelName)
                                    .IncludeInMenu(true)
                                    .Hidden(!columnHidden)
                                    .ClientTemplate(string.Format("#=generateColumn(data.FieldValues[{0}].Value, data.MetadataInstanceId, data.PreviousMetadataInstance)#", jField));
                            }
                        }
                    }
                })
                .Pageable()
                .Groupable()
                .Sortable()
                .Events(e => e.DataBound("onDataBoundAssociatedMetadataInstanceGrid").Change("onChangeAssociatedMetadataInstance").ColumnMenuInit("onMenuInit"))
                .ColumnMenu(c => { c.Enabled(true).Filterable(true); })
                .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear().Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains")).DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to")).IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to")).StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with")).EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with")).IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty")).IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                .HtmlAttributes(new { @class = "mb-4" })
                .PersistSelection(true)
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .ServerOperation(false)
                    .PageSize(20)
                    .Read(read => read.Action("GetAssociatedMetadataInstances", "Association", new { Area = "AdvancedModule", associationDefinitionId = metadataType.AssociationDefinitionId, associationMetadataInstanceId = Model.MetadataInstanceId, associationLinkTermination = metadataType.AssociationLinkTerminationId })))
                .Resizable(resize => resize.Columns(true))
                .Reorderable(reorder => reorder.Columns(true))
            );

#line default
#line hidden
            // Closes the grid container and this type's associationInfoContainer, ending the scope
            // used by the client handlers.
            EndContext();
            BeginContext(20593, 38, true);
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
            EndContext();
#line 368 "/Areas/AdvancedModule/Views/Metadata/_AssociationGrid.cshtml"
    }

#line default
#line hidden
            // Closes the outer col-12 wrapper after the last panel.
            BeginContext(20638, 6, true);
            WriteLiteral("</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplies the translated labels for the messages, the popin text and the filter operator
        /// names.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the delete, view and read action URLs used by the scripts and the grid.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Provides Translation, PartialAsync and the Kendo grid builder used throughout
        /// ExecuteAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Associations.AssociatedMetadataTypeListViewModel> Html { get; private set; }
        /// <summary>
        /// Runs the anchor tag helper's processing for each panel's add link.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Stays null until the scope manager is first needed; only pages that render an add link
        /// create it.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily creates the scope manager, passing the page's start and end writing-scope
        /// callbacks so that tag helper content is buffered apart from the main output.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Replaced for each add link at CreateTagHelper, so each link starts with its own empty
        /// RouteValues.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #line hidden
        /// <summary>
        /// Static and shared by every render and every panel; they set only the fixed area,
        /// controller and action of the add link.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-area", "AdvancedModule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Association", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "AssociationInstanceCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
