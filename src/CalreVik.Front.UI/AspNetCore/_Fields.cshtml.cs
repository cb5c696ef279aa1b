#pragma checksum "/Areas/Administration/Views/MetadataStructure/_Fields.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "be87f2fc88162c1cf7e8fbbdf78278b83b249b23"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_MetadataStructure__Fields), "mvc.1.0.view", "/Areas/Administration/Views/MetadataStructure/_Fields.cshtml")]
namespace AspNetCore {
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"be87f2fc88162c1cf7e8fbbdf78278b83b249b23", @"/Areas/Administration/Views/MetadataStructure/_Fields.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_MetadataStructure__Fields : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            BeginContext(184, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(252, 189, true);
            WriteLiteral("<script type=\"text/x-kendo-template\" id=\"fieldsTemplate\">\r\n    #for (var i = 0; i < data.length; i++){#\r\n    #var categorystructure = data[i];#\r\n \r\n    <fieldset class=\"scheduler-border\">\r\n");
            EndContext();
            BeginContext(502, 237, true);
            WriteLiteral(@"        <div class=""buttons-action"">
            <button class=""fieldCreate"" data-fieldcategoryid=""#=categorystructure.FieldCategory.Id#"">
                <i class=""fas fa-plus-circle""></i>
                <span>
                    ");
            EndContext();
            BeginContext(740, 104, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "addButton", null)));
            EndContext();
            BeginContext(844, 273, true);
            WriteLiteral(@"
                </span>
            </button>
            <button class=""confirmDeleteField"" data-fieldCategoryId=""#=categorystructure.FieldCategory.Id#"" disable=""disabled"">
                <i class=""fas fa-trash-alt""></i>
                <span>
                    ");
            EndContext();
            BeginContext(1118, 107, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "deleteButton", null)));
            EndContext();
            BeginContext(1225, 416, true);
            WriteLiteral(@"
                </span>
            </button>
        </div>

        <h5>#: categorystructure.FieldCategory.InternalName #</h5>

        <ul class=""category text-center"" data-CategoryId=""#=categorystructure.FieldCategory.Id#"">

            <li class=""headerField"">
                <div class=""row"">
                    <div class=""select paddingField col-12 col-md-6 col-lg-1"">
                        ");
            EndContext();
            BeginContext(1642, 104, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "selection", null)));
            EndContext();
            BeginContext(1746, 134, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"detail paddingField col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(1881, 107, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "labelDetails", null)));
            EndContext();
            BeginContext(1988, 127, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(2116, 110, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder", null)));
            EndContext();
            BeginContext(2226, 106, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField col\">\r\n                        ");
            EndContext();
            BeginContext(2333, 117, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder", null)));
            EndContext();
            BeginContext(2450, 127, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(2578, 99, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "type", null)));
            EndContext();
            BeginContext(2677, 127, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(2805, 104, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "principal", null)));
            EndContext();
            BeginContext(2909, 127, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(3037, 109, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "identification", null)));
            EndContext();
            BeginContext(3146, 30, true);
            WriteLiteral("\r\n                    </div>\r\n");
            EndContext();
            BeginContext(4268, 115, true);
            WriteLiteral("                    <div class=\"col-1 paddingField isMandatory col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(4384, 127, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isMandatory", null)));
            EndContext();
            BeginContext(4511, 150, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField requireExtendedEdition col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(4662, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "requireExtendedEdition", null)));
            EndContext();
            BeginContext(4800, 141, true);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"paddingField displayInList col-12 col-md-6 col-lg-1\">\r\n                        ");
            EndContext();
            BeginContext(4942, 129, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInList", null)));
            EndContext();
            BeginContext(5071, 2081, true);
            WriteLiteral(@"
                    </div>
                </div>
            </li>

            #for (var y = 0; y < categorystructure.Fields.length; y++){
            var field = categorystructure.Fields[y];
            if(field.InDeletion){
            continue;
            }
            #

            <li class=""field"" draggable=""true"" data-internalname=""#: field.InternalName#"" data-id=""#:field.Id#"">
                <div class=""row"">
                    <div class=""select paddingField col-12 col-md-6 col-lg-1"">
                        <input type=""checkbox"" />
                    </div>
                    <div class=""detailField paddingField col-12 col-md-6 col-lg-1"" data-internalname=""#:field.InternalName#"">
                        <i class=""fa fa-eye""></i>
                    </div>
                    <div class=""paddingField col-12 col-md-6 col-lg-1"">
                        #: field.InternalName #
                    </div>
                    <div class=""paddingField col"">
                ");
            WriteLiteral(@"        #: field.InternalDescription#
                    </div>
                    <div class=""paddingField col-12 col-md-6 col-lg-1"">
                        #:field.DataType.Label #
                    </div>
                    <div class=""paddingField col-12 col-md-6 col-lg-1"" data-name=""IsMainLabel"">
                        #console.log(field)#
                        <input type=""checkbox"" value=""#=field.IsMainLabel#""
                               #if(field.IsMainLabel){#checked#}# 
                               #if(field.DataType.InternalName == ""Boolean"" ||
                                    field.DataType.InternalName == ""Date"" ||
                                    field.DataType.InternalName == ""DateTime"" ){#disabled#}# />
                    </div>
                    <div class=""paddingField col-12 col-md-6 col-lg-1"" data-name=""IsPartOfCompositeKey"">
                        <input type=""checkbox"" value=""#= field.IsPartOfCompositeKey#"" #if(field.IsPartOfCompositeKey){#checked#}#");
            WriteLiteral(" />\r\n                    </div>\r\n");
            EndContext();
            BeginContext(8152, 974, true);
            WriteLiteral("                    <div class=\"paddingField isMandatory col-12 col-md-6 col-lg-1 checkAction\" data-name=\"IsMandatory\">\r\n                        <input type=\"checkbox\" value=\"#= field.IsMandatory #\" #if(field.IsMandatory){#checked#}# />\r\n                    </div>\r\n                    <div class=\"paddingField requireExtendedEdition col-12 col-md-6 col-lg-1 checkAction\" data-name=\"RequireExtendedEdition\">\r\n                        <input type=\"checkbox\" value=\"#= field.RequireExtendedEdition #\" #if(field.RequireExtendedEdition){#checked#}# />\r\n                    </div>\r\n                    <div class=\"paddingField displayInList col-12 col-md-6 col-lg-1 checkAction\" data-name=\"DisplayInList\">\r\n                        <input type=\"checkbox\" value=\"#= field.DisplayInList #\" #if(field.DisplayInList){#checked#}# />\r\n                    </div>\r\n                </div>\r\n            </li>\r\n            #}#\r\n\r\n        </ul>\r\n\r\n    </fieldset>\r\n\r\n    #}#\r\n\r\n\r\n</script>\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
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
