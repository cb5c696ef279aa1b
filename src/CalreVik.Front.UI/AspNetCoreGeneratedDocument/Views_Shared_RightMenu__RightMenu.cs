/*
 * Renders the right-hand side panel as HTML, deciding its layout from the view's model. Two flags
 * are computed first and read throughout. isDashboardContext is true only when the model
 * implements IComponentDisplayContextViewModel with RightMenuContext set to Dashboard. displayHelp
 * is true when that model also asks for help and the application setting allows it. The top bar
 * holds an optional help button with its help window, plus the profile contextual menu. Below it,
 * a scrollable area holds either the dashboard widgets or a spinner with an empty preview column,
 * and a closing script wires click and tooltip behaviour.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared_RightMenu__RightMenu), "mvc.1.0.view", "/Views/Shared/RightMenu/_RightMenu.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;

    #nullable restore
    /// <summary>
    /// The model is dynamic, so the flags below test its runtime type with "is" rather than relying
    /// on a typed Model property.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/RightMenu/_RightMenu.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Shared_RightMenu__RightMenu : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the panel as one sequential stream, so the order of the Write calls below is the
        /// order of the HTML. Each conditional block only adds or omits markup and never reorders
        /// it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Hides horizontal overflow in the scrollable area so wide widget content cannot add a
            // horizontal scrollbar to the panel.
            WriteLiteral("\r\n<style>\r\n    .previewLink {\r\n        background-color: #ffc600;\r\n        padding-left: 0.3em;\r\n        padding-right: 0.3em;\r\n        border-radius: 5px;\r\n    }\r\n\r\n        .previewLink > i {\r\n            padding-top: 0.6em;\r\n            padding-left: 0.4em;\r\n            padding-right: 0.4em;\r\n        }\r\n\r\n\r\n    #rightMenuScrollableContent {\r\n        overflow-x: hidden;\r\n        overflow-y: overlay;\r\n    }\r\n\r\n</style>\r\n");
#nullable restore
#line 40 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
// The "is" test runs before the cast, and "&&" short-circuits. A null model or a model of any
// other type yields false without an invalid cast, and the panel then takes the non-dashboard
// layout.
bool isDashboardContext = Model is CalreVik.Front.BLL.MVC.Models.IComponentDisplayContextViewModel && ((CalreVik.Front.BLL.MVC.Models.IComponentDisplayContextViewModel)Model)!.RightMenuContext == CalreVik.Front.BLL.Enums.RightMenuContextMenu.Dashboard;

#line default
#line hidden
#nullable disable
#nullable restore
#line 41 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
// The setting lookup only runs when the model is the interface and DisplayingHelp is true. The
// result is compared with "true" using ordinal, case-sensitive string equality, so a stored value
// of "True" or "1" keeps the help hidden.
bool displayHelp = Model is CalreVik.Front.BLL.MVC.Models.IComponentDisplayContextViewModel && ((CalreVik.Front.BLL.MVC.Models.IComponentDisplayContextViewModel)Model)!.DisplayingHelp && ApplicationSettingService.GetSettingValue("App_Help_Display", true) == "true";

#line default
#line hidden
#nullable disable
            // The overlay starts hidden through the d-none class.
            WriteLiteral("\r\n<div class=\"text-center p-0\" id=\"rightContainer\">\r\n\r\n    <div id=\"overlay-right-content\" class=\"overlay d-none h-100 w-100\"></div>\r\n    <div id=\"right-menu-top\"");
            // Opens a class attribute that the four WriteAttributeValue calls below fill in order.
            BeginWriteAttribute("class", " class=\"", 1299, "\"", 1390, 4);
            WriteAttributeValue("", 1307, "w-100", 1307, 5, true);
            WriteAttributeValue(" ", 1312, "d-flex", 1313, 7, true);
            WriteAttributeValue(" ", 1319, "justify-content-center", 1320, 23, true);
#nullable restore
#line 45 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
// Outside the dashboard the top bar gets the extra top-bar-distinct class. In the dashboard it
// gets an empty value, so only the three fixed classes apply.
WriteAttributeValue(" ", 1342, (isDashboardContext ? "" : "top-bar-distinct"), 1343, 47, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"padding-bottom:8px; position:static; flex: 0 1 auto;\">\r\n        <div class=\"row w-100 d-flex justify-content-end\">\r\n            <div class=\"col-10 pr-0 d-flex justify-content-end\" id=\"right-menu-button\">\r\n                <div class=\"d-flex\">\r\n");
#nullable restore
#line 48 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                     // The help button and its help window are written together, so they are
                     // either both present or both absent.
                     if (displayHelp)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <div class=\"box mr-2\">\r\n                            <a id=\"btn-user-help\" class=\"nav-link btn-action-menu d-flex justify-content-center align-items-center p-0 kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 51 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                                                                                                                                                                                                                                                                                                                                                                                                                     // The translated label goes inside the data-tooltip
                                                                                                                                                                                                                                                                                                                                                                                                                     // attribute. Write HTML-encodes a plain string here,
                                                                                                                                                                                                                                                                                                                                                                                                                     // which keeps quotes in the translation from
                                                                                                                                                                                                                                                                                                                                                                                                                     // breaking the attribute.
                                                                                                                                                                                                                                                                                                                                                                                                                     Write(Html.Translation("Generic.Labels", "help"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                <i class=\"fa-regular fa-question\"></i>\r\n                            </a>\r\n\r\n                        </div>\r\n");
#nullable restore
#line 56 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                        // The help window partial is rendered inside the help branch, right after
                        // the button that uses it.
                        Write(await Html.PartialAsync("~/Views/Shared/_HelpWindow.cshtml"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 57 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 58 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                // The profile contextual menu component is written in every context, whether or
                // not help is shown.
                Write(await Component.InvokeAsync("ProfileUserContextualMenu"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div id=\"rightMenuScrollableContent\" class=\"h-100\"");
            BeginWriteAttribute("style", " style=\"", 2467, "\"", 2526, 1);
#nullable restore
#line 62 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
// Only the dashboard layout adds a 25px bottom margin to the scrollable area. Any other context
// gets an empty style value.
WriteAttributeValue("", 2475, isDashboardContext ? " margin-bottom:25px;" : "", 2475, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n");
#nullable restore
#line 63 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
         // Chooses the dashboard widgets or the metadata preview placeholder. The two branches
         // never render together.
         if (isDashboardContext)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"            <div class=""row d-flex justify-content-center"">
                <div class=""col-10 widget-col"">
                    <div id=""favorite-container"">
                        <div class=""backgroundWhite"" id=""favorites"">
                            ");
#nullable restore
#line 68 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                        // Passes the Dashboard value of LastFavoritesUpdatesContextEnum as the
                        // partial's model, so the favorites widget is rendered for the dashboard
                        // context.
                        Write(await Html.PartialAsync("~/Views/Widgets/LastFavoritesUpdates/_WidgetLastFavoritesUpdatesContainer.cshtml", CalreVik.Contracts.Constants.Widgets.LastFavoritesUpdatesContextEnum.Dashboard));

#line default
#line hidden
#nullable disable
            // The tasks and exports widgets are rendered into the page but carry d-none, so they
            // start hidden, unlike the favorites row.
            WriteLiteral(@"
                        </div>
                    </div>
                </div>
            </div>
            <div class=""row d-none d-flex justify-content-center"" id=""tasks-widget"">
                <div class=""col-10"">
                    <div>
                        <div class=""backgroundWhite"" id=""my-tasks"">
                            ");
#nullable restore
#line 76 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                        Write(await Html.PartialAsync("~/Views/Widgets/MyTasks/_WidgetMyTasks.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                        </div>
                    </div>
                </div>
            </div> 
            <div class=""row d-none d-flex justify-content-center"" id=""exports-widget"">
                <div class=""col-10"">
                    <div>
                        <div class=""backgroundWhite"" id=""myExportsWidget"">
                            ");
#nullable restore
#line 84 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
                        Write(await Html.PartialAsync("~/Views/Widgets/MyExports/_WidgetMyExports.cshtml"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");
#nullable restore
#line 88 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"

        }
        else
        {

#line default
#line hidden
#nullable disable
            // Outside the dashboard, a spinner is shown beside an empty metadataPreviewCol column.
            // This view writes no content into that column.
            WriteLiteral(@"            <div class=""row d-flex justify-content-center h-100"">
                <div class=""spinner-widgets mt-5 pt-5"" id=""metadataPreviewSpinner"">
                    <div class=""metaIcon3 spinner-widgets-center"">
                        <div class=""square1""></div>
                        <div class=""square2""></div>
                        <div class=""square3""></div>
                    </div>
                </div>
                <div id=""metadataPreviewCol"" class=""col-10 page-content-container h-100"">
                </div>
            </div>
");
#nullable restore
#line 104 "/home/runner/work/MetaPublisher/MetaPublisher/UI/CalreVik.Front.UI/Views/Shared/RightMenu/_RightMenu.cshtml"
        }

#line default
#line hidden
#nullable disable
            // The callback runs once the DOM is ready, or immediately if that has already
            // happened. The element with id openProfileUser is not in this view's literal markup,
            // and if no rendered partial or component supplies it, jQuery binds nothing. Tooltip
            // setup is scoped to #rightContainer, which covers the help button's data-tooltip.
            WriteLiteral("    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\"#openProfileUser\").on(\"click\", profileUser.displayProfileUser);\r\n\r\n\r\n        prepareButtonTooltips(\'#rightContainer\');\r\n    });\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Supplied by dependency injection before ExecuteAsync runs. ApplicationSettingService is
        /// read only by the displayHelp flag.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingService ApplicationSettingService { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
