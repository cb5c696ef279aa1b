#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using global::Microsoft.AspNetCore.Mvc;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute(@"Identifier", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_MetadataInstanceActionImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__MetadataInstanceActionImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "newMetadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "importMetadataInstance", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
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
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<!--<div id=\"listMetadataType\">\r\n    </div>-->\r\n<div id=\"MetadataInstanceDiv\" class=\"page-content-container h-100\">\r\n    <div id=\"page-header-impactAnalysis\" class=\"page-content-row row mt-3 ml-3\">\r\n        <div class=\"col-6 text-left p-0\">\r\n");
            if (Model.IsNew)
            {
                WriteLiteral("                <h1>\r\n                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "feb3f2f6018df437f747e0e98b4007b245960ebf584e1dbb410572ea1495dbd16472", async() => {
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
            }
            else if (Model.ForImport)
            {
                WriteLiteral("                <h1>\r\n                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "feb3f2f6018df437f747e0e98b4007b245960ebf584e1dbb410572ea1495dbd18870", async() => {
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
            }
            WriteLiteral("        </div>\r\n        <div id=\"buttonsActionDiv\" class=\"buttons-action col-6\">\r\n            <!-- #region save metadata -->\r\n");
            if (Model.IsNew)
            {
                 global:: Microsoft.AspNetCore.Html.IHtmlContent saveButtonContent = await global::Microsoft.AspNetCore.Mvc.Rendering.HtmlHelperPartialExtensions.PartialAsync(Html, "~/Areas/Common/Views/Metadata/_MetadataInstanceActionSaveButton.cshtml", CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Impact);
                Write(saveButtonContent);
            }
            else if (Model.ForImport)
            {
                WriteLiteral("                <div class=\"wrapperBtn\" id=\"metadataImportButtonImpactAnalysis\" style=\"visibility:hidden\">\r\n                    <div class=\"icon-btn-light icon-green kendo-button-tooltip\" data-tooltip=\"");
                Write(Html.Translation("Generic.Labels", "validButton"));
                WriteLiteral("\">\r\n                        <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-check-circle iconLg\"></i></span>\r\n                    </div>\r\n                </div>\r\n");
            }
            WriteLiteral("\r\n            <div class=\"wrapperBtn\" id=\"metadataCancelButtonImpactAnalysis\" style=\"visibility:hidden\">\r\n                <div class=\"icon-btn-light icon-orange kendo-button-tooltip\" data-tooltip=\"");
            Write(Html.Translation("Generic.Labels", "cancelButton"));
            WriteLiteral("\">\r\n                    <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-undo iconLg\"></i></span>\r\n                </div>\r\n            </div>\r\n\r\n            <!-- #endregion save metadata -->\r\n            <!-- #endregion -->\r\n\r\n            <div class=\"wrapperBtn\" id=\"metadataCloseButtonImpactAnalysis\">\r\n                <div class=\"icon-btn-light kendo-button-tooltip\" data-tooltip=\"");
            Write(Html.Translation("Generic.Labels", "closeButton"));
            WriteLiteral("\">\r\n                    <span class=\"d-flex align-items-center justify-content-center\"><i class=\"far fa-times iconLg\"></i></span>\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n        <div class=\"col-12  pl-0\">\r\n            ");
             global:: Microsoft.AspNetCore.Html.IHtmlContent domainListContent = await global::Microsoft.AspNetCore.Mvc.Rendering.HtmlHelperPartialExtensions.PartialAsync(Html, "~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_DomainListImpactAnalysis.cshtml", Model.DomainModel);
            Write(domainListContent);
            WriteLiteral(@"

            <div id=""MetadataTypeForSelection""></div>
        </div>
    </div>
    <div id=""container"" class=""col-12 mt-1 px-0 flex-fill"">
        <div id=""MetadataInstance""");
            BeginWriteAttribute("class", " class=\"", 3209, "\"", 3256, 2);
            WriteAttributeValue(" ", 3217, "h-100", 3218, 6, true);
            WriteAttributeValue(" ", 3223, Model.ForImport ? "ml-3" : "", 3224, 32, false);
            EndWriteAttribute();
            WriteLiteral(@"></div>
    </div>
</div>

<script type=""text/javascript"">


    $(document).ready(function () {
        hideSpinner();

        metadataTypeSelected = null;

        lockSaveImpactAnalysis = false;

        $('#metadataImportButtonImpactAnalysis').click(function () {
            var selectedMetadataInstance = $('#MetadataInstanceDropDown').data(""kendoDropDownList"").value();
            var parameters = {
                ""metadataInstanceId"": selectedMetadataInstance

            };
            $.ajax({
                url: '");
            Write(Url.Action("GetMetadataInstanceToImport", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));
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
                            IsTechnologyPicture: data.IsTechnologyPicture,
                            TechnologyId: data.TechnologyId,
                            Abbreviation: data.Abbreviation,
                    ");
            WriteLiteral(@"        ColorStateWorkflow: data.ColorWorkflow,
                            ColorBackPicture: data.ColorBackPicture,
                            LabelToolTip: data.LabelToolTip,
                            IsPersonalData: data.IsPersonalData,
                            IsKpiData: data.IsKpiData,
                            IsReferenceData: data.IsReferenceData,
                            RankingIcon: data.RankingIcon,
                            RankingLabel: data.RankingLabel,
                            RankingDisplayOrder: data.RankingDisplayOrder,
                            DomainId: data.IdDomain.toString(),
                            DataQuality: data.DataQualityPicture,
                            MetadataPrevious: data.MetadataBefore,
                            MetadataAfter: data.MetadataAfter,
                            LabelStateWorkflow: data.LabelStateWorkflow,
                            LabelWorkflow: data.LabelWorkflow,
                            IsFinalState: data.IsFina");
            WriteLiteral(@"lStateWorkflow,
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
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "addSuccess"));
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
            Write(Html.Translation("UI.AdvancedModule.MetadataInstanceAction", "addError"));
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
            Write(Json.Serialize(Model.MetadataTypeIdsSelectable));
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
            Write(Url.Action("MetadataTypeList", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));
            WriteLiteral(@""",
                data: parameters,
                    success: function (data) {
                        $('#MetadataTypeForSelection').html(data);
                    },
                    error: function () {
                        console.log(""error"");
                    }
            });

    }


    function refreshCreateInstance() {
        var url = """";
        if (");
            Write(Model.ForImport.ToString().ToLower());
            WriteLiteral(" == true) {\r\n            url = \'");
            Write(Url.Action("MetadataInstanceImport", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));
            WriteLiteral("\';\r\n        }\r\n        else if (");
            Write(Model.IsNew.ToString().ToLower());
            WriteLiteral(" == true) {\r\n            url = \'");
            Write(Url.Action("MetadataInstanceCreate", "ImpactAnalysisMetadata", new { area = "ImpactAnalysis" }));
            WriteLiteral("\';\r\n        }\r\n        showSpinner();\r\n\r\n        var serializedMetadataTypeIds = ");
            Write(Json.Serialize(Model.MetadataTypeIdsSelectable));
            WriteLiteral(";\r\n        var serializedDomainIds = ");
            Write(Json.Serialize(Model.DomainModel.DomainsIdsSelectable));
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
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.MetadataInstanceActionImpactAnalysisViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
