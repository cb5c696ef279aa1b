/*
 * Renders the settings of a list as an editable table: a header row with translated column titles,
 * then one row for each setting, each produced by the _SettingEditor template. Because each call
 * passes the indexed expression m.Settings[i], every input in a row gets a name prefixed with that
 * index, and model binding can rebuild the whole list from the posted form. With an empty Settings
 * list, only the header row is output.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingListEditor), "mvc.1.0.view", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingListEditor.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.UI.Combobox;
    using Kendo.Mvc.UI.Grid;
    using Kendo.Mvc.UI.Notification;
    using Kendo.Mvc.UI.RangeSlider;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.Resource;
    using CalreVik.Front.BLL.Session;
    using CalreVik.BLL.Services.Tags;
    using CalreVik.Framework;
    using CalreVik.Framework.DAL;
    using CalreVik.Contracts;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Front.BLL.Security;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Administration.Models.Users;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    using System.Xml.XPath;
    using Microsoft.AspNetCore.Authentication;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    
    #line default
    #line hidden
    #nullable restore
    /// <summary>
    /// The Identifier metadata is the view path by which MVC locates this page.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingListEditor.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingListEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the table opening and header, loops over the settings, then closes the table; the
        /// order of the rows follows the order of Settings.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"



#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // The header cells use the same formLabel class as the label cells that each setting
            // row renders.
            WriteLiteral("<table class=\"tableEdit\">\r\n    <tr class=\"trLine\">\r\n        <th class=\"formLabel\">\r\n            ");
#nullable restore
#line 7 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       // The column titles come from the "Generic.Labels" translation group, so their text depends
       // on the current culture.
       Write(Html.Translation("Generic.Labels", "namePlaceHolder"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </th>\r\n        <th class=\"formLabel\">\r\n            ");
#nullable restore
#line 10 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       // The second column heads the cells that hold each setting's input control.
       Write(Html.Translation("Generic.Labels", "value"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </th>\r\n    </tr>\r\n\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 14 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
     // An index loop is used instead of foreach, because the expression must contain Settings[i]
     // for the field names to carry the index.
     for (int i = 0; i < Model.Settings.Count; i++)
    {
#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
   // Names the template explicitly, so each row is rendered by _SettingEditor and not by a
   // template chosen from the item type.
   Write(Html.EditorFor(m => m.Settings[i], "_SettingEditor"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
    }

#line default
#line hidden
#nullable disable
            // Closes the table after the last row; the rows write their own tr elements, including
            // any scripts they carry.
            WriteLiteral("</table>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are marked with RazorInject and are filled in when the page is
        /// activated. This page uses Html for translations and editor templates.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SettingsListModel, so m.Settings[i] is checked against that model's list.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
