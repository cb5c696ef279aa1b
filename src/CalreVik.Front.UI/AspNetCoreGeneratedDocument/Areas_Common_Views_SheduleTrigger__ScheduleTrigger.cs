/*
 * Builds one schedule-settings HTML fragment in a single pass. ExecuteAsync writes a first script
 * block, then the frequency, day and time markup drawn from the model, then a second script that
 * runs on document ready. Server values are embedded into the first script, namely the excluded
 * frequencies and the immediate and daily frequency ids. Its client handlers then show or hide the
 * day and hour rows and enable or disable the save and next controls. The three translation labels
 * share one execution context, one attribute buffer and one helper field, each used only between a
 * Begin and an End on the scope manager.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_SheduleTrigger__ScheduleTrigger), "mvc.1.0.view", "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using CalreVik.BLL.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using CalreVik.Contracts;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.HtmlHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using CalreVik.Front.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\_ViewImports.cshtml"
using Kendo.Mvc.UI.Fluent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 1 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Framework.Logging;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\_ViewImports.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Renders the import schedule section: a script with the display and validation helpers, the
    /// frequency dropdown, one checkbox per weekday and a UTC start time picker. The model must
    /// supply FrequencyImmediateId, FrequencyDailyId and a non-null DaysOfWeek list.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Common_Views_SheduleTrigger__ScheduleTrigger : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger.IScheduleTriggerModel>
    {
        /// <summary>
        /// These are static, so the three itemKey attributes are built once and shared by every
        /// render. Each one feeds a single translation tag, and its value is read back as that tag
        /// helper's ItemKey.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "peridocityLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "daysLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "hoursLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag being rendered. Begin sets it and End replaces it with the
        /// enclosing context, so each tag below assigns it afresh from Begin.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text of an attribute written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. Here that is always the groupKey literal, which is copied to
        /// GroupKey right after.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Stays null until the scope manager property is first read, which happens at the first
        /// translation tag.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first use and reused for every tag helper on the page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The page's start and end writing-scope methods are handed to the manager.
                    // This lets it redirect output into a buffer while a tag's child content
                    // renders, and then restore the page writer.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// One field serves all three translation tags. Each tag creates a fresh helper into it,
        /// configures it and runs it before the next tag overwrites it.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Properties marked for injection are filled in when the page is activated, before
        /// ExecuteAsync reads any of them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Json is the helper that turns ExcludeFrequencies into a script literal in the first
        /// script block.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the page model, so HiddenFor and the Kendo For helpers take lambdas
        /// over IScheduleTriggerModel. They derive field names and ids from those expressions,
        /// which is how DaysOfWeek[0].Selected and similar names arise.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger.IScheduleTriggerModel> Html { get; private set; }
        /// <summary>
        /// The runner belongs to this page instance and processes the helpers attached to each
        /// execution context it is given.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes everything in document order, with literal text and model values interleaved. The
        /// only awaits are around the translation tags, so each tag's output lands exactly where
        /// the tag sits in the markup. The second script relies on this order, because it looks up
        /// the dropdown and time picker that are written before it.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // These functions are passed by name to the widget events below. They must therefore
            // be global and defined before those widgets are created.
            WriteLiteral("<script>\r\n\r\n    function getExcludeFrequency() {\r\n        var excludeFrequencies = ");
#nullable restore
#line 266 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                               // ExcludeFrequencies is written as a JSON literal, so it arrives in
                               // the script as a JS value. A null model value becomes null.
                               Write(Json.Serialize(Model.ExcludeFrequencies));

#line default
#line hidden
#nullable disable
            // modifyFrequencies runs as the dropdown's change handler, so this is the DropDownList
            // widget. It first unchecks and re-enables every DaysOfWeek input, which undoes
            // daily's check-and-lock. Switching from daily to weekly, for example, starts with no
            // day picked. displayDaysForFrequenciesInit runs on DataBound and applies the same
            // rules without clearing, so a saved day selection survives the first load.
            WriteLiteral(@"

                    return {
            ""excludeFrequencies"": excludeFrequencies
        };
    }

    function modifyFrequencies() {
        $(""[name*='DaysOfWeek']"").prop(""checked"", false).prop(""disabled"", false);

        var periodicitySelected = this.value();

        displaySaveNextButtonForFrequencies(periodicitySelected);
        displayDaysForFrequencies(periodicitySelected);
    }
    function displaySaveNextButtonForFrequencies(periodicitySelected) {

        var immediatePeriodicity = '");
#nullable restore
#line 281 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                               // This is written inside a quoted JS string and compared as text
                               // with the dropdown value, so it must equal the Value of the
                               // matching list item exactly.
                               Write(Model.FrequencyImmediateId);

#line default
#line hidden
#nullable disable
            // Closes the quoted immediate id and opens the daily one. Write HTML-encodes each id,
            // so the text comparison in the script only matches when encoding leaves the id
            // unchanged, as with plain digits or letters.
            WriteLiteral("\';\r\n        var dailyPeriodicity = \'");
#nullable restore
#line 282 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                           // When the dropdown value equals this id,
                           // displaySaveNextButtonForFrequencies enables save and next at once,
                           // without looking at the days or the time.
                           Write(Model.FrequencyDailyId);

#line default
#line hidden
#nullable disable
            // This only ever enables. For frequencies other than immediate and daily it changes
            // nothing, and the save/next state comes from validForm in displayDaysForFrequencies.
            WriteLiteral(@"';
        if (periodicitySelected == immediatePeriodicity) {

            manageSaveNextButtonDisplay(true);
        }
        else if (periodicitySelected == dailyPeriodicity) {

            manageSaveNextButtonDisplay(true);
        }
    }

    function displayDaysForFrequenciesInit() {
        displaySaveNextButtonForFrequencies(this.value());
        displayDaysForFrequencies(this.value());
    }

    function displayDaysForFrequencies(periodicitySelected) {
        var immediatePeriodicity = '");
#nullable restore
#line 297 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                               // This is the same text comparison as in
                               // displaySaveNextButtonForFrequencies, and both must use the same
                               // ids.
                               Write(Model.FrequencyImmediateId);

#line default
#line hidden
#nullable disable
            // This is the same split of literal and ids, but local to displayDaysForFrequencies,
            // so each function holds its own copy of both ids.
            WriteLiteral("\';\r\n        var dailyPeriodicity = \'");
#nullable restore
#line 298 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                           // A match on this id selects the branch that checks and disables every
                           // element with the daysOfWeek class and shows the day and hour rows.
                           Write(Model.FrequencyDailyId);

#line default
#line hidden
#nullable disable
            // Immediate hides days and time, and daily checks and locks every day. In both cases
            // the buttons were already enabled without the time picker being validated, so only
            // other frequencies require a valid time. Any other frequency shows days and time,
            // leaves the checkboxes as they are and lets validForm decide. validForm also runs on
            // each later day change.
            WriteLiteral(@"';
        // if immediatePeriodicity hidden the days
        if (periodicitySelected == immediatePeriodicity) {
            $(""[name*='DaysOfWeek']"").prop(""checked"", false).prop(""disabled"", false);
            manageDayHourDisplay(false);
            manageDayErrorDisplay(false);
        }
        //if dailyPeriodicity check all days and disable there
        else if (periodicitySelected == dailyPeriodicity) {
            $("".daysOfWeek"").prop(""checked"", true).prop(""disabled"", true);
            manageDayHourDisplay(true);
            manageDayErrorDisplay(false);
        }
        // display all days, enable there and dont modify check value
        else {
            $("".daysOfWeek"").on(""change"", validForm);
            manageDayHourDisplay(true);
            validForm();
        }
    }

    function manageDayHourDisplay(visible) {
        if (visible) {
            $(""#dayPeriodicity"").removeClass(""d-none"");
            $(""#hour-periodicity"").removeClass(""d-none"");
        }
        else {
            $(""#dayPeriodicity"").addClass(""d-none"");
            $(""#hour-periodicity"").addClass(""d-none"");
        }
    }
    function manageSaveNextButtonDisplay(enable) {
        if (enable) {
            $(""#validScheduleTriggerImport"").removeAttr(""disabled"");
            if ($('#schedule-wizard').length != 0) {
                makeDisableEnableBtnAndStep('#schedule-wizard', [""next""], 1, true);
            } 
            if ($('#update-schedule-button').length != 0) {
                $(""#update-schedule-button"").removeClass(""disableBtn"");
            }
        }
        else {
            $("".validScheduleTrigger"").prop(""disabled"", true);
            if ($('#schedule-wizard').length != 0) {
                makeDisableEnableBtnAndStep('#schedule-wizard', [""next""], 1, false);
            }
            if ($('#update-schedule-button').length != 0) {
                $(""#update-schedule-button"").addClass(""disableBtn"");
            }
        }
    }
    function manageDayErrorDisplay(visible) {
        if (visible) {
            $('#days-of-week-error-div').removeClass('d-none');
        }
        else {
            $('#days-of-week-error-div').addClass('d-none');
        }
    }

    function validForm() {
        var daysOfWeekSelected = $("".daysOfWeek:checked"");
        var validator = $(""#selectTimeSchedule"").data(""kendoValidator"");
        if (daysOfWeekSelected.length > 0 && validator.validate()) {
           
            manageDayErrorDisplay(false);
            manageSaveNextButtonDisplay(true);
        }
        else {
            manageDayErrorDisplay(true);
            manageSaveNextButtonDisplay(false);
        }
    }

 </script>
<div class=""col-12"">
    ");
#nullable restore
#line 375 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Identifiers with no visible input are posted back through hidden fields.
Write(Html.HiddenFor(m => m.IdTrigger));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
#nullable restore
#line 376 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// ScheduleId round-trips the same way as IdTrigger, so the value comes back with the post even
// though nothing on the page edits it.
Write(Html.HiddenFor(m => m.ScheduleId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
#nullable restore
#line 377 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// The immediate and daily ids are also posted back. A model rebuilt from the post therefore still
// has the values the script compares against when the section is rendered again.
Write(Html.HiddenFor(m => m.FrequencyImmediateId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
#nullable restore
#line 378 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
Write(Html.HiddenFor(m => m.FrequencyDailyId));

#line default
#line hidden
#nullable disable
            // Opens the frequency row. Its class is assembled from four parts: three fixed ones
            // and one chosen by CenteredElement.
            WriteLiteral("\r\n    <div");
            BeginWriteAttribute("class", " class=\"", 4459, "\"", 4537, 4);
            // Fixed parts are flagged as literal. The single-space prefix on each later part
            // separates it from the part before, giving "row d-flex align-items-center" and then
            // the chosen value.
            WriteAttributeValue("", 4467, "row", 4467, 3, true);
            WriteAttributeValue(" ", 4470, "d-flex", 4471, 7, true);
            WriteAttributeValue(" ", 4477, "align-items-center", 4478, 19, true);
#nullable restore
#line 379 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// CenteredElement chooses a narrow centered layout with spacer columns; otherwise the columns span
// the row.
WriteAttributeValue(" ", 4496, Model.CenteredElement ? "mt-2" : "p-2 ", 4497, 40, false);

#line default
#line hidden
#nullable disable
            // Closes the quoted class value, and only then does the following > end the opening
            // tag.
            EndWriteAttribute();
            WriteLiteral(">\r\n        <div");
            // This class has one part. When CenteredElement is false the chosen value is empty, so
            // the spacer div carries an empty class.
            BeginWriteAttribute("class", " class=\"", 4553, "\"", 4600, 1);
#nullable restore
#line 380 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// In the centered layout this row sums to twelve columns: a col-4 spacer, a col-2 label, a col-2
// dropdown and a closing col-4 spacer, so 4 + 2 + 2 + 4 = 12.
WriteAttributeValue("", 4561, Model.CenteredElement ? "col-4" : "", 4561, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 4622, "\"", 4709, 2);
#nullable restore
#line 381 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Without centering, the label takes the full width on small screens and three columns from the md
// breakpoint up, sharing the row with the col-md-3 dropdown.
WriteAttributeValue(" ", 4630, Model.CenteredElement ? "formLabel col-2" : "col-12 col-md-3", 4631, 64, false);

#line default
#line hidden
#nullable disable
            // standard-text is appended after the chosen classes in both layouts.
            WriteAttributeValue(" ", 4695, "standard-text", 4696, 14, true);
            // The third argument is this tag's unique id string, passed as given. The empty async
            // body is the tag's child content.
            EndWriteAttribute();
            WriteLiteral(">\r\n                ");
            // The tag has an empty body. TranslationTagHelper supplies the text from GroupKey and
            // ItemKey, and if it leaves the content untouched, the empty child content is used.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ef40dfb0eee1140b186b826280e0db06c4fbb08b5bc07dcd37b5eccf69244d9c14375", async() => {
            }
            );
            // A new helper instance is created for this tag, so values set on a previous tag's
            // helper do not carry over.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            // Adding the helper to the context is what makes the runner below process it.
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // groupKey is written through the attribute buffer and read back as text. Every
            // translation tag here uses the same group, SchedulerCommon.
            BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            // The attribute is recorded on the context as well as set on the helper, which keeps
            // it in the attribute list the tag exposes during processing.
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey takes its text from the shared static attribute. The key is used exactly as
            // spelled, so it must match an entry in the SchedulerCommon group.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The runner initializes and processes every helper in the context, and for this tag
            // that is only the translation helper.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the tag's output, meaning its tag name, attributes and content as the helper
            // left them.
            Write(__tagHelperExecutionContext.Output);
            // End must pair with the Begin above. It pops this tag's scope and returns the
            // enclosing context, if any, before the next tag begins.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the label column and opens the dropdown column.
            WriteLiteral("\r\n            \r\n        </div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 4891, "\"", 4951, 1);
#nullable restore
#line 388 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// The dropdown column mirrors the label column: col-2 when centered, otherwise full width below md
// and three columns from md up.
WriteAttributeValue(" ", 4899, Model.CenteredElement ? "col-2" : "col-12 col-md-3", 4900, 51, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n            ");
#nullable restore
#line 389 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
       // Items are read by POST from the Import area, plus the excludeFrequencies object from
       // getExcludeFrequency. With AutoBind false nothing loads until the list is opened, so
       // DataBound, and with it displayDaysForFrequenciesInit, does not run on page load. The
       // ready handler looks the widget up by this id.
       Write(Html.Kendo().DropDownListFor(m => m.FrequencySelected)
            .DataTextField("Text")
            .DataValueField("Value")
            .DataSource(dataSource => dataSource
                .Read(read => read.Action("GetSchedulesFrequenciesValueWithIdLabel", "ScheduleFrequencies", new { area = "Import" }).Data("getExcludeFrequency").Type(HttpVerbs.Post))
            )
            .AutoBind(Model.AutoBindFrenquencies)
            .Events(e => e.Change("modifyFrequencies").DataBound("displayDaysForFrequenciesInit"))
            .HtmlAttributes(new { id = "schedule-import-periodicity-selected-dropdown", @class = "w-100" }));

#line default
#line hidden
#nullable disable
            // Closes the dropdown column and opens the right spacer that balances the left one.
            WriteLiteral("\r\n        </div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 5814, "\"", 5871, 2);
            WriteAttributeValue("", 5822, "formLabel", 5822, 9, true);
#nullable restore
#line 399 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// formLabel is always present here. col-4 is added only in the centered layout, to complete the
// twelve columns.
WriteAttributeValue(" ", 5831, Model.CenteredElement ? "col-4" : "", 5832, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Opens the day row, which holds the days label, the day error and the checkboxes.
            WriteLiteral("></div>\r\n    </div>\r\n    <div");
            BeginWriteAttribute("class", " class=\"", 5901, "\"", 5976, 4);
            WriteAttributeValue("", 5909, "row", 5909, 3, true);
            // This part has a two-space prefix, so the rendered class has a double space before
            // the chosen value. Browsers treat any run of spaces as a single class separator.
            WriteAttributeValue("  ", 5912, Model.CenteredElement ? "mt-2" : "p-2", 5914, 41, false);
            // The days row starts hidden. manageDayHourDisplay shows it together with
            // #hour-periodicity.
            WriteAttributeValue(" ", 5955, "d-none", 5956, 7, true);
            WriteAttributeValue(" ", 5962, "standard-text", 5963, 14, true);
            EndWriteAttribute();
            // The id dayPeriodicity is the element that manageDayHourDisplay shows and hides with
            // d-none.
            WriteLiteral(" id=\"dayPeriodicity\">\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 6012, "\"", 6059, 1);
#nullable restore
#line 402 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Left spacer of the day row, matching the frequency row in the centered layout.
WriteAttributeValue("", 6020, Model.CenteredElement ? "col-4" : "", 6020, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 6081, "\"", 6147, 1);
#nullable restore
#line 403 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Without centering, the days label column spans the row as a horizontal flex container instead of
// a fixed two-column cell.
WriteAttributeValue("", 6089, Model.CenteredElement ? "col-2" : "col-12 d-flex flex-row", 6089, 58, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div class=\"col-auto pl-0 standard-text\">\r\n                    ");
            // Follows the same begin, configure, run, write and end sequence as the first
            // translation tag, this time for the days label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ef40dfb0eee1140b186b826280e0db06c4fbb08b5bc07dcd37b5eccf69244d9c20352", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey comes from the days attribute. Only this assignment and the attribute added
            // next differ from the first tag.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ending the scope here restores the outer context before the checkbox markup is
            // written.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 6388, "\"", 6441, 1);
#nullable restore
#line 409 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Checkbox column, four columns wide when centered. The day row then sums to 4 + 2 + 4 + 2 = 12
// with the spacers and the label.
WriteAttributeValue("", 6396, Model.CenteredElement ? "col-4" : "col-12", 6396, 45, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The error div has no d-none when rendered, so it shows until a frequency handler or
            // validForm hides it.
            WriteLiteral(">\r\n            <div id=\"days-of-week-error-div\"");
            // The id days-of-week-error-div is the element manageDayErrorDisplay toggles. Its
            // class depends only on the layout choice.
            BeginWriteAttribute("class", " class=\"", 6489, "\"", 6556, 1);
#nullable restore
#line 410 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Without centering, the error sits nine columns wide after a three-column offset from md up,
// lining it up with the checkboxes below.
WriteAttributeValue("", 6497, Model.CenteredElement ? "col-12" : "col-9 offset-md-3 mb-2", 6497, 59, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The error span pairs a Font Awesome exclamation icon with the translated message.
            WriteLiteral(">\r\n            <span class=\"text-danger\"><i class=\"fas fa-exclamation-circle mr-2\"></i>");
#nullable restore
#line 411 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                                                                                                                 // This message comes from the Generic.Import group
                                                                                                                 // through an HTML helper, unlike the tag-helper
                                                                                                                 // labels, which all use SchedulerCommon.
                                                                                                                 Write(Html.Translation("Generic.Import", "dayCheckboxesError"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n        </div>\r\n            <div");
            BeginWriteAttribute("class", " class=\"", 6782, "\"", 6846, 1);
#nullable restore
#line 413 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// The checkbox container uses the same nine-column, offset-three placement as the error div, so
// the two align.
WriteAttributeValue("", 6790, Model.CenteredElement ? "col-12 " : "col-9 offset-md-3", 6790, 56, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The loop below writes straight into this container, one row per entry.
            WriteLiteral(">\r\n");
#nullable restore
#line 414 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                  
                    // The counter is declared before the loop because the loop condition, the
                    // indexed expressions and the final increment all share it.
                    int i = 0;

                

#line default
#line hidden
#nullable disable
#nullable restore
#line 418 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                  
                    // Indexing by i rather than using foreach makes the helpers below render
                    // indexed names such as DaysOfWeek[0].Selected. Model binding needs those
                    // names to rebuild the list on post, and the [name*='DaysOfWeek'] selector in
                    // the script matches them. If DaysOfWeek is empty, no checkbox is rendered and
                    // validForm never passes for any frequency other than immediate or daily.
                    while (i < Model.DaysOfWeek.Count)
                    {
                        // daysOfWeek holds the current entry for its display text. The helper
                        // expressions below index with i directly, so the generated field names
                        // carry the index.
                        var daysOfWeek = Model.DaysOfWeek.ElementAt(i);

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div class=\"row\">\r\n                    <div class=\"col-12 col-md-3\">\r\n                        <label");
            BeginWriteAttribute("for", " for=\"", 7102, "\"", 7137, 1);
#nullable restore
#line 423 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
WriteAttributeValue("", 7108, Model.DaysOfWeek[i].Selected, 7108, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                            ");
#nullable restore
#line 424 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                       // The entry's Text is HTML-encoded by Write before it appears inside the
                       // label.
                       Write(daysOfWeek.Text);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </label>\r\n                    </div>\r\n                    <div class=\"col-12  col-md-2\">\r\n                        ");
#nullable restore
#line 427 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                   // Value and Text are posted back in hidden fields, so every list entry returns
                   // with its label and not only its Selected flag.
                   Write(Html.HiddenFor(m => Model.DaysOfWeek[i].Value));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        ");
#nullable restore
#line 428 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                   Write(Html.HiddenFor(m => Model.DaysOfWeek[i].Text));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        ");
#nullable restore
#line 429 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                   // The daysOfWeek class is the hook the script uses to check all days, lock them
                   // and count the selected ones.
                   Write(Html.Kendo().CheckBoxFor(m => Model.DaysOfWeek[i].Selected).HtmlAttributes(new { @class = "daysOfWeek" }));

#line default
#line hidden
#nullable disable
            // Closes the entry's row. Each entry renders one row holding a label column and a
            // checkbox column.
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n");
#nullable restore
#line 432 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                        // The increment must stay the last step of the body, or i never reaches
                        // Count and the loop does not end. For example, a seven-entry list renders
                        // rows for i = 0 to 6 and stops when i becomes 7.
                        i++;
                    }

#line default
#line hidden
#nullable disable
            // Closes the checkbox container and the checkbox column, then opens the right spacer.
            WriteLiteral("        </div>\r\n        </div>\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 7682, "\"", 7729, 1);
#nullable restore
#line 435 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// The col-2 spacer completes the centered day row. Without centering it has an empty class.
WriteAttributeValue("", 7690, Model.CenteredElement ? "col-2" : "", 7690, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Closes the day row and opens the row for the time error message.
            WriteLiteral("></div>\r\n    </div> \r\n    <div");
            BeginWriteAttribute("class", " class=\"", 7760, "\"", 7811, 2);
            WriteAttributeValue("", 7768, "row", 7768, 3, true);
#nullable restore
#line 437 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Row spacing follows the same CenteredElement choice as the other rows: mt-2 when centered, p-2
// otherwise.
WriteAttributeValue(" ", 7771, Model.CenteredElement ? "mt-2" : "p-2", 7772, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The selectTimeScheduleError span starts hidden with d-none, in a three-column cell
            // offset by three columns, next to where the time picker appears.
            WriteLiteral(" id=\"error-hour-periodicity\">\r\n            <div class=\"col-3 offset-3 pl-0\">\r\n                <span id=\"selectTimeScheduleError\" class=\"text-danger ml-2 d-none\"><i class=\"fas fa-exclamation-circle mr-2\"></i>");
#nullable restore
#line 439 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
                                                                                                                                                                  // The message text comes from the Generic.Import
                                                                                                                                                                  // group, like the day error.
                                                                                                                                                                  Write(Html.Translation("Generic.Import", "selectTimeScheduleError"));

#line default
#line hidden
#nullable disable
            // The hour row starts hidden and is shown or hidden only together with
            // #dayPeriodicity.
            WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n    <div class=\"d-none\" id=\"hour-periodicity\">\r\n        <div");
            // Opens the hour row inside #hour-periodicity. Its fixed parts center the label, the
            // picker and the UTC note vertically.
            BeginWriteAttribute("class", " class=\"", 8226, "\"", 8303, 4);
            WriteAttributeValue("", 8234, "row", 8234, 3, true);
#nullable restore
#line 442 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
WriteAttributeValue(" ", 8237, Model.CenteredElement ? "mt-2" : "p-2", 8238, 39, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 8277, "d-flex", 8278, 7, true);
            WriteAttributeValue(" ", 8284, "align-items-center", 8285, 19, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div");
            BeginWriteAttribute("class", " class=\"", 8323, "\"", 8370, 1);
#nullable restore
#line 443 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Left spacer for the centered hour row, which sums to 4 + 2 + 3 + 3 = 12. Without centering the
// spacer is empty and the row uses 3 + 3 + 3 = 9 columns.
WriteAttributeValue("", 8331, Model.CenteredElement ? "col-4" : "", 8331, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("></div>\r\n            <div");
            BeginWriteAttribute("class", " class=\"", 8396, "\"", 8462, 2);
#nullable restore
#line 444 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
// Hour label column: col-2 when centered, col-3 otherwise, always with standard-text.
WriteAttributeValue("", 8404, Model.CenteredElement ? "col-2" : "col-3", 8404, 44, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue(" ", 8448, "standard-text", 8449, 14, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                ");
            // Third translation tag, built in the same sequence as the other two, for the hours
            // label.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ef40dfb0eee1140b186b826280e0db06c4fbb08b5bc07dcd37b5eccf69244d9c30765", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Only the ItemKey source differs from the earlier tags, and the group is again
            // SchedulerCommon.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // This last End returns to the page's top-level context, so no tag helper scope stays
            // open for the remaining markup and script.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the hour label column and opens the three-column cell that holds the time
            // picker.
            WriteLiteral("\r\n            \r\n        </div>\r\n        <div class=\"col-3\">\r\n            ");
#nullable restore
#line 450 "C:\Source\Poseidon\CalreVik.Front.UI\CalreVik.Front.UI\Areas\Common\Views\SheduleTrigger\_ScheduleTrigger.cshtml"
       // The time is entered as 24-hour HH:mm and is read as UTC, as the label beside it says. The
       // validator and validForm find it by the id selectTimeSchedule. Opening and changing the
       // picker both revalidate the whole form, days included.
       Write(Html.Kendo().TimePickerFor(m => m.BeginHours).Format("HH:mm").Events(e => e.Open("validForm").Change("validForm")).HtmlAttributes(new { id = "selectTimeSchedule", @class = "w-100 selectTimeSchedule" }));

#line default
#line hidden
#nullable disable
            // addValidatorTime must run first, because validForm reads the validator it attaches.
            // When a frequency is already selected, save/next starts disabled, and later events
            // enable it again once the entries pass.
            WriteLiteral(@"
        </div>
        <div class=""col-3"">
            <label class=""m-0""> UTC </label>
        </div>
        </div>
    </div>
</div>

<script>
    $(document)
        .ready(function (e) {
            addValidatorTime();
            //the frequency can be empty only after the initialization
            var frequencie = $(""#schedule-import-periodicity-selected-dropdown"").data(""kendoDropDownList"").value();
            if (frequencie.length > 0) {
                manageSaveNextButtonDisplay(false);
            }
        });

    function addValidatorTime() {
        $(""#selectTimeSchedule"").data(""kendoTimePicker"").setOptions({
            culture: kendo.culture()
        });
        $(""#selectTimeSchedule"")
            .kendoValidator({
                rules: {
                    validTime: function (input) {
                        var timePicker = input.data(""kendoTimePicker"");
                        var value = timePicker.value();
                        var date = kendo.parseDate(value);
                        if (!date) {
                            return false;
                        }
                        else {
                            return true;
                        }
                    }
                }
            });
    }

</script>
");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
