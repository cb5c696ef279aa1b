/*
 * Renders the read-only field-values section of a metadata instance. A domain row appears only for
 * an existing instance the user may read, and the shared _FieldValuesReadOnly partial follows with
 * the same model. The domain row has two layouts chosen by FieldValuesInfoEntity. For Metadata the
 * translated label stands alone in one row and DomainLabelName goes in a second row beneath it.
 * Otherwise label and value share one row, with widths picked by ConsultationMode.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_Metadata__MetadataFieldValuesReadOnly), "mvc.1.0.view", "/Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml")]
namespace AspNetCore
{
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"842fc86d102f58fe4cfe242d8f949f10425f6f11", @"/Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Metadata__MetadataFieldValuesReadOnly : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output is written strictly in order. The two Metadata tests inside the rights check must
        /// stay paired so that each opened row is closed.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(303, 355, true);
            // The tooltipRight rules use !important to move the tooltip and its arrow
            // pseudo-element over other styles. The table carries id metadataDomainContainer.
            WriteLiteral("\r\n<style>\r\n    .tooltipRight {\r\n        top: -35px !important;\r\n        left: -10px !important;\r\n    }\r\n\r\n        .tooltipRight:before {\r\n            top: 20px !important;\r\n            left: 15px !important;\r\n        }\r\n</style>\r\n\r\n<div class=\"fieldValuesReader\" id=\"fieldValuesReaderId\">\r\n    <table class=\"tableEdit mb-0\" id=\"metadataDomainContainer\">\r\n");
            EndContext();
#line 21 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
         // Unlike the editor, no edit right is checked. A new instance never shows the domain row,
         // whatever the rights.
         if (!Model.IsNew && Model.Rights.HaveReadRight)
        {

#line default
#line hidden
            BeginContext(758, 44, true);
            WriteLiteral("                <tr class=\"trLine col-12\">\r\n");
            EndContext();
#line 24 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                // For the Metadata entity this row holds only the label cell; the domain value is
                // written in a separate row further down.
                if (Model.FieldValuesInfos.FieldValuesInfoEntity == CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Metadata)
                {

#line default
#line hidden
            BeginContext(942, 123, true);
            WriteLiteral("                        <td class=\"formLabel\">\r\n                            <label class=\"formLabel\" style=\"margin:0 5px;\">");
            EndContext();
            BeginContext(1066, 90, false);
#line 26 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                                                                        Write(TranslationProvider.GetLabel("Generic.Labels", "domain"));

#line default
#line hidden
            EndContext();
            BeginContext(1156, 41, true);
            WriteLiteral("</label>\r\n                        </td>\r\n");
            EndContext();
#line 27 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                }
                else
                {

#line default
#line hidden
            BeginContext(1269, 27, true);
            WriteLiteral("                        <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 1296, "\"", 1403, 2);
            WriteAttributeValue("", 1304, "formLabel", 1304, 9, true);
            // These widths are keyed on ConsultationMode, not on FieldValuesInfoEntity. Gathering
            // mode gives col-3 and col-9, any other mode col-2 and col-10, summing to 12.
            WriteAttributeValue(" ", 1313, Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Gathering ? "col-3" : "col-2", 1314, 89, false);
            EndWriteAttribute();
            BeginContext(1404, 56, true);
            WriteLiteral(">\r\n                            <label class=\"formLabel\">");
            EndContext();
            BeginContext(1461, 90, false);
#line 31 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                                                Write(TranslationProvider.GetLabel("Generic.Labels", "domain"));

#line default
#line hidden
            EndContext();
            BeginContext(1551, 68, true);
            WriteLiteral("</label>\r\n                        </td>\r\n                        <td");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 1619, "\"", 1717, 1);
#line 33 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
WriteAttributeValue("", 1627, Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Gathering ? "col-9" : "col-10", 1627, 90, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1718, 67, true);
            // pre-line keeps line breaks inside DomainLabelName while collapsing runs of spaces.
            // Write HTML-encodes the value.
            WriteLiteral(">\r\n                            <span style=\"white-space: pre-line\">");
            EndContext();
            BeginContext(1786, 31, false);
#line 35 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                                                           Write(Model.DomainLabelName);

#line default
#line hidden
            EndContext();
            BeginContext(1817, 40, true);
            WriteLiteral("</span>\r\n                        </td>\r\n");
            EndContext();
#line 37 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                }

#line default
#line hidden
            BeginContext(1880, 23, true);
            WriteLiteral("                </tr>\r\n");
            EndContext();
#line 39 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                // The same test is repeated here after the first row closes, so in the Metadata
                // layout the domain name sits under its label rather than beside it.
                if (Model.FieldValuesInfos.FieldValuesInfoEntity == CalreVik.Front.BLL.FieldValues.FieldValuesInfoEntityEnum.Metadata)
                {

#line default
#line hidden
            BeginContext(2035, 147, true);
            WriteLiteral("                    <tr>\r\n                        <td class=\"metadataFieldValue\">\r\n                            <span style=\"white-space: pre-line\">");
            EndContext();
            BeginContext(2183, 31, false);
#line 42 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                                                           Write(Model.DomainLabelName);

#line default
#line hidden
            EndContext();
            BeginContext(2214, 67, true);
            WriteLiteral("</span>\r\n                        </td>\r\n                    </tr>\r\n");
            EndContext();
#line 44 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
                }
            
#line default
#line hidden
#line 45 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
             
        }

#line default
#line hidden
            BeginContext(2326, 20, true);
            WriteLiteral("    </table>\r\n\r\n    ");
            EndContext();
            BeginContext(2347, 94, false);
#line 48 "../../Areas/Common/Views/Metadata/_MetadataFieldValuesReadOnly.cshtml"
// The partial is rendered whatever the rights or IsNew, so field values appear even when the
// domain row is hidden.
Write(await Html.PartialAsync("~/Areas/Common/Views/FieldValues/_FieldValuesReadOnly.cshtml", Model));

#line default
#line hidden
            EndContext();
            BeginContext(2441, 8, true);
            WriteLiteral("\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998

        /// <summary>
        /// These properties are filled in before ExecuteAsync runs. TranslationProvider supplies
        /// the domain label, and Html renders the read-only partial.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
