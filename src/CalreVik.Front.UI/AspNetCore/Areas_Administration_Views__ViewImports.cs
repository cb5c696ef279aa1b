/*
 * An empty class marked with RazorCompiledItemAttribute, which registers the administration area's
 * imports path in the assembly without producing any output of its own. The namespaces it opens
 * are the ones that pages under this area import, such as the domain popup page, which also lists
 * this file's hash among its source checksums.
 */
#pragma checksum "/Areas/Administration/Views/_ViewImports.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a"
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCore.Areas_Administration_Views__ViewImports), @"default", @"/Areas/Administration/Views/_ViewImports.cshtml")]
namespace AspNetCore
{
    #line hidden
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Controllers;
    using CalreVik.Front.UI.Models;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.BLL.Services;
    using CalreVik.Front.UI.Areas.Administration;
    using CalreVik.Front.UI.Areas.Administration.Controllers;
    using CalreVik.Front.UI.Areas.Administration.Models;
    using CalreVik.Front.UI.Areas.Administration.Models.Domains;
    using Microsoft.AspNetCore.Antiforgery;
    #line 1 "/Areas/Administration/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// The SHA1 attribute pairs this class with the imports path; the identical hash on the domain
    /// popup page links that page to these imports.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views__ViewImports
    {
    }
}
#pragma warning restore 1591
