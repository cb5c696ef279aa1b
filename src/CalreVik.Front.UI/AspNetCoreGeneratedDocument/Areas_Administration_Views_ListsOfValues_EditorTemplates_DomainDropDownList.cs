/*
 * Renders an editor for the current model value as a Kendo drop-down list whose options come from
 * the GetDomains action of the FieldDomainProperties controller in the Administration area. The
 * list is linked to an element with id FieldId through CascadeFrom, so its contents follow the
 * choice made there. Each read also carries whatever the page's client-side function filterDomains
 * returns. Items show EntityLabelName and bind EntityId, and the option label is a translated
 * prompt from the injected translation provider.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_ListsOfValues_EditorTemplates_DomainDropDownList), "mvc.1.0.view", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/DomainDropDownList.cshtml")]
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/ListsOfValues/EditorTemplates/DomainDropDownList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_ListsOfValues_EditorTemplates_DomainDropDownList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes two newlines and then the widget markup. Nothing is awaited, so the method
        /// finishes synchronously, and warning 1998 is silenced around it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            // AutoBind(false) holds off the first read until the list is opened or the cascade
            // triggers it. ValuePrimitive(true) makes the bound value the bare EntityId rather
            // than the whole item object. Contains filtering runs on the server, so typed text is
            // sent with the read instead of being matched only against items already loaded.
            Write(Html.Kendo().DropDownListFor(m => m)
                  .AutoBind(false)
                  .ValuePrimitive(true)
                  .HtmlAttributes(new { @class = "grid-dropdownlist" })
                  .OptionLabel(TranslationProvider.GetLabel("UI.Administration.ListsOfValuesAction", "selectDomain", null))
                  .DataTextField("EntityLabelName")
                  .DataValueField("EntityId")
                  .Filter(Kendo.Mvc.UI.FilterType.Contains)
                  .DataSource(dataSource => dataSource
                  .Read(read =>
                  {
                      // Data names a JavaScript function that the page is expected to define. The
                      // object it returns is merged into the GetDomains request parameters.
                      read.Action("GetDomains", "FieldDomainProperties", new { Area = "Administration" }).Data("filterDomains");
                  })
                  .ServerFiltering(true))
      .CascadeFrom("FieldId")
    );
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected when the page is activated, and used here only to look up the option label by
        /// its group and key.
        /// </summary>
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
