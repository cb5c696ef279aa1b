/*
 * Renders the page that creates, edits or shows one metadata instance: a save form plus the
 * dialogs that act on that record. ExecuteAsync first derives shared locals from the model: the
 * header title, the translated instance name, the ancestry path and a warning flag for fields.
 * Later sections reuse these locals. It then writes, in order, hidden inputs, the save form with a
 * parameters partial, a title, a links view component, a fields partial and a Kendo tab strip
 * whose tabs depend on the model's flags and rights. After the form come the delete modal with its
 * own form, the indexation and submit-confirmation windows, the leave modal and the priority
 * modal, each with inline scripts that wire close buttons and validation.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Common_Views_Metadata_MetadataInstanceAction), "mvc.1.0.view", "/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Services.NavigationUrl;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;

    internal sealed partial class Areas_Common_Views_Metadata_MetadataInstanceAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Common.Models.Metadata.MetadataInstanceActionViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page from top to bottom, so output order equals call order and moving a
        /// block moves it in the page. Each awaited partial or component call finishes before the
        /// next write. HandshakeDetails, TrackingDetails and Rights are read without null checks in
        /// several places, so the model must have all three set.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
  
    // Chooses between two localization keys built from the metadata type and the Label category.
    // For a MetadataType whose text is T, a new record uses "T.Label.T.metadataNewHeader" and an
    // existing one uses "T.Label.T.metadataHeader". This unformatted text is also what
    // GetPageTitle later receives for the heading's tooltip.
    var headerViewTitle = this.Model.IsNew ? JSLocalize($"{Model.MetadataType}.{EnumMetadataTypeCategories.Label}.{Model.MetadataType}.metadataNewHeader")
                                                  : JSLocalize($"{Model.MetadataType}.{EnumMetadataTypeCategories.Label}.{Model.MetadataType}.metadataHeader");

    // Awaited before any output, so the translated instance name is ready for both the visible
    // heading and the links view component. That component receives this translated value rather
    // than the raw tracked instance.
    var childHandshake = await TranslationProvider.GetTranslationAsync(LocalizationOriginContext, Model.TrackingDetails.instance);

    // A new record formats the title with no arguments, so its localized text must hold no {0}
    // placeholder or Format throws. An existing record turns the translated instance into JSON,
    // wraps it in backticks, HTML-encodes it and puts it into the first placeholder. The encoding
    // matters because the finished title is later written with Html.Raw.
    var headerViewTitleWithInstance = Model.IsNew ?  string.Format( headerViewTitle) 
                                                     : string.Format( headerViewTitle, HtmlEncoder.Encode($"`{ObjectExtensions.ToJsonString(childHandshake)}`"));
    // True when at least one field is flagged for validation or needs its translation updated.
    // MustBeValidated is compared through its lowercase text, so a true value gives "true" and
    // matches. A field whose FieldValue is null yields null for the whole chain and can only count
    // through TranslationNeedUpdate. An empty field list gives false. The flag only adds the
    // warning icon to the fields tab.
    var warnIndicatorForFields = Model.HandshakeDetails.Fields.Any(fv =>fv.FieldValue?.MustBeValidated.ToString().ToLower() == "true" || fv.TranslationNeedUpdate);

    var metadataAncestry = String.Join("/", Model.HandshakeDetails.MetadataAncestry);

    // Whenever MetadataAncestry has text, it replaces the joined starting value. That result is
    // what the hidden inputs, the parameters partial, the view component and the fields partial
    // all receive.
    if (!string.IsNullOrEmpty(Model.HandshakeDetails.MetadataAncestry))
    {
        metadataAncestry = Model.HandshakeDetails.MetadataAncestry;
    }
    // Draft records get a red span with the localized "draft" label appended to the heading. The
    // span renders as markup because the heading is written raw. The tooltip is built from
    // headerViewTitle and never includes it.
    if (Model.IsDraft)
    {
        headerViewTitleWithInstance = $"{headerViewTitleWithInstance} <span class='red-metadata'> {TranslationProvider.GetLabel("Localization.Metadata.Labels", "draft")} </span>";
    }


#line default
#line hidden
#nullable restore
            // BeginContext and EndContext bracket each write for page instrumentation. Their
            // arguments give a position, a length and whether the span is literal text; they do
            // not change the output.
            BeginContext(3415, 8, true);
            WriteLiteral("\r\n\r\n\r\n\r\n");
            EndContext();
#nullable restore
            BeginContext(3628, 71, false);
            // Written before the save form opens, so this input sits outside that form and is not
            // part of its submission; the form carries its own empty selectedItems input. The
            // value is SelectedItems serialized to JSON, and it is serialized even when
            // SelectedItems is null.
            Write(Html.Hidden("selectedItems", Json.Serialize(this.Model.SelectedItems)));

#line default
#line hidden
#nullable disable
            EndContext();
#nullable restore
            BeginContext(3699, 68, false);
            // Exposes the resolved ancestry path to the page as JSON text. The delete form later
            // posts its own copy under the same name, built through JsonNavigation.Stringify
            // instead.
            Write(Html.Hidden("metadataAncestry", JsonExtensions.ToJsonString(metadataAncestry)));

#line default
#line hidden
#nullable disable
            EndContext();
#nullable restore
            BeginContext(3767, 53, false);
            // Stores the SAVE member's numeric enum value rather than its name, so the page holds
            // an integer here.
            Write(Html.Hidden("validButton", ((int)MetadataClickButton.SAVE)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(3820, 940, true);
            // Opens the save form. Its hidden inputs are written empty, and only
            // currentActiveStripIndex is preset to 0. Any value the others post has to be filled
            // in on the client before submit.
            WriteLiteral(@"

<span id=""metadataInstanceActionErrorSummary"" class=""messageLine""></span>

<form asp-action=""MetadataInstanceAction"" method=""post"" class=""saveForm"" id=""save-metadata-instance"">
    <!-- LOCK HIDDEN FIELDS -->
    <input type=""hidden"" name=""softLockMetadata"">
    <input type=""hidden"" name=""tabNumber"">
    <input type=""hidden"" id=""currentActiveStripIndex"" name=""tabNumber"" value=""0"">
    <input type=""hidden"" name=""selectedItems"">
    <input type=""hidden"" name=""ChangeLog"">
    <input type=""hidden"" name=""Rights"">
    <input type=""hidden"" name=""Back"" />
    <input type=""hidden"" name=""Next"" />
    <input type=""hidden"" name=""NuancierId"" />
    <input type=""hidden"" name=""InconsistentFields"" />
    <input type=""hidden"" id=""OperationDuration"" name=""OperationDuration"" />
    <input type=""hidden"" id=""ForLog"" name=""ForLog"" />
    <input type=""hidden"" id=""Origin"" name=""Origin"" />
    <input type=""hidden"" id=""processBeginTime"" name=""processBeginTime"" />

    <div class=""clearfix"">
   ");
            WriteLiteral("     ");
            EndContext();
#nullable restore
            BeginContext(4760, 540, false);
            // Hands the parameters partial the record's identity and mode flags. IsReadOnly is
            // true for deleted or duplicated records and in ReadOnly mode, so a record being
            // duplicated in Edition mode is still read-only here. VersioningLabel is the localized
            // label whose key is the VersionningType member's text.
            Write(await Html.PartialAsync("_ParametersHiddenInput", new ParametersInputViewModel{ MetadataId = Model.HandshakeDetails.Metadata.Id,
                                                                        IsNew = Model.IsNew,
                                                                        MetadataAncestry = metadataAncestry,
                                                                        ToDuplicate = Model.ToDuplicate,
                                                                        ConsultationMode = Model.ConsultationMode,
                                                                        IsReadOnly = Model.IsDeleted || Model.ToDuplicate || (Model.ConsultationMode == MetadataConsultationModes.ReadOnly),
                                                                        FromReferential = Model.FromReferential,
                                                                        VersioningLabel = Context.GetGlobalizationInfo().StringifyLabelForLanguage("Localization.Metadata.Labels", $"{Model.VersionningType.ToString()}")}));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(5301, 267, true);
            // Starts the header block. The title attribute of viewTitle is written next, and the
            // tag is closed after it.
            WriteLiteral("\r\n    <div class=\"clearfix\">\r\n        <div class=\"col-xs-12\">\r\n            <div id=\"metadataInstanceAction-head\" class=\"clearfix\">\r\n                <div id=\"viewTitle\" class=\"maintitle textOverflow\"");
            EndContext();
            // Writes ' title="', one dynamic value and the closing quote. Because that value is
            // not literal, it is HTML-encoded into the attribute.
            BeginWriteAttribute("title", " title=\"", 5568, "\"", 5663, 1);
#nullable restore
#line 63 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
// The tooltip combines the unformatted header text with the raw tracked instance, not the
// translated name. It can therefore differ from the visible heading.
WriteAttributeValue("", 5576, GetPageTitle(headerViewTitle, Model.TrackingDetails.instance), 5576, 87, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(5664, 4, true);
            WriteLiteral(">");
            EndContext();
#nullable restore
            BeginContext(5669, 99, false);
            // Html.Raw skips encoding so the draft span renders as markup. The translated instance
            // was already encoded when the title was built, but the localized header text itself
            // goes out as it is.
            Write(Html.Raw(headerViewTitleWithInstance));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(5768, 301, true);
            // Opens the four-column links area; the eight-column values area follows it in the
            // same row.
            WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div class=\"clearfix headerContentZone\">\r\n        <!-- columns for attributes -->\r\n        <div class=\"col-xs-4\" id=\"metadataInstanceAction-links\">");
            EndContext();
#nullable restore
            BeginContext(6069, 537, false);
            // The links column comes from the MetadataInstanceAction view component. children
            // prefers MetadataOwnedChild and falls back to Children only when that is null.
            // treeConsultationMode is true only in ReadOnly mode. instance is the translated name
            // computed at the top.
            Write(await Component.InvokeAsync("MetadataInstanceAction",
                new {
                    parent = Model.HandshakeDetails.Parent,
                    name = Model.HandshakeDetails.Metadata?.Identity.Name,
                    instance = childHandshake,
                    metadataAncestry = metadataAncestry,
                    children = Model.HandshakeDetails.MetadataOwnedChild ?? Model.HandshakeDetails.Children,
                    root = Model.Root,
                    treeConsultationMode = Model.ConsultationMode == MetadataConsultationModes.ReadOnly,
                    treeConsultation = Model.ParentKeyValueName,
                    languageCode = Model.LanguageCodeForTranslationAction,
                    labelFromTranslation = Model.LabelFromTranslation
                })
            );

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(6606, 72, true);
            WriteLiteral("</div>\r\n        <!-- columns for values -->\r\n        <div class=\"col-xs-8\"");
            EndContext();
            // With no values, each begin and end pair writes an empty attribute, so the values
            // column gets id="" and class="".
            BeginWriteAttribute("id", " id=\"", 6678, "\"", 6684, 0);
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 6684, "\"", 6692, 0);
            EndWriteAttribute();
            BeginContext(6692, 1136, true);
            WriteLiteral(@">
            <div id=""tabstrip_metadataInstance"">
                        <!-- FIELDS -->

                        ");
            EndContext();
#nullable restore
            BeginContext(7828, 2606, false);
            // The fields partial receives an anonymous object, so it must read members by exactly
            // these names. selectedItems is null when SelectedItems is null and JSON otherwise.
            // languageCode is the query string's languageCode when present, else the resolver's
            // current language. isLanguageEdition is true when the translation language equals the
            // metadata language code taken from the request cookies.
            Write(Html.Partial("_MetadataInstanceIndexAction", new {
                ConsultationMode = Model.ConsultationMode,
                metadataType = Model.MetadataType,
                metadataName = Model.MetadataTypeName,
                metadataId = Model.Id,
                metadataAncestry = metadataAncestry,
                metadata = Model.Metadata,
                metadataBag = Model.MetadataBag,
                name = Model.HandshakeDetails?.Metadata?.Identity.Name,
                instance = Model.HandshakeDetails?.Instance,
                isNew = Model.IsNew,
                tablename = Model.Tablename,
                selectedItems = Model.SelectedItems == null ? null : Json.Serialize(Model.SelectedItems),
                originKey = Model.OriginKey,
                rightsTable = Model.Rights,
                changeLog = Model.ChangeLog,
                toDuplicate = Model.ToDuplicate,
                treeConsultationMode = Model.ConsultationMode == MetadataConsultationModes.ReadOnly,
                treeConsultation = Model.ParentKeyValueName,
                inputRequestType = Model.InputRequestType,
                developmentModel = Model.DevelopmentModel,
                handshake = Model.HandshakeDetails,
                modelId = Model.ModelId,
                modelInstance = Model.ModelInstance,
                nuancierId = Model.NuancierId,
                languageCode = String.IsNullOrEmpty(Context.Request.Query["languageCode"]) ? LocalizationContextResolver(Context.Request).GetCurrentLanguageCode() : Context.Request.Query["languageCode"].ToString(),
                isLanguageEdition = Model.LanguageCodeForTranslationAction == Context.Request.Cookies.GetMetadataLanguageCode(Context.User.IsMetaModelUser()),
                generateImpactAnalysisLog = Model.GenerateImpactAnalysisLog()
            }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(10435, 8, true);
            WriteLiteral("\r\n\r\n\r\n");
            EndContext();
#nullable restore
            BeginContext(10446, 916, false);
            // The tab strip starts on index 0, animates, and scrolls with buttons that move 150
            // pixels per step. Tabs are added in a fixed order, and most only under conditions, so
            // a tab's position shifts with the model. ToClientTemplate renders the widget in a
            // form meant for embedding in a Kendo client template.
            Write(Html.Kendo().TabStrip()
                      .SelectedIndex(0)
                      .Name("metadata")
                      .Animation(animation => animation.Enable())
                      .Scrollable(tsScrollSettings => tsScrollSettings.Enable().Buttons(true).Distance(150))
                      .Items(tabstrip => {
            // The fields tab is always added. Its Selected condition is the exact negation of the
            // Associations tab's, so at most one of the two is flagged. When the Associations
            // condition holds but that tab is skipped, for instance for a duplicate, neither tab
            // is flagged.
            tabstrip.Add().Text(TranslationProvider.GetLabel("UIMetadataInstanceAction", "fieldTabStripLabel"))
                          .Selected(Model.IsNew ||
                                    Model.ConsultationMode != MetadataConsultationModes.Edition ||
                                    !Model.ForRelatedContext ||
                                    Model.TrackingDetails.IsDeleted)
                          .IconClass(warnIndicatorForFields ? "tabstrip-item-indicator picto-item-indicator warn-item-indicator font-theme-color fas fa-triangle-exclamation" : "")
                          .IconPosition(IconPosition.After)
                          .ImageUrl("/media/Tabstrip/details-icon.svg")
                          .ContentHtmlAttributes(new {@class="col-12 fullHeightTabstrip border-distinct-item", id="tabstripFields"})
                          .Content(item => new HelperResult(async __razor_template_writer => {
                        // PushWriter sends the following writes into the tab's template writer
                        // instead of the page, and PopWriter restores the page writer. Each push
                        // must be matched by a pop, or later page output would land inside the
                        // tab.
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        ");
                        // Passing false keeps property-level errors in the summary as well, and
                        // the empty message adds no heading text.
                        Write(Html.ValidationSummary(false, "", new { id = "metadataInstanceActionErrorSummary" }));
                        WriteLiteral("\r\n                    ");
                        PopWriter();
                    }));

            // Associations exists only for saved records that are neither being duplicated nor in
            // ReadOnly mode. It is selected when the record is edited in a related context and is
            // not deleted.
            if (!Model.IsNew && !Model.ToDuplicate && Model.ConsultationMode != MetadataConsultationModes.ReadOnly) {
                // Encoded(false) inserts the localized tab text as markup rather than escaped
                // text. The same indicator icon class is used by the impact analysis, data
                // quality, comments and tasks tabs.
                tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "Associations"))
                          .Encoded(false)
                          .Selected(!Model.IsNew &&
                                    Model.ConsultationMode == MetadataConsultationModes.Edition &&
                                    Model.ForRelatedContext &&
                                    !Model.TrackingDetails.IsDeleted)
                          .ImageUrl("/media/Tabstrip/association-icon.svg")
                          .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip border-distinct-item", id="tabstripAssociations"})
                          .IconClass("tabstrip-item-indicator picto-item-indicator spinner-tab-indicator fas fa-spinner-scale fa-spin-pulse")
                          .IconPosition(IconPosition.After)
                          .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                                ");
                        // Unlike the fields partial, this one receives SelectedItems serialized
                        // without a null check. languageCode and isLanguageEdition are computed
                        // again, the same way as before. asTemplateAssociations is fixed to false
                        // on this page.
                        Write(await Html.PartialAsync("_AssociationsParam", new AssociationViewModel
                                    {
                                        ConsultationMode = Model.ConsultationMode,
                                        Metadata = Model.Metadata,
                                        Instance = Model.HandshakeDetails.Instance,
                                        ModelId = Model.ModelId,
                                        ModelInstance = Model.ModelInstance,
                                        DevelopmentModel = Model.DevelopmentModel,
                                        SelectedItems = Json.Serialize(Model.SelectedItems),
                                        OriginKey = Model.OriginKey,
                                        MetadataType = Model.MetadataType,
                                        asTemplateAssociations = false,
                                        languageCode = String.IsNullOrEmpty(Context.Request.Query["languageCode"]) ? LocalizationContextResolver(Context.Request).GetCurrentLanguageCode() : Context.Request.Query["languageCode"].ToString(),
                                        isLanguageEdition = Model.LanguageCodeForTranslationAction == Context.Request.Cookies.GetMetadataLanguageCode(Context.User.IsMetaModelUser())
                                    }));
                        WriteLiteral("\r\n                ");
                        // An empty swapedParentId input is written inside the associations
                        // container, so it sits within the save form.
                        Write(Html.Hidden("swapedParentId"));
                        WriteLiteral("\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
            }
            // Impact analysis also requires the record not to be deleted. Its content is only an
            // empty container div, as are the contents of the tabs below.
            if (!Model.IsNew && Model.ConsultationMode != MetadataConsultationModes.ReadOnly && !Model.TrackingDetails.IsDeleted && !Model.ToDuplicate) {
                 tabstrip.Add().Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "title"))
                          .Selected(false)
                          .ImageUrl("/media/Tabstrip/impact-analysis-icon.svg")
                          .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip border-distinct-item", id="tabstripImpactAnalysis"})
                          .IconClass("tabstrip-item-indicator picto-item-indicator spinner-tab-indicator fas fa-spinner-scale fa-spin-pulse")
                          .IconPosition(IconPosition.After)
                          .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
            }
            // The remaining tabs need a saved, non-deleted record. A saved record in Edition mode,
            // neither deleted nor duplicated, with every right granted gets seven tabs: fields,
            // associations, impact analysis, data quality, comments, tasks and history. The same
            // record in ReadOnly mode gets fields plus data quality only. A new record gets only
            // fields.
            if (!Model.IsNew && !Model.TrackingDetails.IsDeleted) {
                // Data quality depends only on the ShowDataQuality right, so it also appears in
                // ReadOnly mode.
                if (Model.Rights.ShowDataQuality) {
                     tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "DataQuality"))
                              .Selected(false)
                              .ImageUrl("/media/Tabstrip/qdd-icon.svg")
                              .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip  border-distinct-item", id="tabstripDataQuality" })
                              .IconClass("tabstrip-item-indicator picto-item-indicator spinner-tab-indicator fas fa-spinner-scale fa-spin-pulse")
                              .IconPosition(IconPosition.After)
                              .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
                }
                // The deleted check repeats the outer condition and always passes here. What
                // decides is the comments right together with a mode other than ReadOnly.
                if (Model.Rights.AllowComments && Model.ConsultationMode != MetadataConsultationModes.ReadOnly && !Model.TrackingDetails.IsDeleted) {
                     tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "Comments"))
                              .Selected(false)
                              .ImageUrl("/media/Tabstrip/comment-icon.svg")
                              .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip border-distinct-item", id="tabstripComments" })
                              .IconClass("tabstrip-item-indicator picto-item-indicator spinner-tab-indicator fas fa-spinner-scale fa-spin-pulse")
                              .IconPosition(IconPosition.After)
                              .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
                }
                // Either task right is enough, as long as the mode is not ReadOnly.
                if((Model.Rights.CreateAndAssignTasks || Model.Rights.ReadTasks) && Model.ConsultationMode != MetadataConsultationModes.ReadOnly) {
                     tabstrip.Add().Text(TranslationProvider.GetLabel("TasksFeatureLabels", "tasksLabel"))
                              .Selected(false)
                              .ImageUrl("/media/Tabstrip/tasks-icon.svg")
                              .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip border-distinct-item", id="tabstripTasks" })
                              .IconClass("tabstrip-item-indicator picto-item-indicator spinner-tab-indicator fas fa-spinner-scale fa-spin-pulse")
                              .IconPosition(IconPosition.After)
                              .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
                }
                if (Model.ConsultationMode != MetadataConsultationModes.ReadOnly) {
                     // The history tab gets no id and no indicator icon, unlike the other optional
                     // tabs.
                     tabstrip.Add().Text(TranslationProvider.GetLabel("Generic.Labels", "Historical"))
                          .Selected(false)
                          .ImageUrl("/media/Tabstrip/historical-icon.svg")
                          .ContentHtmlAttributes(new { @class = "col-12 fullHeightTabstrip border-distinct-item" })
                          .Content(item => new HelperResult(async __razor_template_writer => {
                        PushWriter(__razor_template_writer);
                        WriteLiteral("\r\n                        <div class=\"GridWidthWithoutScroll\">\r\n                        </div>\r\n                        ");
                        PopWriter();
                    }));
                }
            }
                      })
                      .ToClientTemplate()
            );

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(15971, 559, true);
            // Closes the tab container and opens the hidden #window that holds the field-value
            // form for a new value.
            WriteLiteral(@"

        </div>
        <!-- modal for new value -->
        <div id=""window"" style=""display:none;"">
        ");
            EndContext();
#nullable restore
            BeginContext(16532, 50, false);
            // No model is passed, so the partial renders with this page's own model.
            Write(Html.Partial("_MetadataInstanceFieldValueAction"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(16583, 106, true);
            // Closes the save form. The hidden span after it keeps the localized filter
            // placeholder text in its placeholder attribute.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n</form>\r\n\r\n\r\n<span class=\"hidden\" hidden=\"hidden\" placeholder=\"");
            EndContext();
#nullable restore
            BeginContext(16690, 104, false);
            Write(TranslationProvider.GetLabel("Generic.Placeholders", "FilterByFieldnamePlaceholder").StringifyCleanJS());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(16794, 44, true);
            WriteLiteral("\"></span>\r\n\r\n<span hidden=\"hidden\" class=\"hidden\" ");
            EndContext();
            BeginContext(16839, 142, false);
            // When NuancierFieldBag is null, both the label expression and the label text become
            // empty strings. Otherwise its IdName and Value are used.
            Write(Html.Label(Model.NuancierFieldBag == null ? "" : @Model.NuancierFieldBag.IdName, Model.NuancierFieldBag == null ? "" : @Model.NuancierFieldBag.Value));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(16982, 896, true);
            // Starts the delete confirmation modal, which holds its own form separate from the
            // save form.
            WriteLiteral(@"></span>

<!-- DELETE MODAL -->
<!-- CONFIRM -->
<div id=""deleteMetadataActionModal"" class=""metadataActionModal delete-modal"">
    <h3 class=""metadataActionModalHeaderTitle"" tabindex=""0"" id=confirmDeleteMetadataActionModalHeader>
    ");
            EndContext();
#nullable restore
            BeginContext(17880, 1290, false);
            // The header gets four localized labels. When DevelopmentModel is true it also gets
            // the HTML of a languages drop-down whose items are read from GetHierarchies on
            // MetadataTypeHierarchy in the Common area, with request data supplied by the client
            // function getSelectedMetadataType. Otherwise an empty string is passed in its place.
            Write(RenderForModal(TranslationProvider.GetLabel("Generic.Labels", "DeleteConfirmingModalTitle"),
                                TranslationProvider.GetLabel("Generic.Labels", "DeleteConfirmingModalMessage"),
                                TranslationProvider.GetLabel("Metadata", "AssociationsTabLabel"),
                                TranslationProvider.GetLabel("UIServerMessages", "MetadataResetTranslations"),
                              (Model.DevelopmentModel ? @Html.Kendo().DropDownList()
                                      .Name("languagesListDeleteMetadata")
                                      .DataTextField("Value")
                                      .DataValueField("Key")
                                      .DataSource(dataSource => dataSource
                                          .Read(read => read.Action("GetHierarchies", "MetadataTypeHierarchy", new { area = "Common" }).Data("getSelectedMetadataType"))).ToClientTemplate().ToHtmlString()
                                      :  ""
                                      ), false));


#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(19172, 7, true);
            WriteLiteral("</h3>\r\n\r\n");
            EndContext();
            BeginContext(19787, 27, true);
            WriteLiteral("    <div class=\"modalSaveDiv\">\r\n");
            EndContext();
#nullable restore
#line 266 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
         // The delete-mode switch appears only for saved value-list records. Metadata is read here
         // without a null check, so a saved record must carry it.
         if (!Model.IsNew && Model.HandshakeDetails.Metadata.Category == EnumMetadataTypeCategories.ValueList) { 
#line default
#line hidden
#nullable disable
            BeginContext(19877, 177, true);
            WriteLiteral("        <br />\r\n        <div class=\"form-inline\">\r\n            <div class=\"form-group w100 whiteTextField\">\r\n                <label class=\"fLineBreakNormal\">");
            EndContext();
#nullable restore
#line 269 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                           Write(TranslationProvider.GetLabel("Generic.Labels", "Mode"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(20056, 1625, true);
            WriteLiteral(@"</label>
                <div class=""fLineBreakNormal"">
                    <span class=""k-widget k-switch k-switch-md noMarginBottom"">
                        <span class=""noMarginBottom"">
                                <label class=""deleteMetadataInstanceModeLabelNormal"">
                                    " );
            EndContext();
#nullable restore
#line 273 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                               // Unchecked by default, so the Normal label and its help are
                               // visible while the Optimize ones start hidden through
                               // display:none.
                               Write(Html.CheckBox("deleteMetadataInstanceMode", false, new { @class="inputCheckboxControlButton inputSwitchMiddle deleteMetadataInstanceModeCheckbox" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(21684, 176, true);
            WriteLiteral("\r\n                                    <span class=\"deleteMetadataInstanceModeNormal noMarginBottom\">");
            EndContext();
#nullable restore
#line 274 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                                  Write(TranslationProvider.GetLabel("Generic.Labels", "Normal"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(21867, 231, true);
            WriteLiteral("</span>\r\n                                    <span class=\"deleteMetadataInstanceModeOptimize noMarginBottom\" style=\"display: none;\">");
            EndContext();
#nullable restore
#line 275 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                                     Write(TranslationProvider.GetLabel("Generic.Labels", "Optimize"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(22101, 509, true);
            WriteLiteral(@"</span>
                                    <a class=""tooltip-mixed fLinkUnderline deleteMetadataInstanceModeNormal"">
                                        <i class=""fa fa-info-circle"" title=""");
            EndContext();
#nullable restore
#line 277 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                       // Help texts go into title attributes, and Write
                                                                       // HTML-encodes them there.
                                                                       Write(TranslationProvider.GetLabel("Generic.Help", "DeleteInstanceHelpNormal").ToString());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(22610, 294, true);
            WriteLiteral("\"></i>\r\n                                    </a>\r\n                                    <a style=\"display: none;\" class=\"tooltip-mixed fLinkUnderline deleteMetadataInstanceModeOptimize\">\r\n                                        <i class=\"fa fa-info-circle\" title=\"");
            EndContext();
#nullable restore
#line 280 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                       Write(TranslationProvider.GetLabel("Generic.Help", "DeleteInstanceHelpOptimize").ToString());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(22904, 133, true);
            WriteLiteral("\"></i>\r\n                                    </a>\r\n                                </label>\r\n                        </span>\r\n                    </span>\r\n");
            EndContext();
#nullable restore
#line 284 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
 // With the feature on, a warning link is added to the Normal group, using the same localized text
 // as both its icon tooltip and its body. It therefore hides when Optimize is chosen.
 if(FeatureActivationProvider.IsWisdomSendDeleteListToEsEnabled()) {
#line default
#line hidden
#nullable disable
            BeginContext(23107, 233, true);
            WriteLiteral("                        <a class=\"fLinkUnderline deleteMetadataInstanceModeNormal\" style=\"float: right\">\r\n                            <i class=\"error fa fa-exclamation\" title=\"");
            EndContext();
#nullable restore
#line 286 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                   Write(TranslationProvider.GetLabel("MetadataInstanceFieldValueAction", "DeleteWarningNotIndexed").ToString());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(23342, 37, true);
            WriteLiteral("\"></i>\r\n                            ");
            EndContext();
#nullable restore
#line 287 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                       Write(TranslationProvider.GetLabel("MetadataInstanceFieldValueAction", "DeleteWarningNotIndexed").ToString());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(23382, 147, true);
            WriteLiteral("\r\n                        </a>\r\n");
            EndContext();
#nullable restore
#line 288 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                    }

#line default
#line hidden
#nullable disable
            BeginContext(23536, 70, true);
            WriteLiteral("                </div>\r\n            </div>\r\n        </div>\r\n");
            EndContext();
#nullable restore
#line 291 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
         } 
#line default
#line hidden
#nullable disable
            BeginContext(23615, 30, true);
            // Opens the delete form tag. Its action attributes are chosen below, and the tag is
            // closed by a later "  >" write.
            WriteLiteral("        <br />\r\n        <form\r\n");
            EndContext();
#nullable restore
#line 293 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
         // Because && binds tighter than ||, a value list always takes the registries action,
         // while Nuancier and Objective take it only when the record is linked. For example, an
         // unlinked Objective record goes to DeleteMetadataInstance, and a linked one goes to
         // DeleteWithMetadataRegistries. Nuancier and Objective are matched by the category's text
         // rather than by enum members.
         if((Model.HandshakeDetails.Metadata != null && Model.HandshakeDetails.Metadata.Category == EnumMetadataTypeCategories.ValueList) ||
            (Model.HandshakeDetails.Metadata != null && 
                (Model.HandshakeDetails.Metadata.Category.ToString() == "Nuancier" || 
                    Model.HandshakeDetails.Metadata.Category.ToString() == "Objective"))
            && Model.TrackingDetails.IsLinked) 
        { 

#line default
#line hidden
#nullable disable
            BeginContext(24135, 97, false);
            WriteLiteral("            asp-action=\"DeleteWithMetadataRegistries\" asp-controller=\"Delete\" method=\"post\"");
            EndContext();
#nullable restore
#line 295 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                                                                     }
         else {

#line default
#line hidden
#nullable disable
            BeginContext(24241, 101, false);
            WriteLiteral("            asp-action=\"DeleteMetadataInstance\" asp-controller=\"MetadataInstanceAction\" method=\"post\"");
            EndContext();
#nullable restore
#line 297 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                                                                                                                   }

#line default
#line hidden
#nullable disable
            BeginContext(24349, 3, false);
            WriteLiteral("  >");
            EndContext();
            BeginContext(24354, 52, false);
            // These hidden fields sit inside the delete form, so they post with it. Identifiers
            // and flags go through JsonNavigation.Stringify, while modelInstance uses
            // Json.Serialize and carries the fModelInstance class.
            Write(Html.Hidden("metadataId", JsonNavigation.Stringify(Model.Id)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(24407, 56, false);
            Write(Html.Hidden("metadataType", JsonNavigation.Stringify(Model.MetadataType)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(24464, 43, false);
            Write(Html.Hidden("instance", JsonNavigation.Stringify(Model.Instance)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(24508, 399, false);
            Write(Html.Hidden("modelInstance", Json.Serialize(this.Model.ModelInstance), new { @class="fModelInstance" }));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(24907, 55, false);
            Write(Html.Hidden("developmentModel", JsonNavigation.Stringify(Model.DevelopmentModel)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(24964, 53, false);
            Write(Html.Hidden("metadataAncestry", JsonNavigation.Stringify(metadataAncestry)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25019, 70, false);
            Write(Html.Hidden("metadataBag.ParentKeyAttribute", JsonNavigation.Stringify(Model.ParentKeyAttribute)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25091, 46, false);
            // reselectParent is written as its plain value, not as JSON.
            Write(Html.Hidden("reselectParent", Model.ReselectParent));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25137, 170, false);
            // Holds the localized versioning label as JSON text. It is the same label the
            // parameters partial received as VersioningLabel, here wrapped by ToJsonString.
            Write(Html.Hidden("metadataBag.VersionningType", JsonExtensions.ToJsonString(Context.GetGlobalizationInfo().StringifyLabelForLanguage("Localization.Metadata.Labels", $"{Model.VersionningType.ToString()}"))));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25307, 89, false);
            // The save form also has an empty softLockMetadata input; this copy, inside the delete
            // form, carries the model's value as JSON.
            Write(Html.Hidden("softLockMetadata", JsonExtensions.ToJsonString(Model.SoftLockMetadata)));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25396, 8, true);
            WriteLiteral("\r\n\r\n    ");
            EndContext();
#nullable restore
#line 306 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
       // The warning partial renders with the page model and sits inside the delete form, just
       // before its buttons.
       Write(await Html.PartialAsync("_WarningIndexForWTAICheckbox"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25505, 228, true);
            // Submitting goes through the validation handlers set up in the script below.
            WriteLiteral("\r\n    <div class=\"modal-action-buttons\">\r\n        <button type=\"submit\" class=\"k-button k-primary modal-primary-button right-main-action-button\">\r\n            <span class=\"k-icon k-i-check\"></span> ");
            EndContext();
#nullable restore
#line 309 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                               Write(TranslationProvider.GetLabel("Generic.Actions","confirmDelete"));

#line default
#line hidden
#nullable disable
            BeginContext(25742, 169, true);
            WriteLiteral("\r\n        </button>\r\n        <button type=\"button\" class=\"k-button modal-cancel-button left-action-button close-dialog-button\">\r\n            <span class=\"k-icon k-i-cancel\"></span> ");
            EndContext();
#nullable restore
#line 312 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
                                               Write(TranslationProvider.GetLabel("Generic.Actions","cancel"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(25913, 76, true);
            WriteLiteral("\r\n        </button>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n\r\n");
            EndContext();
#nullable restore
#line 317 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
     // The change handler that swaps the Normal and Optimize groups is emitted only with the
     // feature on. Without it the switch still shows, but flipping it changes nothing visible.
     if(FeatureActivationProvider.IsWisdomSendDeleteListToEsEnabled()) {
#line default
#line hidden
#nullable disable
            BeginContext(26070, 186, true);
            WriteLiteral("        $('.deleteMetadataInstanceModeCheckbox').bind(\'change\', function () {\r\n            $(\".deleteMetadataInstanceModeNormal\").toggle(!this.checked);\r\n            $(\".deleteMetadataInstanceModeOptimize\").toggle(this.checked);\r\n        });\r\n");
            EndContext();
#nullable restore
#line 321 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
        }

#line default
#line hidden
#nullable disable
            BeginContext(26265, 585, true);
            // If the change handler was bound, this trigger runs it once at load, and each group
            // is shown or hidden to match the checkbox state. Without the checkbox, as for records that are not
            // value lists, the trigger does nothing. The reset callback shows the response's
            // message when it has Err, falling back to the #UnknownError value. Otherwise it
            // closes the dialog, and it shows #EvolutionProcess only when the response is exactly
            // the number 1.
            WriteLiteral(@"        $('.deleteMetadataInstanceModeCheckbox').trigger('change');
        $(document).ready(function(){
            $('#deleteMetadataActionModal .close-dialog-button').click(function () {
                $('#deleteMetadataActionModal').data('kendoWindow').close();
            });
        });

        var translationResetLanguage = $(""#languagesListDeleteMetadata"").data(""kendoDropDownList"");

        function onRequestEndResetTranslationsDelete(e) {
            data = e.response;

            var message;
            if (data && data.Err) {
                message = data.Msg || $(""#UnknownError"").val();
                kendo.alert(message);
            }
            else {
                $('#deleteMetadataActionModal').data(""kendoWindow"").close();
                if (data === 1) {
                    kendo.alert($(""#EvolutionProcess"").val());
                }
            }
        }

        var modal_delete_metadata = $('#deleteMetadataActionMo");
            // The previous literal ends in the middle of the modal selector string and this one
            // finishes it, so the two writes must stay adjacent. last_validation_delete_metadata
            // starts false and is set by the validator's onValid and onInvalid callbacks. The
            // validation:submit handler returns it, so the form submits only after a valid result.
            WriteLiteral(@"dal');
        var form_delete_metadata = modal_delete_metadata.find('form');
        var last_validation_delete_metadata = false;

        form_delete_metadata.on('validation:submit', validation_delete_metadata_submit);

        function validation_delete_metadata_submit()
        {
            return last_validation_delete_metadata;
        }

        function invalid_handler_delete_metadata(evt)
        {
            console.log(evt);
            last_validation_delete_metadata = false;
        }

        function valid_handler_delete_metadata(evt)
        {
            last_validation_delete_metadata = true;
        }

        // validation
        // ----------

        var validator_delete_metadata = form_delete_metadata.validate(
            {
                onValid: valid_handler_delete_metadata,
                onInvalid: invalid_handler_delete_metadata
            });

        validator_delete_metadata.on('formvalidate:validate', function (event, data) {
            if (data.valid)
            ");
            // On each validation run, elements with the confirm-delete class hide their popover
            // when the data is valid and show it when it is not.
            WriteLiteral(@"{
        $('.confirm-delete').popover('hide');
            } else {
        $('.confirm-delete').popover('show');
            }
        });

        function ConfirmedDelete() {
            return true;
        }
    </script>
</div>
<!-- INDEX FIELD -->
");
            EndContext();
#nullable restore
#line 387 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
 
    // Checks Metadata for null before reading the category, unlike the mode switch above. The flag
    // feeds the reindexWithoutChange value further down.
    bool isValueListMetadata = Model.HandshakeDetails.Metadata != null && Model.HandshakeDetails.Metadata.Category == EnumMetadataTypeCategories.ValueList;
    // The indexation window is built here but written only after the modal markup below. It reads
    // Context[0], so Metadata needs at least one context entry. ToBeIndexed starts false, and
    // IsWorkflowEnabled is true only for the WORFKLOW request type. Url and DenyUrl are built
    // identically: the Index action with the query's languageCode or, when that is absent, the
    // resolver's current language.
    var confirmIndexationWithKendoWindow = Html.Kendo().Window().Content(await Component.InvokeAsync("IndexationModal",
            new { parameters = new IndexationModalParametersViewModel { ModelRootName = Model.HandshakeDetails.Metadata.Context[0].Name,
            MetadataId = Model.HandshakeDetails.Metadata.Id,ModelRootId = Model.HandshakeDetails.Metadata.RootMetadataId,
            ToBeIndexed = false, IsWorkflowEnabled = Model.InputRequestType.Equals(EnumInputRequestTypes.WORFKLOW),
            CreationDate = Model. CreationDate },
            Url = Url.Action("Index", "MetadataInstanceAction", new { Area = "", languageCode = String.IsNullOrEmpty(Context.Request.Query["languageCode"]) ? LocalizationContextResolver(Context.Request).GetCurrentLanguageCode() : Context.Request.Query["languageCode"].ToString() }),
            DenyUrl = Url.Action("Index", "MetadataInstanceAction", new { Area = "", languageCode = String.IsNullOrEmpty(Context.Request.Query["languageCode"]) ? LocalizationContextResolver(Context.Request).GetCurrentLanguageCode() : Context.Request.Query["languageCode"].ToString() })}
        )).Scrollable(false);

#line default
#line hidden
#nullable disable
#nullable restore
#line 399 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
     // The submit-confirmation window is also built now and written right after the indexation
     // window.
     var confirmSubmitWithKendoWindow = Html.Kendo().Window().Content(await Component.InvokeAsync("ConfirmationSubmitModal")).Scrollable(false);

#line default
#line hidden
#nullable disable
            BeginContext(29458, 826, true);
            WriteLiteral(@"
<div id=""indexField"" class=""validationModal indexation-modal"">
    <h3 class=""dx-widget dx-visibility-change-handler"" tabindex=""0"" id=confirmIndexationMetadataInstanceActionModalHeader>

");
            EndContext();
            BeginContext(30305, 357, false);
            // Two-argument form that passes only a title and a message.
            Write(RenderForModal(TranslationProvider.GetLabel("Generic.Labels", "indexSubmitConfirmingModalTitle"),
                                TranslationProvider.GetLabel("Generic.Labels", "indexSaveConfirmingModalMessage")));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(30665, 1409, true);
            // On load, selection buttons under #metadataInstanceActionSelection get an onclick
            // that returns clickSelectOption's result. Elements with .tooltip-mixed get right-side
            // Kendo tooltips for the listed child tags. Close buttons in #indexField and
            // #validationModal close their Kendo windows.
            WriteLiteral(@"
    </h3>


    <style>
    .switch_metadata_instance_action label {
    font-size: 13px;
    font-weight: normal;
    cursor: pointer;
    margin-bottom: 0;
    }
    </style>

    <script type=""text/javascript"">
    $(document).ready(function(){
        $(""#metadataInstanceActionSelection"").find("".selectionButton"").attr(""onclick"", ""return clickSelectOption();"");
        //--- Plugins ---
        $("".tooltip-mixed"").kendoTooltip({
            filter: ""a, i, span, button, input,label"",
            position: ""right""
        });

        $('#indexField .close-dialog-button').click(function () {
            $('#indexField').data('kendoWindow').close();
        });

        $('#validationModal .close-dialog-button').click(function () {
            $('#validationModal').data('kendoWindow').close();
        });
    });
    </script>
</div>
");
            EndContext();
#nullable restore
#line 438 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
// Both windows go out here, after the indexField markup and before the leave modal.
Write(confirmIndexationWithKendoWindow);

#line default
#line hidden
#nullable disable
#nullable restore
#line 439 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
Write(confirmSubmitWithKendoWindow);

#line default
#line hidden
#nullable disable
            BeginContext(32077, 868, true);
            WriteLiteral(@"
<!-- LEAVE FIELD-->

<div id=""validationModal"" class=""validationModal saveModal"">
    <h3 id=""leaveConfirm"">
");
            EndContext();
            BeginContext(32946, 286, false);
            // Three-argument form: title, message and the Yes label.
            Write(RenderForModal(TranslationProvider.GetLabel("Generic.Labels", "LeaveConfirmingModalTitle"),
                                TranslationProvider.GetLabel("Generic.Labels", "LeaveConfirmingModalMessage"),
                             TranslationProvider.GetLabel("Generic.Labels", "Yes")));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(33234, 812, true);
            WriteLiteral(@"
    </h3>

    <div class=""modalSaveDiv"">
        <div class=""form-inline"">
            <div class=""form-group"">


                ");
            EndContext();
            BeginContext(34046, 268, false);
            // Written as a JSON boolean, and it is false for anything but a value list. For a
            // value list with the feature on, both reindex rights are needed; with the feature
            // off, canReindexOnSubmit alone decides. For example, a value list with
            // canReindexOnSubmit true and canOptimizeReindexOnSubmit false gives false with the
            // feature on and true with it off.
            Write(Html.Hidden("reindexWithoutChange", Json.Serialize(isValueListMetadata && (FeatureActivationProvider.IsWisdomSendDeleteListToEsEnabled()
                            ? Model.Rights.canReindexOnSubmit && Model.Rights.canOptimizeReindexOnSubmit
                            : Model.Rights.canReindexOnSubmit))));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(34318, 460, true);
            WriteLiteral(@"
            </div>
        </div>
        <br>
        <div class=""modal-action-buttons"">
            <button type=""button"" class=""k-button k-primary modal-primary-button right-main-action-button close-dialog-button"">
                <span class=""k-icon k-i-check""></span> ");
            EndContext();
            BeginContext(34779, 42, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Yes"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(34821, 151, true);
            WriteLiteral("\r\n            </button>\r\n            <button class=\"k-button modal-cancel-button left-action-button\">\r\n                <span class=\"k-icon k-i-cancel\"></span> ");
            EndContext();
            BeginContext(34973, 39, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "No"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(35012, 663, true);
            // Mirrors the delete modal's pattern. last_validation_leave starts false and is
            // flipped by the valid and invalid handlers, and the validation:submit handler returns
            // it. Links with close-dialog-button close the window.
            WriteLiteral(@"
            </button>
        </div>
    </div>

<script type=""text/javascript"">
    var modal_validation_leave = $('#validationModal');
    var form_validation_leave = modal_validation_leave.find('form');
    var last_validation_leave = false;

    form_validation_leave.on('validation:submit', validation_leave_submit);

    function validation_leave_submit()
    {
        return last_validation_leave;
    }

    function invalid_handler_leave(evt)
    {
        console.log(evt);
        last_validation_leave = false;
    }

    function valid_handler_leave(evt)
    {
        last_validation_leave = true;
    }

        $(document).ready(function(){
            $('#validationModal a.close-dialog-button').click(function () {
                $('#validationModal').data('kendoWindow').close();
            });
        });
</script>
</div>
");
            EndContext();
#nullable restore
#line 537 "/src/CalreVik.Front/CalreVik.Front.UI/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml"
 
    // "not-editable" is the default CSS class for the priority modal's Ok button. Only Edition
    // mode with a METHODOLOGY request clears it.
    var modalMetadataInstanceActionHeaderText = "not-editable";
    if (Model.LanguageCodeForTranslationAction != Context.Request.Cookies.GetMetadataLanguageCode(Context.User.IsMetaModelUser()))
    {
        // Set after every partial and component call in this page, so none of them sees it; only
        // code that runs after this body can read it. It is set only when the translation language
        // differs from the cookie language and is never set to false here.
        ViewData["onlyWrite"] = true;
    }
    if (Model.ConsultationMode == MetadataConsultationModes.Edition && Model.InputRequestType.Equals(EnumInputRequestTypes.METHODOLOGY)) {
        modalMetadataInstanceActionHeaderText = "";
    }

#line default
#line hidden
#nullable disable
            BeginContext(35916, 437, true);
            WriteLiteral(@"
<div id=""priorityModal""
    class=""metadataActionModal priority-modal""
    >
    <h3 class=""metadataActionModalHeaderTitle"" tabindex=""0"" id=confirmPriorityMetadataActionModalHeader>
    ");
            EndContext();
            BeginContext(36354, 89, false);
            Write(TranslationProvider.GetLabel("MetadataInstanceFieldValueAction", "chooseInstanceLbl"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(36444, 206, true);
            WriteLiteral("\r\n    </h3>\r\n    <div class=\"modalSaveDiv\">\r\n        <div id=\"divInstancesList\">\r\n            <div id=\"selectedAssociationValueFields\">\r\n            </div>\r\n            ");
            EndContext();
            BeginContext(36651, 75, false);
            Write(TranslationProvider.GetLabel("MetadataInstanceFieldValueAction", "ChooseInstancePriority"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(36726, 110, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div class=\"modal-action-buttons\">\r\n        <button type=\"button\" class=\"k-button ");
            EndContext();
            BeginContext(36837, 32, false);
            // Inserts the class computed above into the Ok button's class list.
            Write(modalMetadataInstanceActionHeaderText);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(36869, 597, true);
            // The Ok caption is fixed text, while the Cancel caption after it is localized.
            WriteLiteral(@" k-primary modal-primary-button right-main-action-button for-metadata-instance-action"">
            <span class=""k-icon k-i-check""></span> Ok
        </button>
        <button type=""button"" class=""k-button modal-cancel-button left-action-button  for-metadata-instance-action"">
            <span class=""k-icon k-i-cancel""></span> ");
            EndContext();
            BeginContext(37467, 33, false);
            Write(TranslationProvider.GetLabel("Generic.Labels", "Cancel"));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(37500, 219, true);
            // Passing false to on binds a handler that returns false, which cancels every
            // validation:submit event raised by a form inside the priority modal.
            WriteLiteral("\r\n        </button>\r\n    </div>\r\n    <script type=\"text/javascript\">\r\n    $(document).ready(function(){\r\n        var priority_modal = $('#priorityModal');\r\n        priority_modal.find('form').on(\'validation:submit\', false)\r\n    });\r\n    </script>\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
