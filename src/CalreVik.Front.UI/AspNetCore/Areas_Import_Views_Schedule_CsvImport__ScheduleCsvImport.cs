/*
 * Renders the CSV import step of a scheduled import as an HTML fragment typed on
 * ScheduleImportActionViewModel. ExecuteAsync writes it in one pass. First come hidden inputs that
 * carry earlier choices when DisableAllElements is set, and the import type. Then a column holding
 * a validation summary and the parameter and field partials, followed by association elements, a
 * mapping button, tooltips and a mapping title, each chosen by the import type or the
 * DisableAllElements and IsNew flags. Two client scripts close it: one reloads the association
 * drop-down for association imports, the other drives the save and mapping buttons and posts the
 * form to the DiscoverElements action.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Import_Views_Schedule_CsvImport__ScheduleCsvImport), "mvc.1.0.view", "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    #line default
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8a8778c7eaa936db1428268615828869eb98241a", @"/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Import/Views/_ViewImports.cshtml")]
    public class Areas_Import_Views_Schedule_CsvImport__ScheduleCsvImport : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Holds the context of the tag helper element being rendered; the scope manager's Begin
        /// sets it and End replaces it with the enclosing context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        /// <summary>
        /// One runner per page instance; RunAsync processes every tag helper added to a context and
        /// fills that context's Output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use with StartTagHelperWritingScope and EndTagHelperWritingScope, so
        /// tag helper child content is captured in its own buffer instead of going straight to the
        /// page output.
        /// </summary>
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
        /// <summary>
        /// Created again through CreateTagHelper on each render, and its ValidationSummary mode is
        /// set before RunAsync executes it.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationSummaryTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Each BeginContext and EndContext pair wraps one write with the position and length of
        /// that piece in the view template. A true last argument marks literal markup rather than
        /// an evaluated expression.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(208, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // With DisableAllElements set, the separator choice, custom separator, temporary file
            // path and header flag are emitted as hidden inputs, so the form still posts them
            // back.
            if (Model.DisableAllElements)
            {
                BeginContext(302, 66, false);
#line 4 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.SeparatorSelected, Model.SeparatorSelected));

#line default
#line hidden
                EndContext();
                BeginContext(375, 60, false);
#line 5 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.OtherSeparator, Model.OtherSeparator));

#line default
#line hidden
                EndContext();
                BeginContext(442, 56, false);
#line 6 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.PathFileTemp, Model.PathFileTemp));

#line default
#line hidden
                EndContext();
                BeginContext(505, 55, false);
#line 7 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.ColumnHeader, Model.ColumnHeader));

#line default
#line hidden
                EndContext();
#line 8 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                 // Only the metadata import type (single and multi value) carries the ancestry and
                 // create-parent option.
                 if (Model.CsvImportType == CalreVik.Front.BLL.ImportCsvModelService.CsvImportTypeEnum.Metadata)
                {
                    // Example: a Metadata import with DisableAllElements set posts the ancestry
                    // selection and the create-parent option in addition to the four hidden inputs
                    // above.
                    BeginContext(695, 88, false);
#line 10 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
               Write(Html.HiddenFor(m => m.MetadataTypeAncestrySelected, Model.MetadataTypeAncestrySelected));

#line default
#line hidden
                    EndContext();
                    BeginContext(794, 84, false);
#line 11 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
               Write(Html.HiddenFor(m => m.CreateParentMetadataOption, Model.CreateParentMetadataOption));

#line default
#line hidden
                    EndContext();
#line 12 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                }else if (Model.CsvImportType != CalreVik.Front.BLL.ImportCsvModelService.CsvImportTypeEnum.Association)
                { 

#line default
#line hidden
                    BeginContext(971, 78, false);
#line 14 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
               Write(Html.HiddenFor(m => m.AssociationDefinitionId, Model.AssociationDefinitionId));

#line default
#line hidden
                    EndContext();
#line 15 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                     for (var i = 0; i < Model.AssociationElements.Count; i++)
                    {

#line default
#line hidden
                        BeginContext(1144, 93, false);
#line 17 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                   Write(Html.HiddenFor(m => m.AssociationElements[i].Ancestry, Model.AssociationElements[i].Ancestry));

#line default
#line hidden
                        EndContext();
                        BeginContext(1252, 97, false);
#line 18 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                   Write(Html.HiddenFor(m => m.AssociationElements[i].Element.Id, Model.AssociationElements[i].Element.Id));

#line default
#line hidden
                        EndContext();
#line 19 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                    }

#line default
#line hidden
#line 20 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                }
#line default
#line hidden
#line 21 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                 
            }

#line default
#line hidden
            BeginContext(1373, 57, false);
#line 23 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
// Emitted in every case, outside the DisableAllElements branch, so each posted form states which
// import type it belongs to.
Write(Html.HiddenFor(m => m.CsvImportType, Model.CsvImportType));

#line default
#line hidden
            EndContext();
            BeginContext(1430, 29, true);
            WriteLiteral("\r\n<div class=\"row\">\r\n    <div");
            EndContext();
            // The class value has three parts: col-12, a conditional col-lg-9 and an empty tail.
            // With DisableAllElements true and IsNew false the result is col-12 col-lg-9; with
            // both true it is only col-12.
            BeginWriteAttribute("class", " class=\"", 1459, "\"", 1544, 3);
            WriteAttributeValue("", 1467, "col-12", 1467, 6, true);
            WriteAttributeValue(" ", 1473, new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_attribute_value_writer) => {
#line 25 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
          // PushWriter routes output into the attribute writer so the conditional literal lands
          // inside the class value; PopWriter must follow, or later markup would be written into
          // the attribute.
          PushWriter(__razor_attribute_value_writer);
               
                // The column narrows to col-lg-9 unless the page is both disabled and new; the
                // same test gates the mapping button and the tooltips further down.
                if(!Model.DisableAllElements || !Model.IsNew)
                {

#line default
#line hidden
                    BeginContext(1527, 8, true);
                    WriteLiteral("col-lg-9");
                    EndContext();
#line 28 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                }

#line default
#line hidden
#line 25 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
          PopWriter();
        }), 1474, 69, false);
            WriteAttributeValue(" ", 1543, "", 1544, 1, true);
            EndWriteAttribute();
            BeginContext(1545, 11, true);
            WriteLiteral(">\r\n        ");
            EndContext();
            BeginContext(1556, 60, false);
            // Opens a tag helper scope for a div; the empty lambda gives it no child content, and
            // the string identifies this tag helper instance.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("div", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "8a8778c7eaa936db1428268615828869eb98241a11503", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationSummaryTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper);
            // All selects both model-level and property-level errors for the summary.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper.ValidationSummary = global::Microsoft.AspNetCore.Mvc.Rendering.ValidationSummary.All;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-validation-summary", __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper.ValidationSummary, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Adds the shared static class attribute so the summary renders with the text-danger
            // style.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no tag helper replaced the content, SetOutputContentAsync fills it from the empty
            // child content before the element is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope opened by Begin; every Begin needs a matching End, or the scope
            // manager's stack and the current context get out of step.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(1616, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1627, 83, false);
#line 30 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
            // Both partials are rendered with this page's own model rather than a separate one.
            Write(await Html.PartialAsync("~/Areas/Import/Views/Import/_Parameterfile.cshtml", Model));

#line default
#line hidden
            EndContext();
            BeginContext(1710, 10, true);
            WriteLiteral("\r\n        ");
            EndContext();
            BeginContext(1721, 84, false);
#line 31 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
            Write(await Html.PartialAsync("~/Areas/Import/Views/Import/_FieldsFormCSv.cshtml", Model));

#line default
#line hidden
            EndContext();
            BeginContext(1805, 12, true);
            WriteLiteral("\r\n        \r\n");
            EndContext();
#line 36 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
         // Only association imports get the element selection partial; every other import type
         // skips it.
         if (Model.CsvImportType == CalreVik.Front.BLL.ImportCsvModelService.CsvImportTypeEnum.Association)
        {

#line default
#line hidden
            BeginContext(1909, 104, false);
#line 38 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
       Write(await Html.PartialAsync("~/Areas/Import/Views/AssociationCsvImport/_AssociationElements.cshtml", Model));

#line default
#line hidden
            EndContext();
#line 39 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
        }

#line default
#line hidden
#line 40 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
         if(!Model.DisableAllElements || !Model.IsNew)
        {

#line default
#line hidden
            BeginContext(2094, 195, true);
            // The submit button sits inside #autoMappingFalse. That div's click handler in the
            // script below cancels the normal submit and posts through AJAX instead.
            WriteLiteral("            <div class=\"row\">\r\n                <div class=\"col-12 text-center\" id=\"autoMappingFalse\">\r\n                    <button class=\"bt text-center\" type=\"submit\" >\r\n                        ");
            EndContext();
            BeginContext(2290, 108, false);
#line 44 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
                   // The button label is looked up in the Generic.Import translation group.
                   Write(Html.TranslationString("Generic.Import", "mappingAccessLabelButton"));

#line default
#line hidden
            EndContext();
            BeginContext(2398, 77, true);
            WriteLiteral("\r\n                    </button>\r\n                </div>\r\n            </div>\r\n");
            EndContext();
#line 48 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
        }

#line default
#line hidden
            BeginContext(2486, 12, true);
            WriteLiteral("    </div>\r\n");
            EndContext();
#line 50 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
        // Tooltip markup is added under the same condition as the mapping button, so a page that
        // is both disabled and new has neither.
        if(!Model.DisableAllElements || !Model.IsNew)
        {

#line default
#line hidden
            BeginContext(2567, 71, false);
#line 52 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
       Write(await Html.PartialAsync("~/Areas/Import/Views/Import/_ToolTips.cshtml"));

#line default
#line hidden
            EndContext();
#line 53 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
        }

#line default
#line hidden
            BeginContext(2647, 8, true);
            WriteLiteral("</div>\r\n");
            EndContext();
#line 55 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
// When disabled, the language and metadata type are posted as hidden inputs, and a mapping title
// partial is shown in place of the editable controls.
if (Model.DisableAllElements)
{

#line default
#line hidden
            BeginContext(2695, 52, false);
#line 57 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.LanguageId, Model.LanguageId));

#line default
#line hidden
            EndContext();
            BeginContext(2754, 60, false);
#line 58 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(Html.HiddenFor(m => m.MetadataTypeId, Model.MetadataTypeId));

#line default
#line hidden
            EndContext();
            BeginContext(2821, 75, false);
#line 59 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
Write(await Html.PartialAsync("~/Areas/Import/Views/Import/_MappingTitle.cshtml"));

#line default
#line hidden
            EndContext();
#line 60 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
}

#line default
#line hidden
            BeginContext(2901, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 62 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
 if (Model.CsvImportType == CalreVik.Front.BLL.ImportCsvModelService.CsvImportTypeEnum.Association)
 {

#line default
#line hidden
            // At document ready, hides the #metadataTypeAncestry block and re-reads the Kendo
            // association drop-down's data source whenever #MetadataTypeId changes, so its options
            // follow the chosen metadata type.
            BeginContext(2966, 422, true);
            WriteLiteral("    <script>\r\n        $(document)\r\n            .ready(function () {\r\n                $(\"#metadataTypeAncestry\").addClass(\"d-none\");\r\n                $(\"#MetadataTypeId\")\r\n                    .bind(\"change\",\r\n                        function () {\r\n                            $(\"#AssociationDefinitionDropDownList\").data(\"kendoDropDownList\").dataSource.read();\r\n                        });\r\n            });\r\n    </script>\r\n");
            EndContext();
#line 75 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
 }

#line default
#line hidden
            // The blur and change bindings run at once, not at document ready, so this script is
            // written after the markup and partials that contain #pathFile, #AutoMapping and
            // #autoMappingFalse.
            BeginContext(3391, 835, true);
            // validForm enables .btnSave only when #pathFile has text. It runs on blur and once at
            // document ready. Ticking #AutoMapping (the check box of _Parameterfile) hides the mapping button and shows save;
            // unticking does the reverse (the schedule page hid save by its style when the parameters loaded).
            WriteLiteral(@"<script>
    function validForm()
    {
        var pathFile = $(""#pathFile"").val();
        if (pathFile.length > 0)
        {
            $("".btnSave"").prop(""disabled"", false);
        }
        else
        {
            $("".btnSave"").prop(""disabled"", true);
        }
    }

    $(""#pathFile"").on(""blur"", validForm);

    $(""#AutoMapping"").change(function () {
        if (this.checked) {
            $(""#autoMappingFalse"").addClass(""d-none"");
            $("".btnSave"").removeClass(""d-none"").show();
        }
        else
        {
            $(""#autoMappingFalse"").removeClass(""d-none"");
            $("".btnSave"").addClass(""d-none"");
        }
    });

    $(""#autoMappingFalse"")
        .on(""click"",
            function(e)
            {
                e.preventDefault();
                var url = '");
            EndContext();
            BeginContext(4227, 67, false);
#line 112 "/Areas/Import/Views/Schedule/CsvImport/_ScheduleCsvImport.cshtml"
 // The action URL is written between the quotes of the script's url variable. It targets
 // DiscoverElements on the Schedule controller in the Import area.
 Write(Url.Action("DiscoverElements", "Schedule", new { Area = "Import" }));

#line default
#line hidden
            EndContext();
            // Posts every field of .saveForm as name and value pairs, with showSpinner and
            // hideSpinner around the request. The reply is read as an object carrying IsComplete
            // and Html.
            BeginContext(4294, 2563, true);
            WriteLiteral(@"';
                var data = $("".saveForm"").serializeArray();
                $.ajax({
                    type: ""POST"",
                    url: url,
                    data: data,
                    beforeSend: function()
                    {
                         showSpinner();
                    },
                    complete: function()
                    {
                         hideSpinner();
                    },
                    success: function(result)
                    {
                        if (result.IsComplete)
                        {
                            // TODO: parameterImport must only contain the parameters of the import and not the mapping
                            //       discoverElements must only contain the mapping  of the import and its called on mapping button
                            //       To date these two parts are loaded twice and cause HTML and JS errors.
                            $(""#discoverElements"").html(result.H");
            // This literal continues the token begun in the previous write (result.H followed by
            // tml), so the writes must stay adjacent and in order to produce valid script.
            WriteLiteral(@"tml);
                            // hidden scheduler partial view
                            //$(""#parameterImport"").addClass(""d-none"");
                            $(""#parameterImport"").html('');

                            //hidden back button to scheduleTrigger import
                            $(""#backScheduleTriggerImport"").addClass(""d-none"");

                            // display button for back parameter
                            $(""#backParameter"").removeClass(""d-none"");

                            $('#discoverElementsError').addClass(""d-none"");

                            // display btn save for submit form
                            $("".btnSave"").removeClass(""d-none"");
                            //display parameter
                            $(""#discoverElements"").removeClass(""d-none"");

                           }
                        else
                        {
                            $(""#discoverElementsError"").html(result.Html);
                     ");
            // When IsComplete is false, the returned Html goes into #discoverElementsError and
            // that block is shown. A failed request only raises an alert and logs the response
            // object.
            WriteLiteral(@"       $('#discoverElementsError').removeClass(""d-none"");
                        }
                    },
                    error: function(result, status, error)
                    {
                        alert(""error"");
                        console.log(result);
                    }
                });
            });

    $(document).ready(
        function ()
        {
            validForm();
            $(""#validDefaultSettingsImport"").addClass(""d-none"");

        });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Filled from the service container when the page is activated, like every member marked
        /// RazorInject.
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
        /// Typed on the page model, so the HiddenFor lambdas above produce input names from
        /// property paths such as AssociationElements[0].Ancestry.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel> Html { get; private set; }
        /// <summary>
        /// Static and immutable, so a single instance is shared by every render of this page.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("text-danger"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
