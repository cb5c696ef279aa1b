/*
 * Holds the using list of the ImpactAnalysis area's Views folder, shared through Razor's
 * view-imports mechanism. The class renders nothing: ExecuteAsync is empty and only the standard
 * helper properties are injected. Its namespaces cover globalization, export and impact-analysis
 * entities, framework and service types, Kendo UI, Autofac and common System namespaces.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views__ViewImports), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Security.Claims;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Localization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Filters;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using Microsoft.Extensions.Primitives;
    using Microsoft.Extensions.WebEncoders;
#nullable restore
#line (1,11)-(55,13) 1 "/Areas/ImpactAnalysis/Views/_ViewImports.cshtml"
    using System.Web;
    using global::CalreVik.BLL.Core.Entities.Globalization;
    using global::CalreVik.BLL.Core.Entities;
    using global::CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::CalreVik.BLL.Services.Globalization;
    using global::CalreVik.BLL.Services.Globalization.Abstractions;
    using global::CalreVik.BLL.Core.Entities.Export;
    using global::CalreVik.Framework;
    using global::CalreVik.BLL.Services;
    using global::System.Net.Http;
    using global::System.Net;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using global::Kendo.Mvc.Extensions;
    using global::Kendo.Mvc.UI;
    using global::Microsoft.AspNetCore.Html;
    using global::System.Collections;
    using global::System.ComponentModel;
    using global::Autofac;
    using global::System.Linq.Expressions;
    using global::System.Diagnostics;
    using global::CalreVik.BLL.Services.ImpactAnalysis;
    using global::CalreVik.BLL.Core.Entities.ImpactAnalysis;
    using global::CalreVik.Front.BLL;
#line default
#line hidden
#nullable disable

    /// <summary>
    /// A class which represents the template Areas/ImpactAnalysis/Views/_ViewImports.cshtml.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/ImpactAnalysis/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views__ViewImports : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        /// <summary>
        /// Empty constructor; the injected properties are filled in later by Razor.
        /// </summary>
        public Areas_ImpactAnalysis_Views__ViewImports()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// Has an empty body, so running it completes at once and writes no output. The directives
        /// above are what matter.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by Razor's property injection. The page writes nothing, so none of these helpers is
        /// called by its own body.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
