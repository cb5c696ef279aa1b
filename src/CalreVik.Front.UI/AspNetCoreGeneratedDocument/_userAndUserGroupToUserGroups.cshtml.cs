/*
 * Writes one Kendo client template block with the id "userAndUserGroups" and takes no server data,
 * since its model is dynamic and never read. The template runs in the browser for each item. Items
 * whose Type equals "User" get a single-user icon; all other items get a group icon. The ItemName
 * is inserted with "#:", which HTML-encodes it.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_UserGroupInUserGroups__userAndUserGroupToUserGroups), "mvc.1.0.view", "/Areas/Administration/Views/UserGroupInUserGroups/_userAndUserGroupToUserGroups.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\CalreVik\Git\BackOffice\BlueFramework.Back\CalreVik.Front.UI\Areas\Administration\Views\UserGroupInUserGroups\_userAndUserGroupToUserGroups.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/UserGroupInUserGroups/_userAndUserGroupToUserGroups.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_UserGroupInUserGroups__userAndUserGroupToUserGroups : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The "#" lines are template code and do not appear in the output. The cell-clickable
            // class is on the name cell for users but on the icon for groups.
            WriteLiteral("<script id=\"userAndUserGroups\" type=\"text/x-kendo-template\">\r\n    #\r\n    if(Type == (\"User\"))\r\n    {\r\n    #\r\n    <div class=\"row userItem\">\r\n        <div class=\"col-auto pr-1\">\r\n            <i class=\"fa fa-user\"></i>\r\n        </div>\r\n        <div class=\"col-auto pl-0 cell-clickable\">\r\n            #: ItemName #\r\n        </div>\r\n    </div>\r\n    #\r\n    }\r\n    else\r\n    {\r\n    #\r\n    <div class=\"row userGroupItem\">\r\n        <div class=\"col-auto pr-1\">\r\n            <i class=\"fa fa-users cell-clickable\"></i>\r\n        </div>\r\n        <div class=\"col-auto pl-0\">\r\n            #: ItemName #\r\n        </div>\r\n    </div>\r\n    #\r\n    }\r\n    #\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected helpers are available to the page, though ExecuteAsync uses none of them.
        /// </summary>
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
