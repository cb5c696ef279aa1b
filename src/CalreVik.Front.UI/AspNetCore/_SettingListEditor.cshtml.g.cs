#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 3 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc;

#line default
#line hidden
#line 4 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#line 5 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Dto;

#line default
#line hidden
#line 6 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.BLL;

#line default
#line hidden
#line 7 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts.DAL;

#line default
#line hidden
#line 8 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#line 9 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Framework;

#line default
#line hidden
#line 10 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#line 11 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.HtmlHelpers;

#line default
#line hidden
#line 12 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models;

#line default
#line hidden
#line 13 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Models.Navigation;

#line default
#line hidden
#line 14 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#line 15 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TemplateEngine;

#line default
#line hidden
#line 16 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\_ViewImports.cshtml"
using CalreVik.Front.UI.Extensions;

#line default
#line hidden
#line 1 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.Settings;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"849624717db18472286036117da3a500c1a4bc7f", @"/Areas/Administration/Views/ApplicationSettings/EditorTemplates/_SettingListEditor.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_ApplicationSettings_EditorTemplates__SettingListEditor : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Settings.SettingsListModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(77, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(93, 96, true);
            WriteLiteral("<table class=\"tableEdit\">\r\n    <tr class=\"trLine\">\r\n        <th class=\"formLabel\">\r\n            ");
            EndContext();
            BeginContext(190, 87, false);
            Write(Html.Translation("Generic.Labels", "namePlaceHolder"));

            EndContext();
            BeginContext(277, 63, true);
            WriteLiteral("\r\n\r\n        </th>\r\n        <th class=\"formLabel\">\r\n            ");
            EndContext();
            BeginContext(341, 77, false);
            Write(Html.Translation("Generic.Labels", "value"));

            EndContext();
            BeginContext(418, 30, true);
            WriteLiteral("\r\n        </th>\r\n    </tr>\r\n\r\n");
            EndContext();
            BeginContext(460, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 8 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
     for (var i = 0; i < Model.Settings.Count; i++)
    {

#line default
#line hidden
            BeginContext(534, 52, false);
#line 10 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
   Write(Html.EditorFor(m => m.Settings[i], "_SettingEditor"));

#line default
#line hidden
            EndContext();
#line 11 "673f8590-365d-4305-8718-907e17e7a0c9\8143fe99-6ad2-4cfa-b47c-079ca6d57c39\fmytsgk9.r4x\src\scbh_m\Areas\Administration\Views\ApplicationSettings\EditorTemplates\_SettingListEditor.cshtml"
    }

#line default
#line hidden
            BeginContext(598, 8, true);
            WriteLiteral("</table>");
            EndContext();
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
