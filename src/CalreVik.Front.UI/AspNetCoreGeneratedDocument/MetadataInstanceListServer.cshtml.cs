/*
 * Renders the list page for the instances of one metadata type. The page has a header with the
 * type's icon, picture, name and description tooltip, and save, create and delete buttons, where
 * create and delete depend on the model's edit and delete rights. It also has an export pop-in, an
 * empty grid container, and scripts that build and drive a Kendo grid. ExecuteAsync writes
 * everything in document order, mixing literal HTML with model values, translated labels and URLs
 * from the injected helpers. Each tag helper runs through one shared execution context that is
 * begun, filled, run, written and ended in that order. The grid element id, the script's gridName
 * and metadataTypeId all derive from MetadataType.Id, so the grid, option and delete scripts find
 * the same element.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// The Identifier metadata ties this page class to the view path under the AdvancedModule
    /// MetadataGrid views, which is how the view engine locates it.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute()]
    internal sealed class Areas_AdvancedModule_Views_MetadataGrid_MetadataInstanceListServer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel>
    {
        /// <summary>
        /// These static attributes never change between requests, so one instance each is shared by
        /// all renders. HtmlString values are written as given, without HTML encoding, while plain
        /// string values are used as the anchor's controller and action names.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("createMetadataInstance"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Metadata", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "MetadataInstanceCreate", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("metadataInstanceCreate wrapperBtnTop"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of whichever tag helper element is currently open; Begin replaces it
        /// and End restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager below; it stays null until a tag helper
        /// element is first opened.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The manager is created on first use with this page's start and end writing-scope
                // callbacks, so the child content of a tag helper can be captured into a buffer
                // instead of the page output.
                if (this.__backed__tagHelperScopeManager == null)
                {
                    this.__backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return this.__backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Each field holds the helper instance for the element being rendered; it is reassigned
        /// with a fresh instance from CreateTagHelper every time that element is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
  
    // The menu key and localized page title go into ViewBag before any markup is written, so
    // anything that reads them later in the same request already sees the values.
    ViewBag.ActiveMenuPath = Model.MenuKey;
    ViewBag.Title = Html.PageTitle("AdvancedModuleMetadataInstancesList");

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"container\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-9 pt-2 pl-0\">\r\n                        <h1>\r\n                            ");
#nullable restore
#line 15 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                       // Html.Raw writes TypeIcon without encoding, so the model must supply it as
                       // ready markup; the name and description below go through Write and are
                       // HTML-encoded.
                       Write(Html.Raw(Model.TypeIcon));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            ");
            // Opens a self-closing MetadataTypePicture element under a fixed unique key; its body
            // delegate is empty because a self-closing tag has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MetadataTypePicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "d5002cde0fc91090d33f4d2162580c3c5292817e77ecbd9ffd8706fb18ab11cd8806", async() => {
            }
            );
            // The helper must be added to the context before RunAsync, or the runner would have
            // nothing to process for this element.
            __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MetadataTypePictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper);
#nullable restore
#line 16 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
// The type id is set on the helper for its own logic and also recorded as a context attribute, so
// the element's attribute list shows the value the helper received.
__CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId = Model.MetadataType.Id;

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext.AddTagHelperAttribute("metadataTypeId", __CalreVik_Front_BLL_MVC_TagHelpers_MetadataTypePictureTagHelper.MetadataTypeId, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper leaves the content untouched, SetOutputContentAsync fills the output
            // from the body delegate before the element is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End closes this element's scope and returns the enclosing context, which is why the
            // field is reassigned from it.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
#nullable restore
#line 17 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                       Write(Model.MetadataType.InternalName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </h1>\r\n                        <div id=\"MetadataTypeDescription\" class=\"infos cut-multiline-text-3 float-left\">");
#nullable restore
#line 19 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                                                                                     Write(Model.MetadataType.InternalDescription);

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
#nullable restore
#line 20 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                        // The tooltip is bound by Id to the description div just written, so this
                        // Id has to keep matching that element's id attribute.
                        var model = new CalreVik.Front.UI.Models.Shared.Tooltip.TooltipViewModel()
                        {
                            Text = Model.MetadataType.InternalDescription,
                            Id = "MetadataTypeDescription",
                            Position = Kendo.Mvc.UI.TooltipPosition.Top
                        };
                        

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
#nullable restore
#line 26 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                   // The shared tooltip partial renders with the model built above, attaching the
                   // description text above the truncated three-line block.
                   Write(await Html.PartialAsync("~/Views/Shared/Tooltip/_Tooltip.cshtml", model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"col-3 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            <div class=\"wrapperBtnTop\" id=\"usergridsave\">\r\n                                <div class=\"iconBtn-green\">\r\n                                    <div class=\"tooltipText\">");
#nullable restore
#line 31 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                       // The save button has a fixed id, usergridsave,
                                                       // which the page script binds to
                                                       // DynamicGrid.saveOption.
                                                       Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n");
#nullable restore
#line 36 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                             // Only users with edit rights get the create link; without the right
                             // no anchor or add icon is emitted at all.
                             if (Model.HaveEditionRight)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            // This delegate writes the button's inner markup only when the anchor's content is
            // requested, either by the helper or by SetOutputContentAsync below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d5002cde0fc91090d33f4d2162580c3c5292817e77ecbd9ffd8706fb18ab11cd13450", async() => {
                WriteLiteral("\r\n                                    <div class=\"iconBtn-blue\">\r\n                                        <div class=\"tooltipText\">");
#nullable restore
#line 38 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                           Write(Html.Translation("Generic.Labels", "addButton"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                    </div>\r\n                                ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Text written between BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute is
            // captured into a string rather than sent to the page; here that string becomes the
            // anchor's area.
            BeginWriteTagHelperAttribute();
            WriteLiteral("AdvancedModule");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Attribute values are stored as object, so the cast recovers the controller and
            // action names that drive URL generation.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            // The route dictionary has to exist before an entry can be written into it; if it is
            // null, the render stops with an InvalidOperationException naming asp-route-id.
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-id", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            BeginWriteTagHelperAttribute();
#nullable restore
#line 36 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                                                                                 // The type id is captured the same way as the area
                                                                                                                 // and stored as route value id, so the link targets
                                                                                                                 // the create action for this metadata type.
                                                                                                                 WriteLiteral(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"] = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-id", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["id"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The id and class attributes are plain HTML attributes and pass through to the anchor
            // unchanged; only the asp- values feed URL generation.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 40 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 42 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                             // The delete dialog, delete button and the grid-change hook further
                             // down are all emitted only under this same right. This keeps the
                             // script from looking for a delete button that was never rendered.
                             if (Model.HaveDeleteRight)
                            {
                                // The confirmation dialog has translated header, body and button
                                // texts, a fixed name, a 300 by 550 size and a close control. Its
                                // single action carries the name of the
                                // ConfirmDeleteMetadataInstances script function defined below.
                                var deleteDialogModel = new CalreVik.Front.UI.Models.Shared.Dialogs.DialogViewModel(
                                          TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                          TranslationProvider.GetLabel("UI.AdvancedModule.MetadataInstanceAction", "contentConfirmDeleteMetadataInstances"),
                                          new List<CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel>()
                                        {
                                          new CalreVik.Front.UI.Models.Shared.Dialogs.DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteMetadataInstances")
                                        }, "confirmDeleteDialog", height: 300, width: 550, closable: true);

#line default
#line hidden
#nullable disable
#nullable restore
#line 50 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                           Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
#nullable disable
            // The delete wrapper starts with the disableBtn class; onChangeMetadataInstance later
            // passes this element, found by its id, to DisabledWrappedButtonGrid along with the
            // grid.
            WriteLiteral("                                <div class=\"wrapperBtnTop disableBtn\"");
            // Builds onclick as showDialog('name'). The literal pieces are written as they are,
            // and the dialog's PopInName is passed as a non-literal value, so it is encoded before
            // insertion.
            BeginWriteAttribute("onclick", " onclick=\"", 4444, "\"", 4496, 3);
            WriteAttributeValue("", 4454, "showDialog(\'", 4454, 12, true);
#nullable restore
#line 51 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
WriteAttributeValue("", 4466, deleteDialogModel.PopInName, 4466, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4494, "\')", 4494, 2, true);
            EndWriteAttribute();
            WriteLiteral(" id=\"delete-metadata-instances\">\r\n                                    <div class=\"iconBtn-dark\">\r\n                                        <div class=\"tooltipText\">");
#nullable restore
#line 53 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                           Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n");
#nullable restore
#line 56 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                            ");
#nullable restore
#line 59 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                       // Id.Value requires the metadata type id to have a value; if it does not,
                       // the Value access throws InvalidOperationException and rendering fails
                       // here.
                       Write(await Html.PartialAsync("~/Areas/Common/Views/Export/_PopInContainer.cshtml", new CalreVik.Front.UI.Areas.Common.Models.Export.ExportPopinViewModel() { DisplayExportButton = true, OriginEntityId = Model.MetadataType.Id.Value, ExportContextKey = "AdvancedModuleGrid" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        \r\n\r\n\r\n        <div class=\"col-12 gridContainer fullHeightTabstrip\" id=\"metadataInstanceList\">\r\n            <div");
            // The container id is metadataInstances followed by the type id, for example
            // metadataInstances42 for id 42. Every grid selector in the scripts builds the same
            // string.
            BeginWriteAttribute("id", " id=\"", 5475, "\"", 5526, 1);
#nullable restore
#line 66 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
WriteAttributeValue("", 5480, "metadataInstances" + Model.MetadataType.Id.ToString(), 5480, 46, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Sizing runs once on ready and again on every window resize, so the grid container
            // keeps fitting the page height.
            WriteLiteral("></div>\r\n        </div>\r\n\r\n        <script>\r\n             var columns = [];\r\n\r\n            //WARNING : let script after body\r\n            $(document).ready(function () {\r\n                DefineHeightContent(\'#container\', \'#metadataInstanceList\')\r\n                DefineTabstripWithGridHeight();\r\n");
            WriteLiteral("                    $(window)\r\n                        .resize(function () {\r\n                            DefineHeightContent(\'#container\', \'#metadataInstanceList\')\r\n                            DefineTabstripWithGridHeight();\r\n                        });\r\n\r\n\r\n                 // Generate all columns for the grid\r\n                 var activeWorkflow = \'");
#nullable restore
#line 80 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                   // A bool is written as True or False, so for an active workflow
                                   // the script compares 'True' === "True" and gets true; any
                                   // other value gives false.
                                   Write(Model.HasActiveWorkflow);

#line default
#line hidden
#nullable disable
            WriteLiteral("\' === \"True\";\r\n                 // Generate the grid\r\n                 createGrid(\'");
#nullable restore
#line 82 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                        Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\', ");
#nullable restore
#line 82 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                          // Json.Serialize returns content that is written without
                                          // HTML encoding, so the fields and states reach
                                          // createGrid as JavaScript array or object literals
                                          // rather than strings.
                                          Write(Json.Serialize(Model.Fields));

#line default
#line hidden
#nullable disable
            WriteLiteral(", activeWorkflow, ");
#nullable restore
#line 82 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                                                                                       Write(Json.Serialize(Model.States));

#line default
#line hidden
#nullable disable
            WriteLiteral(",\r\n                     \'");
#nullable restore
#line 83 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                // ToString().ToLower() turns each flag into true or false; for example, a false
                // ShowCreationUserInList becomes 'false' == "true", which is false. The four flags
                // go in this order: creation user, creation time, update user, update time.
                Write(Model.MetadataType.ShowCreationUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 84 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowCreationTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 85 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowUpdateUserInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\",\r\n                     \'");
#nullable restore
#line 86 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                Write(Model.MetadataType.ShowUpdateTimeInList.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral("\' == \"true\"\r\n                 );\r\n\r\n                 var gridName = \"#metadataInstances\" + ");
#nullable restore
#line 89 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                 // The id is written unquoted and concatenated to build the
                                 // selector for the grid container rendered above.
                                 Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            // The first header column menu belongs to the selection column and is hidden.
            // DynamicGrid must receive its name and grid instance before loadOption runs, because
            // loadOption acts on that grid.
            WriteLiteral(";\r\n                 // Hide column menu for select column\r\n                 $(gridName + \' .k-header-column-menu\').eq(0).hide();\r\n\r\n                 // Affect grid, before loading grid options\r\n                 DynamicGrid.name = gridName;\r\n                 DynamicGrid.grid = $(\"#metadataInstances\" + metadataTypeId).data(\"kendoGrid\");\r\n                 DynamicGrid.loadOption();\r\n\r\n        \r\n");
            // Clicking the save button stores the current grid layout through DynamicGrid, using
            // the save URL set in the second script.
            WriteLiteral("        $(\"#usergridsave\")\r\n            .on(\"click\",\r\n                function () {\r\n                    DynamicGrid.saveOption();\r\n                });\r\n    });\r\n\r\n            ////masked button delete if no items selected\r\n            function onChangeMetadataInstance() {\r\n");
#nullable restore
#line 106 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                 if (Model.HaveDeleteRight)
                { 

#line default
#line hidden
#nullable disable
            WriteLiteral("                ");
            // This call exists in the handler only under delete rights; without them
            // onChangeMetadataInstance has an empty body.
            WriteLiteral("DisabledWrappedButtonGrid($(\"#metadataInstances\" + metadataTypeId), $(\"#delete-metadata-instances\"));\r\n");
#nullable restore
#line 108 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                }

#line default
#line hidden
#nullable disable
            // This second script runs while the page is still being parsed, before the ready
            // handler above fires. So metadataTypeId and the three DynamicGrid URLs are already
            // set when createGrid, loadOption and the selectors read them.
            WriteLiteral("            }\r\n        </script>\r\n\r\n        <script type=\"text/javascript\">\r\n            var metadataTypeId = \'");
#nullable restore
#line 112 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                              Write(Model.MetadataType.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlSaveUserGridOption = \'");
#nullable restore
#line 113 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                            // Save and load of user grid options go to the Common
                                            // area's ProfileUser actions; both URLs are resolved
                                            // on the server by Url.Action.
                                            Write(Url.Action("SaveUSerGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadUserGridOption = \'");
#nullable restore
#line 114 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                            Write(Url.Action("LoadUserGridOption", "ProfileUser", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n            DynamicGrid.urlLoadingGridData = \"");
#nullable restore
#line 115 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                                        // The data URL carries the metadata type id as a route
                                        // value, so each grid page only requests instances of this
                                        // type.
                                        Write(Url.Action("GetMetadataInstancesListServer", "MetadataGrid", new { area = "AdvancedModule", metadataTypeId = Model.MetadataType.Id }));

#line default
#line hidden
#nullable disable
            // The delete handler reads the Id of every selected grid row into selectedItems and
            // posts them to the delete action below. An empty selection still sends an empty list.
            WriteLiteral("\";\r\n\r\n            function ConfirmDeleteMetadataInstances() {\r\n                var grid = $(\"#metadataInstances\" + metadataTypeId).data(\"kendoGrid\");\r\n\r\n                var selectedElements = grid.select();\r\n                var items = [];\r\n                for (var i = 0; i < selectedElements.length; i++) {\r\n                    var item = grid.dataItem(selectedElements[i]);\r\n                    items.push(item.Id);\r\n                }\r\n\r\n                var request = { selectedItems: items };\r\n                $.ajax({\r\n                    type: \"POST\",\r\n                    url: \"");
#nullable restore
#line 129 "/Areas/AdvancedModule/Views/MetadataGrid/MetadataInstanceListServer.cshtml"
                     Write(Url.Action("MetadataInstancesDelete", "Metadata", new {area = "AdvancedModule"}));

#line default
#line hidden
#nullable disable
            // Both outcomes show a notification and reread the grid data after 1000 milliseconds;
            // only a successful call clears the selection.
            WriteLiteral("\",\r\n                    data: request,\r\n                    dataType: \"json\",\r\n                    success: function (result) {\r\n                        loadNotification(result);\r\n                        grid.clearSelection();\r\n                        setTimeout(function () { DynamicGrid.grid.dataSource.read(); }, 1000);\r\n                    },\r\n                    error: function (result, status, error) {\r\n                        loadNotification(result);\r\n                        setTimeout(function () { DynamicGrid.grid.dataSource.read(); }, 1000);\r\n                    }\r\n                });\r\n            }\r\n\r\n           \r\n        </script>\r\n    </div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// These properties are set by the view activator before ExecuteAsync runs; default! only
        /// silences the nullability warning. TranslationProvider supplies the delete dialog texts,
        /// while Url, Json and Html back the links, serialized data and labels above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        #nullable disable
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.AdvancedModule.Models.MetadataListViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
