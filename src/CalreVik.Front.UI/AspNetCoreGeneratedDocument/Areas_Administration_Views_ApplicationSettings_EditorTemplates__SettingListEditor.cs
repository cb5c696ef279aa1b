/*
 * Renders the settings editing table: a header row with translated "name" and "value" captions,
 * then one row per entry in Model.Settings, each drawn by the `_SettingEditor` template. Each
 * entry is passed as the indexed expression `m.Settings[i]`, so its form fields get names such as
 * `Settings[2].StringValue`, which bind back into the list on post. With an empty list, only the
 * header row and the table tags are written.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
    using Microsoft.AspNetCore.Mvc.Rendering;
#nullable restore
#line 2 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Settings;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingListEditor.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingListEditor : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("<table class=\"tableEdit\">\r\n    <tr class=\"trLine\">\r\n        <th class=\"formLabel important-text\">\r\n            ");
#nullable restore
#line 6 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       // Header captions come from Translation lookups by group and key, here the "Generic.Labels"
       // group.
       Write(Html.Translation("Generic.Labels", "namePlaceHolder"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </th>\r\n        <th class=\"formLabel important-text\">\r\n            ");
#nullable restore
#line 9 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       Write(Html.Translation("Generic.Labels", "value"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </th>\r\n    </tr>\r\n\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 13 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
     // An index loop is used so that the expression passed to EditorFor contains the index. A
     // foreach variable would produce field names without the `Settings[i]` prefix, and the posted
     // values would not bind to the list.
     for (var i = 0; i < Model.Settings.Count; i++)
    {
        
#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
   // The template name is given explicitly, so the `_SettingEditor` template is used instead of a
   // lookup by the element's type name.
   Write(Html.EditorFor(m => m.Settings[i], "_SettingEditor"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "D:\repos\CalreVik - 4\CalreVik\CalreVik.Front.UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
                                                 
    }

#line default
#line hidden
#nullable disable
            // Closes the table; each setting row has already closed its own `<tr>`.
            WriteLiteral("</table>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingsListModel, so the lambdas in the loop resolve against the list model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
