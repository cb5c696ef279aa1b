/*
 * Renders one form row per entry of Model.AssociationElements. Each row has a translated label
 * with the element's metadata type label, a Kendo drop-down bound to that element's Ancestry, and
 * hidden inputs that carry the element's identifiers and labels back on submit. ExecuteAsync walks
 * the list by a running index that appears in every model expression. Every input therefore gets
 * an indexed name such as AssociationElements[0].Ancestry, which MVC model binding maps back to
 * the same list position. The drop-downs fetch their options from the GetHierarchies action and
 * are disabled together when Model.DisableAllElements is true.
 */
#pragma checksum "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "40cda7ec8e5b198992fb00c7dcbc41e1eb04650f"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_AssociationCsvImport__AssociationElementsAncestries), "mvc.1.0.view", "/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.UI;
    using CalreVik.Front.BLL.ImportCsvModelService;
#line 1 "Areas/Import/Views/_ViewImports.cshtml"
using CalreVik.BLL.Core.Entities.Globalization;

#line default
#line hidden
#line 2 "Areas/Import/Views/_ViewImports.cshtml"

#line default
#line hidden
    /// <summary>
    /// These attributes pin the class to the exact content of its view source and of the shared
    /// imports file by their SHA1 hashes.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"40cda7ec8e5b198992fb00c7dcbc41e1eb04650f", @"/Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_AssociationCsvImport__AssociationElementsAncestries : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The warning about an async method with no await is switched off around this method
        /// because every write here is synchronous.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write and records the offset and
            // length of the matching span in the view source. The last argument tells whether that
            // span is literal markup or a C# expression.
            BeginContext(193, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   // Row index shared by the loop test and every model expression below. It starts at 0 so that
   // the first element gets the name suffix [0].
   int indexElement = 0; 

#line default
#line hidden
#line 4 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
    // Count is read again before each row. An empty list emits only the leading line break and no
    // rows.
    while (indexElement < Model.AssociationElements.Count)
    { 

#line default
#line hidden
            BeginContext(292, 88, true);
            WriteLiteral("<div class=\"row\">\r\n    <div class=\"col-12 col-md-6 text-right col-form-label\">\r\n        ");
            EndContext();
            BeginContext(381, 201, false);
#line 7 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   // The label text comes from the translation provider under section "Generic.Import", key
   // "metadataAncestry". The lambda only gives the label's for attribute, which points at this
   // row's MetadataTypeId field.
   Write(Html.LabelFor(m => m.AssociationElements[indexElement].Element.MetadataTypeId, TranslationProvider.GetLabel("Generic.Import", "metadataAncestry", null)));

#line default
#line hidden
            EndContext();
            BeginContext(582, 3, true);
            WriteLiteral(" ( ");
            EndContext();
            BeginContext(586, 65, false);
#line 7 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
                                                                                                                                                   // Write HTML-encodes the string, so a metadata type
                                                                                                                                                   // label that contains markup is shown as plain text
                                                                                                                                                   // inside the parentheses.
                                                                                                                                                   Write(Model.AssociationElements[indexElement].Element.MetadataTypeLabel);

#line default
#line hidden
            EndContext();
            BeginContext(651, 70, true);
            WriteLiteral(")\r\n        </div>\r\n        <div class=\"col-12 col-md-6\">\r\n            ");
            EndContext();
            BeginContext(723, 871, false);
#line 9 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
       // The control binds to this row's Ancestry, but its initial value is the element's
       // MetadataTypeId as a string. For example, an id of 12 preselects the item whose Value
       // field is "12". Items use their Text and Value fields. Typed text filters the items whose
       // text contains it. AutoBind(true) makes the list read its data as soon as it is created.
       Write(Html.Kendo().DropDownListFor(m => m.AssociationElements[indexElement].Ancestry).DataTextField("Text").DataValueField("Value").Value(Model.AssociationElements[indexElement].Element.MetadataTypeId.ToString()).Filter(Kendo.Mvc.UI.FilterType.Contains).AutoBind(true)
                    .DataSource(source =>
                    {
                        source.Read(r =>
                        {
                            // The read request goes to the GetHierarchies action of
                            // MetadataTypeHierarchy in the Common area. It passes the row's
                            // current metadata type as previousType and its current Ancestry as
                            // selectOption. Both values are taken once, at render time.
                            r.Action("GetHierarchies", "MetadataTypeHierarchy", new { area = "Common", previousType = Model.AssociationElements[indexElement].Element.MetadataTypeId, selectOption = Model.AssociationElements[indexElement].Ancestry });
                        });
                    })
                    .HtmlAttributes(new { @class = "w-100" }).Enable(!Model.DisableAllElements));

#line default
#line hidden
            EndContext();
            BeginContext(1595, 28, true);
            WriteLiteral("\r\n        </div>\r\n\r\n        ");
            EndContext();
            BeginContext(1624, 67, false);
#line 21 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   // These hidden inputs post back the element data that the row doesn't let the user edit. Each
   // one uses the same indexed name as its model property, so the posted element is rebuilt at the
   // same list position.
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.Id));

#line default
#line hidden
            EndContext();
            BeginContext(1691, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1702, 88, false);
#line 22 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.AssociationDefinitionId));

#line default
#line hidden
            EndContext();
            BeginContext(1790, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1801, 93, false);
#line 23 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.AssociationLinkTerminationId));

#line default
#line hidden
            EndContext();
            BeginContext(1894, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1905, 85, false);
#line 24 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.LinkTerminationLabel));

#line default
#line hidden
            EndContext();
            BeginContext(1990, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(2001, 79, false);
#line 25 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.MetadataTypeId));

#line default
#line hidden
            EndContext();
            BeginContext(2080, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(2091, 82, false);
#line 26 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Element.MetadataTypeLabel));

#line default
#line hidden
            EndContext();
            BeginContext(2173, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(2184, 65, false);
#line 27 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
   Write(Html.HiddenFor(m => m.AssociationElements[indexElement].Ancestry));

#line default
#line hidden
            EndContext();
            BeginContext(2249, 14, true);
            WriteLiteral("\r\n    </div>\r\n");
            EndContext();
#line 29 "Areas/Import/Views/AssociationCsvImport/_AssociationElementsAncestries.cshtml"
      // Moves to the next element. Without this step the while condition would never turn false.
      indexElement++;
    }

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are filled from dependency injection before
        /// ExecuteAsync runs. This one supplies the translated label text used above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// The helper is typed to the page model, which lets LabelFor and HiddenFor take lambdas
        /// over IImportFilesViewModel.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.BLL.ImportCsvModelService.IImportFilesViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
