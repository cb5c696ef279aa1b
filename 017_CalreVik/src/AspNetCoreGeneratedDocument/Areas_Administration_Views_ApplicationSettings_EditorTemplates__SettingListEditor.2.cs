#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using CalreVik.Front.UI.Areas.ReviewExecution.Models;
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
    using CalreVik.Framework.Authentication;
    using CalreVik.Framework.Directory;
    using CalreVik.Framework.Directory.Filter;
    using CalreVik.Framework.DataSync;
    using CalreVik.Front.BLL.Caches;
    using CalreVik.Front.BLL.Caches.Models;
    using CalreVik.Front.BLL.Enums;
    using CalreVik.Front.BLL.Extensions;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.Providers.Core;
    using CalreVik.Front.BLL.Resource;
    using CalreVik.Front.BLL.Session;
    using CalreVik.BLL.Core.Cultures;
    using CalreVik.BLL.Core.Workspaces;
    using CalreVik.BLL.Services.ApplicationSettings;
    using CalreVik.BLL.Services.IdentityProvider;
    using CalreVik.BLL.Services.ManagementJobs;
    using CalreVik.BLL.Services.CalreVik;
    using CalreVik.BLL.Services.Databases;
    using CalreVik.BLL.Services.Plugins;
    using CalreVik.BLL.Services.Validations;
    using CalreVik.BLL.Services.WinServices;
    using CalreVik.BLL.Services.Tags;
    using CalreVik.Front.BLL.Views;
    using CalreVik.Framework;
    using CalreVik.Framework.DAL;
    using CalreVik.Framework.Diagnostics;
    using CalreVik.Framework.Encryption;
    using CalreVik.Front.BLL.Helpers;
    using CalreVik.Front.UI.Areas.Administration.Extensions;
    using CalreVik.BLL.Services.ApplicationSettings.Models;
    using CalreVik.BLL.Services.Databases.Models;
    using CalreVik.BLL.Services.ManagementJobs.Models.Scheduler;
    using CalreVik.BLL.Services.Plugins.Models;
    using CalreVik.BLL.Services.WinServices.Models;
    using CalreVik.Contracts;
    using CalreVik.Contracts.Data.Administration.ApplicationSettings;
    using CalreVik.Contracts.Data.Administration.Databases;
    using CalreVik.Contracts.Data.Administration.ToolsCatalog;
    using CalreVik.Contracts.Data.Administration.Validations;
    using CalreVik.Contracts.Data.Core.Administration.ManagementJobs;
    using CalreVik.Contracts.Data.Core.Administration.Validations;
    using CalreVik.Contracts.Data.Core.Administration.WinServices;
    using CalreVik.Contracts.Data.ManageSystematicReviews;
    using CalreVik.Contracts.Data.ReviewExecution.Validations;
    using CalreVik.Contracts.Data.Update;
    using CalreVik.Contracts.Databases;
    using CalreVik.Contracts.Extensions;
    using CalreVik.Contracts.Enums;
    using CalreVik.Contracts.Exceptions;
    using CalreVik.Contracts.Services;
    using CalreVik.Framework.Configuration;
    using CalreVik.Framework.Directory.Models;
    using CalreVik.Framework.Encryption.KeyGenerators;
    using CalreVik.Framework.FileSystem;
    using CalreVik.Framework.FileSystem.Models;
    using CalreVik.Framework.IO;
    using CalreVik.Framework.Models;
    using CalreVik.Framework.Resource;
    using CalreVik.Framework.Services;
    using CalreVik.Framework.Tools;
    using CalreVik.Framework.Workers;
    using CalreVik.Framework.Xml;
    using CalreVik.Front.BLL.Models;
    using CalreVik.Front.BLL.Providers.Core.Models;
    using CalreVik.Front.BLL.Security;
    using CalreVik.Front.BLL.Security.Models;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.ApplicationSettings;
    using CalreVik.Front.UI.Areas.Administration.Models.Databases;
    using CalreVik.Front.UI.Areas.Administration.Models.Directories;
    using CalreVik.Front.UI.Areas.Administration.Models.Databases;
    using CalreVik.Front.UI.Areas.Administration.Models.Directories;
    using CalreVik.Front.UI.Areas.Administration.Models.ManagementJobs;
    using CalreVik.Front.UI.Areas.Administration.Models.ToolsCatalog;
    using CalreVik.Front.UI.Areas.Administration.Models.Users;
    using CalreVik.Front.UI.Areas.Administration.Models.Plugins;
    using CalreVik.Front.UI.Areas.Administration.Models.WinServices;
    using CalreVik.Front.UI.Areas.Common.Controllers.Databases;
    using CalreVik.Front.UI.Areas.Common.Controllers.Plugins;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.Front.UI.Areas.Common.Models.Extraction;
    using CalreVik.Front.UI.Areas.Common.Models.Import;
    using CalreVik.Front.UI.Areas.Common.Models.Statistics;
    using CalreVik.Front.UI.Areas.Common.Models.Settings;
    using CalreVik.Front.UI.Areas.Common.Models.Transfer;
    using CalreVik.Front.UI.Core.TagHelpers.Metas;
    using CalreVik.Front.UI.Core.TagHelpers.Metas.ViewModels;
    using CalreVik.Front.UI.Resources;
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
    /// Renders all settings of a list as one table: a header row, then one _SettingEditor row per
    /// setting in list order. With an empty Settings list only the header appears.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingListEditor.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingListEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 3 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"



#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // Header cells use translated labels for the name and value columns.
            WriteLiteral("<table class=\"tableEdit\">\r\n    <tr class=\"trLine\">\r\n        <th class=\"formLabel\">\r\n            ");
#nullable restore
#line 7 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       Write(Html.Translation("Generic.Labels", "namePlaceHolder"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n        </th>\r\n        <th class=\"formLabel\">\r\n            ");
#nullable restore
#line 10 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
       Write(Html.Translation("Generic.Labels", "value"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </th>\r\n    </tr>\r\n\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 14 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
     // An indexed loop is used rather than foreach, so each expression is m => m.Settings[i] and
     // field names carry the index. The third setting, for example, posts Settings[2].StringValue
     // and Settings[2].PreserveExistingValue. Model binding uses these indexes, running from 0
     // with no gaps, to rebuild the list on post. Because of this prefix, the settings scripts
     // find the preserve flag by a name substring.
     for (int i = 0; i < Model.Settings.Count; i++)
    {
#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "L:\GitHub\calrevik\Src\UI\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
   // The template name is given explicitly, so each item gets the row editor whatever its type
   // name.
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
            WriteLiteral("</table>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
