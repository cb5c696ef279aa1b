#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceActionImpactAnalysis), "mvc.1.0.view", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceActionImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
#nullable restore
#line 1 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceActionImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceActionImpactAnalysis : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "newMetadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "importMetadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null!;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer = null!;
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<!--<div id=\"listMetadataType\">\r\n    </div>-->\r\n<div id=\"MetadataInstanceDiv\" style=\"height:85%\">\r\n    <div id=\"page-header-impactAnalysis\" class=\"row mt-3 ml-3\">\r\n        <div class=\"col-6 text-left p-0\">\r\n");
#nullable restore
#line 8 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
             if (Model.IsNew)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <h1>\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d54f051c4d640381d45c890c865bcdb26331710d5ff9d4b59455b283c0ca92e96429", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n");
#nullable restore
#line 12 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
            }
            else if (Model.ForImport)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <h1>\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d54f051c4d640381d45c890c865bcdb26331710d5ff9d4b59455b283c0ca92e98827", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("UI.AdvancedModule.ImpactAnalysis");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </h1>\r\n");
#nullable restore
#line 16 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"        </div>
        <div id=""buttonsActionDiv"" class=""buttons-action col-6"">
            <!-- #region save metadata -->
");
#nullable restore
#line 21 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
            if (Model.IsNew)
            {

#line default
#line hidden
#nullable disable
                Write(await Html.PartialAsync("~/Areas/Common/Views/Metadata/_MetadataInstanceActionSaveButton.cshtml", global::CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis));
#nullable restore
#line 23 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
            }
            else if (Model.ForImport)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div class=\"wrapperBtn\" id=\"metadataImportButtonImpactAnalysis\" style=\"visibility:hidden\">\r\n                    <div class=\"iconBtn-green\">\r\n                        <div class=\"tooltipText\">");
#nullable restore
#line 28 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                                            Write(Html.Translation("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                        <span><i class=\"fas fa-check-circle\"></i></span>\r\n                    </div>\r\n                </div>\r\n");
#nullable restore
#line 32 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            <div class=\"wrapperBtn\" id=\"metadataCancelButtonImpactAnalysis\" style=\"visibility:hidden\">\r\n                <div class=\"iconBtn-orange\">\r\n                    <div class=\"tooltipText\">");
#nullable restore
#line 36 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                                        Write(Html.Translation("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-undo\"></i></span>\r\n                </div>\r\n            </div>\r\n\r\n            <!-- #endregion save metadata -->\r\n            <!-- #endregion -->\r\n\r\n            <div class=\"wrapperBtn\" id=\"metadataCloseButtonImpactAnalysis\">\r\n                <div class=\"iconBtn-red\">\r\n                    <div class=\"tooltipText\">");
#nullable restore
#line 46 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                                        Write(Html.Translation("Generic.Labels", "closeButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                    <span><i class=\"fas fa-times\"></i></span>\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n        <div class=\"col-12  pl-0\">\r\n            ");
#nullable restore
#line 53 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
       Write(await Html.PartialAsync("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_DomainListImpactAnalysis.cshtml", Model.DomainModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n            <div id=\"MetadataTypeForSelection\"></div>\r\n        </div>\r\n    </div>\r\n    <div id=\"container\"");
            BeginWriteAttribute("class", " class=\"", 2935, "\"", 2991, 3);
            WriteAttributeValue("", 2943, "col-12", 2943, 6, true);
            WriteAttributeValue(" ", 2949, "mt-1", 2950, 5, true);
#nullable restore
#line 57 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
WriteAttributeValue(" ", 2954, Model.ForImport? "px-0" : "px-1", 2955, 36, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n        <div id=\"MetadataInstance\"");
            BeginWriteAttribute("class", " class=\"", 3029, "\"", 3069, 1);
#nullable restore
#line 58 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
WriteAttributeValue("", 3037, Model.ForImport ? "ml-3" : "", 3037, 32, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\r\n    $(document).ready(function () {\r\n        hideSpinner();\r\n\r\n        metadataTypeSelected = null;\r\n\r\n        lockSaveImpactAnalysis = false;\r\n\r\n        $(\'#metadataImportButtonImpactAnalysis\').click(function () {\r\n            var selectedMetadataInstance = $(\'#MetadataInstanceDropDown\').data(\"kendoDropDownList\").value();\r\n            var parameters = {\r\n                \"metadataInstanceId\": selectedMetadataInstance\r\n\r\n            };\r\n            $.ajax({\r\n                url: \'");
#nullable restore
#line 80 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                 Write(Url.Action("GetMetadataInstanceToImport", "ImpactAnalysisMetadata",new {area="ImpactAnalysis"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                type: 'POST',
                data: parameters,
                success: function (data) {
                    if (data.IdMetadataInstance != null) {

                        //var colorWorkFlow = (data.MetadataInstance.State != null) ? data.MetadataInstance.State.DisplayColor : """";
                        //var tooltip = (data.MetadataInstance.State != null) ? data.MainLabel + "" ("" + data.MetadataInstance.State.InternalName + "")"" : data.MainLabel;
                        var newNode = {
                            Id: ""M"" + data.IdMetadataInstance,
                            MetadataTypeId: data.IdMetadataType.toString(),
                            Label: data.Label,
                            Color: data.Color,
                            Icon: data.Icon,
                            ColorStateWorkflow: data.ColorWorkflow,
                            LabelToolTip: data.LabelToolTip,
                            IsPersonalData: data.IsPersonalData,
                            IsKpiData: data.IsKpiData,
                            IsReferenceData: data.IsReferenceData,
                            DomainId: data.IdDomain.toString(),
                            DataQuality: data.DataQualityPicture,
                            MetadataPrevious: data.MetadataBefore,
                            MetadataAfter: data.MetadataAfter,
                            LabelStateWorkflow: data.LabelStateWorkflow,
                            LabelWorkflow: data.LabelWorkflow,
                            IsFinalState: data.IsFinalStateWorkflow,
                            IsStartState: data.IsStartStateWorkflow,
                            SearchDirection: 0,
                            UrlProvider: data.UrlProvider
                        };
                        addNodeToDiagram(newNode, true);
                        refreshLegend();

                        UpdateExpandPossibilityForEachNode();
                            closePropertiesView();
                            loadNotification(
                                [
                                    {
                                        NameEntity: """",
                                        Message: '");
#nullable restore
#line 129 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                                             Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction","addSuccess"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                                        Type: ""success""
                                    }
                                ]
                            );
                        }
                    },
                    error: function () {

                        loadNotification(
                            [
                                {
                                    NameEntity: """",
                                    Message: '");
#nullable restore
#line 144 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                                         Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction","addError"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"',
                                    Type: ""error""
                                }
                            ]
                        );
                    }

                })

            editPropertiesView = false;
            closePropertiesView();
        });

        $('#metadataCancelButtonImpactAnalysis').click(function () {
            refreshCreateInstance();
        });

        $('#metadataCloseButtonImpactAnalysis').click(function () {
            editPropertiesView = false;
            closePropertiesView();
        });


    });


    function DefineMetadataTypeContext(isNew, forImport, domainId) {

        var serializedMetadataTypeIds = ");
#nullable restore
#line 175 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
Write(Json.Serialize(Model.MetadataTypeIdsSelectable));

#line default
#line hidden
#nullable disable
            WriteLiteral(@";

        var parameters = {
            ""isNew"": isNew,
            ""forImport"": forImport,
            ""domainId"": domainId,
            ""metadataTypeIds"": JSON.stringify(serializedMetadataTypeIds)
            };

            $.ajax({
                cache: false,
                type: ""POST"",
                url: """);
#nullable restore
#line 188 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
                 Write(Url.Action("MetadataTypeList", "ImpactAnalysisMetadata",new {area="ImpactAnalysis"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                data: parameters,\r\n                    success: function (data) {\r\n                        $(\'#MetadataTypeForSelection\').html(data);\r\n                    },\r\n                    error: function () {\r\n                        console.log(\"error\");\r\n                    }\r\n            });\r\n\r\n    }\r\n\r\n\r\n    function refreshCreateInstance() {\r\n        var url = \"\";\r\n        if (");
#nullable restore
#line 206 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
      Write(Model.ForImport.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral(" == true) {\r\n            url = \'");
#nullable restore
#line 207 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
             Write(Url.Action("MetadataInstanceImport", "ImpactAnalysisMetadata",new {area="ImpactAnalysis"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n        }\r\n        else if (");
#nullable restore
#line 209 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
           Write(Model.IsNew.ToString().ToLower());

#line default
#line hidden
#nullable disable
            WriteLiteral(" == true) {\r\n            url = \'");
#nullable restore
#line 210 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
             Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata",new {area="ImpactAnalysis"}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
        }
        showSpinner();

        var serializedMetadataTypeIds = ");
#nullable restore
#line 213 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
Write(Json.Serialize(Model.MetadataTypeIdsSelectable));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n        var serializedDomainIds = ");
#nullable restore
#line 214 "C:\_work\S55Lancelot6Refonte\AdvancedModule\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_MetadataInstanceActionImpactAnalysis.cshtml"
Write(Json.Serialize(Model.DomainModel.DomainsIdsSelectable));

#line default
#line hidden
#nullable disable
            WriteLiteral(@";

        var parameters = {
            ""domainIds"": JSON.stringify(serializedDomainIds),
            ""metadataTypeIds"": JSON.stringify(serializedMetadataTypeIds)
        };

        $.ajax({
                cache: false,
                type: ""POST"",
                url: url,
                data: parameters,
                    success: function (data) {
                        $('#MetadataInstanceDiv').html(data);
                        hideSpinner();
                    },
            error: function () {
                hideSpinner();
                    }
            })
    }




</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
