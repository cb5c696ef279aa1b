#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Views_Shared_Popins__MetadataTypeSelection), "mvc.1.0.view", "/Views/Shared/Popins/_MetadataTypeSelection.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#nullable restore
#line 1 "D:\telerik\UI\Views\_ViewImports.cshtml"
using System.Data.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\telerik\UI\Views\_ViewImports.cshtml"
using System.Linq;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "D:\telerik\UI\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "D:\telerik\UI\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "D:\telerik\UI\Views\_ViewImports.cshtml"
using CalreVik.BLL.Core.Services.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
using CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
using System.Collections.Generic;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Shared/Popins/_MetadataTypeSelection.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Shared_Popins__MetadataTypeSelection : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.MetaModel.MetaModelViewModel>
    #nullable disable
    {
        #line hidden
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.MetaModel.MetaModelViewModel> Html { get; private set; }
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
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "15c3d6aa145f92c6d3c5d45adfcbc22aee721963a64df5d56db79b19692b2c1c6815", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "15c3d6aa145f92c6d3c5d45adfcbc22aee721963a64df5d56db79b19692b2c1c7878", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n<div class=\"page-detail\" id=\"page-header\">\r\n    <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n        <div class=\"col-12 px-0\">\r\n            <h1>\r\n                <i class=\"fas fa-map-signs mr-2\"></i>");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "15c3d6aa145f92c6d3c5d45adfcbc22aee721963a64df5d56db79b19692b2c1c9171", async() => {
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
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </h1>\r\n        </div>\r\n    </div>\r\n</div>\r\n    <div class=\"col-12 px-0 gridContainer\" id=\"metadataTypeSelectionContent\">\r\n        <div class=\"row \">\r\n");
#nullable restore
#line 25 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
             List<MetadataCategoryForMetaModelViewModel> column1 = new List<MetadataCategoryForMetaModelViewModel>();
            List<MetadataCategoryForMetaModelViewModel> column2 = new List<MetadataCategoryForMetaModelViewModel>();
            List<MetadataCategoryForMetaModelViewModel> column3 = new List<MetadataCategoryForMetaModelViewModel>();
            for (int i = 0; i < Model.MetadataCategories.Count; i++)
            {
                var metadataCategory = Model.MetadataCategories[i];
                if ((i+1) % 3 == 0 && Model.MetadataCategories[i].MetadataTypes.Any())
                {
                    column3.Add(metadataCategory);
                }
                if ((i+1 )% 3 == 1 && Model.MetadataCategories[i].MetadataTypes.Any())
                {
                    column1.Add(metadataCategory);
                }
                if ((i+1) % 3 == 2 && Model.MetadataCategories[i].MetadataTypes.Any())
                {
                    column2.Add(metadataCategory);
                }
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div class=\"col-4\">\r\n                ");
#nullable restore
#line 44 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
           Write(await Html.PartialAsync("~/Views/Shared/Popins/_MedataTypeSelectionAnalyseImpact.cshtml", column1));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n            <div class=\"col-4\">\r\n                ");
#nullable restore
#line 47 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
           Write(await Html.PartialAsync("~/Views/Shared/Popins/_MedataTypeSelectionAnalyseImpact.cshtml", column2));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n            <div class=\"col-4\">\r\n                ");
#nullable restore
#line 50 "D:\telerik\UI\Views\Shared\Popins\_MetadataTypeSelection.cshtml"
           Write(await Html.PartialAsync("~/Views/Shared/Popins/_MedataTypeSelectionAnalyseImpact.cshtml", column3));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"col-12 text-center\">\r\n\r\n        <button class=\"main-theme-bg-action-button\" id=\"confirmMetadataTypeSelection\">\r\n                    <i class=\"fas fa-check-circle\"></i>\r\n                    <span>\r\n                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "15c3d6aa145f92c6d3c5d45adfcbc22aee721963a64df5d56db79b19692b2c1c14423", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral(@"
                    </span>
            </button>

            <button class=""cancelActionBtn "" id=""cancelMetadataTypeSelection"">
                    <i class=""fas fa-times""></i>
                    <span>
                        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "15c3d6aa145f92c6d3c5d45adfcbc22aee721963a64df5d56db79b19692b2c1c16615", async() => {
                return;
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_4.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    </span>\r\n            </button>\r\n        </div>\r\n    </div>\r\n\r\n    <script>\r\n\r\n    $(document)\r\n        .ready(function ()\r\n        {\r\n            var windowSelectMetadataType = $(\'#SelectMetadata\').data(\"kendoWindow\");\r\n            $(window).resize(function () {\r\n                DefineHeightContent(\'#metadataTypeSelection\', \'#metadataTypeSelectionContent\');\r\n            })\r\n            $(\".card .fa-angle-down\").on(\"click\", function () {\r\n\r\n                $(this).toggleClass(\".fa-angle-down\").toggleClass(\"fa-angle-up\");\r\n            })\r\n\r\n\r\n            // On validation\r\n            $(\'#SelectMetadataType\')\r\n                .on(\"click\",\r\n                    function ()\r\n                    {\r\n                        var metadataTypeSelected = [];\r\n                        // We retrieve the metadata type selected\r\n                        $(\".metadataType\").each(function()\r\n                        {\r\n                            if (this.checked)\r\n                            {\r\n             ");
            WriteLiteral("                   metadataTypeSelected.push(this.id);\r\n                            }\r\n                        });\r\n                        var metadataTypeIds = {\r\n                            \"metadataTypeIds\": metadataTypeSelected\r\n                        }\r\n\r\n                        $.ajax({\r\n                            type: \"POST\",\r\n                            url: \"");
            Write(Url.Action("GetRestrictNodesAndLinksDataTelerik", "MetaModel", new { area = "Administration" }));
            WriteLiteral("\",\r\n                            data: metadataTypeIds,\r\n                            dataType: \"json\",\r\n                            success: function(data)\r\n                            {\r\n                                var dataStringified = JSON.stringify(data);\r\n                                var jsonParse = jQuery.parseJSON(dataStringified);\r\n                                // Retrieves the node definition part\r\n                                jsonDataSource = jsonParse.nodes;\r\n\r\n                                // Retrieves the link definition part\r\n                                jsonConnectionDataSource = jsonParse.links;\r\n\r\n                                // Init the graph\r\n                                initGraph();\r\n\r\n                                // Remove the toolBar\r\n                                var diagram = $(\"#diagram\").data(\"kendoDiagram\");\r\n\r\n                                // We replace the legend\r\n                                diagram.shapes[0].position(new kendo.dataviz.diagram.Poin");
            WriteLiteral("t(50, 1200));\r\n\r\n                                // This event allows you to create an alert with the name of the selected node on a double click\r\n                                document.getElementById(\"diagram\").addEventListener(\"dblclick\",\r\n                                    function()\r\n                                    {\r\n                                        for (var i = 0; i < diagram.shapes.length; i++)\r\n                                        {\r\n                                            if (diagram.shapes[i].isSelected)\r\n                                            {\r\n                                                var node = diagram.shapes[i];\r\n                                                showElementSummary(node);\r\n                                            }\r\n                                        }\r\n                                    });\r\n\r\n                                // To navigate through the graph, use the directional arrows\r\n                                document.onkeydown = f");
            WriteLiteral(@"unction(e)
                                {
                                    if (e.keyCode == 40)
                                    {
                                        scroll(diagram, ""y"", -1);
                                    }
                                    if (e.keyCode == 37)
                                    {
                                        scroll(diagram, ""x"", -1);
                                    }
                                    if (e.keyCode == 39)
                                    {
                                        scroll(diagram, ""x"", 1);
                                    }
                                    if (e.keyCode == 38)
                                    {
                                        scroll(diagram, ""y"", 1);
                                    }
                                };
                                windowSelectMetadataType.close();
                            },
                            erro");
            WriteLiteral(@"r: function(result, status, error)
                            {
                                windowSelectMetadataType.close();
                            }
                        });
                    });

            $(""#CancelSelectMetadataType"")
                .on(""click"",
                    function ()
                    {
                        windowSelectMetadataType.close($('#AddDomainGroupsWindow'));
                    });


            // CheckBox management
            $("".metadataCategory"")
                .on(""change"",
                    function (e)
                    {
                        var checkedMetadataCategory = this.checked;
                        var parents = $(this).parents("".card"");
                        console.log(parents);
                        parents.find(""input[type=checkbox]"")
                            .each(function (e)
                            {
                                // If a checkBox is disabled, we can't chang");
            WriteLiteral(@"e is value
                                if (!this.disabled)
                                {
                                    this.checked = checkedMetadataCategory;
                                }
                            });
                    });
            $("".metadataType"")
                .on(""change"",
                    function(e)
                    {
                        var listMetadataCategories = $(this).parents("".card"");
                        console.log(listMetadataCategories);
                        var listMetadataTypes = listMetadataCategories.find("".metadataType"");
                        var countApplicationFeatureChecked = 0;
                        listMetadataTypes.each(function()
                        {
                            if (this.checked)
                            {
                                countApplicationFeatureChecked++;
                            }
                        });
                        if (listMetadataTy");
            WriteLiteral("pes.length == countApplicationFeatureChecked)\r\n                        {\r\n                            listMetadataCategories.find(\".metadataCategory\")[0].checked = true;\r\n                        }\r\n                        else\r\n                        {\r\n                            listMetadataCategories.find(\".metadataCategory\")[0].checked = false;\r\n                        }\r\n                    });\r\n\r\n\r\n                var url = \"");
            Write(Url.Action("GetRestrictNodesAndLinksDataTelerik", "MetaModel", new { area = "Administration" }));
            WriteLiteral("\";\r\n                initButtonForMetaModel(url);\r\n\r\n        }\r\n    );\r\n\r\n    /**\r\n     * Split the label into several lines if it is too long\r\n     * param label\r\n     */\r\n    function getMultiLinesLabel(label)\r\n    {\r\n        var splitedText = splitLabel(label, 40);\r\n        var result = \"\";\r\n        for (var i = 0; i < splitedText.length; i++)\r\n        {\r\n            result += splitedText[i];\r\n        }\r\n        return result;\r\n    }\r\n\r\n    // Initialize the graph with the structure, Datasources, interactions\r\n    function initGraph()\r\n    {\r\n        $(\"#diagram\").kendoDiagram({\r\n\r\n            // The source defining the nodes\r\n            dataSource: {\r\n                schema: {\r\n                    model: {\r\n                        id: \"id\",\r\n                        fields: {\r\n                            id: { from: \"Id\", editable: false }\r\n                        }\r\n                    }\r\n                },\r\n                data: jsonDataSource\r\n            },\r\n\r\n            // The source defining the lin");
            WriteLiteral("ks\r\n            connectionsDataSource: {\r\n                data: jsonConnectionDataSource\r\n            },\r\n\r\n            // Define the interactions with the graph\r\n            editable: {\r\n                remove: false,\r\n                tools: false\r\n            },\r\n\r\n            // Define the type of graph (\"tree\": by default, \"layered\" or \"force\").\r\n            // The subtype defines the orientation of the graph and is usable for both types(\"down\": by default , \"up\", \"left\", \"right\").\r\n            layout: {\r\n                type: \"tree\",\r\n                subtype: \"right\",\r\n\r\n                // The number of times that all the forces in the diagram are being calculated and balanced. (300 iterations recommended for a 100 node diagram)\r\n                iterations: 1000\r\n            },\r\n            zoom: 0.5,\r\n\r\n            // Define the default node structure\r\n            shapeDefaults: {\r\n                editable: {\r\n                    drag: true,\r\n                    rotateClockwise: false,\r\n                ");
            WriteLiteral("    rotateAnticlockwise: false,\r\n                    connect: false,\r\n                    remove: false,\r\n                    tools: false\r\n                },\r\n                visual: visualTemplate\r\n            },\r\n\r\n            // Define the default link structure\r\n            connectionDefaults: {\r\n                type: \"cascading\",\r\n                editable: {\r\n                    drag: false,\r\n                    remove: false,\r\n                    tools: false\r\n                },\r\n                //fromConnector: \"right\", // Fixes the links on the defined input connector (Valid values are \"top\",\"right\",\"bottom\" and \"left\")\r\n                //toConnector: \"left\",    // Fixes the links on the defined output connector\r\n                // It is possible to mark the inputs and outputs with different coloured pads.\r\n                //startCap: {\r\n                //    type: \"ArrowStart\",\r\n                //    fill: {\r\n                //        color: \"green\"\r\n                //    }\r\n                //},\r\n  ");
            WriteLiteral(@"              endCap: {
                    type: ""ArrowStart"",
                    fill: {
                        color: ""red""
                    }
                }
            },

            // Restrict the use of the zoom wheel with the control event
            zoomStart: function (ev)
            {
                if (!ev.meta.ctrlKey)
                {
                    ev.preventDefault(true);
                }
            },

            // You can move the entire graph without pressing any key.
            pannable: {
                key: ""none""
            },

            // By pressing the ctrl key, you can select multiple nodes
            selectable: {
                key: ""ctrl""
            }
        });
        }
    </script>
");
        }
        #pragma warning restore 1998
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/js/telerikGraph.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/js/selectMetadataTypePopin.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "selectionTitle", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "confirmButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
