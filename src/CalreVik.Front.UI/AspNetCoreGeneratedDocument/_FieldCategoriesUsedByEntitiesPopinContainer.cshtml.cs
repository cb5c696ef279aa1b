/*
 * Declares a hidden modal Kendo window named "attachedEntities", 700 by 300, draggable and
 * resizable. Its title comes from the "existingAttachedEntitiesPopinTitle" label in
 * "UI.Administration.FieldCategoriesList". The view only defines the empty window: Visible(false)
 * keeps it hidden until client script opens it and loads its content. Its open and close events
 * call the page functions openTelerikPopIn and closeTelerikPopIn, so both must exist wherever this
 * partial is included. The model type is dynamic and the body never reads it.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_FieldCategories__FieldCategoriesUsedByEntitiesPopinContainer), "mvc.1.0.view", "/Areas/Common/Views/FieldCategories/_FieldCategoriesUsedByEntitiesPopinContainer.cshtml")]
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
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.BLL.Core;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Entities.Export;
    
    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/FieldCategories/_FieldCategoriesUsedByEntitiesPopinContainer.cshtml")]
    #nullable restore
    internal sealed class Areas_Common_Views_FieldCategories__FieldCategoriesUsedByEntitiesPopinContainer : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<
#nullable restore
#line 1 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\FieldCategories\_FieldCategoriesUsedByEntitiesPopinContainer.cshtml"
        dynamic

#line default
#line hidden
#nullable disable
    >
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes one item, the window widget's markup and setup script, with no awaits.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
#nullable restore
#line 3 "D:\Publies\Zenvatra v12\front\CalreVik.Front.UI\Areas\Common\Views\FieldCategories\_FieldCategoriesUsedByEntitiesPopinContainer.cshtml"
// The window is written once, at render time. Anything that later opens it looks it up by the name
// "attachedEntities", so changing that name breaks those lookups.
Write(Html.Kendo().Window()
    .Name("attachedEntities")
    .Title(TranslationProvider.GetLabel("UI.Administration.FieldCategoriesList", "existingAttachedEntitiesPopinTitle"))
    .Modal(true)
    .Draggable()
    .Resizable()
    .Width(700)
    .Height(300)
    .Events(ev =>
    {
        // These handlers are passed as JavaScript function names in strings, not as code. Kendo
        // resolves them when the event fires, and a missing function only fails at that moment.
        ev.Open("openTelerikPopIn");
        ev.Close("closeTelerikPopIn");
    })
    .Visible(false)
);

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// TranslationProvider is the only injected service the body uses, and only for the window
        /// title. The other injected helpers are unused here.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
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
