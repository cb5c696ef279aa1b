/*
 * Renders the page that shows, creates or edits one metadata instance, and writes the client
 * script that saves, filters and duplicates it. ExecuteAsync first picks the layout, menu entry
 * and page title from the consultation mode and the duplicate and deletion flags. It then writes
 * the container markup, the header partial and a Kendo tab strip whose record tab holds the edit
 * form, while the other tabs appear only for saved records with the matching rights. The script
 * that follows has mode values, ids and action URLs written into it on the server. At document
 * ready it picks edit or read-only mode, shows the hidden container and wires the save, filter and
 * duplicate handlers.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Metadata_MetadataInstanceAction), "mvc.1.0.view", "/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.BLL.Core.Entities.Globalization;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using Microsoft.AspNetCore.Http;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.BLL.Services;
    using CalreVik.BLL.Core.Entities.Abstractions;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.Front.UI.Areas.Common.Models.Metadata;
    // The page is typed on MetadataInstanceActionViewModel, so Model in ExecuteAsync is that view
    // model and Html is bound to the same type.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml")]
    #nullable restore
    internal sealed class Areas_Common_Views_Metadata_MetadataInstanceAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel>
    #nullable disable
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The scope manager is built on first use only and then reused, and it is handed
                // the page's own writing-scope start and end methods so tag helper content goes
                // through the page's scopes.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Output order matters here: the style block and the layout choice come first, then the
        /// markup that holds elements the script looks up by id, such as #MetadataInstanceActionId
        /// and #metadataAction, and the script last, after those elements exist.
        /// </summary>
        public override async Task ExecuteAsync()
        {
// The style block hides the button Kendo places inside the State field, pins .metadata-buttons to
// the right at zero height above other content, and fixes live metadata icons at 32 by 32 pixels.
WriteLiteral(@"

<style>



    .k-breadcrumb-container > li.k-breadcrumb-item > a {
        padding-left: 0 !important;
    }


    /*CSS to prevent white section*/
    section:last-of-type {
        margin-bottom: 0px;
    }

    .metadata-buttons {
        height: 0px !important;
        z-index: 999;
        position: absolute;
        right: 0px;
    }


    div[data-field=""State""] > a.k-button {
        display: none !important;
    }


    div[data-field=""State""] {
        padding-right: 1.5em;
    }

    li.k-state-default span.k_link {
        margin-bottom: 3px;
    }

    .k-widget {
        /*background-color: inherit !important;*/
    }

    .liveMetadataIcon {
        max-width: 32px !important;
        max-height: 32px !important;
        height: 32px !important;
        width: 32px !important;
        margin-left: 0 !important;
    }
</style>

");
 // Impact analysis mode skips this block and renders with no layout. In the other modes the page
 // gets the authenticated layout unless it is a duplicate not meant for display: ToDuplicate true
 // with DisplayFromDuplication false gives an empty layout.
 if (Model.ConsultationMode != CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis)
{
    // The condition reduces to !ToDuplicate || DisplayFromDuplication, because the second half is
    // only reached when ToDuplicate is true.
    if (!Model.ToDuplicate
    || (Model.ToDuplicate && Model.DisplayFromDuplication))
    {
        // fil d'arianne environnement
        if (!Model.IsNew && Model.MetadataInstance.IsDeleted)
        {
            // A deleted existing record points the menu at the recycle bin and leaves
            // ViewBag.Title unset, unlike the two branches below. A new record never takes this
            // branch, since IsNew is tested first.
            ViewBag.ActiveMenuPath = "Organization_RecycleBin";
        }
        else if (Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal)
        {
            // metadata instance portal
            if (!String.IsNullOrEmpty(Model.InitialMetadataBreadcrumb))
            {
                // When the portal supplies an initial breadcrumb, it replaces the menu path;
                // otherwise the Portal entry is highlighted. The title is set in either case.
                ViewBag.ActiveMenuBreadcrumb = Model.InitialMetadataBreadcrumb;
            }
            else
            {
                ViewBag.ActiveMenuPath = "Portal";
            }

            ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "portalMetadataInstanceActionDetails", Model.MainLabel);
        }
        else
        {
            // Outside the portal the menu entry comes from MenuKey. A new record gets the create
            // title with no label, and an existing one gets the edit title with its MainLabel.
            ViewBag.ActiveMenuPath = Model.MenuKey;
            if (Model.IsNew)
            {
                ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "AdvancedModuleMetadataInstanceActionCreate");
            }
            else
            {
                ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "AdvancedModuleMetadataInstanceActionEdit", Model.MainLabel);
            }
        }
   // Layout is set in the same branch as the ViewBag values, so the authenticated layout always
   // runs with a menu path or breadcrumb already chosen.
   Layout = "_LayoutAuthenticated";
    }
    else
    {
   // An empty layout name renders the page with no layout at all, as a bare fragment.
   Layout = "";
    }
    }
    else
    {
   Layout = "";
    }
WriteLiteral("\r\n<div");
            // The outer row's class list is built from five parts. Only the last part depends on
            // the model: it adds m-0 in impact analysis mode and is empty otherwise.
            BeginWriteAttribute("class", " class=\"", 3016, "\"", 3146, 5);
            WriteAttributeValue("", 3024, "row", 3024, 3, true);
            WriteAttributeValue(" ", 3027, "d-flex", 3028, 7, true);
            WriteAttributeValue(" ", 3034, "justify-content-center", 3035, 23, true);
            WriteAttributeValue(" ", 3057, "h-100", 3058, 6, true);
WriteAttributeValue(" ", 3063, Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis ? "m-0" : "", 3064, 82, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n    <div class=\"col-11 px-0 h-100\" id=\"metadataActionContainer\">\r\n        <div id=\"metadataAction\" class=\"h-100\">\r\n\r\n");
            if (Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal)
            {
            WriteLiteral("                <!-- used to select the root metadata element in portal menu -->\r\n");
                // Html.Hidden writes an input named metadataId that carries InitialMetadataId; it
                // is written only in portal mode.
                Write(Html.Hidden("metadataId", Model.InitialMetadataId));
            }
            // The container starts hidden. The document-ready script makes it visible only after
            // switching to edit or read-only mode, so the form is never seen in the wrong mode
            // while the page loads.
            WriteLiteral("\r\n            <div id=\"MetadataInstanceActionId\" style=\"visibility: hidden;\" class=\"col-12 px-0 h-100 page-content-container\">\r\n\r\n\r\n");
                // The header partial gets the same model and is rendered before the tab strip.
                await Html.RenderPartialAsync("~/Areas/Common/Views/Metadata/_MetadataInstanceActionHeader.cshtml", Model);
WriteLiteral("\r\n                <div class=\"d-flex justify-content-center flex-fill\">\r\n                    <div id=\"tabstrip-container\" class=\"col-12 px-0\" style=\"display:grid;\">\r\n");
                        // warnIndicatorForFields is true as soon as one field value in any
                        // category has HasWarningIndicator equal to true; with no categories or no
                        // fields it is false.
                        bool warnIndicatorForFields = Model.FieldValuesInfos.FieldCategories.Any(fc => fc.FieldsAndValues.Any(field_value => field_value.HasWarningIndicator == true));
WriteLiteral("\r\n                        ");
                   // The strip is named tabstrip, has scroll buttons on both sides and fades in
                   // each tab as it opens. Tabs are added in the order written in the Items
                   // callback, so the record tab is always first.
                   Write(Html.Kendo().TabStrip().Name("tabstrip")
                                                  .HtmlAttributes(new { @class=" h-100"})
                                                  .Scrollable(s => s.ScrollButtons(ScrollButtonsType.Split).ScrollButtonsPosition(ScrollButtonsPositionType.Both))
                                                  .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
                                                  .Items(tabstrip=>{
                                                        var tabTranslationKey = "createNewMetadata";
                                                        SelectList metadataTypesSelectList = ValueListTools.SelectListFromValueList(ViewBag.MetadataTypesValueList, ref tabTranslationKey, TranslationProvider);

                                                        // The record tab holds the edit form, for a new record
                                                        // as for an existing one.
                                                        {
                                                            //Main tab Id (MetadataInstance)
                                                            var alertIconId = "tabMetadataInstance";
                                                            // The record tab's label uses this page's runtime
                                                            // type name as its translation group, so the lookup
                                                            // follows that type name.
                                                            var cutText = TranslationProvider.GetLabel(this.GetType().ToString(), "metadataInstance");
                                                            // The content callback wraps the
                                                            // EditMetadataInstance partial, rendered with the
                                                            // whole model, in a div whose id is
                                                            // tabMetadataInstance, the same value given as the
                                                            // tab's name attribute.
                                                            var metadataInstanceTab = tabstrip.Add().Text(cutText).HtmlAttributes(new { name = alertIconId }).SpriteCssClass("k-icon k-i-file-pdf").Content(
                                                                item => new HtmlContentBuilder()
                                                                    .AppendHtml("<div id=\"" + alertIconId + "\" class=\"col-12 px-0\" style=\"height:100%; display:grid;\">")
                                                                    .AppendHtml("<div id=\"metadataInstance\" class=\"h-100\">")
                                                                    .AppendHtml(Html.Partial("Metadata/EditMetadataInstance", Model))
                                                                    .AppendHtml("</div>")
                                                                    .AppendHtml("</div>"));
                                                            if (Model.HasFilesWarningIndicator)
                                                            {
                                                                // When the model reports file warnings, the tab also
                                                                // shows the warning triangle image next to its text,
                                                                // in addition to the sprite icon.
                                                                metadataInstanceTab.ImageUrl(Url.Content("~/Content/img/triangle-warning.png"));
                                                            }
                                                        }

                                                        // Data quality, comments, tasks and history need a saved record, as in
                                                        // the page's other copy (MetadataInstanceAction.2.cshtml.cs); data quality
                                                        // and tasks are read from their controllers into the tab.
                                                        if (!Model.IsNew && Model.Rights.ShowDataQuality)
                                                        {
                                                            // The id passed to TabLoadedFrom matches the tab's
                                                            // name attribute, tabstripDataQuality, and the
                                                            // action receives the record's Id in the Common
                                                            // area.
                                                            tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "DataQuality")).HtmlAttributes(new { name = "tabstripDataQuality" }).Content(
                                                                item => TabLoadedFrom("tabstripDataQuality", Url.Action("GetDataQualityForMetadata", "DataQuality", new { area = "Common", id = Model.Id })));
                                                        }
                                                        if (!Model.IsNew && Model.Rights.AllowComments)
                                                        {
                                                            // Comments and history are rendered inline from
                                                            // partials with the whole model, unlike data quality
                                                            // and tasks, which are fetched after the page loads.
                                                            tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "Comments")).HtmlAttributes(new { name = "tabstripComments" }).Content(
                                                                item => new HtmlContentBuilder().AppendHtml(Html.Partial("~/Areas/Common/Views/Metadata/_MetadataInstanceComments.cshtml", Model)));
                                                        }
                                                        // The tasks tab needs only one of the two rights, so
                                                        // a user who can only read tasks still sees it, and
                                                        // so does one who can only create and assign them.
                                                        if (!Model.IsNew && (Model.Rights.CreateAndAssignTasks || Model.Rights.ReadTasks))
                                                        {
                                                            tabstrip.Add().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "tasksLabel")).HtmlAttributes(new { name = "tabstripTasks" }).Content(
                                                                item => TabLoadedFrom("tabstripTasks", Url.Action("GetTasksForMetadata", "MetadataTasks", new { area = "Common", id = Model.Id })));
                                                        }
                                                        if (!Model.IsNew && Model.Rights.AllowHistory)
                                                        {
                                                            tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "Historical")).HtmlAttributes(new { name = "tabstripHistory" }).Content(
                                                                item => new HtmlContentBuilder().AppendHtml(Html.Partial("~/Areas/Common/Views/MetadataHistories/_MetadataHistory.cshtml", Model)));
                                                        }
                                                   }));
WriteLiteral("\r\n\r\n\r\n\r\n                    </div>\r\n");
                // When a save returns HTML, the save script opens the Kendo window found at
                // #duplicateItems. This container is written on every page, outside the tab strip.
                await Html.RenderPartialAsync("~/Areas/Common/Views/Metadata/_DuplicatesMetadataListPopinContainer.cshtml");
WriteLiteral("                </div>\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n    <div id=\"impactAnalysis\"></div>\r\n</div>\r\n\r\n\r\n\r\n<script>\r\n\r\n");
    // The save action depends on the consultation mode. Portal mode posts to
    // PortalMetadataInstanceAction on PortalMetadata in the Portal area, and the advanced module
    // posts to MetadataInstanceAction on Metadata in the AdvancedModule area. In any other mode
    // the three strings stay empty, but impact analysis saves through
    // saveMetadataInstanceImpactAnalysis, so this URL is not used there.
    string editMetadataInstanceUrlElements = "";
    string editMetadataInstanceUrlArea = "";
    string editMetadataInstanceUrlController = "";
    if (Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal)
    {
        editMetadataInstanceUrlElements = "PortalMetadataInstanceAction";
        editMetadataInstanceUrlArea = "Portal";
        editMetadataInstanceUrlController = "PortalMetadata";
    }
    else if (Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.AdvancedModule)
    {
        editMetadataInstanceUrlElements = "MetadataInstanceAction";
        editMetadataInstanceUrlArea = "AdvancedModule";
        editMetadataInstanceUrlController = "Metadata";
    }
// MetadataTypeId is written unquoted into the script and the ancestry selection inside single
// quotes; creationMetadata is always true.
WriteLiteral("\r\n    \r\n\r\n    function getSelectedMetadataType() {\r\n        return { metadataTypeId: ");
                            Write(Model.MetadataTypeId);
WriteLiteral(" , selection: \'");
                                                            Write(Model.MetadataTypeAncestrySelected);
// The mode check runs in the browser: the server writes the model's mode and the ImpactAnalysis
// value as text on the two sides of the == comparison.
WriteLiteral("\', creationMetadata: true };\r\n    }\r\n\r\n    function saveMetadataInstance(){\r\n        if(\'");
         Write(Model.ConsultationMode);
WriteLiteral("\' == \'");
                                                           Write(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis);
WriteLiteral("\'){\r\n            var editMode = (\'");
                        // ToString().ToLower() on a bool yields "true" or "false", so editMode
                        // becomes a JavaScript boolean once compared with "true".
                        Write(Model.ForEditionOnImpactAnalysis.ToString().ToLower());
// Pointer events on the save control are turned off before the request is sent, which blocks a
// second save while one is in flight. They are turned back on when the request ends.
WriteLiteral("\' == \"true\");\r\n            saveMetadataInstanceImpactAnalysis(editMode);\r\n        }else{\r\n            showSpinner();\r\n            var validator = $(\"#save-metadata-instance\").data(\"kendoValidator\");\r\n            if (validator.validate()) {\r\n                var form = $(\'#save-metadata-instance\')[0];\r\n                var formData = new FormData(form)\r\n                $(\"#save-instance\").css(\"pointer-events\", \"none\");\r\n                $.ajax({\r\n                    url: \'");
                     Write(Url.Action(editMetadataInstanceUrlElements, editMetadataInstanceUrlController, new { area = editMetadataInstanceUrlArea }));
// The reply's content type decides the outcome. An HTML reply is loaded into the #duplicateItems
// window and that window is opened; any other reply is read for its notifications and next URL (the
// advanced module answers Notifications and NextUrl, the portal notification and url), and the page
// navigates to that URL.
WriteLiteral(@"',
                    type: 'POST',
                    data: formData,
                    cahce: false,
                    contentType: false,
                    processData: false,
                    success: function (data, status, jqXHR) {
                        if (jqXHR.getResponseHeader('content-type').indexOf('text/html') >= 0) { //content is html
                            hideSpinner();
                            var duplicateMetadataWindow = $('#duplicateItems').data(""kendoWindow"");
                            duplicateMetadataWindow.content(data);
                            duplicateMetadataWindow.open();
                        }
                        else{
                            loadNotification(data.Notifications || data.notification)
                            window.location.href = addTabIdToUrl(data.NextUrl || data.url);
                        }
                        lockSaveImpactAnalysis = false;
                        $(""#save-instance"").css(""pointer-events"", ""auto"");
                    },
                    error: function (e) {
                        hideSpinner();
                        $(""#save-instance"").css(""pointer-events"", ""auto"");
                        if (e.responseJSON && e.responseJSON.Notifications) {
                            loadNotification(e.responseJSON.Notifications)
                        }
                    }
                });

            }else{
                hideSpinner();
                var invalidFormMessage = '");
                                    // When Kendo validation fails, no request is sent: the spinner
                                    // is hidden and a single error notification with the
                                    // translated invalidForm text is shown.
                                    Write(TranslationProvider.GetLabel("Generic.Notifications", "invalidForm"));
WriteLiteral("\';\r\n                loadNotification([{ Type: \'");
                                     Write("error");
// A click on the ancestry filter first empties the two selection arrays if other scripts have
// defined them, so earlier selections are dropped. It then posts the MetadataTypeAncestrySelected
// drop-down value with createMetadata true and writes the returned HTML into
// #filterMetadataAncestry. The spinner shows before the request and is hidden on completion,
// whether the request succeeds or fails.
WriteLiteral("\', Message: invalidFormMessage }]);\r\n            }\r\n        }\r\n    }\r\n\r\n    \r\n\r\n    $(document).ready(function() {\r\n        $(\".cut-text\").tooltip({ html: true });\r\n\r\n        hideSpinner();\r\n        $(\"#applyFilterMetadataAncestry\").on(\"click\", function() {\r\n            if (typeof metadataInstanceSelectedFirstGridAllPage !== \"undefined\")\r\n            {\r\n                metadataInstanceSelectedFirstGridAllPage = [];\r\n            }\r\n            if (typeof metadataInstanceSelectedLastGridAllPage !== \"undefined\")\r\n            {\r\n                metadataInstanceSelectedLastGridAllPage = [];\r\n            }\r\n            var url = \'");
                 Write(Url.Action("FilterByMetadataTypeAncestry", "Association", new { area = "AdvancedModule" }));
WriteLiteral(@"';
            var ancetry = $(""#MetadataTypeAncestrySelected"").data(""kendoDropDownList"").value();
            var data = { ancestry: ancetry, createMetadata: true };
    $.ajax({
        method: ""POST"",
        url: url,
        data: data,
        dataType: ""html"",
        beforeSend: function() {
                showSpinner();
            },
        success: function(result) { // success est toujours en place, bien sûr !
            $(""#filterMetadataAncestry"").html(result);
            },

        error: function(result) {
                loadNotification(result);
            },
        complete: function() {
                hideSpinner();
            }
        });
    });

    if ('");
     // In advanced module mode, every element with id tagUrl that has an href gets
     // ?previousMetadata= and this record's Id appended; links without an href are left as they
     // are.
     Write(Model.ConsultationMode);
WriteLiteral("\' == \'");
                                                           Write(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.AdvancedModule);
WriteLiteral("\')\r\n    {\r\n        // Update the links generated by the tag transformation manager for autocomplete metadata\r\n        jQuery(\"[id=tagUrl]\").each(function() {\r\n            var metadataInstanceLink = $(this);\r\n            var hrefLink = metadataInstanceLink.attr(\"href\");\r\n            if (hrefLink != undefined)\r\n            {\r\n                metadataInstanceLink.attr(\"href\", hrefLink + \'?previousMetadata=");
                                                                                        Write(Model?.Id);
WriteLiteral("\');\r\n            }\r\n        });\r\n    }\r\n\r\n\r\n    //Color initial values on kendo editor\r\n    colorKendoEditorInitialValues();\r\n\r\n    styleKendoEditorInitialValues();\r\n\r\n");
        // Portal mode sets autoComplete.fromPortal before the mode switch below; other modes leave
        // that flag untouched.
        if (Model.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal)
        {
WriteLiteral("                    ");
WriteLiteral("autoComplete.fromPortal = true;\r\n");
        }
WriteLiteral("\r\n    //Display mode\r\n");
        // A new record, or a posted form that came back with model-state errors, opens in edit
        // mode so it can be corrected. Otherwise the record opens read-only, and
        // #metadata-edit-btn switches it to edit mode.
        if (Model.IsNew || ViewData.ModelState.ErrorCount > 0)
        {
WriteLiteral("                    ");
WriteLiteral("EnableEditMode();\r\n");
        }
        else
        {
WriteLiteral("                    ");
WriteLiteral("EnableReadOnlyMode();\r\n");
        }
// After the mode switch the container is made visible, the impact analysis save lock is cleared
// and field validation is attached to #save-metadata-instance. The form's native submit is also
// cancelled and routed to saveMetadataInstance, so every save goes through the AJAX path.
WriteLiteral(@"
    $('#MetadataInstanceActionId').css(""visibility"", ""visible"");


    $('#metadata-edit-btn').click(function() {
        //edit mode
        EnableEditMode();
    });


    lockSaveImpactAnalysis = false;

    loadFieldValueValidation(""#save-metadata-instance"");

    $('#save-metadata-instance').on('submit', function(e) {
        e.preventDefault();
        saveMetadataInstance();
    });

    $('#duplicate-btn').click(function() {
        var postData = {
            metadataId: '");
                    // The duplicate button posts this record's Id, written as a quoted string.
                    Write(Model.Id);
WriteLiteral(@"'
        };
        $.ajax({
    url: '");
     Write(Url.Action("DuplicateMetadata", "Metadata", new { area = "AdvancedModule" }));
// A successful duplicate replaces the whole #metadataAction block with the returned HTML and
// widens the container from col-11 to col-12; a failed request changes nothing on the page.
WriteLiteral(@"',
    type: 'POST',
    data: postData,
    success: function(data) {
        $('#metadataAction').html(data);
        $('#metadataActionContainer').removeClass('col-11 px-0').addClass('col-12')
    },
    error: function(xhr) {
        }
    });
        });

        });


</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Returns an empty div with the given id followed by an inline script that loads url into
        /// it with jQuery's load when the script runs. For example, id tabstripTasks and url u give
        /// a div with id tabstripTasks and the call $('#tabstripTasks').load('u'). Both strings are
        /// inserted as given, and the method uses no page state.
        /// </summary>
        private static IHtmlContent TabLoadedFrom(string id, string url)
        {
            return new HtmlContentBuilder().AppendHtml("<div id=\"" + id + "\"></div><script>$('#" + id + "').load('" + url + "');</script>");
        }
        /// <summary>
        /// TranslationProvider supplies the labels written both into the markup and into the
        /// script; the view engine sets it before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url builds every action URL on the page, including the tab loaders, the save endpoint,
        /// the ancestry filter and duplication.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed on the page's view model and renders the partials, the hidden input and
        /// the Kendo tab strip.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel> Html { get; private set; } = default!;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
