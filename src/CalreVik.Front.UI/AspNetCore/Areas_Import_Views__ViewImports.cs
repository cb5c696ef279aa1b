/*
 * Serves as the page class for the Import area's view-imports file. It carries the using
 * directives shared by views in that area, plus the injected helper properties every Razor page in
 * the area receives. Its ExecuteAsync is empty, so rendering it writes nothing.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using CalreVik.Front.UI.Infrastructure;
    using CalreVik.Front.UI.Areas.Common.Filter;
    using CalreVik.Data.Infrastructure.Entities;
    using CalreVik.Front.UI.Areas.Import.Models.Base;
    using CalreVik.Front.UI.Areas.Common.Models;
    using CalreVik.BLL.Infrastructure;
    using CalreVik.BLL.Core.Translation;
    using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
    using CalreVik.Front.UI.Areas.Import.Models.Schedule;
    using Kendo.Mvc.Extensions;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using CalreVik.Common;

    /// <summary>
    /// The checksum attribute records a SHA1 hash of the listed .cshtml path, which lets the
    /// runtime tell whether the page still matches that source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views__ViewImports : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The body is empty, so awaiting this method completes at once and writes no output.
        /// </summary>
        public async override Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the view engine's activator before
        /// ExecuteAsync runs. The private setters leave that activator as the only writer.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
