#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Connection__ConnectionParametersStepper), "mvc.1.0.view", "/Areas/Import/Views/Connection/_ConnectionParametersStepper.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Kendo.Mvc.UI;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Connection/_ConnectionParametersStepper.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Import_Views_Connection__ConnectionParametersStepper : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionActionViewModel>
    {
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Connection.ConnectivityConnectionActionViewModel> Html { get; private set; }
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n<script>\r\n    var previewStep = 0;\r\n    $(document).ready(function () {\r\n        $(\"#technology-label\").text(\"");
            Write(Model.TechnologyLabel);
            WriteLiteral("\");\r\n        $(\"#connection-label-separator\").show();\r\n        $(\"#connection-form\").bind(\"keypress\", function (e) {\r\n            if (e.keyCode == 13) {\r\n                //Quand on clique sur enter alors que le stepper n\'est pas fini on souhaite passer à l\'etape suivante plutot qu\'envoyer le formulaire\r\n                e.preventDefault();\r\n\r\n                var wizardId = \'#connection-wizard\'; \r\n                var wizard = $(wizardId).data(\"kendoWizard\");\r\n                var emptyMandatoryFieldFound = hasMandatoryFieldEmptyForStep(wizardId);\r\n                if (!emptyMandatoryFieldFound) \r\n                { \r\n                    var stepIndex = wizard.currentStep.options.index;\r\n                    if (stepIndex == 2) {\r\n                        var saveBtnDisabled = getAllowStateForSpecificButton(wizardId, \"done\", stepIndex);\r\n                        if (!saveBtnDisabled) {\r\n                            controlConnection(null);\r\n                        }\r\n                        else { \r\n                ");
            WriteLiteral(@"            testConnection(null);
                        }
                    } 
                    else if (stepIndex == 0) {
                        if (validationName(null)) {
                            wizard.next();
                        }
                    }                        
                    else{
                        wizard.next();
                    }
                    previewStep = stepIndex;
                }
            }
        });

    });

    function controlConnection(e) {
        var dataSerialized = $('#connection-form').serialize();

        $.ajax({
            type: ""POST"",
            url: """);
            Write(Url.Action("ValidationParameterConnectionFromStepper", "ConnectivityConnection", new {area = "Import"}));
            WriteLiteral(@""",
            data: dataSerialized,
            contentType: 'application/x-www-form-urlencoded; charset=UTF-8',
            beforeSend: function () {
                showSpinner();
            },
            success: function (data, status, jqXHR) {
                if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                    $('#duplicates-connection-popin-container').html(data);
                    $('#duplicates-connection-popin-container').show();
                }
                else {
                    if (data.IsSuccess) {
                        submitConnection();
                    }
                }
            },
            error: function (result, status, error) {
                console.log(error);
            },
            complete: function () {
                hideSpinner();
            }
        });
    }
    function testConnection(e) {

        var dataSerialized = $('#connection-form').serialize();

        $.ajax({
            type: ""POST"",
            url: """);
            Write(Url.Action("TestConnectionFromStepper", "ConnectivityConnection", new {area = "Import"}));
            WriteLiteral(@""",
            data: dataSerialized,
            contentType: 'application/x-www-form-urlencoded; charset=UTF-8',
            beforeSend: function(){
                showSpinner();
            },
            success: function (result) {
                loadNotification(result.Notifications);
                makeDisableEnableBtnAndStep(""#connection-wizard"", [""done""], 2, result.IsSuccess);
            },
            error: function (result, status, error) {
            },
            complete: function(){
                hideSpinner();
            }
        });
    };

    function validationName(e) {
        var name = $('#connection-name').val();
       
       var data = { connectionName: name, connectionId: '");
            Write(Model.ConnectionId);
            WriteLiteral(@"' };
        $.ajax({
            type: ""POST"",
            url: """);
            Write(Url.Action("CheckConnectionNameAlreadyExists", "ConnectivityConnection", new {area = "Import"}));
            WriteLiteral(@""",
            data: data,
            contentType: 'application/x-www-form-urlencoded; charset=UTF-8',
            beforeSend: function () {
                showSpinner();
            },
            success: function (result) {
                if (result.IsSuccess) {
                    $(""#connection-wizard"").data(""kendoWizard"").next();
                    return true;
                }
                else {
                    loadNotification(result.Notifications);
                    return false;
                }
            },
            error: function (result, status, error) {
            },
            complete: function () {
                hideSpinner();
            }
        });
    };

    function selectConnection(e) {
        if (e.step.options.index == 1 && previewStep == 0) {
            if (!validationName(null)) {
                e.preventDefault();
                return;
            }
        }

        previewStep = e.step.options.index;
    }

    ");
            WriteLiteral(@"function submitConnection() {
        $('#connection-form').submit();
        if ($('#connection-form').valid()) {
            $(this).css(""pointer-events"", ""none"");
        } else {
            $(this).css(""pointer-events"", ""auto"");
        }
    };

</script>


");
            Write(Html.HiddenFor(m => m.TechnologyId));
            WriteLiteral("\r\n\r\n");
            Write(Html.Kendo().Wizard().Name("connection-wizard").LoadOnDemand(true).ReloadOnSelect(false).Steps(steps =>
{
    steps.Add().Title(TranslationProvider.GetLabel("UIImportConnection", "informationTitleConnection")).ContentUrl(@Url.Action("GetConnectionInformations", "ConnectivityConnection", Model)).Buttons(b =>
    {
        b.Next().Text(TranslationProvider.GetLabel("Generic.Labels", "validButton"));
    });
    steps.Add().Title(TranslationProvider.GetLabel("UIImportConnection", "securityTitleConnection")).ContentUrl(@Url.Action("GetConnectionSecurity", "ConnectivityConnection", Model)).Buttons(b =>
    {
        b.Previous().Text(TranslationProvider.GetLabel("Generic.Labels", "returnLastPage"));
        b.Next().Text(TranslationProvider.GetLabel("Generic.Labels", "validButton"));
    });
    steps.Add().Title(TranslationProvider.GetLabel("UIImportConnection", "parameterConnection")).ContentUrl(@Url.Action("GetConnectionSettings", "ConnectivityConnection", Model)).Buttons(b =>
    {
        b.Previous().Text(TranslationProvider.GetLabel("Generic.Labels", "returnLastPage"));
        b.Custom().Name("test").Text(TranslationProvider.GetLabel("ScheduleAgents", "testButton")).Click("testConnection");
        b.Done().Text(TranslationProvider.GetLabel("Generic.Labels", "saveButton")).Enabled(false);
    });
}).Events(e => e.Done("controlConnection").Select("selectConnection")));
            WriteLiteral("\r\n<div id=\"duplicates-connection-popin-container\"></div>\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
