[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Administration_Views_MetadataStructure__FieldAction), "mvc.1.0.view", "/Areas/Administration/Views/MetadataStructure/_FieldAction.cshtml")]
namespace AspNetCore
{
    using Microsoft.AspNetCore.Mvc;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"37fee3e37cf3f0ae607f54288c36542e6e29a610", @"/Areas/Administration/Views/MetadataStructure/_FieldAction.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_MetadataStructure__FieldAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0414
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        #pragma warning restore 0414
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
    #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(176, 106, true);
            WriteLiteral("<script type=\"text/x-kendo-template\" id=\"fieldsActionTemplate\">\r\n    <form method=\"post\" id=\"fieldForm\">\r\n");
            EndContext();
            BeginContext(320, 705, true);
            WriteLiteral(@"        # if(typeof  data.Id !== ""undefined""){#
        <input name=""Id"" hidden=""hidden"" value=""#=data.Id#"" type=""number"" />
        #}#
        # if(typeof  data.FieldCategoryId !== ""undefined""){#
        <input name=""FieldCategoryId"" hidden=""hidden"" value=""#= data.FieldCategoryId#"" type=""number"" />
        #}#

        # if(typeof  data.MetadataTypeId !== ""undefined""){#
        <input name=""MetadataTypeId"" hidden=""hidden"" value=""#= data.MetadataTypeId#"" type=""number"" />
        #}#
        # if(typeof  data.AssociationDefinitionId !== ""undefined""){#
        <input name=""AssociationDefinitionId"" hidden=""hidden"" value=""#= data.AssociationDefinitionId#"" type=""number"" />
        #}#

");
            EndContext();
            BeginContext(1057, 216, true);
            WriteLiteral(@"        <div class=""row"">
            <div class=""col text-danger validator-fields-padding field-validation-valid"">
                <ul class=""errorFieldCreationOrEdit""></ul>
            </div>
        </div>

");
            EndContext();
            BeginContext(1309, 115, true);
            WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-6 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(1425, 110, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "namePlaceHolder", null)));
            EndContext();
            BeginContext(1535, 380, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col"">
                # if(typeof data.InternalName !== ""undefined""){#
                <input name=""InternalName"" type=""text"" value=""#:data.InternalName#"" />
                #} else { #
                <input name=""InternalName"" type=""text"" />
                #}#
            </div>
        </div>

");
            EndContext();
            BeginContext(1960, 115, true);
            WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-6 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(2076, 117, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "descriptionPlaceHolder", null)));
            EndContext();
            BeginContext(2193, 437, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col"">
                # if(typeof data.InternalDescription !== ""undefined""){#
                <textarea rows=""5"" cols=""25"" name=""InternalDescription"">#:data.InternalDescription#</textarea>
                #} else { #
                <textarea rows=""5"" cols=""25"" name=""InternalDescription""></textarea>
                #}#
            </div>
        </div>

");
            EndContext();
            BeginContext(2696, 116, true);
            WriteLiteral("        <div class=\"row \">\r\n            <div class=\"col-6 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(2813, 99, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "type", null)));
            EndContext();
            BeginContext(2912, 199, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col dataTypes"">
            </div>
        </div>
        
        <div id=""valueListNamesContainer"" class=""row""></div>

");
            EndContext();
            BeginContext(3187, 128, true);
            WriteLiteral(@"        <div class=""row"">
            <div class=""col-6 text-left InitialValue"">
                <label>
                    ");
            EndContext();
            BeginContext(3316, 128, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "initialValue", null)));
            EndContext();
            BeginContext(3444, 750, true);
            WriteLiteral(@"
                </label>
            </div>
            
            <div class=""col-3"">
                # if(typeof data.EnableInitialValueUsage !== ""undefined""){#
                <input id=""ckbPrincipal"" name=""EnableInitialValueUsage"" type=""checkbox"" value=""#=data.EnableInitialValueUsage#"" #if(data.EnableInitialValueUsage){#checked#}# />
                <div class=""inputInitialValue"" #if(!data.EnableInitialValueUsage){#style=""display: none;""#}#>
                    <input type=""text"" name=""InitialValue"" value=""#:data.InitialValue#"" />
                </div>
                #} else { #
                <div class=""initialValueForm row""></div>
                #}#
            </div>
        </div>

        <div class=""row"">
");
            EndContext();
            BeginContext(4229, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(4318, 126, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "insertOnly", null)));
            EndContext();
            BeginContext(4444, 471, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3"">
                # if(typeof data.InsertOnly !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""InsertOnly"" type=""checkbox"" value=""#=data.InsertOnly#"" #if(data.InsertOnly){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""InsertOnly"" type=""checkbox"" value=""false"" />
                #}#
            </div>

");
            EndContext();
            BeginContext(4950, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(5039, 124, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "editable", null)));
            EndContext();
            BeginContext(5163, 512, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col"">
                # if(typeof data.IsEditable !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""IsEditable"" type=""checkbox"" value=""#=data.IsEditable#"" #if(data.IsEditable){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""IsEditable"" type=""checkbox"" value=""false"" />
                #}#
            </div>

        </div>
        <div class=""row"">
");
            EndContext();
            BeginContext(5706, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(5795, 127, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isMandatory", null)));
            EndContext();
            BeginContext(5922, 473, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3 "">
                #if(typeof data.IsMandatory !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""IsMandatory"" type=""checkbox"" value=""#=data.IsMandatory#"" #if(data.IsMandatory){#checked#}# />
                #}else{#
                <input class=""checkChangeEditOrNew"" name=""IsMandatory"" type=""checkbox"" value=""false"" />
                #}#
            </div>

");
            EndContext();
            BeginContext(6432, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(6521, 128, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "isTranslated", null)));
            EndContext();
            BeginContext(6649, 518, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col"">
                #if(typeof data.IsTranslated !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""IsTranslated"" type=""checkbox"" value=""#=data.IsTranslated#"" #if(data.IsTranslated){#checked#}# />
                #}else{#
                <input class=""checkChangeEditOrNew"" name=""IsTranslated"" type=""checkbox"" value=""false"" />
                #}#
            </div>

        </div>
        <div class=""row"">
");
            EndContext();
            BeginContext(7201, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(7290, 136, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "IsPartOfCompositeKey", null)));
            EndContext();
            BeginContext(7426, 567, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3 "">
                # if(typeof data.IsPartOfCompositeKey !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""IsPartOfCompositeKey"" type=""checkbox"" value=""#=data.IsPartOfCompositeKey#"" #if(data.IsPartOfCompositeKey){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""IsPartOfCompositeKey"" type=""checkbox"" value=""false"" />
                #}#
            </div>


        </div>
        <div class=""row"">
");
            EndContext();
            BeginContext(8040, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(8129, 138, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "requireExtendedEdition", null)));
            EndContext();
            BeginContext(8267, 532, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3"">
                # if(typeof data.EnableInitialValueUsage !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""RequireExtendedEdition"" type=""checkbox"" value=""#=data.RequireExtendedEdition#"" #if(data.RequireExtendedEdition){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""RequireExtendedEdition"" type=""checkbox"" value=""false"" />
                #}#
            </div>

");
            EndContext();
            BeginContext(8860, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(8949, 129, false);
            Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "displayInList", null)));
            EndContext();
            BeginContext(9078, 548, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3"">
                # if(typeof data.DisplayInList !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""DisplayInList"" type=""checkbox"" value=""#=data.DisplayInList#"" #if(data.DisplayInList){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""DisplayInList"" type=""checkbox"" value=""false"" />
                #}#
            </div>

        </div>

        <div class=""row"" id=""MainLabel"">

");
            EndContext();
            BeginContext(9664, 88, true);
            WriteLiteral("            <div class=\"col-3 text-left\">\r\n                <label>\r\n                    ");
            EndContext();
            BeginContext(9753, 104, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "principal", null)));
            EndContext();
            BeginContext(9857, 492, true);
            WriteLiteral(@"
                </label>
            </div>
            <div class=""col-3"">
                # if(typeof data.IsMainLabel !== ""undefined""){#
                <input class=""checkChangeEditOrNew"" name=""IsMainLabel"" type=""checkbox"" value=""#=data.IsMainLabel#"" #if(data.IsMainLabel){#checked#}# />
                #} else { #
                <input class=""checkChangeEditOrNew"" name=""IsMainLabel"" type=""checkbox"" value=""false"" />
                #}#
            </div>
        </div>

");
            EndContext();
            BeginContext(10396, 243, true);
            WriteLiteral(@"        <div class=""row"">
            <div class=""col-6 text-center"">
                <button type=""button"" class=""saveInJson bt"">
                    <i class=""fas fa-check-circle""></i>
                    <span>
                        ");
            EndContext();
            BeginContext(10640, 106, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "validButton", null)));
            EndContext();
            BeginContext(10746, 284, true);
            WriteLiteral(@"
                    </span>
                </button>
            </div>
            <div class=""col text-center"">
                <button type=""button"" class=""bt bt-cancel"">
                    <i class=""fas fa-times""></i>
                    <span>
                        ");
            EndContext();
            BeginContext(11031, 107, false);
            Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "cancelButton", null)));
            EndContext();
            BeginContext(11138, 203, true);
            WriteLiteral(@"
                    </span>
                </button>
            </div>
        </div>

    </form>

</script>
<script type=""text/javascript"">
    fieldActionEvent.getDataTypeUrl =
        """);
            EndContext();
            BeginContext(11342, 84, false);
            Write(Url.Action("GetAllDataTypesForFields", "DataTypes", new {area = "Administration" }));
            EndContext();
            BeginContext(11426, 320, true);
            WriteLiteral(@""";
    fieldActionEvent.callAjaxDataTypes();

    //change value after checked or not checked in detail or create field
    function checkChangeEditOrNew(e)
    {
        var value = false;
        if (this.checked)
        {
            value = true;
        }
        $(this).val(value);
    }

</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
