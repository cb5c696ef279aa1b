/*
 * Renders the application's side navigation as HTML from a MenuViewModel. The output has a column
 * of level-1 icons, one submenu panel per level-1 entry, a footer with user actions, an
 * environment and version label, and a language selector. ExecuteAsync writes all of it in one
 * pass, in document order, and walks Model.NavigationMenu twice. The first walk emits icons with
 * ids "mainmenu-{MenuId}", and the second emits panels with ids "submenufor-{MenuId}", so browser
 * script can pair an icon with its panel through MenuId. Entries named "Advanced module" and
 * "Import" also get a domain dropdown, which calls the script functions written at the top of the
 * page. The injected properties (TranslationProvider, Url, Html, Component) must be set before
 * ExecuteAsync runs.
 */
namespace AspNetCore
{
    using System;
    using System.Dynamic;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using CalreVik.BLL.Core.Entities;
    using CalreVik.BLL.Core.Entities.BDD;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Contracts.Enums;
    using CalreVik.Contracts.Converters;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI.Models.Menu;
    using CalreVik.Front.UI;
    using CalreVik.Contracts.Enums.PerimeterManagement;
    using CalreVik.Contracts.Enums.SecurityManagement;
    using CalreVik.BLL.Core.Entities.DataVisualizations;
    using CalreVik.Contracts.Enums.ModuleManagement.DataVisualizations;
    using System.Net.WebSockets;
    using System.ServiceProcess;
    using System.ServiceModel.Security;
    using System.Web.UI.WebControls;
    using CalreVik.BLL.Core.Entities.ModelDefinitions;
    using System.ServiceModel;
    using CalreVik.BLL.Core.Entities.Navigations;
    using CalreVik.BLL.Core.Entities.DictionaryManagements;
    using CalreVik.BLL.Core.Entities.Dashboard;
    using CalreVik.BLL.Core.Entities.PowerBis;
    using CalreVik.Contracts.Enums.PowerBi;
    using CalreVik.BLL.Core.Entities.Domains;
    using CalreVik.BLL.Core.Entities.SecurityManagements;
    using CalreVik.BLL.Core.Entities.PerimeterManagements;
    using CalreVik.BLL.Core.Entities.ModuleManagements;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c05ef627d6d909d7f31974575b8e1150f1798fe9", @"/Views/Shared/Components/Menu/Default.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c0daf3e1ec9e02e4ea6a0703b782024ce2fc0fd", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_Components_Menu_Default : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Menu.MenuViewModel>
    {
        /// <summary>
        /// Execution context of the tag helper being processed at the moment.
        /// __tagHelperScopeManager.Begin assigns it, and End replaces it with the enclosing
        /// context. It is only used around the translation tag emitted for import schedule entries.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so a literal attribute value can be handed to a tag helper
        /// property as a string.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily built scope manager below. It stays null until a tag helper
        /// is first rendered.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Lazily creates the scope manager and wires it to this page's StartTagHelperWritingScope
        /// and EndTagHelperWritingScope. Output written inside a tag helper scope is therefore
        /// captured rather than sent straight to the response.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Creation happens on first access only, so a render that reaches no import
                // schedule entry never builds a manager. Later calls in the same render reuse the
                // same instance.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Static itemKey="addSchedule" attribute shared by every render of this page. Its Value is
        /// cast to string to fill the translation tag helper's ItemKey, and the same object is
        /// added to the execution context as the attribute.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "addSchedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Translation tag helper for the current add-schedule button. CreateTagHelper gives a
        /// fresh instance each time one of the four import categories is reached, so no GroupKey or
        /// ItemKey carries over between buttons.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole menu into the page output. Each BeginContext/EndContext pair brackets
        /// one literal or expression write. Awaited calls (the partial, the tag helper runner, the
        /// view component) insert their output at exactly the point where they are awaited, so the
        /// order of statements is the order of the HTML.
        /// </summary>
        async public override Task ExecuteAsync()
        {
            BeginContext(286, 312, true);
            // Opens the first script block. updateDomainFromAdvancedModuleMenu reads the value of
            // the Kendo dropdown with id SelectedDomainIdAdvancedModule and removes any
            // "#fragment" from the current URL. It then POSTs both values and, on success,
            // navigates to the URL string the server returns. The literal stops just after the
            // opening quote of the ajax url, so the next Write supplies the address.
            WriteLiteral(@"
<script>
 function updateDomainFromAdvancedModuleMenu() {

        var selectedDomainId = $(""#SelectedDomainIdAdvancedModule"").data(""kendoDropDownList"").value();
		var postData = { selectedDomainId: selectedDomainId, currentUrl: window.location.href.split(""#"")[0] };

        $.ajax({
            url: """);
            EndContext();
            BeginContext(599, 77, false);
            // Fills the ajax url with the ChangeDomainFromAdvancedModuleMenu action of the
            // Navigation controller. The empty area gives a route outside whatever area the
            // current request belongs to. The literal that follows closes the quote.
            Write(Url.Action("ChangeDomainFromAdvancedModuleMenu", "Navigation", new { area = "" }));

            EndContext();
            // Ends the first ajax call and defines updateDomainFromImportMenu. It follows the same
            // steps but reads the dropdown with id SelectedDomainIdImport, so the two dropdowns
            // emitted further down need those exact ids.
            BeginContext(676, 569, true);
            WriteLiteral(@""",
            type: 'POST',
            data: postData,
            success: function (data) {
                window.location.href = data;
            },
            error: function (error) {
                console.log(error);
            }
        });
    };

    function updateDomainFromImportMenu() {

        var selectedDomainId = $(""#SelectedDomainIdImport"").data(""kendoDropDownList"").value();
        var postData = { selectedDomainId: selectedDomainId, currentUrl: window.location.href.split(""#"")[0] };

        $.ajax({
            url: """);
            EndContext();
            BeginContext(1246, 73, false);
            // Address of the ChangeDomainFromImportMenu action, placed inside the quoted url of
            // the second ajax call in the same way as above.
            Write(Url.Action("ChangeDomainFromImportMenu", "Navigation", new { area = "" }));

            EndContext();
            BeginContext(1319, 343, true);
            // Ends the script. Its success handler logs the server response and then navigates to
            // it; errors are only logged to the console.
            WriteLiteral(@""",
            type: 'POST',
            data: postData,
            success: function (data) {
                console.log(data)
                window.location.href = data;
            },
            error: function (error) {
                console.log(error);
            }
        });
    };
</script>

<!-- Main menu  -->
");
            EndContext();
            // ViewBag is dynamic, so assigning ActiveMenuPath to a string compiles against any
            // value. If the value at run time is neither null nor a string, the binder throws when
            // this line runs.
            string activeMenuPath = ViewBag.ActiveMenuPath;
            string activeMenuBreadcrumb = ViewBag.ActiveMenuBreadcrumb;
            // Picks exactly one way to mark the active menu entry. An explicit path is used first,
            // then a breadcrumb, and only when both are null does MenuHtmlHelper work it out from
            // Html. For example, if both ViewBag values are set, only ResolveMenuPathForItem runs
            // and the breadcrumb is ignored.
            if (activeMenuPath != null)
            {
                BeginContext(2087, 43, false);
                Write(MenuHtmlHelper.ResolveMenuPathForItem(Html, activeMenuPath));
                EndContext();
            }
            else if (activeMenuBreadcrumb != null)
            {
                BeginContext(2359, 55, false);
                Write(MenuHtmlHelper.ResolveMenuPathForBreadcrumb(Html, activeMenuBreadcrumb));
                EndContext();
            }
            else
            {
                BeginContext(2449, 32, false);
                Write(MenuHtmlHelper.AutoResolveActiveMenuPath(Html));
                EndContext();
            }
            BeginContext(2493, 1212, true);
            // Start of the sidebar markup. The navbar-toggler button targets #leftMenuContainer,
            // so on narrow screens the whole menu collapses behind it. The header anchor that
            // follows is left open so its href can be written as a separate attribute.
            WriteLiteral(@"<div id=""leftMenuAllContent"" class=""col-12 col-md-4 col-lg-3 col-xl-2 text-center p-0"">
    <div id=""sidebar-container"" class=""col-12 col-md-4 col-lg-3 col-xl-2 p-0 sideMenuBorder"">
        <nav class=""navbar navbar-light navbar-expand-md h-100  p-0"">
            <button class=""navbar-toggler"" type=""button"" data-toggle=""collapse"" data-target=""#leftMenuContainer"" aria-controls=""leftMenuContainer"" aria-expanded=""false"" aria-label=""Toggle navigation"">
                <span class=""navbar-toggler-icon""></span>
            </button>
            <div class=""w-100 navbar-collapse collapse p-0"" id=""leftMenuContainer"">
                <div id=""leftMenu"" class=""h-100 w-100"">
                    <nav id=""sidebar"" class=""navbar-collapse h-100 pr-0 pl-0"" style=""position:relative;"">
                        <!-- #region Level 1 menu at left -->
                        <div class=""w-100 h-100"">
                            <ul class=""list-unstyled text-left mb-0 pb-0"" id=""sidebarHeader"">
                                <li>
                                    <div class=""sidebar-header text-center"">

                                        <a class=""dashboardLink"" id=""dashboardLinkSidemenuHeader""");
            EndContext();
            // The header logo links to the Index action of the Dashboard controller in the
            // Dashboard area. BeginWriteAttribute, WriteAttributeValue and EndWriteAttribute build
            // the quoted href value around the generated URL.
            BeginWriteAttribute("href", " href=\"", 3705, "\"", 3769, 1);
WriteAttributeValue("", 3712, Url.Action("Index", "Dashboard", new { area = "Dashboard" }), 3712, 57, false);

            EndWriteAttribute();
            BeginContext(3770, 51, true);
            WriteLiteral(">\r\n                                            <img");
            EndContext();
            BeginWriteAttribute("src", " src=\"", 3821, "\"", 3842, 1);
// The logo source comes from Model.LogoPath and is written as an HTML-encoded attribute value.
WriteAttributeValue("", 3827, Model.LogoPath, 3827, 15, false);

            EndWriteAttribute();
            BeginContext(3843, 114, true);
            WriteLiteral(" id=\"application-logo\" class=\"mt-4\" style=\"margin-left: 0.2em;\" />\r\n                                        </a>\r\n");
            EndContext();
            BeginContext(4004, 207, true);
            WriteLiteral("                                    </div>\r\n                                </li>\r\n                            </ul>\r\n                            <ul class=\"list-unstyled components text-left menuIcons\">\r\n\r\n");
            EndContext();
                                 // First walk over NavigationMenu: one list item with an icon and
                                 // a label per level-1 entry, in the order the model supplies.
                                 foreach (MenuEntryViewModel item in Model.NavigationMenu)
                                {

            BeginContext(4323, 85, true);
            WriteLiteral("                                    <li>\r\n                                        <a ");
            EndContext();
                                        // A non-clickable entry still gets its anchor, class and
                                        // id, only without an href, so it can still be found by id
                                        // and still carries the icon styling.
                                        if (item.Clickable)
                                        {

            BeginContext(4437, 7, true);
            WriteLiteral(" href=\"");
            EndContext();
            BeginContext(4445, 9, false);
                                                  Write(item.Link);

            EndContext();
            BeginContext(4454, 2, true);
            WriteLiteral("\" ");
            EndContext();
                                                                      }

            BeginContext(4467, 73, true);
            WriteLiteral("                                           class=\"nav-link\" id=\"mainmenu-");
            EndContext();
            BeginContext(4541, 11, false);
                                                                                               // The id "mainmenu-{MenuId}" matches the
                                                                                               // "submenufor-{MenuId}" panel written in the second
                                                                                               // walk. data-menu="icon" is the selector the ready
                                                                                               // script at the bottom uses to gather these anchors.
                                                                                               Write(item.MenuId);

            EndContext();
            BeginContext(4552, 67, true);
            WriteLiteral("\" data-menu=\"icon\">\r\n                                            <i");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 4619, "\"", 4665, 3);
// The icon's class value joins item.PictureClass with the fixed classes iconLg and sideMenuIcon.
// Each WriteAttributeValue after the first adds its own leading space as prefix. For example,
// PictureClass "fas fa-cog" yields class="fas fa-cog iconLg sideMenuIcon".
WriteAttributeValue("", 4627, item.PictureClass, 4627, 18, false);

            WriteAttributeValue(" ", 4645, "iconLg", 4646, 7, true);
            WriteAttributeValue(" ", 4652, "sideMenuIcon", 4653, 13, true);
            EndWriteAttribute();
            BeginContext(4666, 57, true);
            WriteLiteral("></i>\r\n                                            <span>");
            EndContext();
            BeginContext(4724, 10, false);
                                                         Write(item.Label);

            EndContext();
            BeginContext(4734, 98, true);
            WriteLiteral("</span>\r\n                                        </a>\r\n                                    </li>\r\n");
            EndContext();
                                }

            BeginContext(4867, 298, true);
            WriteLiteral("\r\n                            </ul>\r\n                            <!-- #region Menu actions at bottom -->\r\n\r\n                            <ul id=\"footerSidemenu\" class=\"list-unstyled components bottomActions pb-0 mb-0 menuIcons\" style=\"position:absolute; bottom:0;\">\r\n                                ");
            EndContext();
            BeginContext(5166, 76, false);
                           // Renders the _UserActions partial with ActiveLanguageStyleKey as its
                           // model. It is awaited here so its HTML lands inside the footer list
                           // before the closing markup is written.
                           Write(await Html.PartialAsync("_UserActions.cshtml", Model.ActiveLanguageStyleKey));

            EndContext();
            BeginContext(5242, 426, true);
            WriteLiteral(@"

                                <li>

                                </li>

                            </ul>
                            <!-- #endregion-->
                            <!-- #endregion-->
                        </div>
                    </nav>
                    <nav id=""submenus"" class=""navbar-collapse h-100"">
                        <!-- #region Level 2 menu for Administration area -->
");
            EndContext();
                                // Second walk over the same NavigationMenu. It builds one
                                // hidden-or-shown submenu panel per level-1 entry, in the same
                                // order as the icons.
                                foreach (MenuEntryViewModel item in Model.NavigationMenu)
                                {

            BeginContext(5768, 59, true);
            WriteLiteral("                            <div class=\"submenu col-12 p-0\"");
            EndContext();
            // Panel id "submenufor-" followed by MenuId. For an entry whose MenuId is 7, this
            // gives "submenufor-7", pairing it with the icon "mainmenu-7" written earlier.
            BeginWriteAttribute("id", " id=\"", 5827, "\"", 5859, 2);
            WriteAttributeValue("", 5832, "submenufor-", 5832, 11, true);
WriteAttributeValue("", 5843, item.MenuId, 5843, 16, false);

            EndWriteAttribute();
            BeginContext(5860, 132, true);
            WriteLiteral(">\r\n                                <div id=\"submenuHeader\" class=\"submenu-header mt-3 pt-1\">\r\n                                    <a");
            EndContext();
            // Custom dashboardlink attribute carrying the entry's MenuId, next to the same
            // dashboard URL and logo used in the sidebar header.
            BeginWriteAttribute("dashboardlink", " dashboardlink=\"", 5992, "\"", 6024, 1);
WriteAttributeValue("", 6008, item.MenuId, 6008, 16, false);

            EndWriteAttribute();
            BeginContext(6025, 32, true);
            WriteLiteral(" id=\"dashboardLinkSubmenuHeader\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 6057, "\"", 6121, 1);
WriteAttributeValue("", 6064, Url.Action("Index", "Dashboard", new { area = "Dashboard" }), 6064, 57, false);

            EndWriteAttribute();
            BeginContext(6122, 47, true);
            WriteLiteral(">\r\n                                        <img");
            EndContext();
            BeginWriteAttribute("src", " src=\"", 6169, "\"", 6190, 1);
WriteAttributeValue("", 6175, Model.LogoPath, 6175, 15, false);

            EndWriteAttribute();
            BeginContext(6191, 109, true);
            WriteLiteral(" id=\"application-logo\" />\r\n                                    </a>\r\n                                </div>\r\n");
            EndContext();
                                 // Both branches write item.Label in an h1. The only difference is
                                 // a trailing space inside the Portal branch's class value.
                                 if (item.InternalName == "Portal")
                                {

            BeginContext(6421, 98, true);
            WriteLiteral("                                    <h1 class=\"text-dark d-flex justify-content-start ml-3 mt-3 \">");
            EndContext();
            BeginContext(6520, 14, false);
                                                                                             Write(item.Label);

            EndContext();
            BeginContext(6534, 7, true);
            WriteLiteral("</h1>\r\n");
            EndContext();
                                }
                                else
                                {

            BeginContext(6649, 97, true);
            WriteLiteral("                                    <h1 class=\"text-dark d-flex justify-content-start ml-3 mt-3\">");
            EndContext();
            BeginContext(6747, 14, false);
                                                                           Write(item.Label);

            EndContext();
            BeginContext(6761, 7, true);
            WriteLiteral("</h1>\r\n");
            EndContext();
                                }

                                 // The comparison is an exact, case-sensitive string match against
                                 // InternalName, so an entry named differently, even only by case,
                                 // gets no domain dropdown.
                                 if (item.InternalName == "Advanced module")
                                {

            BeginContext(7019, 102, true);
            WriteLiteral("\t                                <div class=\"text-left ml-3 mt-3\">\r\n\t\t                                ");
            EndContext();
            BeginContext(7122, 90, false);
                                           // Fetches the "domain" label from the Generic.Labels
                                           // group. The cast gives the null argument the ILanguage
                                           // type.
                                           Write(TranslationProvider.GetLabel("Generic.Labels", "domain", (ILanguage)null));

            EndContext();
            BeginContext(7212, 38, true);
            WriteLiteral(" :\r\n\t\t                                ");
            EndContext();
            BeginContext(7252, 364, false);
                                           // Kendo dropdown bound to Model.SelectedDomainId, with
                                           // Model.DomainsForUser as its items, so the current
                                           // domain shows as selected. The Change handler name and
                                           // the id must match updateDomainFromAdvancedModuleMenu
                                           // and its jQuery selector in the first script. The
                                           // Contains filter lets the user type any part of a
                                           // domain name.
                                           Write(Html.Kendo().DropDownListFor(m => m.SelectedDomainId).BindTo(Model.DomainsForUser).Events(e => e.Change("updateDomainFromAdvancedModuleMenu")).HtmlAttributes(new { id = "SelectedDomainIdAdvancedModule", style = "width:90%" }).Filter(FilterType.Contains));

            EndContext();
            BeginContext(7617, 87, true);
            WriteLiteral("\r\n\t                                </div>\r\n                                    <br />\r\n");
            EndContext();
                                }

                                 // The Import entry gets the same dropdown, bound to the same
                                 // model property. It uses a different id and handler, so that
                                 // when both entries are in the menu each script function reads
                                 // its own dropdown.
                                 if (item.InternalName == "Import")
                                {

            BeginContext(7860, 102, true);
            WriteLiteral("\t                                <div class=\"text-left ml-3 mt-3\">\r\n\t\t                                ");
            EndContext();
            BeginContext(7963, 90, false);
                                           Write(TranslationProvider.GetLabel("Generic.Labels", "domain", (ILanguage)null));

            EndContext();
            BeginContext(8053, 38, true);
            WriteLiteral(" :\r\n\t\t                                ");
            EndContext();
            BeginContext(8093, 348, false);
                                           // Same dropdown as above, but with id
                                           // SelectedDomainIdImport and change handler
                                           // updateDomainFromImportMenu, matching the second
                                           // script function.
                                           Write(Html.Kendo().DropDownListFor(m => m.SelectedDomainId).BindTo(Model.DomainsForUser).Events(e => e.Change("updateDomainFromImportMenu")).HtmlAttributes(new { id = "SelectedDomainIdImport", style = "width:90%" }).Filter(FilterType.Contains));

            EndContext();
            BeginContext(8442, 84, true);
            WriteLiteral("\r\n\t                                </div>\r\n\t                                <br />\r\n");
            EndContext();
                                }

                                 // Every entry except Portal lists its children here. Portal
                                 // instead gets a spinner image and an empty portalMenuContainer,
                                 // and the model puts no items into it.
                                 if (item.InternalName != "Portal")
                                {

            BeginContext(8682, 85, true);
            WriteLiteral("                                    <ul class=\"scrollable-menu collapsedMenu mt-4\">\r\n");
            EndContext();
                                         // Iterates the level-2 entries of this level-1 entry.
                                         // foreach throws a NullReferenceException if Children is
                                         // null, so the model must supply a collection, even an
                                         // empty one.
                                         foreach (MenuEntryViewModel menuLevel2 in item.Children)
                                        {

            BeginContext(8898, 62, true);
            WriteLiteral("                                            <li class=\"p-0\">\r\n");
            EndContext();
                                               // A level-2 entry without children becomes a single
                                               // link. One with children becomes an accordion: a
                                               // toggle header plus a nested list of its own
                                               // children.
                                               if (!menuLevel2.HasChildren)
                                                {

            BeginContext(9090, 286, true);
            WriteLiteral(@"                                                    <div>
                                                        <ul class=""m-2"">
                                                            <li style=""padding: 0px"">
                                                                <a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 9376, "\"", 9399, 1);
// Leaf link target comes from menuLevel2.Link. Its id "submenu-{MenuId}" uses the same prefix as
// the accordion containers below.
WriteAttributeValue("", 9383, menuLevel2.Link, 9383, 16, false);

            EndWriteAttribute();
            BeginContext(9400, 42, true);
            WriteLiteral(" class=\"nav-link text-left text-dark ml-2\"");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 9442, "\"", 9473, 2);
            WriteAttributeValue("", 9447, "submenu-", 9447, 8, true);
WriteAttributeValue("", 9455, menuLevel2.MenuId, 9455, 18, false);

            EndWriteAttribute();
            BeginContext(9474, 116, true);
            WriteLiteral(">\r\n\r\n                                                                    <div style=\"display: table; height:100%\">\r\n");
            EndContext();
                                                                         // When PictureClass is set, only an empty table cell
                                                                         // is written before the label. The class value
                                                                         // itself is not applied to any element in this
                                                                         // branch.
                                                                         if (!string.IsNullOrEmpty(menuLevel2.PictureClass))
                                                                        {

            BeginContext(9791, 219, true);
            WriteLiteral("                                                                            <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                            </div>\r\n");
            EndContext();
                                                                        }

            BeginContext(10085, 76, true);
            WriteLiteral("                                                                        <div");
            EndContext();
            // A class attribute with no values, followed by the table-cell div that holds the
            // label span.
            BeginWriteAttribute("class", " class=\"", 10161, "\"", 10169, 0);
            EndWriteAttribute();
            BeginContext(10170, 137, true);
            WriteLiteral(" style=\"display: table-cell; vertical-align: middle\">\r\n                                                                            <span>");
            EndContext();
            BeginContext(10308, 16, false);
                                                                             Write(menuLevel2.Label);

            EndContext();
            BeginContext(10324, 425, true);
            WriteLiteral(@"</span>
                                                                        </div>
                                                                    </div>
                                                                </a>
                                                            </li>
                                                        </ul>
                                                    </div>
");
            EndContext();
                                                }
                                                else
                                                {

            BeginContext(10905, 81, true);
            // Accordion container "submenu-{MenuId}" with a toggle row that shows the label and a
            // chevron icon. The list of grandchildren follows inside a ul with id
            // "submenufor-{MenuId}".
            WriteLiteral("                                                    <div class=\"accordionsubmenu\"");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 10986, "\"", 11017, 2);
            WriteAttributeValue("", 10991, "submenu-", 10991, 8, true);
WriteAttributeValue("", 10999, menuLevel2.MenuId, 10999, 18, false);

            EndWriteAttribute();
            BeginContext(11018, 469, true);
            WriteLiteral(@">
                                                        <div class=""accordion-toggle text-left row m-0"" style=""display: table; width:100%"">
                                                            <div style=""display: table-cell; vertical-align:middle"">
                                                                <p class=""text-dark nav-item w-75 col mr-2 ml-3"" style=""overflow: auto;"">
                                                                    ");
            EndContext();
            BeginContext(11488, 16, false);
                                                               Write(menuLevel2.Label);

            EndContext();
            BeginContext(11504, 593, true);
            WriteLiteral(@"
                                                                </p>
                                                            </div>
                                                            <div style=""display: table-cell; vertical-align: middle; padding-right:0.4em;"">
                                                                <span class=""fa fa-chevron-left my-auto iconMd""></span>
                                                            </div>
                                                        </div>
                                                        <ul");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 12097, "\"", 12131, 2);
            WriteAttributeValue("", 12102, "submenufor-", 12102, 11, true);
WriteAttributeValue("", 12113, menuLevel2.MenuId, 12113, 18, false);

            EndWriteAttribute();
            BeginContext(12132, 36, true);
            WriteLiteral(" class=\"accordion-content ml-3\">\r\n\r\n");
            EndContext();
                                                                // Only these four import entries get an "add
                                                                // schedule" button at the top of their accordion
                                                                // list. Every other level-2 entry with children goes
                                                                // straight to listing its grandchildren.
                                                                if (menuLevel2.InternalName == "Import_BDD"
                                                                    || menuLevel2.InternalName == "Import_CSV_Automatic"
                                                                    || menuLevel2.InternalName == "Import_DataVisualization"
                                                                    || menuLevel2.InternalName == "Import_ETL")
                                                                {
                                                                    // Starts as empty because the switch has no default
                                                                    // and C# requires the variable to be definitely
                                                                    // assigned before it is read. Each name accepted by
                                                                    // the if above has its own case, so one of them
                                                                    // always assigns url.
                                                                    string url = string.Empty;
                                                                    // Maps the entry to a category for the
                                                                    // CreateScheduleImportByCategory action of the
                                                                    // Schedule controller in the Import area. For
                                                                    // example, "Import_CSV_Automatic" gives category
                                                                    // "Csv", and "Import_DataVisualization" gives
                                                                    // "DataVisualization".
                                                                    switch (menuLevel2.InternalName)
                                                                    {
                                                                        case "Import_BDD":
                                                                            url = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Bdd" });
                                                                            break;
                                                                        case "Import_CSV_Automatic":
                                                                            url = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Csv" });
                                                                            break;
                                                                        case "Import_DataVisualization":
                                                                            url = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "DataVisualization" });
                                                                            break;
                                                                        case "Import_ETL":
                                                                            url = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Etl" });
                                                                            break;
                                                                    }

            BeginContext(15472, 209, true);
            WriteLiteral("                                                                    <li>\r\n                                                                        <div class=\"submenuBtn justify-content-center p-0 mt-4 mb-3\">\r\n");
            EndContext();
            BeginContext(15783, 108, true);
            WriteLiteral("                                                                            <a class=\"nav-link portal fixed\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 15891, "\"", 15902, 1);
// The add-schedule button links to the URL chosen by the switch above.
WriteAttributeValue("", 15898, url, 15898, 4, false);

            EndWriteAttribute();
            BeginContext(15903, 296, true);
            WriteLiteral(">\r\n                                                                                <i class=\"fas fa-plus\"></i>\r\n                                                                                <span class=\"m-0\">\r\n                                                                                    ");
            EndContext();
            BeginContext(16199, 112, false);
            // Opens a scope for a <translation> element whose body is empty. Output written until
            // the matching End is captured for this tag helper instead of going to the page.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c05ef627d6d909d7f31974575b8e1150f1798fe937793", async() => {
            }
            );
            // Creates the translation tag helper and registers it with the execution context, so
            // the runner invokes it.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Renders the literal "Generic.Labels" into the attribute buffer and assigns the
            // result to GroupKey. It is also recorded as a double-quoted groupKey attribute.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                                                     // ItemKey is "addSchedule", taken from the shared
                                                     // static attribute, so the button text is the
                                                     // translated "addSchedule" label of the
                                                     // Generic.Labels group.
                                                     __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;

            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the translation helper. If it did not set the element's content itself, the
            // empty body is used as the content. The finished output is then written, and End must
            // follow Begin so the enclosing scope is restored.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(16311, 328, true);
            WriteLiteral("\r\n                                                                                </span>\r\n                                                                            </a>\r\n                                                                        </div>\r\n                                                                    </li>\r\n");
            EndContext();
                                                                }

                                                                 // Each grandchild becomes a list item. Its
                                                                 // data-menuid and its anchor id "submenu-{MenuId}"
                                                                 // both carry the grandchild's MenuId.
                                                                 foreach (MenuEntryViewModel submenu in menuLevel2.Children)
                                                                {

            BeginContext(16942, 81, true);
            WriteLiteral("                                                                <li data-menuid=\"");
            EndContext();
            BeginContext(17024, 17, false);
                                                                            Write(submenu.MenuId);

            EndContext();
            BeginContext(17041, 74, true);
            WriteLiteral("\">\r\n                                                                    <a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 17115, "\"", 17138, 1);
WriteAttributeValue("", 17122, submenu.Link, 17122, 16, false);

            EndWriteAttribute();
            BeginContext(17139, 35, true);
            WriteLiteral(" class=\"nav-link portalWidthResize\"");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 17174, "\"", 17205, 2);
            WriteAttributeValue("", 17179, "submenu-", 17179, 8, true);
WriteAttributeValue("", 17187, submenu.MenuId, 17187, 18, false);

            EndWriteAttribute();
            BeginContext(17206, 118, true);
            WriteLiteral(">\r\n                                                                        <div style=\"display: table; height:100%\">\r\n");
            EndContext();
                                                                         // An image path wins over an icon class. With both
                                                                         // PicturePath and PictureClass set, only the img is
                                                                         // written. The class div appears only when
                                                                         // PicturePath is null or empty and PictureClass is
                                                                         // not.
                                                                         if (!string.IsNullOrEmpty(submenu.PicturePath))
                                                                        {

            BeginContext(17534, 227, true);
            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <img");
            EndContext();
            BeginWriteAttribute("src", " src=\"", 17761, "\"", 17790, 1);
WriteAttributeValue("", 17767, submenu.PicturePath, 17767, 23, false);

            EndWriteAttribute();
            BeginContext(17791, 121, true);
            WriteLiteral(" class=\"metadataTypePicture\" />\r\n                                                                                </div>\r\n");
            EndContext();
                                                                        }

                                                                         if (!string.IsNullOrEmpty(submenu.PictureClass) && string.IsNullOrEmpty(submenu.PicturePath))
                                                                        {

            BeginContext(18248, 227, true);
            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <div");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 18475, "\"", 18507, 1);
WriteAttributeValue("", 18483, submenu.PictureClass, 18483, 24, false);

            EndWriteAttribute();
            BeginContext(18508, 125, true);
            WriteLiteral(" style=\"display: table-cell\"></div>\r\n                                                                                </div>\r\n");
            EndContext();
                                                                        }

            // Label cell for the grandchild link, wrapped in a limitTextSize span.
            BeginContext(18712, 329, true);
            WriteLiteral("                                                                            <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                <span class=\"limitTextSize\">\r\n                                                                                    ");
            EndContext();
            BeginContext(19042, 16, false);
                                                                               Write(submenu.Label);

            EndContext();
            BeginContext(19058, 400, true);
            WriteLiteral(@"
                                                                                </span>
                                                                            </div>
                                                                        </div>
                                                                    </a>
                                                                </li>
");
            EndContext();
                                                                }

            BeginContext(19521, 123, true);
            // Closes the grandchild list and the accordion container opened for a level-2 entry
            // with children.
            WriteLiteral("                                                        </ul>\r\n                                                    </div>\r\n");
            EndContext();
                                                }

            BeginContext(19695, 51, true);
            // Closes the list item written for each level-2 entry, whichever of the two layouts it
            // used.
            WriteLiteral("                                            </li>\r\n");
            EndContext();
                                        }

            BeginContext(19789, 43, true);
            // Closes the scrollable level-2 list opened for a non-Portal entry.
            WriteLiteral("                                    </ul>\r\n");
            EndContext();
                                }
                                else
                                {

            // Portal branch: a spinner image and an empty container. Neither is filled from the
            // model in this method.
            BeginContext(20029, 109, true);
            WriteLiteral("                                    <img id=\"portalSpinner\" src=\"/media/Spinner/calrevikSpinner.gif\" />\r\n");
            EndContext();
            BeginContext(20140, 124, true);
            WriteLiteral("                                    <div id=\"portalMenuContainer\" class=\"accordionPortalsubmenu\" style=\"height:87%\"></div>\r\n");
            EndContext();
                                }

            BeginContext(20299, 36, true);
            // Closes the panel opened for each level-1 entry in the second walk.
            WriteLiteral("                            </div>\r\n");
            EndContext();
                                }

            // Footer block with fixed branding text and image, followed by Model.EnvironmentLabel
            // and Model.Version as separate HTML-encoded writes.
            BeginContext(20362, 285, true);
            WriteLiteral(@"                        <div id=""environment-label"" class=""pb-3"">
                            <h3><span style=""color: #3da9fb !important;"">meta</span> analysis <img src=""\media\applicationLogo\default.png"" style=""width:8%; padding-bottom: 0.2em;"" /></h3>
                            ");
            EndContext();
            BeginContext(20648, 22, false);
                       Write(Model.EnvironmentLabel);

            EndContext();
            BeginContext(20670, 30, true);
            WriteLiteral("\r\n                            ");
            EndContext();
            BeginContext(20701, 13, false);
                       Write(Model.Version);

            EndContext();
            BeginContext(20714, 60, true);
            WriteLiteral("\r\n                        </div>\r\n\r\n                        ");
            EndContext();
            BeginContext(20775, 54, false);
                   // Invokes the LanguageSelectComponent view component and awaits it, so the
                   // language selector sits below the version label inside the submenu nav.
                   Write(await Component.InvokeAsync("LanguageSelectComponent"));

            EndContext();
            BeginContext(20829, 1815, true);
            // Closes the menu markup, adds the collapse button, and opens the second script. When
            // the document is ready it positions the collapse button, hooks its click, and
            // repositions it on every window resize. It calls resetCollapseSideMenuForUser only
            // when getValueCollapseMenuUserActionInStorage returns false. It then walks every
            // anchor marked data-menu="icon" and inspects each of its classes.
            WriteLiteral(@"
                    </nav>
                </div>
            </div>
        </nav>
    </div>
    <div class=""container-btn-collapse-action"">
        <button id=""btnCollapseSideMenu"" class=""btn-collapse-action collapsedSideMenuBtn"" style=""left:70px;"">
            <i id=""iconCollapseMenu"" class=""fas fa-angle-left mt-1 collapseIconML""></i>
        </button>
    </div>
</div>

<script>
    $(document).ready(function () {

        definePositionBtnCollapseMenu();
        document.getElementById(""btnCollapseSideMenu"").addEventListener(""click"", makeCollapseSideMenu);

        if (getValueCollapseMenuUserActionInStorage() == false) {
            resetCollapseSideMenuForUser();
        }


        $(window).resize(function () {
            definePositionBtnCollapseMenu();
        });
        var leftMenuIcons = document.querySelectorAll('[data-menu=""icon""]');
        for (var i = 0; i < leftMenuIcons.length; i++) {
            var navigationElementClasses = leftMenuIcons[i].classList;
");
            // Continues the same script. An icon holding the class "active" also gets "focused".
            // For any other class, the script takes the first element with class "focused" at that
            // moment and adds mouseover and mouseleave handlers that set that element's opacity to
            // 0.8 and back to 1.
            WriteLiteral(@"            for (var j = 0; j < navigationElementClasses.length; j++) {
                    if (navigationElementClasses[j] == ""active"") {
                        leftMenuIcons[i].classList.add('focused');;
                    } else {
                        var activeElement = document.getElementsByClassName('focused')[0]
                        leftMenuIcons[i].addEventListener('mouseover', function () {
                            activeElement.setAttribute('style', 'opacity: 0.8;')
                        })
                        leftMenuIcons[i].addEventListener('mouseleave', function () {
                            activeElement.setAttribute('style', 'opacity: 1;')
                        })
                    }
            }
        }

    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from dependency injection before ExecuteAsync
        /// runs. TranslationProvider supplies the "domain" label above the dropdowns.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        /// <summary>
        /// Model expression provider available to the page. ExecuteAsync does not use it.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// URL helper behind every Url.Action call: the ajax endpoints, the dashboard links and the
        /// import schedule URLs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// View component helper used to invoke LanguageSelectComponent.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// JSON helper available to the page. ExecuteAsync does not use it.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Strongly typed HTML helper for MenuViewModel. It feeds MenuHtmlHelper, the _UserActions
        /// partial and the Kendo dropdowns bound through DropDownListFor.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Menu.MenuViewModel> Html { get; private set; }
        /// <summary>
        /// Runs the tag helpers registered in an execution context. It is created with the page
        /// instance and used for each translation tag rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
