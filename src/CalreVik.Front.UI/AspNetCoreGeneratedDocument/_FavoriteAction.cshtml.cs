/*
 * Renders a favorite toggle button for one item from a FavoriteActionViewModel. A null Model.Id
 * means the item is not a favorite yet, and a non-null Id means it is. That single test picks the
 * tooltip label ("addToFavorites" or "favorite"), the light or solid bookmark icon class, and the
 * data-isfavorite text ("false" or "true"). Model.MetadataId goes into both the icon's id and its
 * toggleFavorites(...) click handler, so client script can find the icon that was clicked.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Favorite__FavoriteAction), "mvc.1.0.view", "/Areas/Common/Views/Favorite/_FavoriteAction.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Localization;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core;
    using CalreVik.Framework;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Favorite/_FavoriteAction.cshtml")]
    #nullable restore
    internal sealed class Areas_Common_Views_Favorite__FavoriteAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Favorite.FavoriteActionViewModel>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// The body only writes markup in order and never awaits, so it finishes synchronously.
        /// Warning 1998 is switched off around it for that reason.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
// This literal opens the data-tooltip attribute but leaves its value open. The translated label
// written next becomes the value, and the literal that follows closes the quote.
WriteLiteral("\r\n<div id=\"favorite-btn\" class=\"wrapperBtn\">\r\n    <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
#nullable restore
#line 2 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Favorite\_FavoriteAction.cshtml"
                                                             Write(Html.Translation("Generic.Labels", Model.Id == null ? "addToFavorites" : "favorite"));

#line default
#line hidden
#nullable disable
WriteLiteral("\">\r\n        <span class=\"d-flex align-items-center justify-content-center\"><i");
// The last argument is the number of WriteAttributeValue calls before EndWriteAttribute. Here
// there are two: the fixed prefix and the MetadataId. If a part is added or removed, this count
// must be changed to match.
BeginWriteAttribute("id", " id=\"", 392, "\"", 428, 2);
WriteAttributeValue("", 397, "favorite-icon-", 397, 14, true);
#nullable restore
#line 3 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Favorite\_FavoriteAction.cshtml"
// A null MetadataId adds nothing to the attribute, which leaves just the prefix, "favorite-icon-".
WriteAttributeValue("", 411, Model.MetadataId, 411, 17, false);

#line default
#line hidden
#nullable disable
EndWriteAttribute();
// The three parts join to form toggleFavorites(<MetadataId>). The id goes in without quotes, so
// the handler receives it as a bare JavaScript literal.
BeginWriteAttribute("onclick", " onclick=\"", 429, "\"", 473, 3);
WriteAttributeValue("", 439, "toggleFavorites(", 439, 16, true);
#nullable restore
#line 3 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Favorite\_FavoriteAction.cshtml"
WriteAttributeValue("", 455, Model.MetadataId, 455, 17, false);

#line default
#line hidden
#nullable disable
WriteAttributeValue("", 472, ")", 472, 1, true);
EndWriteAttribute();
// From the second part on, each part has a single-space prefix. That space is what separates the
// class names in the final class list.
BeginWriteAttribute("class", " class=\"", 474, "\"", 601, 6);
WriteAttributeValue("", 482, "favorite-icon", 482, 13, true);
WriteAttributeValue(" ", 495, "pt-1", 496, 5, true);
WriteAttributeValue(" ", 500, "mr-1", 501, 5, true);
WriteAttributeValue(" ", 505, "iconLg", 506, 7, true);
WriteAttributeValue(" ", 512, "fa-kit", 513, 7, true);
#nullable restore
#line 3 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Favorite\_FavoriteAction.cshtml"
// This is the only class that changes: "fa-light-bookmark-heart-tr" when Model.Id is null,
// otherwise "fa-solid-bookmark-heart-tr".
WriteAttributeValue(" ", 519, (Model.Id == null ? "fa-light-bookmark-heart-tr" : "fa-solid-bookmark-heart-tr"), 520, 81, false);

#line default
#line hidden
#nullable disable
EndWriteAttribute();
WriteLiteral(" data-isfavorite=\"");
#nullable restore
#line 3 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\Favorite\_FavoriteAction.cshtml"
                                                                                                                                                                                          // The same Id test is written again as plain "true"
                                                                                                                                                                                          // or "false", so script can read the state without
                                                                                                                                                                                          // checking the icon class.
                                                                                                                                                                                          Write(Model.Id != null ? "true" : "false");

#line default
#line hidden
#nullable disable
WriteLiteral("\"></i></span>\r\n    </div>\r\n</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills these RazorInject properties from dependency injection before
        /// ExecuteAsync runs. Of them, the body only uses Html.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Favorite.FavoriteActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
