#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_Workflows__WorkflowTransitionAction), "mvc.1.0.view", "/Areas/Common/Views/Workflows/_WorkflowTransitionAction.cshtml")]
namespace AspNetCore
{
    #line default
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Kendo.Mvc.UI;
    using global::Microsoft.AspNetCore.Mvc.TagHelpers;
    #nullable restore
    #line 1 "Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.UI

    ;

    #line default
    #line hidden
    #line 2 "Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.BLL.Services

    ;

    #line default
    #line hidden
    #line 3 "Areas\Common\Views\_ViewImports.cshtml"


    #line default
    #line hidden
    #line 4 "Areas\Common\Views\_ViewImports.cshtml"


    #line default
    #line hidden
    #line 5 "Areas\Common\Views\_ViewImports.cshtml"


    #line default
    #line hidden
    #line 6 "Areas\Common\Views\_ViewImports.cshtml"
using Kendo.Mvc.UI

    ;

    #line default
    #line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"896d79721b2552724b37511db1067e2eb097e1cd", @"/Areas/Common/Views/Workflows/_WorkflowTransitionAction.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Workflows__WorkflowTransitionAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 28, true);
            WriteLiteral("<script>\r\n    var stateId = ");
            EndContext();
            BeginContext(29, 38, false);
#nullable restore
#line 15 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
Write(Model.WorkflowTransitionAction.StateId);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(67, 34, true);
            WriteLiteral(";\r\n    var workflowApplicableId = ");
            EndContext();
            BeginContext(102, 51, false);
#nullable restore
#line 16 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
Write(Model.WorkflowTransitionAction.WorkflowApplicableId);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(153, 29, true);
            WriteLiteral(";\r\n    var targetWorkflow = \"");
            EndContext();
            BeginContext(183, 45, false);
#nullable restore
#line 17 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
Write(Model.WorkflowTransitionAction.TargetWorkflow);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(228, 25, true);
            WriteLiteral("\";\r\n    var metadataId = ");
            EndContext();
            BeginContext(254, 8, false);
#nullable restore
#line 18 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
Write(Model.Id);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(262, 39, true);
            WriteLiteral(";\r\n    var fromImpactAnalysisValue = ('");
            EndContext();
            BeginContext(302, 43, false);
#nullable restore
#line 19 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
                                 Write(Model.ConsultationMode.ToString().ToLower());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(345, 267, true);
            WriteLiteral("\' == \"impactanalysis\");\r\n\r\n    $(document)\r\n        .ready(\r\n            function()\r\n            {\r\n                var parameter = { workflowApplicableId: workflowApplicableId, targetWorkflowEnum: targetWorkflow, metadataId: metadataId }\r\n                var url = \'");
            EndContext();
            BeginContext(613, 84, false);
#nullable restore
#line 28 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
                    Write(Url.Action("GetStateAndTransitions", "WorkFlowTransitionAction", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(697, 1654, true);
            WriteLiteral(@"';
                $.ajax({
                    type: ""POST"",
                    url: url,
                    data: parameter,
                    dataType: ""json"",
                    success: function(result)
                    {
                        loadTemplate(result);
                    },
                    error: function(result, status, error)
                    {
                        console.log(""error"");
                    }
                });

                $(""#workflowStatus"").change(function (e, color) {
                    $(""#metadataTypePictureId"").css(""background-color"", color);
                });
            }
        );

    function loadTemplate(data)
    {
        var template = kendo.template($(""#workflowStatusTemplate"").html());
        var result = template(data);
        $(""#workflowStatus"").html(result);
        defineHeightForContentWithBtn();
        $("".changeTransitionContainer .dropdown-menu li"")
            .on(""click"",
          ");
            WriteLiteral(@"      function()
                {
                    transitionId = $(this).data(""value"");
                    changeTransition(transitionId);
                });
        $('.stateDropdown ').mouseenter(function()
        {
            $('.tooltipText').hide();
        }).mouseleave(function()
        {
            $('.tooltipText').show();
        });
    }

    function changeTransition(transitionId)
    {

        var parameter = { workflowApplicableId: workflowApplicableId, transitionId: transitionId, targetWorkflow: targetWorkflow, fromImpactAnalysis: fromImpactAnalysisValue }

        var url = '");
            EndContext();
            BeginContext(2352, 84, false);
#nullable restore
#line 90 "Areas\Common\Views\Workflows\_WorkflowTransitionAction.cshtml"
        Write(Url.Action("ExecuteTransition", "WorkFlowTransitionAction", new { area = "Common" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(2436, 5379, true);
            WriteLiteral(@"';
        $.ajax({
            type: ""POST"",
            url: url,
            data: parameter,
            dataType: ""json"",
            success: function(result)
            {
                if (result.State)
                {
                    loadTemplate(result);
                    $('#workflowStatus').trigger('change', result.ColorState);
                    // Refresh metadata state color on page title
                    $(""#mainMetadataPicture .mainMetadataStateColor"").css(""background-color"", result.ColorState);
                } else
                {
                    $(""#workflowStatus"").empty();
                }

                loadNotification(result.Notifications);
                if (result.ForceReload)
                {
                    window.location.reload(true);
                }
                if (result.IsTargetInstanceValidated)
                {
                    CleanUpdateWorkflowWarning();
                }

                if (fromImpact");
            WriteLiteral(@"AnalysisValue)
                {
                    updateNodeInDiagramForWorkflowTransition(metadataId, result.ColorState, result.State, result.IsStartState, result.IsFinalState);
                }

            },
            error: function(result, status, error)
            {
                console.log(""error"");
            }
        });
    }

    function CleanUpdateWorkflowWarning()
    {
        //Remove warning font awesome icon from field value
        $("".notValidated"").remove();
        //Remove warning background color from field value
        $("".updateWorkflowFieldValueWarning"").removeClass(""updateWorkflowFieldValueWarning"");
    }

</script>
<style>
    .tooltipLeft {
        padding-top: 8px !important;
        padding-bottom: 10px !important;
        padding-left: 12px !important;
        padding-right: 12px !important;
        width: 120px !important;
        white-space: pre-line !important;
        top: 0px !important;
        left: -125px !important;
    ");
            WriteLiteral(@"    pointer-events: none !important;
    }

        .tooltipLeft:before {
            top: 11px !important;
            left: 118px !important;
        }

    .workflowStateBtn {
        background-color: transparent !important;
        border: none !important;
        height: 14px !important;
        border-radius: 0px !important;
        padding-left: 0.4em !important;
    }

    
    #workflowStatusDropdown {
        background-color: #f3f3f3 !important;
    }

    #stateBtn {
        background: transparent !important;
    }

    .stateDropdown {
        background-color: #f3f3f3 !important;
        background: #f3f3f3 !important;
    }

    button>ul>li.stateDropdown:hover{
        background-color: red !important;
    }

    .stateDropdown:hover {
        background-color: #888888 !important;
        background: #888888 !important;
    }

    .wrapperBtn .iconBtn-dark:hover button.dropdown-toggle{
        background-color: #888888 !important; 
    }

</style>
");
            WriteLiteral(@"
<div id=""workflowStatus"">

</div>


<script type=""text/kendo-template"" id=""workflowStatusTemplate"">

    <div class=""d-flex flex-row justify-content-around align-items-center workflowTransitionAction""  id=""workflowStatusBtn"">
        <div class=""dropdown changeTransitionContainer"">
            # if(data.Transitions.length > 0){#
            <a class=""wrapperBtn mt-1"">
                    <div class=""iconBtn-dark"">
                        <button class=""btn btn-secondary dropdown-toggle fixed"" type=""button"" data-toggle=""dropdown"" aria-haspopup=""true"" aria-expanded=""false"">
                            <div style=""background-color:#=data.ColorState#"" class=""stateColor-2x d-flex justify-content-center align-items-center"">
                                <i class=""fas #=getFontAwesomeOfOperation(data.TargetOperation)# text-white""></i>
                            </div>
                            <span class=""workflowStateBtn"">
                                #:data.State#
                            </span>
                        </button>
                        <ul class=""dropdown-menu"" aria-labelledby=""dropdownMenuButton"">
                            #for (var i = 0 ; i < data.Transitions.length ; i++){#
                            <li class=""stateDropdown dropdown-item text-center"" data-value=""#=data.Transitions[i].Value#"">#:data.Transitions[i].Text#</li>
                            #}#
                        </ul>
                    </div>
                </a>
            #}else{#
                <a class=""wrapperBtn"">
                    <div class=""iconBtn-dark"">
                        <button class=""fixed mt-1"" type=""button"" id=""dropdownMenuButton"">
                            <div style=""background-color:#=data.ColorState#"" class=""stateColor-2x d-flex justify-content-center align-items-center"">
                                <i class=""fas #=getFontAwesomeOfOperation(data.TargetOperation)# text-white""></i>
                            </div>
                            <span class=""workflowStateBtn"">
                                #:data.State#
                            </span>
                        </button>
                     </div>
                </a>
            #}#
        </div>
    </div>

</script>");
            EndContext();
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
