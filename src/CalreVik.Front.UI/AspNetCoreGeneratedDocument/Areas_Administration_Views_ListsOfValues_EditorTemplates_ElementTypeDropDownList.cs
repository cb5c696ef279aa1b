/*
 * Renders an editor for a long model value as a Kendo drop-down list of choices loaded from the
 * GetMetadataTypes action of FieldDomainProperties in the Administration area. Unlike the field
 * and domain templates, it neither cascades from another element nor adds extra data to its read.
 * The field list cascades from an element with id ElementTypeId, which this list matches when it
 * is rendered for a property of that name. Items show EntityLabelName and bind EntityId, and the
 * translated option label prompts for a metadata type or association definition.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ListsOfValues_EditorTemplates_ElementTypeDropDownList), "mvc.1.0.view", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/ElementTypeDropDownList.cshtml")]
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/ElementTypeDropDownList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ListsOfValues_EditorTemplates_ElementTypeDropDownList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<long>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            // AutoBind(false) means no request is made until the user opens the list, because
            // there is no parent selection to trigger one. Contains filtering is done on the
            // server, so typed text goes out with each read. ValuePrimitive(true) keeps the bound
            // value a plain EntityId that fits the long model.
            Write(Html.Kendo().DropDownListFor(m => m)
                  .AutoBind(false)
                  .ValuePrimitive(true)
                  .HtmlAttributes(new { @class = "grid-dropdownlist" })
                  .OptionLabel(TranslationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "selectMetadataTypeOrAssociationDefinition", null))

                  .DataTextField("EntityLabelName")
                  .DataValueField("EntityId")
                  .Filter(Kendo.Mvc.UI.FilterType.Contains)
                  .DataSource(dataSource => dataSource
                  .Read(read =>
                  {
                      // No Data handler is attached. Only Kendo's own filter parameters go with
                      // this request, unlike the field and domain reads.
                      read.Action("GetMetadataTypes", "FieldDomainProperties", new { Area = "Administration" });
                  })
                  .ServerFiltering(true))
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
        /// Typed to long to match the page model, so DropDownListFor(m =&gt; m) binds straight to
        /// that value and takes its element name and id from it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<long> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
