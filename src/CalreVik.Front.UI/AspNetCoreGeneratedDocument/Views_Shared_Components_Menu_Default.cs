/*
 * Renders the application's left navigation sidebar from a MenuViewModel. It writes two inline
 * scripts that post a new domain choice, then the active-menu-path output, then a column of
 * level-1 icons. After those come one submenu panel per level-1 entry, holding level-2 and level-3
 * links, and then the footer, version label and language selector. A closing script wires up
 * collapse and hover behaviour. Model.NavigationMenu is walked twice: once for the icons and once
 * for the panels, which pair with them through the ids "mainmenu-{MenuId}" and
 * "submenufor-{MenuId}". The script functions must stay in step with the dropdown ids and handler
 * names written later, because the two meet only by string.
 */
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Ties this page class to the Razor view path "/Views/Shared/Components/Menu/Default.cshtml",
    /// under which the view engine finds it; the second attribute lets a metadata update create a
    /// new type instead of patching this one.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/Components/Menu/Default.cshtml")]
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute()]
    internal sealed class Views_Shared_Components_Menu_Default : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Models.Menu.MenuViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole sidebar into the response in one top-to-bottom pass. The order of
        /// writes is the order of the HTML, so moving a block changes where it lands in the page.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Both domain-change functions are defined before any dropdown that names them as its
            // change handler, so they exist when the dropdown markup refers to them.
            WriteLiteral("\r\n<script>\r\n");

// Reads the selected value from the Kendo dropdown "SelectedDomainIdAdvancedModule" and posts it
// with the current URL cut at the first "#". For example, "/Reports#tab2" is sent as "/Reports".
// On success, the response body is used as the new browser location.
WriteLiteral(" function updateDomainFromAdvancedModuleMenu() {\r\n\r\n        var selectedDomainId = $(\"#SelectedDomainIdAdvancedModule\").data(\"kendoDropDownList\").value();\r\n\t\tvar postData = { selectedDomainId: selectedDomainId, currentUrl: window.location.href.split(\"#\")[0] };\r\n\r\n        $.ajax({\r\n            url: \"");
// Builds the POST target with an empty returnUrl and places it inside the JavaScript string
// literal. It goes through Write, so it is HTML-encoded on output.
Write(Url.Action("ChangeDomainFromAdvancedModuleMenu", "Navigation", new { returnUrl = "" }));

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
// Same as the advanced-module case, but the value is read from "SelectedDomainIdImport" and posted
// to the import action, so each dropdown reaches its own server action.
Write(Url.Action("ChangeDomainFromImportMenu", "Navigation", new { returnUrl = "" }));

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
</script>

<!-- Main menu  -->
");
// Both values come from the dynamic ViewBag and are null when the action did not set them.
string activeMenuPath = ViewBag.ActiveMenuPath;
string activeMenuBreadcrumb = ViewBag.ActiveMenuBreadcrumb;
// Only one resolver runs: an explicit menu path wins, then a breadcrumb, and otherwise the helper
// resolves the path by itself. Whatever it returns is written ahead of the menu markup.
if (activeMenuPath != null) {
    Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.ResolveMenuPathForItem(Html, activeMenuPath));
} else if (activeMenuBreadcrumb != null) {
    Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.ResolveMenuPathForBreadcrumb(Html, activeMenuBreadcrumb));
} else {
    Write(CalreVik.Front.BLL.MVC.HtmlHelpers.MenuHtmlHelper.AutoResolveActiveMenuPath(Html));
}

            // The toggler button collapses "#leftMenuContainer" on narrow screens, so that id and
            // the data-target value must stay equal.
            WriteLiteral("<div id=\"leftMenuAllContent\" class=\"col-12 col-md-4 col-lg-3 col-xl-2 text-center p-0\">\r\n    <div id=\"sidebar-container\" class=\"col-12 col-md-4 col-lg-3 col-xl-2 p-0 sideMenuBorder\">\r\n        <nav class=\"navbar navbar-light navbar-expand-md h-100  p-0\">\r\n            <button class=\"navbar-toggler\" type=\"button\" data-toggle=\"collapse\" data-target=\"#leftMenuContainer\" aria-controls=\"leftMenuContainer\" aria-expanded=\"false\" aria-label=\"Toggle navigation\">\r\n                <span class=\"navbar-toggler-icon\"></span>\r\n            </button>\r\n            <div class=\"w-100 navbar-collapse collapse p-0\" id=\"leftMenuContainer\">\r\n                <div id=\"leftMenu\" class=\"h-100 w-100\">\r\n                    <nav id=\"sidebar\" class=\"navbar-collapse h-100 pr-0 pl-0\" style=\"position:relative;\">\r\n                        <!-- #region Level 1 menu at left -->\r\n                        <div class=\"w-100 h-100\">\r\n                            <ul class=\"list-unstyled text-left mb-0 pb-0\" id=\"sidebarHeader\">\r\n                                <li>\r\n                                    <div class=\"sidebar-heade" +
"r text-center\">\r\n\r\n                                        <a class=\"dashboardLink\" id=\"dashboardLinkSidemenuHeader\"");
            // Opens an href built from one part; the final argument is the number of value parts
            // that follow before EndWriteAttribute.
            BeginWriteAttribute("href", " href=\"", 3750, "\"", 3825, 1);
WriteAttributeValue("", 3757, Url.Action("Index", "Dashboard", new { returnUrl = "Dashboard"}), 3757, 68, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n                                            <img");
            BeginWriteAttribute("src", " src=\"", 3877, "\"", 3898, 1);
// Because this attribute has a single non-literal part, a null LogoPath makes Razor leave out the
// src attribute entirely rather than write src="".
WriteAttributeValue("", 3883, Model.LogoPath, 3883, 15, false);

            EndWriteAttribute();
            WriteLiteral(" id=\"application-logo\" class=\"mt-4\" style=\"margin-left: 0.2em;\" />\r\n                                        </a>\r\n");
            WriteLiteral("                                    </div>\r\n                                </li>\r\n                            </ul>\r\n                            <ul class=\"list-unstyled components text-left menuIcons\">\r\n\r\n");
// First pass over the level-1 entries: each one becomes an icon in the left column, and its label
// text appears only in the matching submenu panel.
foreach(var menuLevel1 in Model.NavigationMenu){

            WriteLiteral("                                    <li>\r\n                                        <a ");
// The href is written only for clickable entries. Other entries render as an anchor with no href,
// which keeps the icon without making it a link.
if(menuLevel1.Clickable){

            WriteLiteral(" href=\"");
Write(menuLevel1.Link);

            WriteLiteral("\" ");
}

            WriteLiteral("                                           class=\"nav-link\"");
            // The id is built from two parts, the literal "mainmenu-" and the MenuId. For MenuId 7
            // this gives "mainmenu-7", which is the counterpart of "submenufor-7" in the second
            // pass.
            BeginWriteAttribute("id", " id=\"", 4582, "\"", 4608, 2);
            WriteAttributeValue("", 4587, "mainmenu-", 4587, 9, true);
WriteAttributeValue("", 4596, menuLevel1.MenuId, 4596, 12, false);

            EndWriteAttribute();
            WriteLiteral(" data-menu=\"icon\">\r\n                                            <i");
            // Three parts are joined with spaces: the entry's own icon class, then "iconLg" and
            // "sideMenuIcon". The spaces come from the " " prefix on the second and third parts.
            BeginWriteAttribute("class", " class=\"", 4675, "\"", 4721, 3);
WriteAttributeValue("", 4683, menuLevel1.PictureClass, 4683, 18, false);

            WriteAttributeValue(" ", 4701, "iconLg", 4702, 7, true);
            WriteAttributeValue(" ", 4708, "sideMenuIcon", 4709, 13, true);
            EndWriteAttribute();
            WriteLiteral("></i>\r\n                                        </a>\r\n                                    </li>\r\n");
}

            WriteLiteral("\r\n                            </ul>\r\n                            <!-- #region Menu actions at bottom -->\r\n\r\n                            <ul id=\"footerSidemenu\" class=\"list-unstyled components bottomActions pb-0 mb-0 menuIcons\" style=\"position:absolute; bottom:0;\">\r\n                                ");
// Renders the "_UserActions.cshtml" partial with its own view model. Awaiting it keeps its HTML at
// this spot in the footer list.
Write(await Html.PartialAsync("_UserActions.cshtml", Model.UserActionsViewModel));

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
// Second pass over the same level-1 list. It emits one panel per entry, with ids matching the
// icons from the first pass, so both loops must walk the list the same way.
foreach(var menuLevel1 in Model.NavigationMenu){

            WriteLiteral("                            <div class=\"submenu col-12 p-0\"");
            BeginWriteAttribute("id", " id=\"", 5811, "\"", 5843, 2);
            WriteAttributeValue("", 5816, "submenufor-", 5816, 11, true);
WriteAttributeValue("", 5827, menuLevel1.MenuId, 5827, 16, false);

            EndWriteAttribute();
            WriteLiteral(" data-portal=\"");
// Writes a bool, so the attribute text is "True" only for the entry whose InternalName is exactly
// "Portal", and "False" for every other entry.
Write(menuLevel1.InternalName == "Portal");

            WriteLiteral("\">\r\n                                <div id=\"submenuHeader\" class=\"submenu-header mt-3 pt-1\">\r\n                                    <a");
            // A custom dashboardlink attribute carries the level-1 MenuId on the panel's logo
            // link.
            BeginWriteAttribute("dashboardlink", " dashboardlink=\"", 6040, "\"", 6072, 1);
WriteAttributeValue("", 6056, menuLevel1.MenuId, 6056, 16, false);

            EndWriteAttribute();
            WriteLiteral(" id=\"dashboardLinkSubmenuHeader\"");
            BeginWriteAttribute("href", " href=\"", 6105, "\"", 6180, 1);
WriteAttributeValue("", 6112, Url.Action("Index", "Dashboard", new { returnUrl = "Dashboard" }), 6112, 68, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n                                        <img");
            BeginWriteAttribute("src", " src=\"", 6228, "\"", 6249, 1);
WriteAttributeValue("", 6234, Model.LogoPath, 6234, 15, false);

            EndWriteAttribute();
            // The label is written through Write, so it is HTML-encoded inside the heading.
            WriteLiteral(" id=\"application-logo\" />\r\n                                    </a>\r\n                                </div>\r\n                                <h1 class=\"text-dark d-flex justify-content-start ml-3 mt-3\">");
Write(menuLevel1.Label);

            WriteLiteral("</h1>\r\n");
// Only the "Advanced module" and "Import" panels get a domain selector. The three ternaries choose
// the JavaScript handler name, the dropdown id and the domain list together. For "Import" they
// yield updateDomainFromImportMenu, SelectedDomainIdImport and ImportDomainsForUser, and these
// must match the names the top script looks up.
if (menuLevel1.InternalName == "Advanced module" || menuLevel1.InternalName == "Import"){
var changeActionName = menuLevel1.InternalName == "Advanced module" ? "updateDomainFromAdvancedModuleMenu" : "updateDomainFromImportMenu";
var domainDropdownId = menuLevel1.InternalName == "Advanced module" ? "SelectedDomainIdAdvancedModule" : "SelectedDomainIdImport";
var availableDomains = menuLevel1.InternalName == "Advanced module" ? Model.AdvancedModuleDomainsForUser : Model.ImportDomainsForUser;

            WriteLiteral("                                    <div class=\"text-left ml-3 mt-3 domain-selector\">\r\n\t\t                                ");
// The "domain" label comes from the "Generic.Labels" group of the injected translation provider.
Write(TranslationProvider.GetLabel("Generic.Labels", "domain", null));

            WriteLiteral(" :\r\n\t\t                                ");
// The dropdown is bound to SelectedDomainId and filled from the chosen list, with contains-style
// text filtering. Its change event is wired by function name, and the explicit id is the one the
// matching script function reads.
Write(Html.Kendo().DropDownListFor(m => m.SelectedDomainId).BindTo(availableDomains).Events(e =>
    {
        e.Change(changeActionName);
    }).HtmlAttributes(new { id = domainDropdownId, style = "width:90%" }).Filter(FilterType.Contains));

            WriteLiteral("\r\n\t                                </div>\r\n");
}//DomainSelector for AdvancedModule and Import

// Every level-1 entry except "Portal" gets a list of its level-2 children. "Portal" gets a spinner
// and an empty container instead.
if (menuLevel1.InternalName != "Portal") {//For all menu except Portal - Log level 2 menu

            WriteLiteral("                                    <ul class=\"scrollable-menu collapsedMenu mt-2\" >\r\n");
// An entry with no children produces an empty list.
foreach (var menuLevel2 in menuLevel1.Children){

            WriteLiteral("                                            <li class=\"p-0\">\r\n");
// Level-2 items without children become a single link. Items with children become an accordion
// whose body holds the level-3 links.
if (!menuLevel2.HasChildren){

            WriteLiteral("                                                    <div>\r\n                                                        <ul class=\"m-2\">\r\n                                                            <li style=\"padding: 0px\">\r\n                                                                <a");
            // Leaf links use the same "submenu-{MenuId}" id pattern as accordion headers and
            // level-3 links.
            BeginWriteAttribute("href", " href=\"", 8770, "\"", 8793, 1);
WriteAttributeValue("", 8777, menuLevel2.Link, 8777, 16, false);

            EndWriteAttribute();
            WriteLiteral(" class=\"nav-link text-left text-dark ml-2\"");
            BeginWriteAttribute("id", " id=\"", 8836, "\"", 8867, 2);
            WriteAttributeValue("", 8841, "submenu-", 8841, 8, true);
WriteAttributeValue("", 8849, menuLevel2.MenuId, 8849, 18, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n                                                                    <div style=\"display: table; height:100%\">\r\n");
// The extra table cell is added only when the level-2 item has a non-empty PictureClass.
if (!string.IsNullOrEmpty(menuLevel2.PictureClass)){

            WriteLiteral("                                                                            <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                            </div>\r\n");
}

            WriteLiteral("                                                                        <div");
            BeginWriteAttribute("class", " class=\"", 9555, "\"", 9563, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: table-cell; vertical-align: middle\">\r\n                                                                            <span>");
Write(menuLevel2.Label);

            WriteLiteral("</span>\r\n                                                                        </div>\r\n                                                                    </div>\r\n                                                                </a>\r\n                                                            </li>\r\n                                                        </ul>\r\n                                                    </div>\r\n");
}else{ //Level 2 menu with children

            // The accordion wrapper is "submenu-{MenuId}" and its content list is
            // "submenufor-{MenuId}", the same pairing used between level-1 icons and panels.
            WriteLiteral("                                                    <div class=\"accordionsubmenu\"");
            BeginWriteAttribute("id", " id=\"", 10380, "\"", 10411, 2);
            WriteAttributeValue("", 10385, "submenu-", 10385, 8, true);
WriteAttributeValue("", 10393, menuLevel2.MenuId, 10393, 18, false);

            EndWriteAttribute();
            // The chevron span is the accordion's visual toggle indicator beside the label.
            WriteLiteral(">\r\n                                                        <div class=\"accordion-toggle text-left row m-0\" style=\"display: table; width:100%\">\r\n                                                            <div style=\"display: table-cell; vertical-align:middle\">\r\n                                                                <p class=\"text-dark nav-item w-75 col mr-2 ml-3\" style=\"overflow: auto;\">\r\n                                                                    ");
Write(menuLevel2.Label);

            WriteLiteral("\r\n                                                                </p>\r\n                                                            </div>\r\n                                                            <div style=\"display: table-cell; vertical-align: middle; padding-right:0.4em;\">\r\n                                                                <span class=\"fa fa-chevron-left my-auto iconMd\"></span>\r\n                                                            </div>\r\n                                                        </div>\r\n                                                        <ul");
            BeginWriteAttribute("id", " id=\"", 11491, "\"", 11525, 2);
            WriteAttributeValue("", 11496, "submenufor-", 11496, 11, true);
WriteAttributeValue("", 11507, menuLevel2.MenuId, 11507, 18, false);

            EndWriteAttribute();
            WriteLiteral(" class=\"accordion-content ml-3\">\r\n\r\n");
// Four import categories get an "add schedule" button at the top of their accordion. The switch
// below covers exactly these four names, so the URL is always set when the button is written.
if (menuLevel2.InternalName == "Import_BDD" || menuLevel2.InternalName == "Import_CSV_Automatic" || menuLevel2.InternalName == "Import_DataVisualization" || menuLevel2.InternalName == "Import_ETL"){
// The URL starts empty. Each case calls the same Schedule action in the "Import" area and differs
// only in typeImport: Bdd, Csv, DataVisualization or Etl.
string urlActionSchedule = string.Empty;
switch (menuLevel2.InternalName)
{
	case "Import_BDD":
		urlActionSchedule = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", typeImport = "Bdd" });
		break;
	case "Import_CSV_Automatic":
		urlActionSchedule = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", typeImport = "Csv" });
		break;
	case "Import_DataVisualization":
		urlActionSchedule = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", typeImport = "DataVisualization" });
		break;
	case "Import_ETL":
		urlActionSchedule = Url.Action("CreateScheduleImportByCategory", "Schedule", new { area = "Import", typeImport = "Etl" });
		break;
}

            // The button sits in its own list item ahead of the level-3 links of the same
            // accordion.
            WriteLiteral("                                                                    <li>\r\n                                                                        <div class=\"submenuBtn justify-content-center p-0 mt-4 mb-3\">\r\n");
WriteLiteral("                                                                            <a class=\"nav-link portal fixed d-flex align-items-center\"");

            BeginWriteAttribute("href", " href=\"", 15355, "\"", 15366, 1);
// This single-part href follows Razor's conditional rule, so a null URL would drop the href
// attribute.
WriteAttributeValue("", 15362, urlActionSchedule, 15362, 4, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n                                                                                <i class=\"fas fa-plus h-100\"></i>\r\n                                                                                <span class=\"m-0 ml-2\">\r\n                                                                                    ");
            // Opens a tag helper scope for the "translation" element. The body delegate is empty,
            // so the element has no child content of its own.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1977bb3f6037b24aafc80b939e9ff6441a46d458e9076f2d72481200ad62135a33720", async() => {
            }
            );
            // A new TranslationTagHelper instance is created for each rendering of the button and
            // added to the current execution context.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // Captures the literal "Generic.Labels" into a string buffer, which becomes the
            // helper's GroupKey and is also recorded as a "groupKey" attribute.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the static "itemKey" attribute shared by every rendering of this
            // page.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the helper. When it leaves the content unmodified, the default child content is
            // rendered, which is empty here.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The helper output is written in place, and End must pair with the earlier Begin so
            // later output is not captured into this scope.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                                                                </span>\r\n                                                                            </a>\r\n                                                                        </div>\r\n                                                                    </li>\r\n");
}//Check internalName

// Each level-3 child becomes a list item whose data-menuid holds its MenuId, together with a link
// of id "submenu-{MenuId}".
foreach(var menuLevel3 in menuLevel2.Children){

            WriteLiteral("                                                                <li data-menuid=\"");
Write(menuLevel3.MenuId);

            WriteLiteral("\">\r\n                                                                    <a");
            BeginWriteAttribute("href", " href=\"", 16590, "\"", 16613, 1);
WriteAttributeValue("", 16597, menuLevel3.Link, 16597, 16, false);

            EndWriteAttribute();
            WriteLiteral(" class=\"nav-link portalWidthResize\"");
            BeginWriteAttribute("id", " id=\"", 16649, "\"", 16680, 2);
            WriteAttributeValue("", 16654, "submenu-", 16654, 8, true);
WriteAttributeValue("", 16662, menuLevel3.MenuId, 16662, 18, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n                                                                        <div style=\"display: table; height:100%\">\r\n");
// An image path takes precedence over an icon class.
if (!string.IsNullOrEmpty(menuLevel3.PicturePath)){//Picture specified

            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <img");
            BeginWriteAttribute("src", " src=\"", 17234, "\"", 17263, 1);
WriteAttributeValue("", 17240, menuLevel3.PicturePath, 17240, 23, false);

            EndWriteAttribute();
            WriteLiteral(" class=\"metadataTypePicture\" />\r\n                                                                                </div>\r\n");
}

// The icon class is used only when there is no image path. With both set, only the img is written;
// with neither set, only the label cell is written.
if (!string.IsNullOrEmpty(menuLevel3.PictureClass) && string.IsNullOrEmpty(menuLevel3.PicturePath)){//Class specified for icon

            WriteLiteral("                                                                                <div style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                    <div");
            // Four parts are joined with spaces: the item's own class, then the three flex layout
            // classes.
            BeginWriteAttribute("class", " class=\"", 17948, "\"", 18029, 4);
WriteAttributeValue("", 17956, menuLevel3.PictureClass, 17956, 24, false);

            WriteAttributeValue(" ", 17980, "d-flex", 17981, 7, true);
            WriteAttributeValue(" ", 17987, "align-items-center", 17988, 19, true);
            WriteAttributeValue(" ", 18006, "justify-content-center", 18007, 23, true);
            EndWriteAttribute();
            WriteLiteral("></div>\r\n                                                                                </div>\r\n");
}

            // The label is HTML-encoded and wrapped in a span with class "limitTextSize".
            WriteLiteral("                                                                            <div class=\"pl-2\" style=\"display: table-cell; vertical-align: middle\">\r\n                                                                                <span class=\"limitTextSize\">\r\n                                                                                    ");
Write(menuLevel3.Label);

            WriteLiteral("\r\n                                                                                </span>\r\n                                                                            </div>\r\n                                                                        </div>\r\n                                                                    </a>\r\n                                                                </li>\r\n");
}

            WriteLiteral("                                                        </ul>\r\n                                                    </div>\r\n");
}

            WriteLiteral("                                            </li>\r\n");
}

            WriteLiteral("                                    </ul>\r\n");
}
else{ // For Portal menu

            // The portal panel is left as a spinner plus an empty container; this view renders no
            // links into it.
            WriteLiteral("                                    <img id=\"portalSpinner\" src=\"/media/Spinner/calrevikSpinner.gif\" />\r\n");
            WriteLiteral("                                    <div id=\"portalMenuContainer\" class=\"accordionPortalsubmenu\" style=\"height:87%\"></div>\r\n");
}//For Portal menu

            WriteLiteral("                            </div>\r\n");
}

            WriteLiteral("                        <div id=\"environment-label\" class=\"pb-3\"");
            // The version always appears as the label block's tooltip, whether or not it is shown
            // as text below.
            BeginWriteAttribute("title", " title=\"", 19933, "\"", 19955, 1);
WriteAttributeValue("", 19941, Model.Version, 19941, 14, false);

            EndWriteAttribute();
            WriteLiteral(">\r\n                            <div class=\"row m-0 justify-content-center\">\r\n                                <img src=\"\\media\\applicationLogo\\logo_CalreVik.png\" style=\"width:55%;\" />\r\n                            </div>\r\n                            <div class=\"row m-0 justify-content-center\">\r\n");
// The two flags are independent. With both true, the environment label is followed by the version;
// with neither, the row is empty apart from the logo above.
if(Model.DisplayEnvironmentLabel){

            WriteLiteral("                                <span>");
Write(Model.EnvironmentLabel);

            WriteLiteral("</span>\r\n");
}if(Model.DisplayEnvironmentVersionNumber){

            WriteLiteral("                                <span class=\"ml-1\">");
Write(Model.Version);

            WriteLiteral("</span>\r\n");
}

            WriteLiteral("                            </div>\r\n                        </div>\r\n\r\n                        ");
// The language selector is a view component, and awaiting it writes its HTML just before the
// sidebar nav closes.
Write(await Component.InvokeAsync("LanguageSelectComponent"));

            // On document ready, the script positions the collapse button and attaches its click
            // handler. It resets the collapsed state when the stored value is false, and repeats
            // the positioning and submenu resizing on every window resize using the page-level
            // currentMenuPath and menu objects.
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

            var currentMenuActiveId = currentMenuPath.level1;
            menu.ResizeSubMenu(currentMenuActiveId);

        });
        var leftMenuIcons = document.querySelectorAll('[data-menu=""icon""]');
        for");
            // Icons that carry the "active" class are marked "focused". For every other icon,
            // hovering dims the element that was "focused" when the loop ran to opacity 0.8, and
            // leaving restores 1.
            WriteLiteral(@" (var i = 0; i < leftMenuIcons.length; i++) {
            var navigationElementClasses = leftMenuIcons[i].classList;
            for (var j = 0; j < navigationElementClasses.length; j++) {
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
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are set on the page by the view activator before ExecuteAsync
        /// runs, so they are usable throughout the render.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Models.Menu.MenuViewModel> Html { get; private set; }
        /// <summary>
        /// Holds the context of the tag helper currently being rendered, between the scope
        /// manager's Begin and End calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Executes the tag helpers attached to an execution context; one runner is reused for
        /// every translation element on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the text captured by EndWriteTagHelperAttribute before it is assigned to a tag
        /// helper property.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the lazily created scope manager; it stays null until a tag helper is
        /// first rendered.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access with the page's own writing-scope callbacks, so tag helper
        /// output is captured and then restored to the page's writer.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned with a fresh TranslationTagHelper each time a schedule button is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Static and shared by all instances, because its name and value are fixed; it supplies
        /// the "addSchedule" item key for the schedule button's translation.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "addSchedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
