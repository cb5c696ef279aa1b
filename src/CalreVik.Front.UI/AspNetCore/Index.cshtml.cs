/*
 * Renders the administration page for customizing the interface. It sets the page title and active
 * menu path in ViewBag, selects the authenticated layout and writes a header with a translated
 * label. It then builds a Kendo tab strip with four tabs (welcome, theme, logo and label), each
 * filled from a partial view. It ends with a script that resizes the content area and handles
 * colour-picker previews. Properties that are injected before ExecuteAsync runs supply the
 * translation provider and the HTML helper that the body uses.
 */
namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Areas.Administration.Models.CustomInterface;

    /// <summary>
    /// Each attribute records a SHA1 checksum for one view source path: the page itself and the
    /// area's _ViewImports.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("SHA1", "7586995293b13e41572ed3c90e39ab6c8f605107", "/Areas/Administration/Views/CustomInterface/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("SHA1", "c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", "/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_CustomInterface_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CustomInterfaceViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one output block with its source offset,
            // its length and whether it is literal text (true) or an expression (false). For
            // example, (220, 2, true) covers the two-character "\r\n" written next.
            BeginContext(220, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // The layout renders after this body, so these ViewBag values are already set when the
            // layout reads them.
            ViewBag.Title = Html.PageTitle("CustomInterface"); ViewBag.ActiveMenuPath = "Administration_Custom_Interface";
            Layout = "_LayoutAuthenticated";
            BeginContext(472, 381, true);
            WriteLiteral(@"

<div class=""row d-flex justify-content-center h-100"">
    <div id=""customInterfaceContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""w-100 my-auto"">
                <div class=""breadcrumbs""></div>

                <h1>
                    <i class=""fas fa-desktop""></i>
                    ");
            EndContext();
            BeginContext(854, 81, false);
            // Write HTML-encodes plain strings, so a translated label cannot inject markup unless
            // the helper returns HTML content.
            Write(Html.Translation("Generic.Labels","interface"));
            EndContext();
            BeginContext(935, 118, true);
            WriteLiteral(@"
                </h1>
            </div>
        </div>

        <div id=""customInterfaceContent"">
            ");
            EndContext();
            BeginContext(1055, 2080, false);
            Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .Animation(animation =>
                {
                    // Only the opening of a tab is animated, with a fade-in.
                    animation.Open(effect => effect.Fade(FadeDirection.In));
                })
                .Items(tabstrip => {

                    // Only this first tab is marked Selected, so it is the one visible on load.
                    // Each tab's content panel gets the fullHeightTabstrip class.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface","welcomeMessageTitle"))
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                        .Selected(true)
                        .Content(item => new HelperResult(async writer =>
                        {
                            // PushWriter sends the Write calls below to the writer that the tab
                            // strip passes in. PopWriter restores the page writer afterwards.
                            // Without this pair, the section markup would land in the page output
                            // instead of inside the tab panel.
                            PushWriter(writer);
                            BeginContext(1587, 78, true);
                            WriteLiteral("\r\n                    <section id=\"a4\" class=\"px-0\">\r\n                        ");
                            EndContext();
                            BeginContext(1666, 42, false);
                            // The welcome partial receives the whole view model.
                            Write(await Html.PartialAsync("_Welcome", Model));
                            EndContext();
                            BeginContext(1708, 52, true);
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            EndContext();
                            PopWriter();
                        }));

                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface","themeTitle"))
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            BeginContext(2018, 125, true);
                            WriteLiteral("\r\n                    <section id=\"a1\" class=\"px-0\">\r\n                        <div class=\"row\">\r\n                            ");
                            EndContext();
                            BeginContext(2144, 46, false);
                            // The theme partial receives only Model.Theme, so its model is that
                            // member rather than the page model.
                            Write(await Html.PartialAsync("_Theme", Model.Theme));
                            EndContext();
                            BeginContext(2190, 84, true);
                            WriteLiteral("\r\n                        </div>\r\n                    </section>\r\n                  ");
                            EndContext();
                            PopWriter();
                        }));

                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface","logoTitle"))
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            BeginContext(2548, 78, true);
                            WriteLiteral("\r\n                    <section id=\"a2\" class=\"px-0\">\r\n                        ");
                            EndContext();
                            BeginContext(2627, 44, false);
                            // The logo partial likewise receives only Model.Logo.
                            Write(await Html.PartialAsync("_Logo", Model.Logo));
                            EndContext();
                            BeginContext(2671, 52, true);
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            EndContext();
                            PopWriter();
                        }));

                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface","labelTitle"))
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            BeginContext(2995, 78, true);
                            WriteLiteral("\r\n                    <section id=\"a3\" class=\"px-0\">\r\n                        ");
                            EndContext();
                            BeginContext(3074, 40, false);
                            // The label partial, like the welcome tab, gets the whole model. The
                            // section ids run a4, a1, a2, a3 in tab order.
                            Write(await Html.PartialAsync("_Label", Model));
                            EndContext();
                            BeginContext(3114, 52, true);
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            EndContext();
                            PopWriter();
                        }));

                }));
            EndContext();
            // On document ready and on every window resize, the script recomputes the container
            // and tab-strip heights so the panels fill the window. The preview functions set the
            // colour on #font-color-preview as a picker changes. The cancel functions restore it
            // from the hidden #MainColor_Value and #FontColor_Value inputs. changeColor copies the
            // picked value into the hidden .colorValue input inside the picker's nearest
            // div.color-select, so the chosen colour is posted with the form.
            BeginContext(3196, 1421, true);
            WriteLiteral(@"


            <script>
                $(document).ready(function () {
                    DefineHeightContent('#customInterfaceContainer', 'customInterfaceContent');
                    DefineTabstripHeight();
                    $(window).resize(function () {
                        DefineHeightContent('#customInterfaceContainer', 'customInterfaceContent');
                        DefineTabstripHeight();
                    })
                })
                function previewMainColor(e) {
                    $('#font-color-preview').css(""background-color"", e.value);
                }

                function cancelMainColorChanges() {
                    $('#font-color-preview').css(""background-color"", $('#MainColor_Value')[0].value);
                }

                function cancelFontColorChanges() {
                    $('#font-color-preview').css(""color"", $('#FontColor_Value')[0].value);
                }

                function changeColor(e) {
                    var container = $(e.sender.element).closest('div.color-select');
                    var element = $(""input:hidden.colorValue"", container);
                    element.attr('value', e.value);
                }

                function previewFontColor(e) {
                    $('#font-color-preview').css(""color"", e.value);
                }
            </script>
        </div>
    </div>");
            // This closes the final literal block, which ends the outer container divs opened in
            // the header markup.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor activation fills these injected properties before ExecuteAsync runs.
        /// TranslationProvider supplies the tab titles.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the strongly typed helper behind PageTitle, Translation, Kendo() and
        /// PartialAsync in the body.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CustomInterfaceViewModel> Html { get; private set; }
    }
}
