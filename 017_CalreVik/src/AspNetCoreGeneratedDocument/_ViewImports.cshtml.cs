#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Security.Claims;
    using System.Threading.Tasks;
    using Framework.ClientServer.Agents.Models;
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
    using System.Web.Optimization;
    using global::CalreVik.BLL.Core.Entities.Globalization;
    using global::CalreVik.BLL.Core.Entities.Visualization;
    using global::CalreVik.BLL.Core.Entities;
    using global::CalreVik.BLL.Core.Entities.Extraction;
    using global::CalreVik.BLL.Core.Entities.Extraction.Extractors;
    using global::CalreVik.BLL.Core.Entities.Extraction.Schemas;
    using global::CalreVik.BLL.Core.Entities.Handlers;
    using global::CalreVik.BLL.Core.Entities.Handlers.MultipleHandlers;
    using global::CalreVik.BLL.Core.Entities.Handlers.QueryHandlers;
    using global::CalreVik.BLL.Core.Entities.Handlers.StreamHandlers;
    using global::CalreVik.BLL.Core.Entities.Tag;
    using global::CalreVik.BLL.Core.Entities.Tag.Filtering;
    using global::CalreVik.BLL.Core.Entities.Projects;
    using global::CalreVik.BLL.Core.Entities.Universe;
    using global::CalreVik.BLL.Core.Extractors.FieldExtractors;
    using global::CalreVik.BLL.Core.Handlers.Tag.Entities.WikiTag;
    using global::CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using global::CalreVik.BLL.Services.Globalization;
    using global::CalreVik.BLL.Services.Globalization.Abstractions;
    using global::CalreVik.BLL.Core.Entities.Import;
    using global::CalreVik.BLL.Core.Entities.Status;
    using global::CalreVik.BLL.Core.Entities.User;
    using global::CalreVik.BLL.Core.Entities.Export;
    using global::CalreVik.BLL.Core.Entities.Transforms.Codification;
    using global::CalreVik.Framework;
    using global::CalreVik.Framework.Visualization;
    using global::CalreVik.BLL.Core.Entities.Transforms;
    using global::CalreVik.BLL.Core.Handlers.MultipleHandlers;
    using global::CalreVik.BLL.Core.Handlers.QueryHandlers;
    using global::CalreVik.BLL.Core.Handlers.StreamHandlers;
    using global::CalreVik.BLL.Core.Tools.Cipher;
    using global::CalreVik.BLL.Core.Services.Helpers.Abstractions;
    using global::CalreVik.BLL.Services.Helpers.Abstractions;
    using global::CalreVik.BLL.Services.Helpers.Weight.Impl;
    using global::CalreVik.BLL.Services.Helpers.Weight;
    using global::CalreVik.BLL.Services.Helpers;
    using global::CalreVik.BLL.Core.Helpers;
    using global::CalreVik.BLL.Core.Services.JsonDataAccess.Abstractions;
    using global::CalreVik.BLL.Core.Services.JsonDataAccess.Impl;
    using global::CalreVik.BLL.Core.Entities.DataAccess;
    using global::CalreVik.BLL.Core.Tools.Serialization;
    using global::CalreVik.BLL.Core.Interfaces.Helpers;
    using global::CalreVik.BLL.Core.Entities.Notification;
    using global::CalreVik.BLL.Core.Services.JsonDataAccess.Persistence.Abstractions;
    using global::CalreVik.BLL.Core.Services.Projects.Abstractions;
    using global::CalreVik.BLL.Services;
    using global::CalreVik.BLL.Services.Visualization.Abstractions;
    using global::CalreVik.BLL.Services.Visualization;
    using global::CalreVik.BLL.Services.Import.Abstractions;
    using global::CalreVik.BLL.Services.Projects.Abstractions;
    using global::CalreVik.BLL.Services.Export.Abstractions;
    using global::CalreVik.BLL.Services.Projects;
    using global::System.Net.Http;
    using global::System.Net;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using global::CalreVik.BLL.Core.Extensions;
    using global::CalreVik.Contracts.Entities;
    using global::Kendo.Mvc.Extensions;
    using global::Kendo.Mvc.UI;
    using global::CalreVik.BLL.Core.Services.JsonDataAccess.Persistence.Impl;
    using global::Microsoft.AspNetCore.Html;
    using global::System.Collections;
    using global::System.ComponentModel;
    using global::CalreVik.BLL.Services.JsonDataAccess.Impl;
    using global::CalreVik.BLL.Services.JsonDataAccess.Abstractions;
    using global::CalreVik.BLL.Services.Transforms.Codification.Abstractions;
    using global::CalreVik.BLL.Services.Transforms.Codification;
    using global::CalreVik.BLL.Services.Transforms;
    using global::Autofac;
    using global::System.Linq.Expressions;
    using global::CalreVik.BLL.Core.Handlers.Core;
    using global::CalreVik.BLL.Core.Entities.Project;
    using global::CalreVik.BLL.Core.Entities.Transforms.Grouping;
    using global::CalreVik.BLL.Core.Entities.Common;
    using global::CalreVik.BLL.Core.Entities.Internal;
    using global::CalreVik.BLL.Services.Visualization.Abstractions.Graph;
    using global::CalreVik.BLL.Services.Visualization.Graph;
    using global::CalreVik.BLL.Services.Import;
    using global::System.Diagnostics;
    using global::CalreVik.BLL.Core.Tools.Cryptography;
    using global::CalreVik.BLL.Core.Entities.Search;
    using global::CalreVik.BLL.Services.Visualization.Abstractions.NonLinear;
    using global::CalreVik.BLL.Services.Visualization.NonLinear;
    using global::CalreVik.BLL.Services.Visualization.Abstractions.SimpleBar;
    using global::CalreVik.BLL.Services.Visualization.SimpleBar;
    using global::CalreVik.BLL.Services.Filtering.Abstractions;
    using global::CalreVik.BLL.Core.Handlers.Query.ImpactAnalysis.Entities;
    using global::CalreVik.BLL.Services.Kendo;
    using global::CalreVik.BLL.Core.Impl.Common;
    using global::CalreVik.BLL.Core.Services.Common.Abstractions;
    using global::CalreVik.BLL.Services.ImpactAnalysis.Abstractions;
    using global::CalreVik.BLL.Services.ImpactAnalysis;
    using global::CalreVik.BLL.Services.Visualization.Abstractions.ProjectMap;
    using global::CalreVik.BLL.Services.Visualization.ProjectMap;
    using global::CalreVik.BLL.Services.Import.Abstractions.Upload;
    using global::CalreVik.BLL.Services.Import.Upload;
    using global::CalreVik.BLL.Core.Entities.ImpactAnalysis;
    using global::CalreVik.Front.BLL;
    using global::CalreVik.BLL.Services.Import.Upload.Abstractions;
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
        /// Nothing is set here. The page is built only for its using directives and injected
        /// members.
        /// </summary>
        public Areas_ImpactAnalysis_Views__ViewImports()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// This page renders nothing. Razor applies its using list and the members it declares to
        /// every view under Areas/ImpactAnalysis/Views. Removing a namespace here breaks any view
        /// in the area that uses a type from it without a full name.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected members are available to the area's views. Html here is typed dynamic,
        /// while views with a model declare their own typed helper.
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
