/*
 * Renders the schedule import page and the browser script that turns it into a multi-step wizard.
 * The header shows a menu picture and a translated title, with the "add" or "edit" wording chosen
 * by whether Model.ScheduleId has a value. A toolbar holds back, validate, save and cancel
 * buttons, and a form wraps the _ScheduleImport partial plus empty containers that later receive
 * AJAX results. On the client, the first validate button checks day and time inputs and posts to
 * GetParameterImport. The second validate button posts to EditDynamicsParameter for an existing
 * schedule or DiscoverElements for a new one, and each step swaps the d-none class between
 * containers and buttons.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Import_Views_Schedule_ScheduleImportAction), "mvc.1.0.view", "/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Administration;
    using CalreVik.Front.UI.Areas.Import;
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Areas.Import.Models.Schedule;
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;

    #line default

    /// <summary>
    /// Razor page typed on ScheduleImportActionViewModel. CreateNewOnMetadataUpdate tells hot
    /// reload to create a fresh type on edits instead of patching this one in place.
    /// </summary>
    [System.Runtime.CompilerServices.CreateNewOnMetadataUpdate]
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Import/Views/Schedule/ScheduleImportAction.cshtml")]
    internal sealed class Areas_Import_Views_Schedule_ScheduleImportAction : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel>
    {
        #pragma warning disable 0169

        /// <summary>
        /// Context of the tag helper element being rendered right now. Every Begin call replaces it
        /// and the matching End call restores the enclosing element's context, so Begin/End pairs
        /// must never interleave.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. It is read immediately afterwards to set a tag helper
        /// property, so its value only matters for that next statement.
        /// </summary>
        private string __tagHelperStringValueBuffer;

        #pragma warning restore 0169
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in document order. Server values such as Model.ScheduleId and
        /// the action URLs are written straight into the inline script, so that script only works
        /// with what this method emitted for the current model.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
 // ViewBag values are shared with the layout and partial views rendered for this request, which is
 // how the title and menu path reach markup outside this view.
 ViewBag.Title = Html.PageTitle("ScheduleImport"); 
 // Model is dereferenced with no null check here and again below, so this view must always be
 // rendered with a model instance.
 ViewBag.ActiveMenuPath = Model.ActiveMenuPath; 
            WriteLiteral("<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"container\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"col-12 d-flex flex-row px-0\">\r\n                    <div class=\"col-6 pl-0\">\r\n                        <h1>\r\n                            ");
#nullable restore
            // Opens the scope for the MenuPicture element. The empty lambda means the element has
            // no child content, and the string argument is this element's unique id.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("MenuPicture", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "275e8d576811c100f0ea2f1ceae9956c9d86870e20cced151a3cc02001e9584f8215", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Import");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // "Import" is captured through the buffer and becomes the menu name. It is also
            // recorded on the context so the helper sees it in its full attribute list.
            __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("menu", __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper.MenuInternalName, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs every tag helper attached to this element in order. Only if none of them
            // replaced the content is the element's own child content rendered, which here is
            // empty.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The helper's output is written before End pops the scope, because End hands back the
            // parent context and the field no longer points at this element afterwards.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
 // A null ScheduleId means a schedule is being created, so the "addTitleSchedule" key is used. A
 // value, for example 12, selects "editTitleSchedule" in the else branch.
 if (!Model.ScheduleId.HasValue)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
#nullable restore
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "275e8d576811c100f0ea2f1ceae9956c9d86870e20cced151a3cc02001e9584f10263", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Scheduler");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The item key comes from a shared static attribute holding "addTitleSchedule", while
            // the group key "Scheduler" goes through the buffer.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
}
else
{

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
#nullable restore
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "275e8d576811c100f0ea2f1ceae9956c9d86870e20cced151a3cc02001e9584f12569", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Scheduler");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Same element as the add branch, but it reads the static attribute holding
            // "editTitleSchedule". Only one of the two branches runs per request.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
}
#line default
#line hidden
#nullable disable
            // The toolbar's regions follow. Both back buttons start with d-none and only the
            // script reveals them, depending on which wizard step is showing.
            WriteLiteral("                            \r\n                        </h1>\r\n                    </div>\r\n                    <div class=\"col-6 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n\r\n                            <!-- #region cancel -->\r\n                            <!-- #endregion cancel -->\r\n                            <!-- #region back -->\r\n");
            // This back button returns from the parameter step to the first schedule step. It is
            // shown by callParameters and by the backParameter handler.
            WriteLiteral(@"                            <div class=""wrapperBtn d-none"" id=""backScheduleTriggerImport"">
                                <div class=""iconBtn-orange"">
                                    <div class=""tooltipText"">");
#nullable restore
            Write(Html.Translation("Generic.Labels", "returnLastPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-undo""></i></span>
                                </div>
                            </div>

");
            // This back button returns from the discovered-elements or dynamic-parameter step to
            // the parameter step. It is shown by editDynamicsParameter and by a complete
            // discoverElement result.
            WriteLiteral(@"
                            <div class=""wrapperBtn d-none"" id=""backParameter"">
                                <div class=""iconBtn-orange"">
                                    <div class=""tooltipText"">");
#nullable restore
            Write(Html.Translation("Generic.Labels", "returnLastPage"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-undo""></i></span>
                                </div>
                            </div>
                            <!-- #endregion back -->
                            <!-- #region valid -->

                            <div class=""wrapperBtn validScheduleTrigger"" id=""validScheduleTriggerImport"">
                                <div class=""iconBtn-green"">
                                    <div class=""tooltipText"">");
#nullable restore
            // First-step validate button, the only validate button visible on load. Its click
            // handler checks the schedule inputs and then calls callParameters.
            Write(Html.Translation("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-check\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n\r\n");
#nullable restore
            // The exact, case-sensitive comparison with "Csv" decides whether the second validate
            // button exists at all. For a "Csv" category it is never written, so the length check
            // in callParameters finds nothing and leaves the save button shown. For any other
            // value the save button is hidden until a later step.
            if (Model.ScheduleTechnologyCategory != "Csv")
            {

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                                <div class=""wrapperBtn d-none"" id=""validDefaultSettingsImport"">
                                    <div class=""iconBtn-green"">
                                        <div class=""tooltipText"">");
#nullable restore
                Write(Html.Translation("Generic.Labels", "validButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                        <span><i class=""fas fa-check""></i></span>
                                    </div>
                                </div>
");
#nullable restore
            }

#line default
#line hidden
#nullable disable
            // The save button is hidden by an inline style rather than d-none, so the script
            // toggles it with show() and hide(), never with the class.
            WriteLiteral(@"
                            <!-- #endregion valid -->
                            <!-- #region save -->
                            <div  id=""saveScheduleSettings"" class=""wrapperBtn btnSave "" style=""display:none;"">
                                <div class=""iconBtn-green"">
                                    <div class=""tooltipText"">");
#nullable restore
            Write(Html.Translation("Generic.Labels", "saveButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            <a");
            // The cancel button is a plain link to Model.RollBack, so cancelling leaves the page
            // without submitting the form or running any script.
            BeginWriteAttribute("href", " href=\"", 4793, "\"", 4815, 1);
#nullable restore
            // Model.RollBack is written as the href value through Razor's attribute writer, which
            // HTML-encodes string values.
            WriteAttributeValue("", 4800, Model.RollBack, 4800, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(@" class=""wrapperBtn"" id=""cancelSchedule"">
                                <div class=""iconBtn-red mr-0"">
                                    <div class=""tooltipText"">");
#nullable restore
            Write(Html.Translation("Generic.Labels", "cancelButton"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-times""></i></span>
                                </div>
                            </a>


                            <!-- #endregion save -->
                        </div>
                    </div>
                </div>
            </div>
        </div>

            <div id=""scheduleContent"" class=""col-12 gridContainer"">
                ");
#nullable restore
            // Form element whose child content runs when the runner asks for it. That content
            // writes the _ScheduleImport partial and the error, parameter and discovered-element
            // containers that the script fills and toggles.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "275e8d576811c100f0ea2f1ceae9956c9d86870e20cced151a3cc02001e9584f21324", async() => {
                WriteLiteral(@"
                    <div id=""error"" class=""d-none""></div>
                    <div id=""scheduleImport"">
                        ");
#nullable restore
                // The partial receives the same model. The first-step inputs the script inspects,
                // such as #ScheduleImport_ScheduleTechnologySelected, .daysOfWeek and
                // #dayPeriodicity, are not written by this view itself.
                global::Microsoft.AspNetCore.Html.IHtmlContent __tmp1 = await Html.PartialAsync("~/Areas/Import/Views/Schedule/_ScheduleImport.cshtml", Model);

#line default
#line hidden
#nullable disable
                Write(__tmp1);
                WriteLiteral("\r\n                    </div>\r\n                    <div id=\"parameterImport\" class=\"d-none\">\r\n                    </div>\r\n                    <div id=\"discoverElements\" class=\"d-none h-100\"></div>\r\n                    <div id=\"discoverElementsError\" class=\"d-none\"></div>\r\n\r\n                ");
            }
            );
            // FormTagHelper builds the form's action URL from the controller, action and area set
            // below. RenderAtEndOfFormTagHelper writes any content registered for the end of the
            // form before it closes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Controller "Schedule" and action "ScheduleImportAction" come from shared static
            // attributes and are also recorded on the context.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_3.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Import");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The area "Import" goes through the buffer, so the form posts inside the Import area
            // like the Url.Action calls in the script.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Passed as a plain HTML attribute rather than a helper property. The script depends
            // on the saveForm class for serializeArray in discoverElement and for the password
            // handlers.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_4);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // forceManageCsvSave is reset on load and again when going back to the first step. The
            // content height is set once on load and again on every window resize.
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n</div>\r\n<script>\r\n    $(document)\r\n        .ready(function()\r\n        {\r\n            forceManageCsvSave = false;\r\n\r\n            $(window)\r\n                .resize(function () {\r\n                    DefineHeightContent(\"#container\", \"#scheduleContent\");\r\n                });\r\n\r\n            DefineHeightContent(\"#container\", \"#scheduleContent\");\r\n\r\n\r\n            var scheduleId = \'");
#nullable restore
            // ScheduleId is written inside quotes, so a null value produces an empty string, which
            // JavaScript treats as false, while 12 gives '12', which is true. Because the variable
            // is always declared, the typeof check in the validate handler always passes, so every
            // request from that handler carries scheduleId, empty for a new schedule.
            Write(Model.ScheduleId);

#line default
#line hidden
#nullable disable
            // A jQuery result is an object even when nothing matches, so this test always passes
            // and the day error starts hidden on every load.
            WriteLiteral(@"';
            var daysCheckboxes = $('.daysOfWeek:checked');

            if (daysCheckboxes) {
                $('#daysOfWeekErrorDiv').addClass('d-none');
            }

            /**
             * Call view to display dynamic parameters for ETL connectivity
             */
            function editDynamicsParameter()
            {
                var url = '");
#nullable restore
            // editDynamicsParameter posts only scheduleId and expects HTML, which it places in
            // #discoverElements. It then hides the parameter step, shows backParameter and save,
            // and reveals the result. validDefaultSettingsImport is shown and then hidden again in
            // the same handler, so it ends up hidden. Any failure only reveals the #error div.
            Write(Url.Action("EditDynamicsParameter", "Schedule", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
                var data = { scheduleId : scheduleId }
                $.ajax({
                            type: ""POST"",
                            url: url,
                            data: data,
                            dataType: ""html"",
                            beforeSend: function ()
                            {
                                showSpinner();
                            },
                            complete: function()
                            {
                                hideSpinner();
                            },
                            success: function(result)
                            {

                                    $(""#discoverElements"").html(result);
                                    // hidden scheduler partial view
                                    $(""#parameterImport"").addClass(""d-none"");
                                // display btn for DiscoverElement
                                $(""#validDefaultSettingsImport"").removeClass(""d-none"");
                                    //hidden back button to scheduleTrigger impo");
            WriteLiteral(@"rt
                                    $(""#backScheduleTriggerImport"").addClass(""d-none"");

                                    // display button for back parameter
                                    $(""#backParameter"").removeClass(""d-none"");

                                    // display btn save for submit form
                                    $(""#saveScheduleSettings"").show();
                                    //display parameter
                                    $(""#discoverElements"").removeClass(""d-none"");

                                    $(""#validDefaultSettingsImport"").addClass(""d-none"");

                            },
                            error: function(result, status, error)
                            {
                                $(""#error"").removeClass(""d-none"");
                            }
                        });
            }

            function discoverElement()
            {
                var url = '");
#nullable restore
            // discoverElement posts every field of the form and expects JSON with
            // RedirectToScheduleList, UrlToRedirect, IsComplete and Html. Using location.replace
            // means the wizard page is not kept in browser history. An incomplete result puts Html
            // into the error container instead.
            Write(Url.Action("DiscoverElements", "Schedule", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
                var data = $("".saveForm"").serializeArray();
                $.ajax({
                            type: ""POST"",
                            url: url,
                            data: data,
                            dataType: ""json"",
                            beforeSend: function ()
                            {
                                showSpinner();
                            },
                            complete: function()
                            {
                                hideSpinner();
                            },
                            success: function(result)
                            {
                                if (result.RedirectToScheduleList)
                                {
                                    window.location.replace(result.UrlToRedirect);
                                    return;
                                }

                                if (result.IsComplete)
                                {
                                    // Hide checkBox for createParent option (Only available for metadata CSV im");
            WriteLiteral(@"port)
                                    $(""#CreateParentOption"").addClass(""d-none"");

                                    $(""#discoverElements"").html(result.Html);
                                    // hidden scheduler partial view
                                    $(""#parameterImport"").addClass(""d-none"");

                                    //hidden back button to scheduleTrigger import
                                    $(""#backScheduleTriggerImport"").addClass(""d-none"");

                                    // display button for back parameter
                                    $(""#backParameter"").removeClass(""d-none"");

                                    $('#discoverElementsError').addClass(""d-none"");
                                    // display btn save for submit form
                                    $(""#saveScheduleSettings"").show();
                                    //display parameter
                                    $(""#discoverElements"").removeClass(""d-none"");

                                    $(""#validDefaultSettingsImport"").addClass(""d-none"");");
            // The change handler is bound after result.Html is inserted, because the
            // .DiscoverElement boxes only exist from then on. Checking a box whose data-id is 7
            // reveals the .parameterElement with data-id 7, and unchecking hides it again.
            WriteLiteral(@"
                                    $("".DiscoverElement"")
                                        .on(""change"",
                                            function()
                                            {
                                                var id = $(this).data(""id"");
                                                    if ($(this).is(':checked'))
                                                    {
                                                        $("".parameterElement[data-id='"" + id + ""']"").removeClass(""d-none"");
                                                    }
                                                    else
                                                    {
                                                        $("".parameterElement[data-id='"" + id + ""']"").addClass(""d-none"");
                                                    }
                                            });
                                }
                                else
                                {
                                    $(""#discoverElementsError"").html(result.Html);
                                    $('#discoverElementsError').removeClass(""d-none"");
                 ");
            WriteLiteral(@"               }
                            },
                            error: function(result, status, error)
                            {
                                console.log(result);
                            }
                        });
            }

            function callParameters(data)
            {
                var url = """);
#nullable restore
            // callParameters posts {connectivityId, scheduleId} and expects HTML for the parameter
            // step. On success it hides the first step and shows the parameter step. It sets
            // PreserveExistingValue to true, so existing stored values are kept unless a password
            // field is later touched. If AutoMapping is unchecked, #autoMappingFalse is shown and
            // save is hidden even for a "Csv" category.
            Write(Url.Action("GetParameterImport", "Schedule", new { area = "Import" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@""";
                $.ajax({
                    type: ""POST"",
                    url: url,
                    data: data,
                    dataType: ""html"",
                    beforeSend: function ()
                    {
                        showSpinner();
                    },
                    complete: function()
                    {
                        hideSpinner();
                    },
                    success: function(result)
                    {
                        $(""#parameterImport"").html(result);

                        // hidden button valid
                        $(""#validScheduleTriggerImport"").addClass(""d-none"");
                        
                        // hidden scheduler partial view
                        $(""#scheduleImport"").addClass(""d-none"");

                        //display parameter
                        $(""#parameterImport"").removeClass(""d-none"");
                        $(""#backScheduleTriggerImport"").removeClass(""");
            WriteLiteral(@"d-none"");
                        $(""#saveScheduleSettings"").show();
                        if ($('#validDefaultSettingsImport').length > 0) {
                            $('#validDefaultSettingsImport').removeClass('d-none');
                            $(""#saveScheduleSettings"").hide();
                        }
                        $(""input[name*='PreserveExistingValue']"").val(true);
                        if ($('#AutoMapping').is("":checked"")) {
                            $('#autoMappingFalse').addClass('d-none')
                        } else {
                            $('#autoMappingFalse').removeClass('d-none')
                            $(""#saveScheduleSettings"").hide();
                        }
                    },
                    error: function(result, status, error)
                    {
                        console.log(""An error occured during execute "" + url);
                    }
                });
            }

            $(""#validScheduleTriggerImport"")
                .on(""click"",
                    function()
                    {
                        var dropDownListConnectivity =
                            $(""#ScheduleImport_ScheduleTechnologySelected"").data(""kendoDropDownList"");
                        var con");
            // When the Kendo dropdown widget has been initialised, its value is used. Otherwise
            // the raw input named ScheduleTechnologySelected is read.
            WriteLiteral(@"nectivityId = 0;
                        if (typeof dropDownListConnectivity === ""undefined"")
                        {
                            connectivityId = $(""[name='ScheduleTechnologySelected']"").val();
                        }
                        else
                        {
                             connectivityId = dropDownListConnectivity.value();
                        }
                        var data = {""connectivityId"": connectivityId}
                        if (typeof scheduleId !== ""undefined"")
                        {
                            data.scheduleId = scheduleId;
                        }
                        if ($('#dayPeriodicity:visible').length == 0 && $('.selectTimeSchedule').hasClass('k-invalid') == false) {
                                callParameters(data);
                        } else {
                            var daysCheckboxes = $('.daysOfWeek:checked');
                            if (daysCheckboxes.length != 0 && $('.selectTimeSchedule').hasClass('k-invalid') == false) {
                                $('#daysOfWeekE");
            // Worked case: if #dayPeriodicity is visible and no .daysOfWeek box is checked, the
            // day error is shown and no request is sent. With a box checked but a time field
            // marked k-invalid, only the time error is shown. The request goes out only when both
            // checks pass.
            WriteLiteral(@"rrorDiv').addClass('d-none');
                                $('#selectTimeScheduleError').addClass('d-none');
                                callParameters(data);
                            } else {
                                if (daysCheckboxes.length == 0) {
                                    $('#daysOfWeekErrorDiv').removeClass('d-none');
                                } else {
                                    $('#daysOfWeekErrorDiv').addClass('d-none');
                                }
                                if ($('.selectTimeSchedule').hasClass('k-invalid') == true) {
                                    $('#selectTimeScheduleError').removeClass('d-none');
                                } else {
                                    $('#selectTimeScheduleError').addClass('d-none');
                                }
                            }
                        }
                    });

            $(""#validDefaultSettingsImport"")
                .on(""click"",
     ");
            // A non-empty scheduleId, meaning an existing schedule, loads its dynamic parameters.
            // An empty one runs element discovery for a new schedule.
            WriteLiteral(@"               function()
                    { 
                        // In case of ETL creation, define dynamic parameter is mandatory after post schedule.
                        if (scheduleId)
                        {
                            editDynamicsParameter();
                        }
                        else
                        {
                            discoverElement();
                        }
                    });


            $(""#backParameter"")
                .on(""click"",
                    function()
                    {

                        $(this).addClass(""d-none"");

                        $(""#discoverElements"").addClass(""d-none"");

                        $(""#parameterImport"").removeClass(""d-none"");


                        $(""#backScheduleTriggerImport"").removeClass(""d-none"");
                        $(""#validDefaultSettingsImport"").removeClass(""d-none"");
                        $(""#saveScheduleSettings"").hide();
                    });

            $(""#backScheduleTriggerImport"")
                .on(""click"",
                    function()
                    {
                        forceManageCsvSave");
            // Clearing #discoverElements matters because it sits inside the form. Stale discovered
            // fields would otherwise be serialized by a later discoverElement call or a form
            // submit.
            WriteLiteral(@" = false;

                        /* display or hidden button return */
                        $(this).addClass(""d-none"");

                        /* display or hidden button validate */
                        $(""#validScheduleTriggerImport"").removeClass(""d-none"");
                        $(""#validDefaultSettingsImport"").addClass(""d-none"");

                        /* display or hidden  div */
                        $(""#parameterImport"").addClass(""d-none"");
                        $(""#scheduleImport"").removeClass(""d-none"");
                        $(""#saveScheduleSettings"").hide();

                        /* Hide errors */
                        $('#discoverElementsError').html("""");
                        $('#discoverElements').html('')
                    });

            $("".saveForm"")
                .on(""keypress"",
                    ""input[type='password']"",
                    function()
                    {
                        $(""input[name*='PreserveExistingValue']"").val(false);
                    })
                .on(""blur"",
                    ""input[type='password']"",
                    function ()
                    ");
            // These handlers are delegated from .saveForm, so they also cover password inputs
            // loaded later by AJAX. Typing in a password field, or merely leaving one, sets
            // PreserveExistingValue to false, so the entered value replaces the stored one.
            WriteLiteral(@"{
                        $(""input[name*='PreserveExistingValue']"").val(false);
                    });
        });



</script>

");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are filled from dependency injection when the view is
        /// activated, before ExecuteAsync runs.
        /// </summary>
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
        /// <summary>
        /// Model-typed HTML helper used for PageTitle, Translation and PartialAsync in
        /// ExecuteAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Import.Models.Schedule.ScheduleImportActionViewModel> Html { get; private set; }
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// The scope manager is created on first use and bound to the page's writing-scope methods,
        /// so tag helper child content is buffered instead of written straight to the response.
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
        private global::CalreVik.Front.BLL.MVC.TagHelpers.MenuPictureTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_MenuPictureTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        /// <summary>
        /// One runner per page instance runs each element's helpers in turn.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static attributes are shared by every instance of this page. Their values are fixed
        /// strings, so sharing them between requests changes nothing.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "addTitleSchedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "editTitleSchedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-controller", "Schedule", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "ScheduleImportAction", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The class value is wrapped in HtmlString, so it is written as is without being encoded
        /// again.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_4 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("saveForm col-12 h-100"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
