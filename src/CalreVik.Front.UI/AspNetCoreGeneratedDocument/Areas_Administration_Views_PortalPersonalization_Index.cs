/*
 * Renders the administration page where a user reorders the portal's metadata types by dragging
 * them, then saves that order. ExecuteAsync writes the page in one pass. It sets the menu path and
 * layout, then writes a header with a translated title, a save button and a close link that
 * AnchorTagHelper points at the Dashboard area's Dashboard/Index action. It then writes one
 * sortable item per entry in Model.MetadataTypes. A Kendo Sortable is bound to that list, and
 * inline script renumbers each item's data-index after a drag. On save, the script posts every
 * item as JSON to SavePortalMetadataTypeOrder.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_PortalPersonalization_Index), "mvc.1.0.view", "/Areas/Administration/Views/PortalPersonalization/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// The page is typed to CustomPortalViewModel, so Model inside ExecuteAsync is that view model
    /// and Html is an IHtmlHelper of the same type.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/PortalPersonalization/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_PortalPersonalization_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization.CustomPortalViewModel>
    {
        /// <summary>
        /// These four attributes are static and readonly, so every render of the page shares them;
        /// they hold the close link's fixed id, action, controller and class values.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("closeBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "Index", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Dashboard", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("wrapperBtn"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        /// <summary>
        /// Holds the context of the tag-helper element being rendered; Begin replaces it and End
        /// restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to the current execution context; here that is only the
        /// anchor helper for the close link.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the rendered asp-area text before it is assigned to the anchor helper's Area
        /// property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the scope manager; it stays null until the first tag-helper element is
        /// rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Lazily creates the manager on first use and wires it to the page's writing-scope
                // methods, so a tag helper's child content is written into its own buffer rather
                // than straight to the response.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned through CreateTagHelper on each render, so its Area, Action and Controller
        /// are set fresh every time.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order. Each Write HTML-encodes its value, while
        /// WriteLiteral emits markup unchanged.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            #nullable restore
#line 2 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
  
    // Stored in ViewBag, which this view and its layout share for the current request.
    ViewBag.ActiveMenuPath = "Administration_Custom_Portal";

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n");
            #nullable restore
#line 6 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
  
    // The body written below is rendered first and then placed inside the layout named here.
    Layout = "_LayoutAuthenticated";

#line default
#line hidden
            #nullable disable
            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"portalPersonalization\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"w-100 my-auto\">\r\n                <div class=\"breadcrumbs\"></div>\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-8 d-flex align-items-center pl-0\">\r\n                        <h1>\r\n                            <i class=\"fas fa-home\"></i>\r\n                            ");
            #nullable restore
#line 17 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                       // The title text is looked up by a resource group and a key; the same
                       // helper, with another key, labels the sort heading further down.
                       Write(Html.TranslationString("UI.Administration.CustomPortal", "titleCustomPortalPage"));

#line default
#line hidden
            #nullable disable
            // The "save" class on this div is what the script's delegated click handler matches;
            // renaming it stops the page from saving, even though the div keeps its id.
            WriteLiteral("\r\n                        </h1>\r\n                    </div>\r\n                    <div class=\"col-4 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            <div id=\"saveBtn\" class=\"wrapperBtn save\">\r\n                                <div class=\"iconBtn-green\">\r\n                                    <div class=\"tooltipText\">");
            #nullable restore
#line 24 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                       Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            // Opens a scope for the close link's <a> element. The lambda holding its inner markup
            // is not run here; it runs only when the content is requested at the output step
            // below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "36bcb93c0088fb76bf0225f892cb25931ae95548781f128676a6fead0edcd2c68786", async() => {
                WriteLiteral("\r\n                                <div class=\"iconBtn-red mr-0\">\r\n                                    <div class=\"tooltipText\">");
                #nullable restore
#line 30 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                           Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
                #nullable disable
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-times\"></i></span>\r\n                                </div>\r\n                            ");
            }
            );
            // The helper must be added to the context before the runner executes. Plain HTML
            // attributes (id, class) are copied to the output as-is, while Area, Action and
            // Controller are what the helper uses to build the href.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // asp-area is written through a buffer rather than taken from a static attribute; the
            // resulting string "Dashboard" is assigned to Area and also recorded on the context.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Dashboard");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // Runs the anchor helper, which generates the href from area Dashboard, controller
            // Dashboard and action Index.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper left the content untouched, the child lambda runs now and fills the
            // link with the red close icon and its translated tooltip.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished <a> element. End then pops the scope, so any later tag helper
            // starts from the outer context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n\r\n        </div>\r\n        <div id=\"portalPersonalizationContent\" class=\"gridContainer\">\r\n            <div class=\"col-12 pl-0\" style=\"position:fixed;\">\r\n                <h2>");
            #nullable restore
#line 48 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
               Write(Html.TranslationString("Generic.Labels", "sortButton"));

#line default
#line hidden
            #nullable disable
            WriteLiteral("</h2>\r\n            </div>\r\n            <section id=\"a1\" class=\"row d-flex justify-content-center\">\r\n                <div id=\"pages\" class=\"col-4\">\r\n                    <div id=\"sortable-handlers\">\r\n");
            #nullable restore
#line 52 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                         // The counter is pre-incremented inside the loop, so items get data-index
                         // values starting at 1; three metadata types are written as 1, 2 and 3.
                         // The client script depends on this 1-based numbering when it sets
                         // e.newIndex + 1.
                         var i = 0;

#line default
#line hidden
            #nullable disable
            #nullable restore
#line 53 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                         // Items are listed in the order MetadataTypes enumerates them. With an
                         // empty collection the sortable list is empty, and saving posts an empty
                         // array. A null Model or collection throws at this foreach.
                         foreach (var item in Model.MetadataTypes)
                        {
                            ++i;

#line default
#line hidden
            #nullable disable
            WriteLiteral("                            <div class=\"item\" data-index=\"");
            #nullable restore
#line 55 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                     Write(i);

#line default
#line hidden
            #nullable disable
            WriteLiteral("\">\r\n                                <span class=\"handler\">&nbsp;</span>\r\n                                <img");
            // Writes the src attribute with item.IconPath as its only value; when that value is
            // null, the attribute is left out of the img tag.
            BeginWriteAttribute("src", " src=\"", 3055, "\"", 3075, 1);
            WriteAttributeValue("", 3061, 
#nullable restore
#line 57 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                  item.IconPath

#line default
#line hidden
            #nullable disable
            , 3061, 14, false);
            EndWriteAttribute();
            WriteLiteral(" class=\"defaultMetadataTypesIcons\" />\r\n                                <span class=\"text\">");
            #nullable restore
#line 58 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                              // The visible label. The same MainLabel is repeated
                                              // in a hidden span below so that the save script can
                                              // read it back.
                                              Write(item.MainLabel);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</span>\r\n                                <span class=\"id\" hidden=\"hidden\">");
            #nullable restore
#line 59 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                             // The hidden id, InternalName and MainLabel spans
                                                             // are read back by the save handler with
                                                             // .find(...).text(), which yields their decoded
                                                             // text.
                                                             Write(item.Id);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</span>\r\n                                <span class=\"InternalName\" hidden=\"hidden\">");
            #nullable restore
#line 60 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                                       Write(item.InternalName);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</span>\r\n                                <span class=\"MainLabel\" hidden=\"hidden\">");
            #nullable restore
#line 61 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                                                                     Write(item.MainLabel);

#line default
#line hidden
            #nullable disable
            WriteLiteral("</span>\r\n                            </div>\r\n");
            #nullable restore
#line 63 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                        }

#line default
#line hidden
            #nullable disable
            WriteLiteral("                    </div>\r\n                </div>\r\n            </section>\r\n\r\n            ");
            #nullable restore
#line 67 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
       // Binds a Kendo Sortable to the #sortable-handlers container. Only the .handler span starts
       // a drag. Change calls onChange and HintHandler calls hint, both by name, so they must
       // match the function names in the script below.
       Write(Html.Kendo<CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization.CustomPortalViewModel>().Sortable().For("#sortable-handlers").Handler(".handler")
            .Events(ev => ev.Change("onChange"))
            .HintHandler("hint"));

#line default
#line hidden
            #nullable disable
            // onChange works on zero-based old and new positions. When moving down, it walks the
            // positions in ascending order, shifting each following item's index one lower. For
            // example, moving the item at 0 to 2 turns indices 2 and 3 into 1 and 2, and the moved
            // item becomes 3. Going in ascending order means the selector never matches an element
            // that has just been renumbered. The script also sets the content height on load and
            // on every window resize, and hooks the container's scroll event.
            WriteLiteral("\r\n\r\n            <script>\r\n            $(document)\r\n                .ready(function () {\r\n                    DefineHeightContent(\'#portalPersonalization\', \'#portalPersonalizationContent\');\r\n                    $(window)\r\n                        .resize(function () {\r\n                            DefineHeightContent(\'#portalPersonalization\', \'#portalPersonalizationContent\');\r\n                        });\r\n                    $(\'#portalPersonalizationContent\').scroll(scrollEventAction);\r\n                });\r\n\r\n    function onChange(e)\r\n    {\r\n        var oldIndex = e.oldIndex,\r\n            newIndex = e.newIndex;\r\n\r\n\r\n        // Shift the order of the records.\r\n        if (oldIndex < newIndex)\r\n        {\r\n            for (var i = oldIndex + 1; i <= newIndex; i++)\r\n            {\r\n                var element2 = $(\"div[data-index= \" + (i+1) + \"]\");\r\n                element2.attr(\"data-index\", i );\r\n            }\r\n\r\n            $(e.item).attr(\"data-index\", e.newIndex + 1);\r\n        }\r\n        else\r\n        {\r\n        ");
            // When moving up, it walks downward from oldIndex. For example, moving the item at 2
            // to 0 turns index 2 into 3 and index 1 into 2, and the moved item becomes 1.
            // Descending order stops a value that has just been raised from being selected again.
            // jQuery's map passes the index and then the element, so ev is the item element.
            // PortalDisplayOrder is posted as the data-index string.
            WriteLiteral(@"    for (var i = oldIndex ; i > newIndex; i--)
            {
                var element = $(""div[data-index= "" + i + ""]"");
                element.attr(""data-index"", i + 1);
            }

            $(e.item).attr(""data-index"", e.newIndex + 1);
        }
    }

    function hint(element)
    {
        return element.clone().addClass(""hint"");
    }

    $(document).on(""click"", "".save"", function (e)
    {
            let updatedModels = [];
            $("".item"").map(function(e, ev, idx)
            {

                updatedModels.push({
                    PortalDisplayOrder: $(this).attr(""data-index""),
                    Id: $(ev).find("".id"").text(),
                    InternalName: $(ev).find("".InternalName"").text(),
                    MainLabel: $(ev).find("".MainLabel"").text()
                });
            });

            $.post({
                contentType: ""application/json"",
                type: ""post"",
                url: '");
            #nullable restore
#line 158 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                 // Builds the save URL server-side for the PortalPersonalization controller in the
                 // Administration area and writes it into the script's url string. The server's
                 // response is then passed to loadNotification.
                 Write(Url.Action("SavePortalMetadataTypeOrder", "PortalPersonalization", new { area = "Administration" }));

#line default
#line hidden
            #nullable disable
            WriteLiteral("\',\r\n                data: JSON.stringify(updatedModels),\r\n                success: function(response)\r\n                {\r\n                    loadNotification(response);\r\n                }\r\n            });\r\n        });\r\n            </script>\r\n\r\n            <style>\r\n\r\n    #pages {\r\n        background-color: #f3f5f7;\r\n        border-radius: 4px;\r\n        border: 1px solid rgba(0,0,0,.1);\r\n        margin-top: 30px;\r\n           }\r\n\r\n    #pages-title {\r\n        height: 60px;\r\n        background: url(");
            #nullable restore
#line 184 "/Areas/Administration/Views/PortalPersonalization/Index.cshtml"
                  // Url.Content turns the "~" path into one rooted at the application's base path
                  // before it is placed in the CSS url().
                  Write(Url.Content("~/shared/web/sortable/handlers-title.png"));

#line default
#line hidden
            #nullable disable
            // The .hint rules style the drag clone returned by hint(), which adds that class.
            // .item and .handler style the rows and grips written by the loop.
            WriteLiteral(") no-repeat 50% 15px;\r\n                 }\r\n\r\n    #pages-title span {\r\n        display: none;\r\n                      }\r\n\r\n    .item {\r\n        margin: 15px;\r\n        padding: 0 10px 0 0;\r\n        min-width: 200px;\r\n        background-color: #fff;\r\n        border: 1px solid rgba(0,0,0,.1);\r\n        border-radius: 3px;\r\n        line-height: 2.5em;\r\n          }\r\n\r\n    .handler {\r\n        display: inline-block;\r\n        width: 30px;\r\n        margin-right: 10px;\r\n        border-radius: 3px 0 0 3px;\r\n        background: no-repeat 50% 50% #ccc;\r\n        background-image: url(\'/media/portalCustom/handle.png\');\r\n    }\r\n\r\n    .handler:hover {\r\n        background-color: #2db245;\r\n                   }\r\n\r\n    .placeholder {\r\n        width: 298px;\r\n        border: 1px solid #2db245;\r\n                 }\r\n\r\n    .hint {\r\n        border: 2px solid #2db245;\r\n        border-radius: 6px;\r\n          }\r\n\r\n    .hint ");
            WriteLiteral(".handler {\r\n        background-color: #2db245;\r\n                   }\r\n            </style>\r\n        </div>\r\n    </div>\r");
            WriteLiteral("\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties marked RazorInject are set when the page is activated, before
        /// ExecuteAsync runs. This page uses Url for the save URL and the image path, and Html for
        /// translations and the Kendo widget.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.PortalPersonalization.CustomPortalViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
