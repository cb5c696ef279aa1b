#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Schedule__ScheduleWizard), "mvc.1.0.view", "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
using CalreVik.Front.UI.Areas.Import.Models.Schedule;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
using Kendo.Mvc.Extensions;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Schedule__ScheduleWizard : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("schedule-form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Schedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ScheduleImportAction", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("saveForm col-12 px-0 h-100"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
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
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<script>\r\n\r\n    $(document).ready(function () {\r\n        $(\"#schedule-form\").bind(\"keypress\", function (e) {\r\n            if (e.keyCode == 13) {\r\n                //Quand on clique sur enter alors que le stepper n\'est pas fini on souhaite passer à l\'etape suivante plutot qu\'envoyer le formulaire\r\n                e.preventDefault();\r\n\r\n                var wizardId = \'#schedule-wizard\';\r\n                var wizard = $(wizardId).data(\"kendoWizard\");\r\n                var stepIndex = wizard.currentStep.options.index;\r\n                if (stepIndex == 3) {\r\n\r\n                    var doneBtnDisabled = getAllowStateForSpecificButton(wizardId, \"done\", stepIndex);\r\n                    if (!doneBtnDisabled) {\r\n                        submitSchedule(null);\r\n                    }\r\n                }\r\n                else {\r\n                    var nextBtnDisabled = getAllowStateForSpecificButton(wizardId, \"next\", stepIndex);\r\n                    if (!nextBtnDisabled) {\r\n                        if (stepIndex == 1) {\r\n                 ");
            WriteLiteral(@"           reloadDiscoverIfNecessary(null);
                        }
                        else if (stepIndex == 2) {
                            loadSummary(null);
                        }
                        wizard.next();
                    }
                }
            }
        });

     // this function must be in the document.ready
        $(""#schedule-form"").on(""submit"", function(e) {
        e.preventDefault();
        var mainData = $(this).serialize();
        var filterData = $(""#schedule-filter-form"").serialize();
        var combinedData = mainData + ""&"" + filterData;
        $.post($(this).attr(""action""), combinedData, function (data, status, xhr) {
            // handle response
            if(status==""success""){
                window.location.href = data.UrlToRedirect
            } else {
                isSubmitting = false;
            }
        }).fail(function () {
            isSubmitting = false;
        });
        });
     });

    var isSubmitting = false;
    function submitSchedule(e) {
        if (isSubmitting) {
            return;
        }
    ");
            WriteLiteral(@"    isSubmitting = true;
        $('#schedule-form').submit();
        if ($('#schedule-form').valid()) {
            $(this).css(""pointer-events"", ""none"");
        } else {
            $(this).css(""pointer-events"", ""auto"");
            isSubmitting = false;
        }
    } 
    function reloadDiscoverIfNecessary(e) {
        var discoverError = $(""#discover-elements-error"");
        if (forceDiscover) {
            ValidationParameter();
        }
    }

    function loadSummary(e) {
        var scheduleData = $('#schedule-form').serializeArray();
        var filterData = $(""#schedule-filter-form"").serializeArray();
        var allData = scheduleData.concat(filterData);
        var url = """);
            Write(Url.Action("GetSummaryView", "Schedule", new { area = "Import" }));
            WriteLiteral(@""";
        $.ajax({
            type: ""POST"",
            url: url,
            data: allData,
            dataType: ""html"",
            beforeSend: function () {
                showSpinner();
            },
            complete: function () {
                hideSpinner();
            },
            success: function (result) {
                $('.k-wizard-step:not(.k-hidden) > .k-wizard-content').html(result)
                
            },
            error: function (result, status, error) {
                console.log(""An error occured during execute "" + url);
            }
        });
    }

    function selectConnection(e) {
        if (e.step.options.index == 2) {
            reloadDiscoverIfNecessary(null);
        }
        else if (e.step.options.index == 3) {
            loadSummary(null);
        }
    }

</script>

 ");
#nullable restore
#line 81 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
  
    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "43f491a283a08f5185a4d8312dda57a3c3f406e18f42d1b7cbbe64fc89b9265c10958", async() => {
        WriteLiteral("\r\n             \r\n<div class=\"col-12 k-content\">\r\n        ");
#nullable restore
#line 88 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
   Write(Html.HiddenFor(m => m.ScheduleId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        ");
#nullable restore
#line 89 "/Areas/Import/Views/Schedule/_ScheduleWizard.cshtml"
    Write(Html.Kendo().Wizard()
            .Name("schedule-wizard")
            .LoadOnDemand(true)
            .ReloadOnSelect(false)
            .Steps(steps =>
            {
                steps.Add()
                    .Title(TranslationProvider.GetLabel("Scheduler", "informationTitleConnection"))
                    .ContentUrl(Url.Action("ScheduleInformationView", "Schedule", new { scheduleTechnologyCategory = Model.ScheduleTechnologyCategory, scheduleTechnologySelected = Model.ScheduleTechnologySelected  }))
                    .Buttons(b =>
                    {
                        b.Next()
                            .Text(TranslationProvider.GetLabel("Generic.Labels", "validButton"));
                    });

                steps.Add()
                    .Title(TranslationProvider.GetLabel("Scheduler", "triggerTitleConnection"))
                    .ContentUrl(Url.Action("ScheduleTriggerView", "Schedule", new { scheduleId = Model.ScheduleId, idTrigger = Model.IdTrigger, centeredElement = Model.CenteredElement, autoBindFrenquencies = Model.AutoBindFrenquencies }))
                    .Buttons(b =>
                    {
                        b.Previous()
                            .Text(TranslationProvider.GetLabel("Generic.Labels", "returnLastPage"));
                        b.Next()
                            .Text(TranslationProvider.GetLabel("Generic.Labels", "validButton"))
                            .Click("reloadDiscoverIfNecessary");
                    });

                steps.Add()
                     .Title(TranslationProvider.GetLabel("Scheduler", "discoverConnection"))
                     .ContentUrl(Url.Action("DiscoverElementView", "Schedule"))
                     .Buttons(b =>
                     {
                         b.Previous()
                             .Text(TranslationProvider.GetLabel("Generic.Labels", "returnLastPage"));
                         b.Next()
                             .Text(TranslationProvider.GetLabel("Generic.Labels", "validButton"))
                             .Click("loadSummary");
                     });

                steps.Add()
                     .Title(TranslationProvider.GetLabel("Scheduler", "summaryLabel"))
                     .Buttons(b =>
                     {
                         b.Previous()
                             .Text(TranslationProvider.GetLabel("Generic.Labels", "returnLastPage"));
                         b.Done()
                             .Text(TranslationProvider.GetLabel("Generic.Labels", "saveButton"));
                     });
            })
            .Events(e =>
            {
                e.Done("submitSchedule");
                e.Select("selectConnection");
            }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n");
        }
        );
        __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
        __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
        __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
        __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_1.Value;
        __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
        __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_2.Value;
        __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
        BeginWriteTagHelperAttribute();
        WriteLiteral("Import");
        __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
        __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = __tagHelperStringValueBuffer;
        __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
        await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
        if (!__tagHelperExecutionContext.Output.IsContentModified)
        {
            await __tagHelperExecutionContext.SetOutputContentAsync();
        }
        Write(__tagHelperExecutionContext.Output);
        __tagHelperExecutionContext = __tagHelperScopeManager.End();
    }
    #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
