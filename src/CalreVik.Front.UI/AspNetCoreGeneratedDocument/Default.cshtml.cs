/*
 * Renders the left navigation menu from a MenuViewModel, and the assembly attribute registers this
 * class as the view at /Views/Shared/Components/Menu/Default.cshtml. The output has a collapsible
 * icon bar of top-level entries, a second-level panel for each entry, a version and environment
 * footer, and a collapse button. Before any markup it writes active-menu information chosen from
 * ViewBag. It also embeds scripts that post domain changes and the collapsed state to Navigation
 * controller actions. Model.LeftMenuIsCollapsed drives the classes and inline styles and also
 * seeds the closing script, so the rendered state and the script's starting state agree.
 * Everything goes to one output stream in call order.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared_Components_Menu_Default), "mvc.1.0.view", "/Views/Shared/Components/Menu/Default.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Authorization;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Models;

#nullable restore
    /// <summary>
    /// This identifier is the same path given in the assembly-level registration, which ties this
    /// class to the menu view component's default view.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/Components/Menu/Default.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Shared_Components_Menu_Default : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Menu.MenuViewModel>
    {
        #line hidden
        /// <summary>
        /// Builds the whole menu in one pass. WriteLiteral sends text unchanged, while Write
        /// HTML-encodes strings and passes IHtmlContent through as is. Values spliced into the
        /// script blocks therefore go through HTML encoding. The method is async only so the portal
        /// partial further down can be awaited in place.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // The opening script defines the two change handlers that are later attached to the
            // Kendo domain dropdowns. Each handler reads the chosen value through the dropdown's
            // kendoDropDownList data and posts it with the page URL minus any fragment. On success
            // it navigates to the string the server returns; an error is only logged. Example: an
            // href ending in /Import#tab2 is posted ending in /Import, because split("#")[0] keeps
            // only the text before the first hash.
            WriteLiteral("\r\n<script>\r\n    function updateDomainFromAdvancedModuleMenu() {\r\n\r\n        var selectedDomainId = $(\"#SelectedDomainIdAdvancedModule\").data(\"kendoDropDownList\").value();\r\n        var postData = { selectedDomainId: selectedDomainId, currentUrl: window.location.href.split(\"#\")[0] };\r\n\r\n        $.ajax({\r\n            url: \"");
                      // The area is set to empty so the route resolves to the root Navigation
                      // controller even when the current request is inside an area. The resulting
                      // URL lands inside a JavaScript string literal.
                      Write(Url.Action("ChangeDomainFromAdvancedModuleMenu", "Navigation", new { Area = "" }));
            WriteLiteral("\",\r\n            type: 'POST',\r\n            data: postData,\r\n            success: function (data) {\r\n                window.location.href = data;\r\n            },\r\n            error: function (error) {\r\n                console.log(error);\r\n            }\r\n        });\r\n    };\r\n\r\n    function updateDomainFromImportMenu() {\r\n\r\n        var selectedDomainId = $(\"#SelectedDomainIdImport\").data(\"kendoDropDownList\").value();\r\n        var postData = { selectedDomainId: selectedDomainId, currentUrl: window.location.href.split(\"#\")[0] };\r\n\r\n        $.ajax({\r\n            url: \"");
                      // Same pattern as the advanced-module handler, but aimed at the import
                      // action. The selector this handler reads must stay equal to the id given to
                      // the import dropdown further down.
                      Write(Url.Action("ChangeDomainFromImportMenu", "Navigation", new { Area = "" }));
            // manageLockMainContent shows both overlays when toLock is true and always expands the
            // menu in that case. When toLock is false it hides the overlays and restores the
            // default view. That view is collapsed if the collapse button is hidden or storage
            // says collapsed, and expanded otherwise.
            WriteLiteral("\",\r\n            type: 'POST',\r\n            data: postData,\r\n            success: function (data) {\r\n                window.location.href = data;\r\n            },\r\n            error: function (error) {\r\n                console.log(error);\r\n            }\r\n        });\r\n    };\r\n\r\n    function manageLockMainContent(toLock){\r\n        if (('");
                      // The flag is lowercased so the quoted comparison in the script can match.
                      // bool.ToString alone yields "True", which would never equal 'true', so a
                      // hidden button would then never force the collapsed view.
                      Write(Model.HideCollapseButton.ToString().ToLower());
            WriteLiteral("' == 'true' || getValueCollapseMenuInStorage()) && toLock == false) // tolock = false => reset default view\r\n        {\r\n            forceCollapseMenu();\r\n        }else{\r\n            forceExpandMenu();\r\n        }\r\n        $('#overlay-content').toggleClass('d-none', !toLock);\r\n        $('#overlay-right-content').toggleClass('d-none', !toLock);\r\n    }\r\n</script>\r\n\r\n<!-- Main menu  -->\r\n");
                   // Casting a missing ViewBag entry gives null, and null is the only value that
                   // the fallback chain below treats as "not set".
                   var currentPath = (string)ViewBag.ActiveMenuPath;
    var currentBreadcrumb = (string)ViewBag.ActiveMenuBreadcrumb;

    // Exactly one helper result is written. An explicit menu path wins, then a breadcrumb, and
    // only when both are null is AutoResolveActiveMenuPath called with just the HTML helper. An
    // empty string still counts as set and is passed on as is.
    if (currentPath != null)
    {
        Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.ResolveMenuPathForItem(Html, currentPath));
    }
    else if (currentBreadcrumb != null)
    {
        Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.ResolveMenuPathForBreadcrumb(Html, currentBreadcrumb));
    }
    else
    {
        Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.AutoResolveActiveMenuPath(Html));
    }

            // The outer wrapper gains the "collapsed" class when the model says the menu starts
            // collapsed. The collapse toggle in the closing script reads its state from #sidebar
            // instead of this element.
            WriteLiteral("<div id=\"leftMenuAllContent\"");
            // The last argument of BeginWriteAttribute is how many WriteAttributeValue calls
            // follow before EndWriteAttribute, so the two must change together. The final boolean
            // of each value marks text that is written without encoding. The remaining numbers are
            // positions and lengths in the view source and are not written out.
            BeginWriteAttribute("class", " class=\"", 3034, "\"", 3105, 3);
            WriteAttributeValue("", 3042, "text-center", 3042, 11, true);
            WriteAttributeValue(" ", 3053, "p-0", 3054, 4, true);
            WriteAttributeValue(" ", 3057, (Model.LeftMenuIsCollapsed ? "collapsed" : ""), 3058, 47, false);
            EndWriteAttribute();
            // This uses the Bootstrap navbar pattern: below the md breakpoint the toggler button
            // shows or hides #leftMenuContainer through data-target, and from md up the container
            // stays expanded.
            WriteLiteral(">\r\n    <div id=\"sidebar-container\" class=\"col-12 col-md-4 col-lg-3 col-xl-2 p-0 sideMenuBorder w-auto\">\r\n        <nav class=\"navbar navbar-light navbar-expand-md h-100  p-0\" style=\"max-width:100%;\">\r\n            <button class=\"navbar-toggler\" type=\"button\" data-toggle=\"collapse\" data-target=\"#leftMenuContainer\" aria-controls=\"leftMenuContainer\" aria-expanded=\"false\" aria-label=\"Toggle navigation\">\r\n                <span class=\"navbar-toggler-icon\"></span>\r\n            </button>\r\n            <div class=\"navbar-collapse collapse p-0 w-auto\" id=\"leftMenuContainer\">\r\n                <div id=\"leftMenu\" class=\"h-100 w-100\">\r\n                    <nav id=\"sidebar\"");
            BeginWriteAttribute("class", " class=\"", 3770, "\"", 3866, 5);
            WriteAttributeValue("", 3778, "navbar-collapse", 3778, 15, true);
            WriteAttributeValue(" ", 3793, "h-100", 3794, 6, true);
            WriteAttributeValue(" ", 3799, "pr-0", 3800, 5, true);
            WriteAttributeValue(" ", 3804, "pl-0", 3805, 5, true);
            // sidemenu-collapsed on #sidebar is the marker applyCollapseMenuAction reads to choose
            // the next toggle direction. The first render must therefore set it from the same flag
            // the script receives as isCollapsed, or the first click would go the wrong way.
            WriteAttributeValue(" ", 3809, (Model.LeftMenuIsCollapsed ? "sidemenu-collapsed" : ""), 3810, 56, false);
            EndWriteAttribute();
            WriteLiteral(" style=\"position:relative;\">\r\n                        <!-- #region Level 1 menu at left -->\r\n                        <div class=\"w-100 h-100\">\r\n                            <ul class=\"list-unstyled col-12 px-0 mb-0 pb-0\" id=\"sidebarHeader\">\r\n                                <li>\r\n                                    <div class=\"sidebar-header text-center\">\r\n\r\n                                        <a class=\"dashboardLink\" id=\"dashboardLinkSidemenuHeader\"");
            BeginWriteAttribute("href", " href=\"", 4323, "\"", 4431, 1);
#nullable restore
#line 41 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// The header logo links to the account action that redirects from the application logo. The area
// is blanked so the link does not inherit the area of the current request.
WriteAttributeValue("", 4330, Url.Action("RedirectUserFromApplicationLogo", "Account", new { area = "" }), 4330, 101, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("style", " style=\"", 4432, "\"", 4491, 1);
#nullable restore
#line 41 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// The header logo is visible only while the menu is collapsed. When the menu is expanded it gets
// display:none, and each submenu panel shows its own copy of the logo instead.
WriteAttributeValue("", 4440, (Model.LeftMenuIsCollapsed ? "" : "display:none;"), 4440, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                            <img");
            BeginWriteAttribute("src", " src=\"", 4543, "\"", 4564, 1);
#nullable restore
#line 42 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// LogoPath is encoded into src. Because this attribute has a single value, a null path makes the
// writer leave out the src attribute entirely.
WriteAttributeValue("", 4549, Model.LogoPath, 4549, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" id=\"application-logo\" class=\"mt-4\" style=\"margin-left: 0.2em;\" />\r\n                                        </a>\r\n");
            WriteLiteral("                                    </div>\r\n                                </li>\r\n                            </ul>\r\n");
#nullable restore
#line 48 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                             // Clickable top-level entries get a separate list above the
                             // scrollable one, and only when at least one exists, so an empty
                             // #clickable-menu list is never produced.
                             if (Model.NavigationMenu.Any(m=>m.Clickable))
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <ul class=\"list-unstyled components text-left menuIcons pb-0 mb-0\" id=\"clickable-menu\">\r\n\r\n");
#nullable restore
#line 51 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                     // These entries navigate straight to their Link. They also
                                     // carry btn-action-menu, which the hover handler in the
                                     // closing script checks so that hovering them leaves the
                                     // focused icon undimmed.
                                     foreach (var menu in Model.NavigationMenu.Where(m=>m.Clickable))
                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                        <li>\r\n                                            <a ");
#nullable restore
#line 54 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                          // The href is written from menu.Link. Write encodes it,
                                          // so a query-string ampersand becomes &amp; inside the
                                          // attribute, and the browser decodes it back when
                                          // following the link.
                                          if (menu.Clickable)
                                          {

#line default
#line hidden
#nullable disable
            WriteLiteral(" href=\"");
#nullable restore
#line 55 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                 Write(menu.Link);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" ");
#nullable restore
#line 55 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                           }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                       class=\"nav-link p-0 d-flex align-items-center justify-content-center btn-action-menu\"");
            // Top-level icons are identified as "mainmenu-" plus MenuId. The panels below use
            // "submenufor-" plus the same MenuId, so each icon and its panel share the MenuId
            // suffix. Example: MenuId 7 gives mainmenu-7 and submenufor-7.
            BeginWriteAttribute("id", " id=\"", 5651, "\"", 5677, 2);
            WriteAttributeValue("", 5656, "mainmenu-", 5656, 9, true);
#nullable restore
#line 56 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 5665, menu.MenuId, 5665, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // data-menu="icon" is the selector the closing script uses to collect every top-level
            // icon, in both lists, for focus and hover handling.
            WriteLiteral(" data-menu=\"icon\" style=\"transition: none !important;\">\r\n                                                <i");
            BeginWriteAttribute("class", " class=\"", 5785, "\"", 5831, 3);
#nullable restore
#line 57 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// The icon's look comes entirely from the font classes in PictureClass, followed by fixed size and
// style classes.
WriteAttributeValue("", 5793, menu.PictureClass, 5793, 18, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 5811, "iconLg", 5812, 7, true);
            WriteAttributeValue(" ", 5818, "sideMenuIcon", 5819, 13, true);
            EndWriteAttribute();
            WriteLiteral("></i>\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line 60 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </ul>\r\n");
#nullable restore
#line 63 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                            }

#line default
#line hidden
#nullable disable
            // Non-clickable entries sit in #nav-menu between two caret indicators that start
            // hidden. The closing script calls menu.ManageIconScrollableMenu on each scroll of
            // this list and menu.ResizeNavMenu on load and on window resize.
            WriteLiteral("                            <div>\r\n                                <div id=\"caret-up-menu-scroll-icon\" class=\"icon-scrollable-menu\" style=\"display:none;\">\r\n                                    <i class=\"fa-solid fa-caret-up\"></i>\r\n                                </div>\r\n                                <ul class=\"list-unstyled components text-left menuIcons\" id=\"nav-menu\">\r\n\r\n");
#nullable restore
#line 69 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                     // This filter is the exact complement of the clickable one.
                                     // Together the two loops render each top-level entry exactly
                                     // once as an icon.
                                     foreach (var menu in Model.NavigationMenu.Where(m => !m.Clickable))
                                    {

#line default
#line hidden
#nullable disable
            // These anchors carry no href, so a click on them does not navigate by itself.
            WriteLiteral("                                        <li>\r\n                                            <a class=\"nav-link p-0 d-flex align-items-center justify-content-center\"");
            BeginWriteAttribute("id", " id=\"", 6733, "\"", 6759, 2);
            WriteAttributeValue("", 6738, "mainmenu-", 6738, 9, true);
#nullable restore
#line 71 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 6747, menu.MenuId, 6747, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-menu=\"icon\" style=\"transition: none !important;\">\r\n                                                <i");
            BeginWriteAttribute("class", " class=\"", 6867, "\"", 6913, 3);
#nullable restore
#line 72 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 6875, menu.PictureClass, 6875, 18, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 6893, "iconLg", 6894, 7, true);
            WriteAttributeValue(" ", 6900, "sideMenuIcon", 6901, 13, true);
            EndWriteAttribute();
            WriteLiteral("></i>\r\n                                            </a>\r\n                                        </li>\r\n");
#nullable restore
#line 75 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                    }

#line default
#line hidden
#nullable disable
            // #submenus holds one second-level panel per top-level entry. Its class and style
            // depend on the collapsed flag, as set just below.
            WriteLiteral("\r\n                                </ul>\r\n                                <div id=\"caret-down-menu-scroll-icon\" class=\"icon-scrollable-menu\" style=\"display:none;\">\r\n                                    <i class=\"fa-solid fa-caret-down\"></i>\r\n                                </div>\r\n                            </div>\r\n\r\n                            <!-- #endregion-->\r\n                        </div>\r\n                    </nav>\r\n                    <nav id=\"submenus\"");
            BeginWriteAttribute("class", " class=\"", 7521, "\"", 7607, 3);
            // When collapsed, the panel drops navbar-collapse and is hidden with display:none
            // !important, which wins over any display value from ordinary rules. When expanded, it
            // keeps navbar-collapse. It always has a white background.
            WriteAttributeValue("", 7529, (Model.LeftMenuIsCollapsed ? "" : "navbar-collapse"), 7529, 53, false);
            WriteAttributeValue(" ", 7582, "min-width-submenus", 7583, 19, true);
            WriteAttributeValue(" ", 7601, "h-100", 7602, 6, true);
            EndWriteAttribute();
            BeginWriteAttribute("style", " style=\"", 7608, "\"", 7697, 3);
            WriteAttributeValue("", 7616, "background:#fff;", 7616, 16, true);
            WriteAttributeValue(" ", 7632, (Model.LeftMenuIsCollapsed ? "display: none !important;" : ""), 7633, 63, false);
            WriteAttributeValue(" ", 7696, "", 7697, 1, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                        <!-- #region Level 2 menu for Administration area -->\r\n");
#nullable restore
#line 89 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                         // Unlike the icon lists, this loop covers every top-level entry,
                         // clickable or not. Each entry gets one panel, whose content is chosen by
                         // InternalName further down.
                         foreach (var menu in Model.NavigationMenu)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <div class=\"submenu col-12 pl-3 pr-0\"");
            BeginWriteAttribute("id", " id=\"", 7945, "\"", 7977, 2);
            WriteAttributeValue("", 7950, "submenufor-", 7950, 11, true);
#nullable restore
#line 90 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 7961, menu.MenuId, 7961, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" data-portal=\"");
#nullable restore
#line 90 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                                    // A bool passed to Write renders as "True" or
                                                                                    // "False" with a capital letter, so any script
                                                                                    // reading data-portal or data-marketplace must
                                                                                    // compare against those spellings.
                                                                                    Write(menu.InternalName == "Portal");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-marketplace=\"");
#nullable restore
#line 90 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                                                                                             Write(menu.InternalName == "DataMarketplace");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                <div id=\"submenuHeader\" class=\"submenu-header mt-3 pt-1 pr-3\">\r\n                                    <a");
            // dashboardlink is a custom attribute holding the owning entry's MenuId. The anchor
            // inside it leads to the same logo-redirect action as the sidebar header.
            BeginWriteAttribute("dashboardlink", " dashboardlink=\"", 8257, "\"", 8289, 1);
#nullable restore
#line 92 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 8273, menu.MenuId, 8273, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" id=\"dashboardLinkSubmenuHeader\"");
            BeginWriteAttribute("href", " href=\"", 8322, "\"", 8430, 1);
#nullable restore
#line 92 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 8329, Url.Action("RedirectUserFromApplicationLogo", "Account", new { area = "" }), 8329, 101, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <img");
            BeginWriteAttribute("src", " src=\"", 8478, "\"", 8499, 1);
#nullable restore
#line 93 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 8484, Model.LogoPath, 8484, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" id=\"application-logo\" />\r\n                                    </a>\r\n                                </div>\r\n                                <h1 class=\" d-flex justify-content-start mt-3\">");
#nullable restore
#line 96 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                         // The entry's Label is encoded into the panel
                                                                         // heading as it stands.
                                                                         Write(menu.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("</h1>\r\n\r\n");
#nullable restore
#line 98 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                

                                // A Portal panel gets the dashboard quick-access link only when
                                // HaveDashboardQuickAccess is set, while the advanced-module and
                                // import panels get a domain selector. Any other entry, and a
                                // Portal without quick access, gets neither block.
                                if (menu.InternalName == "Portal" && Model.HaveDashboardQuickAccess)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <ul class=\"mb-0\">\r\n                                        <li>\r\n                                            <a");
            BeginWriteAttribute("href", " href=\"", 9014, "\"", 9111, 1);
#nullable restore
#line 102 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// The quick-access link targets the Index action of the Dashboard controller in the Dashboard
// area.
WriteAttributeValue("", 9021, Url.Action("Index",
                                                      "Dashboard",
                                                      new { area = "Dashboard" }), 9021, 90, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"nav-link portal portalWidthResize important-text d-flex align-items-center\" id=\"submenu-55\" style=\"width:min-content\">\r\n                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                    <div class=\"fa-light fa-chart-tree-map fa-flip-horizontal d-flex align-items-center justify-content-center\"></div>\r\n                                                </div>\r\n                                                <div class=\"pl-2\" style=\"display: table-cell; vertical-align: middle\">\r\n                                                    <span class=\"limitTextSize important-text\">\r\n                                                        ");
#nullable restore
#line 111 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                   // The link text is looked up through the injected
                                                   // translation provider by section and key, not
                                                   // written as fixed text.
                                                   Write(TranslationProvider.GetLabel("UIMenu", "dashboardQuickAccessLabel"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    </span>\r\n                                                </div>\r\n                                            </a>\r\n                                        </li>\r\n                                    </ul>\r\n");
#nullable restore
#line 117 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }
                                else if (menu.InternalName == "Advanced module" || menu.InternalName == "Import")
                                {
                                    // These three choices must stay in step with the opening
                                    // script: the handler name is the function run on change, and
                                    // the element id is the selector that handler reads. "Advanced
                                    // module" gets SelectedDomainIdAdvancedModule, its handler and
                                    // AdvancedModuleDomainsForUser. The only other name reaching
                                    // this branch, "Import", gets SelectedDomainIdImport,
                                    // updateDomainFromImportMenu and ImportDomainsForUser.
                                    string changeAction = menu.InternalName == "Advanced module" ? "updateDomainFromAdvancedModuleMenu" : "updateDomainFromImportMenu";
                                    string selectedDomainId = menu.InternalName == "Advanced module" ? "SelectedDomainIdAdvancedModule" : "SelectedDomainIdImport";
                                    var menuaDomainForUserWithFromModuleMenu = menu.InternalName == "Advanced module" ? Model.AdvancedModuleDomainsForUser : Model.ImportDomainsForUser;

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <div class=\"text-left mt-3 domain-selector important-text\">\r\n                                        ");
#nullable restore
#line 123 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                   // The "domain" caption comes from the Generic.Labels section
                                   // and is followed by a colon.
                                   Write(TranslationProvider.GetLabel("Generic.Labels", "domain"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" :\r\n                                        ");
#nullable restore
#line 124 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                   // Both dropdowns take their starting value from the same
                                   // SelectedDomainId property and differ only in their list,
                                   // their handler and the explicit id each handler looks up. The
                                   // Contains filter narrows the list to items whose text includes
                                   // what the user types.
                                   Write(Html.Kendo().DropDownListFor(m => m.SelectedDomainId).BindTo(menuaDomainForUserWithFromModuleMenu).Events(x=>x.Change(changeAction)).HtmlAttributes(new { id=selectedDomainId, style="width:90%"}).Filter(FilterType.Contains));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </div>\r\n");
#nullable restore
#line 126 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 128 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                 // This is a second, independent choice per panel. DataMarketplace
                                 // gets a spinner and an empty container, Portal gets the partial
                                 // in the final else, and every other entry lists its Children.
                                 if (menu.InternalName == "DataMarketplace")
                                {

#line default
#line hidden
#nullable disable
            // The spinner image and the empty marketplace container are written together, and the
            // container is sized to 87% of the panel height.
            WriteLiteral("                                    <img id=\"marketplace-spinner\" src=\"/media/Spinner/calrevikSpinner.gif\" />\r\n                                    <div id=\"marketplace-menu-container\"");
            BeginWriteAttribute("class", " class=\"", 12151, "\"", 12159, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"height:87%\"></div>\r\n");
#nullable restore
#line 131 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }
                                else if (menu.InternalName != "Portal")
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <ul class=\"scrollable-menu collapsedMenu mt-2\">\r\n");
#nullable restore
#line 134 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                         // Each child becomes either a plain link or, when it has
                                         // children of its own, an accordion holding a third
                                         // level.
                                         foreach (var submenu in menu.Children)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            <li class=\"p-0\">\r\n");
#nullable restore
#line 137 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                             // A leaf child becomes a single anchor to its Link,
                                             // with the id "submenu-" plus its MenuId.
                                             if (!submenu.HasChildren)
                                            {
                                                

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                    <div>\r\n                                                        <ul class=\"my-2 mr-2\">\r\n                                                            <li style=\"padding: 0px\">\r\n                                                                <a");
            BeginWriteAttribute("href", " href=\"", 13048, "\"", 13071, 1);
#nullable restore
#line 142 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 13055, submenu.Link, 13055, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"nav-link text-left \"");
            BeginWriteAttribute("id", " id=\"", 13100, "\"", 13131, 2);
            WriteAttributeValue("", 13105, "submenu-", 13105, 8, true);
#nullable restore
#line 142 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 13113, submenu.MenuId, 13113, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n                                                                    <div style=\"display: table; height:100%\">\r\n");
#nullable restore
#line 145 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                         // The icon cell is written only when PictureClass is
                                                                         // non-empty. Items without one show just their
                                                                         // label, with no empty 32px cell in front.
                                                                         if (!string.IsNullOrEmpty(submenu.PictureClass))
                                                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                            <div class=\"text-center pr-2\" style=\"width:32px;\">\r\n                                                                                <i");
            BeginWriteAttribute("class", " class=\"", 13659, "\"", 13713, 2);
#nullable restore
#line 147 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 13667, submenu.PictureClass, 13667, 24, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 13691, "side_menu_level2_Icon", 13692, 22, true);
            EndWriteAttribute();
            WriteLiteral(" style=\"display:contents\"></i>\r\n                                                                            </div>\r\n");
#nullable restore
#line 149 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                        <div");
            BeginWriteAttribute("class", " class=\"", 13981, "\"", 13989, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: table-cell; vertical-align: middle\">\r\n                                                                            <span class=\"subtitle-text\">");
#nullable restore
#line 150 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                                                  // The label sits in a table cell so it stays
                                                                                                  // vertically centred next to an optional icon.
                                                                                                  Write(submenu.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                                                        </div>\r\n                                                                    </div>\r\n                                                                </a>\r\n                                                            </li>\r\n                                                        </ul>\r\n                                                    </div>\r\n");
#nullable restore
#line 156 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                            }
                                            else
                                            {

#line default
#line hidden
#nullable disable
            // The accordion wrapper takes the id "submenu-" plus MenuId and has a clickable header
            // with a chevron. Its item list uses "submenufor-" plus the same MenuId, the same
            // prefix as the top-level panels.
            WriteLiteral("                                                    <div class=\"accordionsubmenu\"");
            BeginWriteAttribute("id", " id=\"", 14828, "\"", 14859, 2);
            WriteAttributeValue("", 14833, "submenu-", 14833, 8, true);
#nullable restore
#line 158 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 14841, submenu.MenuId, 14841, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                        <div class=\"accordion-toggle text-left row m-0\" style=\"display: table; width:100%\">\r\n                                                            <div style=\"display: table-cell; vertical-align:middle\">\r\n                                                                <p class=\" nav-item col-auto mr-3 subtitle-text\" style=\"overflow: auto;\">\r\n                                                                    ");
#nullable restore
#line 161 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                               Write(submenu.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                                </p>\r\n                                                            </div>\r\n                                                            <div style=\"display: table-cell; vertical-align: middle; padding-right:0.4em;\">\r\n                                                                <span class=\"fa fa-chevron-left my-auto iconMd toggle-icon\"></span>\r\n                                                            </div>\r\n                                                        </div>\r\n                                                        <ul");
            BeginWriteAttribute("id", " id=\"", 15951, "\"", 15985, 2);
            WriteAttributeValue("", 15956, "submenufor-", 15956, 11, true);
#nullable restore
#line 166 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 15967, submenu.MenuId, 15967, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"accordion-content\">\r\n\r\n");
#nullable restore
#line 168 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                             // Import-type accordions start with an add button.
                                                             // The condition lists exactly the five names the
                                                             // switch handles, so every name that passes gets an
                                                             // action URL. The label key stays "addSchedule"
                                                             // except for Import_Connection, which uses
                                                             // "addConnection". Example: Import_CSV_Automatic
                                                             // links to CreateScheduleImportByCategory on
                                                             // Schedule in the Import area with category "Csv",
                                                             // and the button shows the addSchedule text.
                                                             if (submenu.InternalName == "Import_Connection" ||
                                                                                                                               submenu.InternalName == "Import_BDD" ||
                                                                                                                               submenu.InternalName == "Import_CSV_Automatic" ||
                                                                                                                               submenu.InternalName == "Import_DataVisualization" || submenu.InternalName == "Import_ETL")
                                                            {
                                                                string actionUrl = string.Empty;
                                                                string text = "addSchedule";
                                                                switch (submenu.InternalName)
                                                                {
                                                                    case "Import_Connection":
                                                                        actionUrl = Url.Action("CreateConnectivityConnection", "ConnectivityConnection", new { area = "Import" });
                                                                        text = "addConnection";
                                                                        break;
                                                                    case "Import_BDD":
                                                                        actionUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Bdd" });

                                                                        break;
                                                                    case "Import_CSV_Automatic":
                                                                        actionUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Csv" });

                                                                        break;
                                                                    case "Import_DataVisualization":
                                                                        actionUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "DataVisualization" });

                                                                        break;
                                                                    case "Import_ETL":
                                                                        actionUrl = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", category = "Etl" });

                                                                        break;
                                                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                    <li>\r\n                                                                        <div class=\"submenuBtn d-flex justify-content-center align-items-center p-0 mt-3 mb-2\">\r\n                                                                            <a class=\"main-theme-bg-action-button \"");
            BeginWriteAttribute("href", " href=\"", 20612, "\"", 20623, 1);
#nullable restore
#line 194 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// If Url.Action finds no matching route it returns null, and because this attribute has one value
// the href is then left out.
WriteAttributeValue("", 20619, actionUrl, 20619, 4, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                                                <i class=\"font-theme-color add-card-icon fas fa-plus h-100 mr-2\"></i>\r\n                                                                                <span class=\"m-0 font-theme-color pr-1\">\r\n                                                                                    ");
#nullable restore
#line 197 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                               // The button text is looked up in the Generic.Labels
                                                                               // section using the key the switch left in text.
                                                                               Write(Html.Translation("Generic.Labels", text));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                                                </span>\r\n                                                                            </a>\r\n                                                                        </div>\r\n                                                                    </li>\r\n");
#nullable restore
#line 202 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                            }

#line default
#line hidden
#nullable disable
#nullable restore
#line 203 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                             // Every third-level item is listed, whether or not
                                                             // an add button came first. Each item's MenuId
                                                             // appears both as data-menuid on the list element
                                                             // and in its anchor's id.
                                                             foreach (var selection in submenu.Children)
                                                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                <li data-menuid=\"");
#nullable restore
#line 205 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                            Write(selection.MenuId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                                                    <a");
            BeginWriteAttribute("href", " href=\"", 21871, "\"", 21894, 1);
#nullable restore
#line 206 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 21878, selection.Link, 21878, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"nav-link portalWidthResize\"");
            BeginWriteAttribute("id", " id=\"", 21930, "\"", 21961, 2);
            WriteAttributeValue("", 21935, "submenu-", 21935, 8, true);
#nullable restore
#line 206 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 21943, selection.MenuId, 21943, 18, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                                        <div style=\"display: table; height:100%\">\r\n");
#nullable restore
#line 208 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                             // An image from PicturePath takes priority, and its
                                                                             // class is chosen just below.
                                                                             if (!string.IsNullOrEmpty(selection.PicturePath))
                                                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <img");
            BeginWriteAttribute("src", " src=\"", 22515, "\"", 22544, 1);
#nullable restore
#line 210 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 22521, selection.PicturePath, 22521, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 22545, "\"", 22640, 1);
#nullable restore
#line 210 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
// The class depends on the parent entry's display Label being exactly "Import", not on its
// InternalName. An import entry whose Label reads differently therefore gets metadataTypePicture.
WriteAttributeValue("", 22553, (menu.Label == "Import" ? "technology-picture" : "metadataTypePicture"), 22553, 87, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n                                                                                </div>\r\n");
#nullable restore
#line 212 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                            }

#line default
#line hidden
#nullable disable
#nullable restore
#line 213 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                             // The font icon is used only when there is no
                                                                             // PicturePath, so an item never shows both an image
                                                                             // and an icon. With neither value set, only the
                                                                             // label appears.
                                                                             if (!string.IsNullOrEmpty(selection.PictureClass) && string.IsNullOrEmpty(selection.PicturePath))
                                                                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <div");
            BeginWriteAttribute("class", " class=\"", 23297, "\"", 23378, 4);
#nullable restore
#line 215 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 23305, selection.PictureClass, 23305, 24, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 23329, "d-flex", 23330, 7, true);
            WriteAttributeValue(" ", 23336, "align-items-center", 23337, 19, true);
            WriteAttributeValue(" ", 23355, "justify-content-center", 23356, 23, true);
            EndWriteAttribute();
            WriteLiteral("></div>\r\n                                                                                </div>\r\n");
#nullable restore
#line 217 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                                            <div class=\"pl-2\" style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                <span class=\"limitTextSize\">\r\n                                                                                    ");
#nullable restore
#line 219 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                                               // The label is encoded, and limitTextSize wraps it
                                                                               // so long names are styled the same across all item
                                                                               // kinds.
                                                                               Write(selection.Label);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                                                </span>\r\n                                                                            </div>\r\n                                                                        </div>\r\n                                                                    </a>\r\n                                                                </li>\r\n");
#nullable restore
#line 225 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                        </ul>\r\n                                                    </div>\r\n");
#nullable restore
#line 228 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            </li>\r\n");
#nullable restore
#line 230 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    </ul>\r\n");
#nullable restore
#line 232 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }
                                else
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <div id=\"portalMenuContainer\" style=\"height:87%\">\r\n                                        ");
#nullable restore
#line 235 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                   // Portal panels hand their content to a partial view fed with
                                   // PortalMenuViewModel. Awaiting it here keeps its output in
                                   // place between the container's opening and closing tags.
                                   Write(await Html.PartialAsync("~/Views/Menu/_PortalMenuContent.cshtml", Model.PortalMenuViewModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </div>\r\n");
#nullable restore
#line 237 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n");
#nullable restore
#line 239 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <div id=\"environment-label\" class=\"pb-3\"");
            // The footer's tooltip always carries Model.Version, even when the version text below
            // is switched off.
            BeginWriteAttribute("title", " title=\"", 25224, "\"", 25246, 1);
#nullable restore
#line 240 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
WriteAttributeValue("", 25232, Model.Version, 25232, 14, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                            <div class=\"row m-0 justify-content-center\">\r\n                                <img src=\"\\media\\applicationLogo\\logo_CalreVik.png\" style=\"width:55%;\" />\r\n                            </div>\r\n                            <div class=\"row m-0 justify-content-center\">\r\n");
#nullable restore
#line 244 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                 // The environment label and the version number each have their
                                 // own flag, so the footer can show both, either one, or neither.
                                 if (Model.DisplayEnvironmentLabel)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <span>");
#nullable restore
#line 245 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                     Write(Model.EnvironmentLabel);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
#line 246 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 247 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                 // When both flags are on, the version follows the label with a
                                 // small left margin.
                                 if (Model.DisplayEnvironmentVersionNumber)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <span class=\"ml-1\">");
#nullable restore
#line 248 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                                  Write(Model.Version);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
#line 249 "Code/CalreVik.UI/Views/Shared/Components/Menu/Default.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n                        </div>\r\n\r\n                    </nav>\r\n\r\n                </div>\r\n            </div>\r\n\r\n        </nav>\r\n    </div>\r\n    <div class=\"container-btn-collapse-action\">\r\n        <button id=\"btnCollapseSideMenu\"");
            // The collapse button's classes mirror the starting state, and d-none hides it when
            // HideCollapseButton is set. Its click handler is attached either way, and a hidden
            // button makes manageLockMainContent force the collapsed view when unlocking.
            BeginWriteAttribute("class", " class=\"", 26247, "\"", 26399, 3);
            WriteAttributeValue("", 26255, "btn-collapse-action", 26255, 19, true);
            WriteAttributeValue(" ", 26274, (Model.LeftMenuIsCollapsed ? "collapsedSideMenuBtn" : "uncollapsedSideMenuBtn"), 26275, 80, false);
            WriteAttributeValue(" ", 26355, (Model.HideCollapseButton ? "d-none" : ""), 26356, 43, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <i id=\"iconCollapseMenu\"");
            // The arrow points right while the menu is collapsed and left while it is expanded.
            // Its starting direction follows the same flag as the button classes.
            BeginWriteAttribute("class", " class=\"", 26439, "\"", 26537, 4);
            WriteAttributeValue("", 26447, "fas", 26447, 3, true);
            WriteAttributeValue(" ", 26450, (Model.LeftMenuIsCollapsed ? "fa-angle-right" : "fa-angle-left"), 26451, 65, false);
            WriteAttributeValue("  ", 26516, "mt-1", 26518, 6, true);
            WriteAttributeValue(" ", 26522, "collapseIconML", 26523, 15, true);
            EndWriteAttribute();
            WriteLiteral("></i>\r\n        </button>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        var isCollapsed = (\"");
            // Lowercasing turns the flag into a real JavaScript boolean through the quoted
            // comparison. Example: a collapsed model gives "true" == "true", so isCollapsed is
            // true.
            Write(Model.LeftMenuIsCollapsed.ToString().ToLower());
            // On load the state is always put in storage. It is sent to the server only when the
            // path does not begin with /SimpleSearch or /ImpactAnalysis, and those two prefixes
            // are written into the script through Write.
            WriteLiteral("\" == \"true\");\r\n        setValueCollapseMenuInStorage(isCollapsed);\r\n        if (!window.location.pathname.startsWith(\"/\" + \"");
            Write("SimpleSearch");
            WriteLiteral("\") && !window.location.pathname.startsWith(\"/\" + \"");
            Write("ImpactAnalysis");
            // After wiring the button, an expanded menu calls menu.ShowActivePage and a collapsed
            // one calls menu.ActiveCurrentMenu. On each window resize the script resizes the
            // submenu for currentMenuPath.level1 and then the icon list. Icons with the active
            // class are marked focused. The others get a mouseover handler that dims the element
            // that was focused when the handler was attached to opacity 0.8, except on
            // btn-action-menu anchors.
            WriteLiteral("\")) {\r\n            saveMenuCollapseState(isCollapsed);\r\n        }\r\n\r\n        document.getElementById(\"btnCollapseSideMenu\").addEventListener(\"click\", applyCollapseMenuAction);\r\n\r\n        if (!isCollapsed) {\r\n            menu.ShowActivePage();\r\n        }\r\n        else {\r\n            menu.ActiveCurrentMenu();\r\n        }\r\n\r\n        $(\"#nav-menu\").scroll(function(){\r\n          menu.ManageIconScrollableMenu();\r\n        });\r\n\r\n        menu.ResizeNavMenu();\r\n        $(window).resize(function () {\r\n\r\n            var currentMenuActiveId = currentMenuPath.level1;\r\n            menu.ResizeSubMenu(currentMenuActiveId);\r\n            menu.ResizeNavMenu();\r\n        });\r\n        var leftMenuIcons = document.querySelectorAll('[data-menu=\"icon\"]');\r\n        for (var i = 0; i < leftMenuIcons.length; i++) {\r\n            var navigationElementClasses = leftMenuIcons[i].classList;\r\n            for (var j = 0; j < navigationElementClasses.length; j++) {\r\n                if (navigationElementClasses[j] == \"active\") {\r\n                ");
            // applyCollapseMenuAction reads sidemenu-collapsed on #sidebar and toggles to the
            // opposite state. When menu.clickedMenu is truthy, the storage update and server save
            // are skipped but the menu still collapses or expands. Expanding shows the active page
            // again, and either way a resize is triggered on .k-stepper elements.
            WriteLiteral("    leftMenuIcons[i].classList.add('focused');;\r\n                } else {\r\n                    var activeElement = document.getElementsByClassName('focused')[0]\r\n                    leftMenuIcons[i].addEventListener('mouseover', function () {\r\n                        if ($(this).hasClass('btn-action-menu')) return;\r\n                        if (activeElement != undefined) {\r\n                            activeElement.setAttribute('style', 'opacity: 0.8;')\r\n                        }\r\n                    });\r\n                }\r\n            }\r\n        }\r\n\r\n\r\n    });\r\n\r\n\r\n    function applyCollapseMenuAction() {\r\n        var isCollapsed = $('#sidebar').hasClass(\"sidemenu-collapsed\");\r\n        var toCollapse = !isCollapsed;\r\n        if(!menu.clickedMenu){\r\n            setValueCollapseMenuInStorage(toCollapse);\r\n        }\r\n        collapseSideMenu(toCollapse);\r\n        if (!menu.clickedMenu) {\r\n            saveMenuCollapseState(toCollapse);\r\n        }\r\n        if (!toCollapse) {\r\n\r\n            menu.ShowActivePage();\r");
            // saveMenuCollapseState sends the state as an isCollapsed form field in a PUT with
            // caching turned off. Its success and error callbacks are empty, so the result has no
            // effect on the page.
            WriteLiteral("\n        }\r\n        $(\".k-stepper\").resize();\r\n    }\r\n\r\n\r\n    function saveMenuCollapseState(isCollapsed) {\r\n        var parameters = {\r\n            \"isCollapsed\": isCollapsed\r\n        };\r\n\r\n        $.ajax({\r\n            cache: false,\r\n            type: \"PUT\",\r\n            url: \"");
            // The area is blanked here too, so the save always goes to the root Navigation
            // controller.
            Write(Url.Action("SaveMenuCollapseStateFromUserAction", "Navigation", new { Area = "" }));
            WriteLiteral("\",\r\n            data: parameters,\r\n            dataType: \"json\",\r\n            success: function (result) {\r\n            },\r\n            error: function (result, status, error) {\r\n            }\r\n        });\r\n    }\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from dependency injection when the page is
        /// activated, before ExecuteAsync runs. The default! initializers only quiet nullable
        /// warnings and give no usable value.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url builds every action link and every script endpoint in this view, so the routes it
        /// resolves decide where the menu links and AJAX calls go.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed on MenuViewModel, which lets DropDownListFor take m =&gt;
        /// m.SelectedDomainId. It is also the helper passed to the MenuHtmlHelper methods and used
        /// for the portal partial and for translations.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Models.Menu.MenuViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
