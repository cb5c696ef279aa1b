/*
 * Renders a picker panel for loading an impact-analysis diagram. The panel has a heading
 * translated through a tag helper, a close button, and a Kendo TabStrip with two tabs: the
 * published instances and the current user's instances from the view model. ExecuteAsync writes
 * everything in source order: the style block, the header, the tab strip and then the inline
 * script. Each list entry is rendered through the shared item partial, and an empty list shows a
 * greyed translated placeholder. The script needs hideSpinner, closePropertiesView, importDiagram
 * and DefineHeightContentForPropertiesViewForImpactAnalysis from the hosting page, and it writes
 * the page-level variables dataIdSelected and editPropertiesView.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__LoadingImpactAnalysisInstanceImpactAnalysis), @"mvc.1.0.view", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_LoadingImpactAnalysisInstanceImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.ClientHandlers;
    using Kendo.Mvc.UI.Grid;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using CalreVik.Front.UI.Areas.ImpactAnalysis;
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using Microsoft.AspNetCore.Html;
    
    #line 1 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities;
    
    #line default
    #line hidden
    #line 2 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 3 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Globalization;
    
    #line default
    #line hidden
    #line 4 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 5 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 6 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 7 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 9 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Security;
    
    #line default
    #line hidden
    #line 10 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 11 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Users;
    
    #line default
    #line hidden
    #line 12 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.ImpactAnalysis;
    
    #line default
    #line hidden
    #line 13 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 14 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Abstractions;
    
    #line default
    #line hidden
    #line 15 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    
    #line default
    #line hidden
    #line 16 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 82 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 83 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 84 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 85 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 117 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI;
    
    #line default
    #line hidden
    #line 118 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas;
    
    #line default
    #line hidden
    #line 119 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 120 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    
    #line default
    #line hidden
    #line 121 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization;
    
    #line default
    #line hidden
    #line 122 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities;
    
    #line default
    #line hidden
    #line 123 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.ImpactAnalysis;
    
    #line default
    #line hidden
    #nullable restore
    /// <summary>
    /// The Identifier metadata carries the same view path that the assembly-level attribute
    /// registers for this class, so the two paths must change together. CreateNewOnMetadataUpdate
    /// makes hot reload build a new instance after a code update.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_LoadingImpactAnalysisInstanceImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__LoadingImpactAnalysisInstanceImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.LoadingImpactAnalysisInstancesViewModel>
    {
        #line hidden
        #pragma warning disable 0169
        /// <summary>
        /// Holds the rendered groupKey text between capture and assignment to the translation tag
        /// helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Holds the context of the element currently between Begin and End. End replaces it with
        /// the enclosing element's context, or with null at the top level.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Created once per page instance. RunAsync runs every helper added to the context it is
        /// given, in order of each helper's Order value.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Stays null until the __tagHelperScopeManager property below is first read.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first use and then reused for every Begin/End pair on
        /// this page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The Translation element always triggers this creation, because it is the first
                // tag helper use in ExecuteAsync.
                if (__backed__tagHelperScopeManager == null)
                {
                    // The manager receives the page's start and end writing-scope callbacks, so
                    // child content is captured on the page's own buffer stack.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the single Translation helper on this page. It is replaced with a new instance on
        /// every render by CreateTagHelper.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning restore 0169
        /// <summary>
        /// The view activator sets this before ExecuteAsync runs. The default! initializer only
        /// silences nullable warnings, so the property is null until activation.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Used below for the Translation extension and for PartialAsync, which renders each item
        /// partial within this page's view context.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.LoadingImpactAnalysisInstancesViewModel> Html { get; private set; } = default!;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Once inserted, a style element applies to the whole document, not only to this
            // panel. These rules therefore also restyle every Kendo tab strip, and hide the button
            // inside any element whose data-field is State, elsewhere on the page.
            WriteLiteral(@"<style>
    .buttons-action > a:last-child > div {
        margin-right: 0 !important;
    }

    #tabstrip h2 {
        /*font-weight: lighter;*/
        line-height: 1;
        font: inherit bold;
        /*padding: 0 0 0 30px;*/
        margin: 0;
    }

        #tabstrip h2 span {
            background: none;
            /*padding-left: 5px;*/
            vertical-align: top;
        }

    #tabstrip p {
        margin: 0;
        padding: 0;
    }

    div[data-field=""State""] > a.k-button {
        display: none !important;
    }


    div[data-field=""State""] {
        padding-right: 1.5em;
    }

    .k-tabstrip-top > .k-tabstrip-items .k-item {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        background-color: inherit !important;
    }

    .k-tabstrip-items .k-link {
        padding: 5px 20px 8px 20px;
    }

    ul.k-tabstrip-items > li.k-state-active > span.k-link {
        margin-bottom: -2px;
    }

    .k-");
            // The literal is split in the middle of a selector ("k-" then "tabstrip-items"). The
            // two pieces form one rule only because they are written back to back, so nothing may
            // be written between these two calls.
            WriteLiteral(@"tabstrip-items .k-item.k-state-active {
        padding-bottom: -2px !important;
    }

    li.k-state-default span.k_link {
        margin-bottom: 3px;
    }

    .k-widget {
        /*background-color: inherit !important;*/
    }

    .liveMetadataIcon {
        max-width: 32px !important;
        max-height: 32px !important;
        height: 32px !important;
        width: 32px !important;
    }
</style>
<div id=""loadDiagram-container"" class=""row d-flex justify-content-center m-0"">
    <div class=""col-11 px-0"">
        <div id=""page-header-impactAnalysis"" class=""page-detail mt-2"">
            <div class=""col-12 d-flex flex-row px-0 justify-content-center w-100"">
                <div class=""col-xl-7 col-lg-6 col-md-4 pl-0  d-flex align-items-center"">
                    <h1>
                        ");
            // Begins the Translation element for the panel heading. It has no body content, so the
            // tag helper alone decides the output.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "22e140701597d2adeeab041f53b3e920f905e361e8b132759a78321f96ca3c3d7255", async() => {
                // With this empty body, the default content filled in after RunAsync is empty as
                // well.
                return;
            }
            );
            // CreateTagHelper resolves a new instance on each call, so GroupKey and ItemKey set
            // here never carry over from an earlier request.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            // Adding the helper to the context is what makes RunAsync process it. Its properties
            // are set after this line, but they only need to be set before RunAsync.
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
#nullable restore
#line 184 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_LoadingImpactAnalysisInstanceImpactAnalysis.cshtml"
// Redirects writes into a buffer, so the literal that follows becomes the attribute value rather
// than page output.
BeginWriteTagHelperAttribute();
#nullable disable
            // This is the same translation group that the tab titles and the placeholder use
            // below.
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            // Restores the page writer and returns the buffered text, which here is exactly
            // "UI.AdvancedModule.ImpactAnalysis".
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // groupKey is captured as rendered text and handed to the tag helper and to the
            // execution context, so both see the same value.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // A bound attribute is listed in the context's AllAttributes, where the helper can
            // read it. It is not copied onto the output element's attributes.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // itemKey comes from a static attribute instance shared by all renders of this page.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            // itemKey is registered the same way as groupKey, so the helper sees both keys in
            // AllAttributes.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Initialises and then processes the helper. By this point GroupKey and ItemKey are
            // already assigned.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Default content is filled in only when the tag helper left the output unmodified, so
            // any text it set itself is not overwritten.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the element as the helper left it: tag, attributes and content. If the helper
            // cleared the tag name, only its content is written.
            Write(__tagHelperExecutionContext.Output);
            // End must follow every Begin. An unmatched pair leaves the writing scope open and
            // misplaces all later output.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // The id loadDiagramCloseButtonImpactAnalysis is the one the document-ready script
            // binds its click handler to, so the markup and the script must change together.
            WriteLiteral(@"

                    </h1>
                </div>
                <div class=""col-xl-5 col-lg-6 col-md-8 pr-0"">
                    <div id=""buttonsActionDiv"" class=""buttons-action flex-wrap pr-0"">

                        <div class=""wrapperBtn"" id=""loadDiagramCloseButtonImpactAnalysis"">
                            <div class=""iconBtn-red"">
                                <div class=""tooltipText"">");
#nullable restore
#line 197 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_LoadingImpactAnalysisInstanceImpactAnalysis.cshtml"
                                                   // The close button's tooltip comes from the shared
                                                   // generic labels group rather than the
                                                   // impact-analysis group.
                                                   Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            // The tab strip container uses an inline display:grid, which the stylesheet above does
            // not override.
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-times""></i></span>
                            </div>
                        </div>

                    </div>
                </div>
            </div>
        </div>
        <div class=""row d-flex justify-content-center"">
            <div id=""tabstrip-container"" class=""col-12 mt-2"" style=""display:grid;"">



                ");
#nullable restore
#line 210 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_LoadingImpactAnalysisInstanceImpactAnalysis.cshtml"
           // The TabStrip name is also its element id, and the #tabstrip rules in the style block
           // above select on it. Renaming it here drops that styling.
           Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .Animation(animation =>
                {
                    // Only an opening effect is configured: each tab's content fades in when
                    // shown, and no closing effect is set.
                    animation.Open(effect =>
                    {
                        effect.Fade(FadeDirection.In);
                    });
                })

                .Items(tabstrip =>
                {
                    // The first tab is the one selected on load, so published diagrams show first.
                    tabstrip.Add().Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "allImpactAnalysisPublished")).Selected(true).ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip" })
                    .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                        // Sends the writes inside this template to the writer Kendo supplies, so
                        // the tab body lands inside the tab's content rather than where the
                        // TabStrip itself is written.
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                                <div");
                        // No value parts are passed between Begin and End, so the wrapper div gets
                        // an empty class attribute.
                        BeginWriteAttribute("class", " class=\"", 3814, "\"", 3822, 0);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n");
                        // A null list throws here. An empty list shows the "not found" placeholder
                        // instead of rows.
                        if (Model.ImpactAnalysisInstancesPublished.Any())
                        {
                            // The loop needs an int indexer on the list. Count() is evaluated
                            // again on every pass.
                            for (int i = 0; i < Model.ImpactAnalysisInstancesPublished.Count(); i++)
                            {
                                // Each entry goes through the item partial, which gives its row
                                // the id that the onclick handler rebuilds.
                                Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml", Model.ImpactAnalysisInstancesPublished[i]));
                            }
                        }
                        else
                        {
                            // The placeholder is centred by its 40% side margins and greyed out.
                            // Both tabs use the same translation key for it.
                            WriteLiteral("                                        <span style=\"display: block; margin:0 40%; color: gray; opacity: 0.5;\">");
                            Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "noImpactAnalysisFound"));
                            WriteLiteral("</span>\r\n");
                        }
                        // Closes the wrapper div on both branches, so the markup stays balanced
                        // whether rows or the placeholder were written.
                        WriteLiteral("                                </div>\r\n                                ");
                        // Restores the page writer. It must run after the last write on every
                        // branch, or all later page output would go into the tab template.
                        PopWriter();
                    }));

                    // The second tab starts unselected. Its content is still rendered now, because
                    // it is built inline with the page.
                    tabstrip.Add().Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "myImpactAnalysis")).Selected(false).ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip" })
                   .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                        // The same writer redirection as the first tab, paired with the PopWriter
                        // at the end of this template.
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n\r\n                                    <div");
                        // This is again an empty class attribute on the wrapper div.
                        BeginWriteAttribute("class", " class=\"", 5329, "\"", 5337, 0);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n");
                        // The same null and empty rules as the published list apply to the user's
                        // list.
                        if (Model.ImpactAnalysisInstancesForUser.Any())
                        {
                            // With three entries, Count() returns 3 on each of the four checks,
                            // and the partial runs for i = 0, 1 and 2 in list order.
                            for (int i = 0; i < Model.ImpactAnalysisInstancesForUser.Count(); i++)
                            {
                                // This tab uses the same item partial as the published tab, so its
                                // rows carry the same id scheme and the same click handling.
                                Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml", Model.ImpactAnalysisInstancesForUser[i]));
                            }
                        }
                        else
                        {
                            // This inline style differs from the first tab's only in whitespace,
                            // so the placeholder looks the same in both tabs.
                            WriteLiteral("                                        <span style=\"display:block; margin:0 40%; color:gray; opacity:0.5;\">");
                            Write(Html.Translation("UI.AdvancedModule.ImpactAnalysis", "noImpactAnalysisFound"));
                            WriteLiteral("</span>\r\n");
                        }
                        // The closing div balances the one opened before the list, for both the
                        // rows branch and the placeholder branch.
                        WriteLiteral("                                    </div>\r\n                                    ");
                        // Pairs with the PushWriter at the start of this template. Without it, the
                        // script and closing markup that follow would be written into the second
                        // tab.
                        PopWriter();
                    }));
                })

            
            );

#line default
#line hidden
#nullable disable
            // On ready, the script hides the spinner, clears dataIdSelected, and strips any inline
            // height from grid content areas. It then binds the close button and recomputes the
            // panel height. The close handler clears editPropertiesView before calling
            // closePropertiesView, so that call sees the panel as not being edited.
            // loadImpactAnalysisSelected looks up the row by its composite id; if no element
            // matches, getAttribute is called on null and throws before importDiagram runs.
            WriteLiteral(@"
            </div>
        </div>
    </div>
</div>
<script>

</script>

<script>

    $(document).ready(function () {

        hideSpinner();

        dataIdSelected = """";

        var grid = $("".k-grid-content"");
        for (var i = 0; i < grid.length; i++) {
            grid[i].style.height = null;
            grid[i].setAttribute('class', 'k-grid-content k-auto-scrollable')
        }

        $('#loadDiagramCloseButtonImpactAnalysis').click(function () {
            editPropertiesView = false;
            closePropertiesView();
        });

        DefineHeightContentForPropertiesViewForImpactAnalysis(true);
    });

    function loadImpactAnalysisSelected(id) {
        var impactAnalysisIdSelected = document.getElementById(id).getAttribute('data-id');
        importDiagram(impactAnalysisIdSelected);
    }


</script>

");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Static and immutable, so one instance serves every render of this page.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "loadImpactAnalysis", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
