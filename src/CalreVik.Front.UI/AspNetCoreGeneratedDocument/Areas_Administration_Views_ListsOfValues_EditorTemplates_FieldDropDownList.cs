/*
 * Renders an editor for a long model value as a Kendo drop-down list of fields loaded from the
 * GetFields action of FieldDomainProperties in the Administration area. It is the middle link of a
 * cascade: it follows an element with id ElementTypeId, and the domain template in turn cascades
 * from FieldId, so a change made here can reload the domain list. Each read also passes through
 * the page function filterFields for extra parameters. The list shows EntityLabelName and binds
 * EntityId.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ListsOfValues_EditorTemplates_FieldDropDownList), "mvc.1.0.view", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/FieldDropDownList.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Data.Common;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Html;
    using Kendo.Mvc.UI.Fluent;
    using System.Linq.Expressions;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

#nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/FieldDropDownList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ListsOfValues_EditorTemplates_FieldDropDownList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<long>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            // AutoBind(false) holds off the first read. Through CascadeFrom, the list stays
            // disabled until the ElementTypeId element has a value, and it reads again whenever
            // that value changes. Contains filtering is done by the server through the same read.
            Write(Html.Kendo().DropDownListFor(m => m)
                  .AutoBind(false)
                  .ValuePrimitive(true)
                  .HtmlAttributes(new { @class = "grid-dropdownlist" })
                  .OptionLabel(TranslationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "selectField", null))
                  .DataTextField("EntityLabelName")
                  .DataValueField("EntityId")
                  .Filter(Kendo.Mvc.UI.FilterType.Contains)
                  .DataSource(dataSource => dataSource
                  .Read(read =>
                  {
                      // The page is expected to define filterFields. Whatever object it returns is
                      // merged into the GetFields request parameters alongside the filter.
                      read.Action("GetFields", "FieldDomainProperties", new { Area = "Administration" }).Data("filterFields");
                  })
                  .ServerFiltering(true))
      .CascadeFrom("ElementTypeId")
    );
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to long like the page model, so the lambda m =&gt; m binds the list directly to
        /// the long field id.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<long> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
