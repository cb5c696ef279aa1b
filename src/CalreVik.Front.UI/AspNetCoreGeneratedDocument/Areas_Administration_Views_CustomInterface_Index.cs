/*
 * Renders the administration page for customizing the interface: it sets the page title, the
 * active menu path and the authenticated layout, then writes a header and a Kendo tab strip whose
 * four tabs each render a partial view. The welcome and label tabs receive the whole
 * CustomInterfaceViewModel, while the theme and logo tabs receive only its Theme and Logo parts.
 * Tab titles come from the injected TranslationProvider and the header text from Html.Translation.
 * A closing script resizes the content area and tab strip on load and on every window resize, and
 * defines color handlers that update one shared preview element and hidden color inputs.
 */
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using CalreVik.BLL.Core.Services.Search;
    using CalreVik.BLL.Core.Entities.Search;
    using Microsoft.AspNetCore.Html;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core.Entities.UserInterface;
    using CalreVik.BLL.Core.Services.UserInterface.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Areas.Administration.Models.CustomInterface;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/CustomInterface/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_CustomInterface_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CustomInterfaceViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page markup top to bottom into the current writer. The method body awaits
        /// nothing itself, because every await sits inside a tab content delegate, which is why the
        /// async-without-await warning is switched off around it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");

            // These ViewBag values are set before any markup is written, so they are already in
            // place when the layout chosen below renders around this page's output.
            ViewBag.Title = Html.PageTitle("CustomInterface");
            ViewBag.ActiveMenuPath = "Administration_Custom_Interface";
            Layout = "_LayoutAuthenticated";

            WriteLiteral("\r\n\r\n<div class=\"row d-flex justify-content-center h-100\">\r\n    <div id=\"customInterfaceContainer\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"w-100 my-auto\">\r\n                <div class=\"breadcrumbs\"></div>\r\n\r\n                <h1>\r\n                    <i class=\"fas fa-desktop\"></i>\r\n                    ");
            // The header text is looked up under the "Generic.Labels" group with the key
            // "interface".
            Write(Html.Translation("Generic.Labels", "interface"));
            WriteLiteral(@"
                </h1>
            </div>
        </div>

        <div id=""customInterfaceContent"">
            ");
            // The strip's Name becomes the id of its element. Each tab is opened with a fade-in,
            // and each content pane gets the fullHeightTabstrip class.
            Write(Html.Kendo().TabStrip()
                .Name("tabstrip")
                .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
                .Items(tabstrip =>
                {
                    // This is the only tab marked Selected, so the welcome tab is the one open
                    // when the page first loads.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "welcomeMessageTitle"))
                        .ContentHtmlAttributes(new { Class = "fullHeightTabstrip" })
                        .Selected(true)
                        .Content(item => new HelperResult(async writer =>
                        {
                            // This redirects the Write calls that follow into the writer supplied
                            // by this tab's HelperResult, so the markup lands inside this tab
                            // rather than in the page stream. PopWriter must close every such
                            // block, or the page writes that come after it would keep going to the
                            // tab writer.
                            PushWriter(writer);
                            WriteLiteral("\r\n                    <section id=\"a4\" class=\"px-0\">\r\n                        ");
                            // The welcome partial is given the whole model, not one of its parts.
                            Write(await Html.PartialAsync("_Welcome", Model));
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            PopWriter();
                        }));

                    // Section ids do not follow tab order: the welcome tab uses a4, and theme,
                    // logo and label use a1, a2 and a3.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "themeTitle"))
                        .ContentHtmlAttributes(new { Class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            WriteLiteral("\r\n                    <section id=\"a1\" class=\"px-0\">\r\n                        <div class=\"row\">\r\n                            ");
                            // Only Model.Theme is passed, so the _Theme partial's model is that
                            // part alone, wrapped in a Bootstrap row.
                            Write(await Html.PartialAsync("_Theme", Model.Theme));
                            WriteLiteral("\r\n                        </div>\r\n                    </section>\r\n                  ");
                            PopWriter();
                        }));

                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "logoTitle"))
                        .ContentHtmlAttributes(new { Class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            WriteLiteral("\r\n                    <section id=\"a2\" class=\"px-0\">\r\n                        ");
                            // Only Model.Logo is passed to the _Logo partial.
                            Write(await Html.PartialAsync("_Logo", Model.Logo));
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            PopWriter();
                        }));

                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.Administration.CustomInterface", "labelTitle"))
                        .ContentHtmlAttributes(new { Class = "fullHeightTabstrip" })
                        .Content(item => new HelperResult(async writer =>
                        {
                            PushWriter(writer);
                            WriteLiteral("\r\n                    <section id=\"a3\" class=\"px-0\">\r\n                        ");
                            // Like the welcome tab, the label tab passes the whole model.
                            Write(await Html.PartialAsync("_Label", Model));
                            WriteLiteral("\r\n                    </section>\r\n                  ");
                            PopWriter();
                        }));

                })
            );

            // Heights are computed once on document ready and again on every window resize. The
            // preview handlers write the picked color straight to #font-color-preview: main color
            // as its background, font color as its text. The cancel handlers restore those styles
            // from the MainColor_Value and FontColor_Value inputs. changeColor copies the picked
            // value into the hidden colorValue input inside the nearest div.color-select, so the
            // choice is held in an input within that container.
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
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// This provider is injected into the page and supplies the four tab titles from the
        /// "UI.Administration.CustomInterface" group.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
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
        /// <summary>
        /// This is the model-typed HTML helper behind PageTitle, Translation, Kendo() and every
        /// PartialAsync call on this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CustomInterfaceViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
