/*
 * Renders the schedule-trigger form partial for an IScheduleTriggerModel: hidden trigger and
 * schedule ids, a Kendo frequency drop-down, a list of day-of-week checkboxes, a start-time
 * picker, and three headings translated through TranslationTagHelper. ExecuteAsync writes
 * everything in one pass, mixing literal HTML with model values. It reuses a single tag-helper
 * context field and scope manager for each translated heading, so each Begin must be matched by
 * End before the next heading starts. The closing script ties the widgets together: the
 * drop-down's DataBound and Change events choose which sections show, and the day checkboxes and
 * time picker feed validForm, which enables or disables the submit control. The two frequency ids
 * the script compares against are written into it from the model.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
using CalreVik.Front.UI;
#line 1 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;

#line default
#line hidden
#line 2 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
using CalreVik.Front.BLL.MVC.TagHelpers;

#line default
#line hidden

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Page typed to IScheduleTriggerModel, so Model and the Html helper's lambda expressions
    /// resolve against that interface's members.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"25768ad6e0490d083af4fbbda11c67f04d2cb6d4", @"/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_SheduleTrigger__ScheduleTrigger : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IScheduleTriggerModel>
    {
        /// <summary>
        /// Context of the translation element being rendered; each Begin replaces it and each End
        /// restores it from the scope manager, so it is only meaningful between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper added to a context; this one instance serves all three translated
        /// headings.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the rendered groupKey text between EndWriteTagHelperAttribute and its assignment
        /// to the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Created on first use, so the scope manager captures the page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope delegates, which redirect output
        /// while a tag helper's body is written.
        /// </summary>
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
        /// <summary>
        /// Replaced with a fresh helper from CreateTagHelper for each translation element; after
        /// rendering it still points at the last one.
        /// </summary>
        private TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Fixed itemKey values for the three headings, static and read-only so every render shares
        /// them; each is both cast into ItemKey and registered on the context.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("itemKey", "peridocityLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("itemKey", "daysLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("itemKey", "hoursLabel", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // This literal opens the col-12 wrapper that the script-block write later closes, so
            // the two writes must stay paired.
            BeginContext(109, 30, true);
            WriteLiteral("\r\n\r\n<div class=\"col-12\">\r\n    ");
            EndContext();
            BeginContext(140, 30, false);
#line 7 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
// IdTrigger and ScheduleId go out as hidden inputs so their values come back unchanged when the
// form is posted.
Write(Html.HiddenFor(m => m.IdTrigger));

#line default
#line hidden
            EndContext();
            BeginContext(170, 6, true);
            WriteLiteral("\r\n    ");
            EndContext();
            BeginContext(177, 33, false);
#line 8 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
Write(Html.HiddenFor(m => m.ScheduleId));

#line default
#line hidden
            EndContext();
            BeginContext(210, 139, true);
            WriteLiteral("\r\n    <div class=\"row p-2\">\r\n        <div class=\"col-12 col-md-3 formLabel\">\r\n            <h3 class=\"font-weight-normal\">\r\n                ");
            EndContext();
            BeginContext(349, 118, false);
            // Opens a translation element with start and end tags; the string is the element's
            // unique id within this page, and the empty async lambda is the body that
            // SetOutputContentAsync renders if the helper leaves content alone.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "25768ad6e0490d083af4fbbda11c67f04d2cb6d46221", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
#line 11 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
// The groupKey value is written into a buffered scope instead of the response and read back as a
// string; every heading here uses the group key SchedulerCommon.
BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
#line default
#line hidden
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The helper runs only after GroupKey and ItemKey are set; running it earlier would
            // see both properties unset.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper has not replaced the content, the empty body is rendered, so an
            // element the helper leaves untouched comes out with no inner text.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The output is written before End is called; End pops the scope and returns the
            // enclosing context, if any, leaving the field ready for the next heading.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(467, 88, true);
            WriteLiteral("\r\n            </h3>\r\n        </div>\r\n        <div class=\"col-12 col-md-3\">\r\n            ");
            EndContext();
            BeginContext(557, 396, false);
#line 16 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
// The drop-down binds FrequencySelected to the Text/Value pairs in Model.Frequencies; its value is
// what the script compares with the immediate and daily ids.
Write(Html.Kendo().DropDownListFor(m => m.FrequencySelected)
                                  .DataTextField("Text")
                                      .DataValueField("Value")
                                      .Events(e =>
                                      {
                                          // DataBound fires once the list is filled, so the
                                          // sections match the preselected frequency on first
                                          // display without clearing any checkbox; Change goes
                                          // through modifyFrequencies, which first unchecks and
                                          // re-enables every day.
                                          e.Change("modifyFrequencies")
                                              .DataBound("displayDaysForFrequenciesInit");
                                      })
                                      .BindTo(Model.Frequencies)
                                      .HtmlAttributes(new {
                                          @class = "ScheduleImport_PeriodicitySelected_DropDown"
                                      })
);

#line default
#line hidden
            EndContext();
            BeginContext(954, 175, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div class=\"row p-2 d-none\" id=\"dayPeriodicity\">\r\n        <div class=\"col-12\">\r\n            <h3 class=\"font-weight-normal\">\r\n                ");
            EndContext();
            BeginContext(1129, 112, false);
            // Same translation pattern as the first heading, with itemKey daysLabel.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "25768ad6e0490d083af4fbbda11c67f04d2cb6d49263", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
#line 26 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
#line default
#line hidden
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
            EndContext();
            BeginContext(1241, 88, true);
            WriteLiteral("\r\n            </h3>\r\n        </div>\r\n        <div class=\"col-12 col-md-6 offset-md-3\">\r\n");
            EndContext();
#line 32 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
             // Indexing by i makes each expression below render as DaysOfWeek[i].Member, so posted
             // names bind back into the list by position; for example, the third entry posts
             // DaysOfWeek[2].Value, DaysOfWeek[2].Text and DaysOfWeek[2].Selected. An empty list
             // renders the wrapper with no rows.
             for (var i = 0; i < Model.DaysOfWeek.Count; i++)
            {
                // checkBox is read here only for its display text.
                var checkBox = Model.DaysOfWeek.ElementAt(i);
                

#line default
#line hidden
                BeginContext(1465, 116, true);
                WriteLiteral("                <div class=\"row\">\r\n                    <div class=\"col-12 col-md-2\">\r\n                        <label");
                EndContext();
                BeginWriteAttribute("for", " for=\"", 1581, "\"", 1616, 1);
#line 37 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
WriteAttributeValue("", 1587, Model.DaysOfWeek[i].Selected, 1587, 29, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(1617, 31, true);
                WriteLiteral(">\r\n                            ");
                EndContext();
                BeginContext(1649, 8, false);
#line 38 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                       // Write HTML-encodes the day text before it becomes the label content.
                       Write(checkBox.Text);

#line default
#line hidden
                EndContext();
                BeginContext(1657, 140, true);
                WriteLiteral("\r\n                        </label>\r\n                    </div>\r\n                    <div class=\"col-12  col-md-2\">\r\n                        ");
                EndContext();
                BeginContext(1798, 46, false);
#line 41 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                    // Value and Text travel as hidden fields, so the whole entry, not only
                    // Selected, is rebuilt on post.
                    Write(Html.HiddenFor(m => Model.DaysOfWeek[i].Value));

#line default
#line hidden
                EndContext();
                BeginContext(1844, 26, true);
                WriteLiteral("\r\n                        ");
                EndContext();
                BeginContext(1871, 45, false);
#line 42 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                    Write(Html.HiddenFor(m => Model.DaysOfWeek[i].Text));

#line default
#line hidden
                EndContext();
                BeginContext(1916, 26, true);
                WriteLiteral("\r\n                        ");
                EndContext();
                BeginContext(1943, 105, false);
#line 43 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                    // The daysOfWeek class is what the script uses to count checked days, to check
                    // and lock them for the daily frequency, and to attach validForm.
                    Write(Html.Kendo().CheckBoxFor(m => Model.DaysOfWeek[i].Selected).HtmlAttributes(new {@class = "daysOfWeek"}));

#line default
#line hidden
                EndContext();
                BeginContext(2048, 54, true);
                WriteLiteral("\r\n                    </div>\r\n                </div>\r\n");
                EndContext();
#line 45 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
            }

#line default
#line hidden
            BeginContext(2117, 173, true);
            WriteLiteral("        </div>\r\n    </div>\r\n    <div class=\"row p-2 d-none\" id=\"hourPeriodicity\">\r\n        <div class=\"col-3\">\r\n            <h3 class=\"font-weight-normal\">\r\n                ");
            EndContext();
            BeginContext(2290, 113, false);
            // Third translation element, itemKey hoursLabel, heading the start-time picker.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "25768ad6e0490d083af4fbbda11c67f04d2cb6d414730", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
#line 52 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
BeginWriteTagHelperAttribute();
            WriteLiteral("SchedulerCommon");
#line default
#line hidden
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
            EndContext();
            BeginContext(2403, 78, true);
            WriteLiteral("\r\n            </h3>\r\n        </div>\r\n        <div class=\"col-3\">\r\n            ");
            EndContext();
            BeginContext(2483, 237, false);
#line 57 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
// The picker shows BeginHours in 24-hour HH:mm form, for example 14:30; the id selectTimeSchedule
// is how the script finds it to set its culture and attach the validator.
Write(Html.Kendo().TimePickerFor(m => m.BeginHours)
                                      .Format("HH:mm")
                                      .Events(e =>
                                      {
                                          // Opening or changing the picker re-runs validForm, so
                                          // the submit state follows the time value.
                                          e.Open("validForm").Change("validForm");
                                      })
                                      .HtmlAttributes(new {id="selectTimeSchedule"}));

#line default
#line hidden
            EndContext();
            // On document ready, addValidatorTime applies the current Kendo culture to the picker
            // and attaches a validator whose validTime rule returns false when the picker's value
            // cannot be parsed as a date. validForm reads that validator from the picker's data,
            // so it depends on this setup having run first.
            BeginContext(2721, 1914, true);
            WriteLiteral(@"
        </div>
    </div>
</div>

<script>
    $(document)
        .ready(function(e)
        {
            addValidatorTime();
        });

    function addValidatorTime()
    {
        $(""#selectTimeSchedule"").data(""kendoTimePicker"").setOptions({
            culture: kendo.culture()
        });
        $(""#selectTimeSchedule"")
            .kendoValidator({
                rules: {
                    validTime: function(input)
                    {
                        var timePicker = input.data(""kendoTimePicker"");
                        console.log(timePicker);
                        var value = timePicker.value();
                        var date = kendo.parseDate(value);
                        console.log(date);
                        if (!date)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
   ");
            // validForm enables every .validScheduleTrigger element only when at least one day box
            // is checked and the time validates; for example, Monday checked with 08:00 enables
            // it, while no day checked disables it whatever the time. modifyFrequencies unchecks
            // and enables every input whose name contains DaysOfWeek before the sections are
            // redrawn.
            WriteLiteral(@"                 }
                }
            });
    }

    function validForm()
    {
        var daysOfWeekSelected = $("".daysOfWeek:checked"");
        var validator = $(""#selectTimeSchedule"").data(""kendoValidator"");
        if (daysOfWeekSelected.length > 0 && validator.validate())
        {
            $("".validScheduleTrigger"").removeAttr(""disabled"");
        }
        else
        {
            $("".validScheduleTrigger"").prop(""disabled"", true);
        }
    }
    function modifyFrequencies()
    {
        $(""[name*='DaysOfWeek']"").prop(""checked"", false).prop(""disabled"", false);
        displayDaysForFrequencies(this.value());
    }
    function displayDaysForFrequenciesInit()
    {
        displayDaysForFrequencies(this.value());
    }

    function displayDaysForFrequencies(periodicitySelected)
    {
        var immediatePeriodicity = '");
            EndContext();
            BeginContext(4636, 26, false);
#line 119 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                               // The immediate and daily frequency ids are written inside quoted
                               // script strings and compared with the drop-down value using ==.
                               Write(Model.FrequencyImmediateId);

#line default
#line hidden
            EndContext();
            BeginContext(4662, 36, true);
            WriteLiteral("\';\r\n        var dailyPeriodicity = \'");
            EndContext();
            BeginContext(4699, 22, false);
#line 120 "/Areas/Common/Views/SheduleTrigger/_ScheduleTrigger.cshtml"
                           Write(Model.FrequencyDailyId);

#line default
#line hidden
            EndContext();
            // Immediate hides both sections, unchecks the days and enables
            // #validScheduleTriggerImport. Daily shows both sections with every day checked and
            // disabled, and enables the same control. Any other frequency shows both sections,
            // runs validForm at once and binds it to each day checkbox change.
            BeginContext(4721, 1118, true);
            WriteLiteral(@"';
        // if immediatePeriodicity hidden the days
        if (periodicitySelected == immediatePeriodicity) {
            $(""#dayPeriodicity"").addClass(""d-none"");
            $(""#validScheduleTriggerImport"").removeAttr(""disabled"");
            $(""#hourPeriodicity"").addClass(""d-none"");
            $(""[name*='DaysOfWeek']"").prop(""checked"", false).prop(""disabled"", false);
        }
        //if dailyPeriodicity check all days and disable there
        else if (periodicitySelected == dailyPeriodicity)
        {
            $("".daysOfWeek"").prop(""checked"", true).prop(""disabled"", true);
            $(""#dayPeriodicity"").removeClass(""d-none"");
            $(""#hourPeriodicity"").removeClass(""d-none"");
            $(""#validScheduleTriggerImport"").removeAttr(""disabled"");
        }
        // display all days, enable there and dont modify check value
        else
        {
            $(""#dayPeriodicity"").removeClass(""d-none"");
            $(""#hourPeriodicity"").removeClass(""d-none"");
            va");
            // Together with the previous write, this completes the validForm call and closes the
            // script.
            WriteLiteral("lidForm();\r\n            $(\".daysOfWeek\").on(\"change\", validForm);\r\n        }\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the view activator before ExecuteAsync runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to IScheduleTriggerModel, so HiddenFor and the Kendo For-builders take
        /// lambdas over that model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<IScheduleTriggerModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
