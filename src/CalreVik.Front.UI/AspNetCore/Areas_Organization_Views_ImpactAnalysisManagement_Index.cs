/*
 * Renders the Organization impact analysis management page. It writes a translated header, then a
 * Kendo tab strip with one grid of published analyses and one of the user's own, plus a delete
 * confirmation popin for each grid. A closing script sizes the layout, toggles the delete buttons
 * and posts deletions. ExecuteAsync sets the title, menu path and layout, then writes the markup
 * chunk by chunk in document order, running the Translation tag helper inside a scope it opens and
 * closes around that one element. While the tab strip renders, its content lambdas send output to
 * their own writers, so each grid lands inside its tab. Grid names, button ids and script function
 * names are written in separate places and match only by string, and
 * Model.CanDeletePublishedImpactAnalysis decides whether the published tab offers selection and
 * deletion.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Organization_Views_ImpactAnalysisManagement_Index), "mvc.1.0.view", "/Areas/Organization/Views/ImpactAnalysisManagement/Index.cshtml")]
namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using CalreVik.Front.UI;
    using CalreVik.Front.UI.Areas.Organization.Models.ImpactAnalysisManagement;
    using CalreVik.Front.UI.Models;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.UI.Models.Shared;
    using CalreVik.Front.UI.Models.Shared.Dialogs;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Html;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core.Entities.Users;

    /// <summary>
    /// The RazorCompiledItem attribute above registers this class for the path
    /// /Areas/Organization/Views/ImpactAnalysisManagement/Index.cshtml, and view lookup resolves
    /// that path to this type. The two checksums identify the view and the _ViewImports file it
    /// draws its usings from.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"48458ea19d96e77b0ba5a8a93e5514a289d0bb1e", @"/Areas/Organization/Views/ImpactAnalysisManagement/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Organization/Views/_ViewImports.cshtml")]
    public class Areas_Organization_Views_ImpactAnalysisManagement_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<ImpactAnalysisManagementViewModel>
    {
        /// <summary>
        /// Holds the context of the tag helper scope that is open now. Begin replaces it with a new
        /// context and End gives back the enclosing one, which on this page is null because only
        /// one scope is ever opened.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the attribute text written between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, so the same string can be assigned to the tag helper and
        /// recorded as an attribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Null until the first read of __tagHelperScopeManager. That read stores the manager here
        /// for the rest of this page instance.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use. The scope manager is bound to this page's writing-scope callbacks,
        /// so it cannot be built in a field initializer.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The two callbacks let the manager switch output to a buffer while a tag
                    // helper's child content is produced, and switch it back afterwards.
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Shared by every render of this page. It only carries the constant itemKey value given to
        /// the header translation tag helper.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", (object)"headerPage", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Set to a fresh TranslationTagHelper in each Translation scope. This page opens one such
        /// scope, for the header.
        /// </summary>
        private CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Sets the page title, menu path and layout, then writes the page body. The layout renders
        /// after this body, so ViewBag values set at the top are already available to it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The title comes from the OrganizationImpactAnalysis key, with no format arguments.
            ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "OrganizationImpactAnalysis", new System.Object[0]);
            // Set before any content is written, so the layout can use it when it renders.
            ViewBag.ActiveMenuPath = "Organization_ImpactAnalysis";
            // The layout is looked up by name. Everything written below becomes the body that the
            // layout places where it renders its body.
            Layout = "_LayoutAuthenticated";
            // BeginContext/EndContext pairs give the character offset and length of each chunk in
            // Index.cshtml. The last flag says whether the chunk is literal markup. Each Begin
            // must be closed by its End before the next one starts.
            BeginContext(211, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            // These styles are scoped by the #tabstrip id and the Kendo tab strip classes, so
            // renaming the tab strip in the builder further down means updating these selectors
            // too.
            BeginContext(569, 1414, true);
            WriteLiteral(@"

<style>
    .buttons-action > a:last-child > div {
        margin-right: 0 !important;
    }

    #tabstrip h2 {
        line-height: 1;
        font: inherit bold;
        margin: 0;
    }

        #tabstrip h2 span {
            background: none;
            vertical-align: top;
        }

    #tabstrip p {
        margin: 0;
        padding: 0;
    }

    div[data-field=""State""] > a.k-button {
        display: none !important;
    }


    div[data-field=""State""] {
        padding-right: 1.5em;
    }

    .k-tabstrip-top > .k-tabstrip-items .k-item {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        background-color: inherit !important;
    }

    .k-tabstrip-items .k-link {
        padding: 5px 20px 8px 20px;
    }

    ul.k-tabstrip-items > li.k-state-active > span.k-link {
        margin-bottom: -2px;
    }

    .k-tabstrip-items .k-item.k-state-active {
        padding-bottom: -2px !important;
    }

    li.k-");
            // This literal continues the previous one in the middle of a word, so together they
            // form one style rule and markup run. It ends inside the h1 of the page header, which
            // the translation written next fills.
            WriteLiteral(@"state-default span.k_link {
        margin-bottom: 3px;
    }

</style>

<div class=""row d-flex justify-content-center"">

    <div id=""container"" class=""col-11 px-0"">

        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">
                <h1>
                    <i class=""fas fa-map-signs""></i>
                    ");
            EndContext();
            BeginContext(1983, 136, false);
            // Opens a tag helper scope for the header translation. It must be closed by the End
            // call further down, or later output is written into the wrong scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "48458ea19d96e77b0ba5a8a93e5514a289d0bb1e7540", async() => {
            }
            );
            // CreateTagHelper obtains a new instance through the page's tag helper factory. Add
            // then registers it, so the runner processes it in this scope.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The group key goes through the attribute buffer, so the tag helper receives the same
            // string that is recorded as its groupKey attribute.
            BeginWriteTagHelperAttribute();
            WriteLiteral("UIOrganizationImpactAnalysisManagement");
            // EndWriteTagHelperAttribute returns the text written since the matching Begin call
            // and restores normal page output.
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // GroupKey must be set before RunAsync below, because the runner processes the tag
            // helper with whatever property values it holds at that point.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // ItemKey is read from the shared static attribute, so its value is always headerPage.
            // The cast holds because that attribute was created with a string value.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            // Records the shared itemKey attribute in the context's attribute list, next to the
            // groupKey recorded above.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // RunAsync processes every tag helper registered in the context and leaves the result
            // in the context's Output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the tag helper leaves its content untouched, the element's own (empty) child
            // content is used instead.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element into the page at the point where the header h1 is open.
            Write(__tagHelperExecutionContext.Output);
            // Closing the scope here keeps the next literal at page level. The returned value
            // replaces the context field.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            // Closes the header markup and opens impactAnalysisManagementContainer, whose height
            // the script recomputes on load and on resize.
            BeginContext(2119, 149, true);
            WriteLiteral(@"
                </h1>
            </div>
        </div>

        <div id=""impactAnalysisManagementContainer"" class=""col-12 px-0"">
            ");
            EndContext();
            // One chunk spans the whole tab strip, because both tabs and their grids come from a
            // single builder expression.
            BeginContext(2270, 21212, false);
            // Tab content lambdas run while the tab strip renders. Each one pushes the template
            // writer first and pops it last, so its markup lands inside its tab and not at the
            // page level.
            Write((Html.Kendo().TabStrip().Name("tabstrip")
                .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
                .Items(tabstrip =>
                {
                    // The first tab's label comes from the UI.AdvancedModule.ImpactAnalysis group,
                    // and the tab is marked selected on the server. After start-up the script also
                    // selects index 0.
                    tabstrip.Add()
                        .Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis","allImpactAnalysisPublished"))
                        .Selected(true)
                        .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                        .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                        {
                            // Everything written inside this lambda goes to the tab's writer until
                            // the matching PopWriter at the end of the lambda.
                            PushWriter(__razor_template_writer);
                            BeginContext(2804, 2, true);
                            WriteLiteral("\r\n");
                            EndContext();
                            // The delete button and the selection column (see the Columns block)
                            // share this permission check. Without the permission, the published
                            // grid offers neither selection nor deletion.
                            if (Model.CanDeletePublishedImpactAnalysis)
                            {
                                BeginContext(2888, 98, true);
                                // Opens the two divs that hold the delete button. They are closed
                                // inside the same if, so without the permission none of this
                                // button markup is written.
                                WriteLiteral("                     <div class=\"col-12\">\r\n                    <div class=\"buttons-action pr-0\">\r\n");
                                EndContext();
                                // The dialog's only action names the script function
                                // confirmDeletePublishedImpactAnalysisInstances, which is defined
                                // in the script at the end of the page. Renaming one without the
                                // other leaves the confirm button calling nothing.
                                var deletePublishedDialogModel = new DialogViewModel(
                                    TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                                    TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "contentConfirmDeleteImpactAnalysisInstances"),
                                    new List<DialogActionViewModel>
                                    {
                                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),"confirmDeletePublishedImpactAnalysisInstances")
                                    },
                                    "confirmDeleteDialog",
                                    width: 550, height: 300);
                                // The popin is rendered before the button that opens it, inside
                                // the same buttons-action div.
                                BeginContext(3958, 90, false);
                                // The call is awaited inside the lambda, so the popin's markup
                                // goes to the tab writer and stays inside this tab.
                                Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deletePublishedDialogModel));
                                EndContext();
                                BeginContext(4052, 65, true);
                                // The button starts with disableBtn. The grid's Change handler
                                // re-evaluates it from the current selection, and looks it up by
                                // the id written just below.
                                WriteLiteral("                            <div class=\"wrapperBtnTop disableBtn\"");
                                EndContext();
                                // The popin name is written as a non-literal value, so it is
                                // HTML-encoded inside the onclick attribute. The result is
                                // showDialog('name').
                                BeginWriteAttribute("onclick", " onclick=\"", 4117, "\"", 4178, 3);
                                WriteAttributeValue("", 4127, "showDialog('", 4127, 12, true);
                                WriteAttributeValue("", 4139, deletePublishedDialogModel.PopInName, 4139, 37, false);
                                WriteAttributeValue("", 4176, "')", 4176, 2, true);
                                // EndWriteAttribute writes the closing quote after the three
                                // values.
                                EndWriteAttribute();
                                BeginContext(4179, 172, true);
                                WriteLiteral(" id=\"DeleteImpactAnalysisInstancePublished\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
                                EndContext();
                                BeginContext(4352, 84, false);
                                // The tooltip text is the Generic.Labels deleteButton entry,
                                // written into the tooltipText div opened by the literal above.
                                Write(Html.Translation("Generic.Labels","deleteButton"));
                                EndContext();
                                BeginContext(4436, 167, true);
                                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                </div>\r\n                            </div>\r\n");
                                EndContext();
                                BeginContext(4630, 57, true);
                                // Closes the buttons-action and col-12 divs that were opened
                                // before the dialog model was built.
                                WriteLiteral("                    </div>\r\n                     </div>\r\n");
                                EndContext();
                            }
                            BeginContext(4706, 82, true);
                            // This col-12 div is written whatever the permission, so the grid
                            // always renders. It is closed by the literal that follows the grid.
                            WriteLiteral("                            <div class=\"col-12\">\r\n                                ");
                            EndContext();
                            BeginContext(4790, 8139, false);
                            // The grid name is the element id used by the script
                            // (#ImpactAnalysisPublishedGrid) for selection, deletion and refresh.
                            Write(Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                                    .Name("ImpactAnalysisPublishedGrid")
                                    .Scrollable(s => s.Height("auto"))
                                    .ColumnMenu(columnMenu => columnMenu
                                        .Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))

                                    .Columns(columns =>
                                    {
                                        // Checked while the columns are built, in the same render
                                        // as the button check above, so for one request the
                                        // selection column and the delete button are either both
                                        // present or both absent.
                                        if (Model.CanDeletePublishedImpactAnalysis)
                                        {
                                            // A width of 42 matches the eye column.
                                            // IncludeInMenu(false) keeps the checkbox column out
                                            // of the column menu, so users cannot hide the
                                            // selection.
                                            columns.Select().Width(42).IncludeInMenu(false);
                                        }
                                        // The eye link points to the ImpactAnalysisForLoad action
                                        // of the ImpactAnalysis controller in the ImpactAnalysis
                                        // area. Its route values are the placeholder strings
                                        // naming the row's MenuKey, ImpactAnalysisId and
                                        // MetadataInstanceId fields. The blank title leaves the
                                        // header cell empty.
                                        columns
                                        .Template("<a + class='fa fa-eye' +  href='" + Url.Action("ImpactAnalysisForLoad", "ImpactAnalysis", new { area = "ImpactAnalysis", menuKey = "#=MenuKey#", impactAnalysisId = "#=ImpactAnalysisId#", metadataId = "#=MetadataInstanceId#" }) + "'></a>").Title(" ").Width(42);

                                        // These columns bind to nested member paths, so each cell
                                        // shows the value found under Labels in the row the read
                                        // action returns. The titles come from the page's own
                                        // translation group.
                                        columns.Bound(p => p.Labels.MetadataTypeMainLabel).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadataType"));
                                        columns.Bound(p => p.Labels.MetadataInstanceMainLabel).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadata"));
                                        columns.Bound(p => p.ImpactAnalysisDescription).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridDescription"));
                                        // Hidden by default here, since this tab lists published
                                        // analyses. It stays available through the column menu.
                                        columns.Bound(p => p.Published).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridPublish")).Filterable(true).Width(100).ClientTemplate("#if(Published == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#").Visible(false);

                                        // The tracking columns are hidden by default. The column
                                        // menu lets users show them.
                                        columns.Bound(p => p.TrackingDetails.UserFullNameCreation).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserCreation")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.FormattedCreationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeCreation")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.UserFullNameUpdate).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserUpdate")).Visible(false);
                                        columns.Bound(p => p.TrackingDetails.FormattedUpdateTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeUpdate")).Visible(false);

                                        // The last two columns are visible by default and show the
                                        // formatted last visualization time and the visualization
                                        // count.
                                        columns.Bound(p => p.FormattedLastVisualizationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeVisualization"));
                                        // After the columns, the builder turns on paging with page
                                        // sizes from 10 to 100, multi-column sorting, grouping and
                                        // filtering. Clear() replaces the default string operators
                                        // with the translated ones. Data is read by Ajax from
                                        // GetAllImpactAnalysisInstancesPublished in pages of 20,
                                        // with paging, sorting and filtering done on the server,
                                        // and read errors go to the TelerikGridErrorHandler script
                                        // function.
                                        columns.Bound(p => p.VisualizationCount).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridVisualizationCount"));
                                    })
                                    .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 }))
                                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn))
                                    .Groupable()
                                    .Events(e => e.Change("onChangePublishedImpactAnalysisInstance"))
                                    .Filterable(f => f
                                        .Extra(true)
                                        .Operators(o => o
                                            .ForString(s => s.Clear()
                                                .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                                .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                                .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                                .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                                .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                                .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                                .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                                .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                            )
                                        )
                                    )
                                    .Mobile()
                                    .DataSource(dataSource => dataSource
                                        .Ajax()
                                        .Read(read => read.Action("GetAllImpactAnalysisInstancesPublished", "ImpactAnalysisManagement"))
                                        .PageSize(20)
                                        .ServerOperation(true)
                                        .Events(events => events.Error("TelerikGridErrorHandler")))
                                    .Resizable(resize => resize.Columns(true))
                                    .Reorderable(reorder => reorder.Columns(true))
                                );
                            EndContext();
                            BeginContext(12930, 56, true);
                            // Closes the col-12 div that holds the published grid. The markup is
                            // still written to the tab writer.
                            WriteLiteral("\r\n                            </div>\r\n                  ");
                            EndContext();
                            // Restores the writer that was active before this lambda. A missing or
                            // extra PopWriter would send the rest of the page to the wrong writer.
                            PopWriter();
                        }));

            // Unlike the published tab, this tab has no permission check. Its delete button and
            // selection column are always rendered.
            tabstrip.Add()
                .Text(TranslationProvider.GetLabel("UI.AdvancedModule.ImpactAnalysis", "myImpactAnalysis"))
                .ContentHtmlAttributes(new { @class = "fullHeightTabstrip" })
                .Content(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (__razor_template_writer) =>
                {
                    // Follows the same push and pop pattern as the first tab, paired with the
                    // PopWriter at the end of this lambda.
                    PushWriter(__razor_template_writer);
                    BeginContext(13287, 111, true);
                    // Opens the col-12 and buttons-action divs. Unlike in the first tab, these
                    // divs do not depend on any model flag.
                    WriteLiteral("\r\n                        <div class=\"col-12\">\r\n                            <div class=\"buttons-action pr-0\">\r\n");
                    EndContext();
                    // The confirm action names the script function
                    // confirmDeleteImpactAnalysisInstancesForUser. The two must stay in step.
                    var deleteDialogModel = new DialogViewModel(
                        TranslationProvider.GetLabel("Generic.Labels", "headerConfirmDelete"),
                        TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "contentConfirmDeleteImpactAnalysisInstances"),
                        new List<DialogActionViewModel>
                        {
                            new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"),"confirmDeleteImpactAnalysisInstancesForUser")
                        },
                        "confirmDeleteDialog",
                        width: 550, height: 300);
                    BeginContext(14431, 81, false);
                    // Rendered into this tab's writer, so this popin sits inside the second tab's
                    // content.
                    Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml",deleteDialogModel));
                    EndContext();
                    BeginContext(14516, 73, true);
                    // The disableBtn class is the starting state, so the button is disabled even
                    // when the grid loads with no rows.
                    WriteLiteral("                                    <div class=\"wrapperBtnTop disableBtn\"");
                    EndContext();
                    // Builds the same three-part onclick as in the first tab, this time from
                    // deleteDialogModel.PopInName.
                    BeginWriteAttribute("onclick", " onclick=\"", 14589, "\"", 14641, 3);
                    WriteAttributeValue("", 14599, "showDialog('", 14599, 12, true);
                    WriteAttributeValue("", 14611, deleteDialogModel.PopInName, 14611, 28, false);
                    WriteAttributeValue("", 14639, "')", 14639, 2, true);
                    EndWriteAttribute();
                    BeginContext(14642, 186, true);
                    // This id is what onChangeImpactAnalysisInstanceForUser uses to enable or
                    // disable the button.
                    WriteLiteral(" id=\"DeleteImpactAnalysisInstanceForUser\">\r\n                                        <div class=\"iconBtn-dark mr-0\">\r\n                                            <div class=\"tooltipText\">");
                    EndContext();
                    BeginContext(14829, 84, false);
                    // The tooltip uses the same label as the first tab's delete button.
                    Write(Html.Translation("Generic.Labels", "deleteButton"));
                    EndContext();
                    BeginContext(14913, 191, true);
                    // Closes the tooltip's container, the icon container and the wrapperBtnTop
                    // div.
                    WriteLiteral("</div>\r\n                                            <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                        </div>\r\n                                    </div>\r\n");
                    EndContext();
                    BeginContext(15139, 128, true);
                    // Closes buttons-action and opens the div that holds the grid. Its mt-1 px-0
                    // classes differ from the first tab's col-12 div.
                    WriteLiteral("                            </div>\r\n                            <div class=\"col-12 mt-1 px-0\">\r\n                                ");
                    EndContext();
                    BeginContext(15269, 8142, false);
                    // The grid name is the element id the script uses
                    // (#ImpactAnalysisForUserGrid).
                    Write(Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                                .Name("ImpactAnalysisForUserGrid")
                                .Scrollable(s => s.Height("auto"))
                                .ColumnMenu(columnMenu => columnMenu
                                    .Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                                .Columns(columns =>
                                {
                                    // Always present in this grid. Selection drives both the
                                    // delete button state and the ids sent for deletion.
                                    columns.Select().Width(42).IncludeInMenu(false);
                                    // Builds the same eye link as the published grid. Only the
                                    // order of Width and Title differs, which does not change the
                                    // column.
                                    columns
                                        .Template("<a + class='fa fa-eye' +  href='" + Url.Action("ImpactAnalysisForLoad", "ImpactAnalysis", new { area = "ImpactAnalysis", menuKey = "#=MenuKey#", impactAnalysisId = "#=ImpactAnalysisId#", metadataId = "#=MetadataInstanceId#" }) + "'></a>").Width(42).Title(" ");

                                    // Uses the same bound columns and titles as the published
                                    // grid, so both tabs show a row's labels and description the
                                    // same way.
                                    columns.Bound(p => p.Labels.MetadataTypeMainLabel).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadataType"));
                                    columns.Bound(p => p.Labels.MetadataInstanceMainLabel).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridMetadata"));
                                    columns.Bound(p => p.ImpactAnalysisDescription).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridDescription"));
                                    // Shown here, unlike in the published tab. The template draws
                                    // a check when Published is true and a cross otherwise.
                                    columns.Bound(p => p.Published).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridPublish")).Filterable(true).Width(100).ClientTemplate("#if(Published == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");

                                    // The tracking columns are hidden by default, as in the
                                    // published grid, and can be shown through the column menu.
                                    columns.Bound(p => p.TrackingDetails.UserFullNameCreation).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserCreation")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.FormattedCreationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeCreation")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.UserFullNameUpdate).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridUserUpdate")).Visible(false);
                                    columns.Bound(p => p.TrackingDetails.FormattedUpdateTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeUpdate")).Visible(false);

                                    columns.Bound(p => p.FormattedLastVisualizationTime).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridTimeVisualization"));
                                    // The rest of the builder matches the published grid with
                                    // three differences: sorting shows sort indexes, the Change
                                    // event calls onChangeImpactAnalysisInstanceForUser, and reads
                                    // go to GetAllImpactAnalysisInstancesForUser.
                                    columns.Bound(p => p.VisualizationCount).Title(TranslationProvider.GetLabel("UIOrganizationImpactAnalysisManagement", "headerTitleGridVisualizationCount"));
                                })
                                .Pageable(pageable => pageable.Refresh(true).ButtonCount(10).PageSizes(new int[] { 10, 20, 50, 100 }))
                                .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                                .Groupable()
                                .Events(e => e.Change("onChangeImpactAnalysisInstanceForUser"))
                                .Filterable(f => f
                                    .Extra(true)
                                    .Operators(o => o
                                        .ForString(s => s.Clear()
                                            .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                                            .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                                            .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                                            .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                                            .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                                            .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                                            .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                                            .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                                        )
                                    )
                                )
                                .Mobile()
                                .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .Read(read => read.Action("GetAllImpactAnalysisInstancesForUser", "ImpactAnalysisManagement"))
                                    .PageSize(20)
                                    .ServerOperation(true)
                                    .Events(events => events.Error("TelerikGridErrorHandler")))
                                .Resizable(resize => resize.Columns(true))
                                .Scrollable(s=>s.Height("auto"))
                                .Reorderable(reorder => reorder.Columns(true))
                            );
                    EndContext();
                    BeginContext(23412, 90, true);
                    // Closes the grid's div and the col-12 div opened at the start of this tab's
                    // content.
                    WriteLiteral("\r\n\r\n                            </div>\r\n                        </div>\r\n                  ");
                    EndContext();
                    // Restores the writer pushed at the start of this lambda, before the tab strip
                    // builder moves on.
                    PopWriter();
                }));
            })
            ));
            // Ends the tab strip chunk. Both content lambdas have run by this point, since writing
            // the tab strip renders each tab's content.
            EndContext();
            BeginContext(23532, 2441, true);
            // The script must come after the markup it looks up. On load and on every window
            // resize it recomputes the container, tab strip and grid heights, so the grids follow
            // the window size.
            WriteLiteral(@"
        </div>


    </div>
</div>
<script>
    //WARNING : let script after body 
    //initialize tabstrip
    $(document).ready(function () {
        // TODO : Not use js for init tabstrip => use kendo component
        var tabstrip = $(""#tabstrip"").kendoTabStrip().data(""kendoTabStrip"");
        tabstrip.select(0);

        $(window)
            .resize(function () {
                DefineHeightContent('#container', '#impactAnalysisManagementContainer');
                DefineTabstripHeight();
                DefineTabstripWithGridAndActionBtnHeight();
            });

        DefineHeightContent('#container', '#impactAnalysisManagementContainer');
        DefineTabstripHeight();
        DefineTabstripWithGridAndActionBtnHeight();
        $('#impactAnalysisContent').scroll(scrollEventAction);
    });

    //masked button delete if no items selected
    function onChangePublishedImpactAnalysisInstance() {
        DisabledWrappedButtonGrid($(""#ImpactAnalysisPublishedGrid""), $(""#");
            // Both Change handlers pass a grid and the id of its delete button. The button is
            // disabled while that grid has no selected row.
            WriteLiteral(@"DeleteImpactAnalysisInstancePublished""));
    }

    //masked button delete if no items selected
    function onChangeImpactAnalysisInstanceForUser() {
        DisabledWrappedButtonGrid($(""#ImpactAnalysisForUserGrid""), $(""#DeleteImpactAnalysisInstanceForUser""));
    }

    function confirmDeletePublishedImpactAnalysisInstances() {
        var grid = $(""#ImpactAnalysisPublishedGrid"").data(""kendoGrid"");

        confirmDeleteImpactAnalysisInstances(grid);
    }

    function confirmDeleteImpactAnalysisInstancesForUser()
    {
        var grid = $(""#ImpactAnalysisForUserGrid"").data(""kendoGrid"");

        confirmDeleteImpactAnalysisInstances(grid)
    }

    function refreshContentGrids() {
        refreshGrid('ImpactAnalysisPublishedGrid');
        refreshGrid('ImpactAnalysisForUserGrid');
    }

    function refreshGrid(idOfGrid) {
        var grid = $(""#"" + idOfGrid).data(""kendoGrid"");
        grid.clearSelection();
        grid.dataSource.read();
    }

    function confirmDele");
            // Collects the ImpactAnalysisId of each selected row of the given grid and posts them
            // as ids in a single request. Rows are read through dataItem, so only the current
            // page's selection is sent.
            WriteLiteral(@"teImpactAnalysisInstances(grid) {
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++) {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.ImpactAnalysisId);
        }

        var request = { ids: items };

        $.ajax({
            type: ""POST"",
            url: """);
            // The literal stops right after the opening quote of url. The URL written next lands
            // inside that JavaScript string, and the following literal supplies the closing quote.
            EndContext();
            BeginContext(25974, 102, false);
            // The delete endpoint is resolved on the server and written into the script as the
            // ajax url.
            Write(Url.Action("ImpactAnalysisInstancesDelete", "ImpactAnalysisManagement", new { targetArea = "Organization"}));
            EndContext();
            BeginContext(26076, 957, true);
            // On success, both grids are cleared of selection and reread. An analysis can appear
            // in both tabs, so deleting from one can change the other. The notification shows the
            // message and type returned by the action.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
                refreshContentGrids();
            },
            error: function(result, status, error)
            {
                loadNotification(
                    [
                        {
                            NameEntity: """",
                            Message: result.resultMessage,
                            Type: result.type
                        }
                    ]
                );
            }
        });
    }

</script>
<script id=""template"" type=""text/kendo-tmpl"">
        ");
            // The text/kendo-tmpl type keeps the browser from running this block as JavaScript.
            // The literal ends with the opening tag, so the grid written next becomes the template
            // body.
            EndContext();
            BeginContext(27035, 1440, false);
            // ToClientTemplate writes the grid's markup and start-up script in a form that can sit
            // inside a Kendo template. The #=ImpactAnalysisId# in the name gives each instantiated
            // copy its own id.
            Write((Html.Kendo().Grid<ImpactAnalysisManagementGridViewModel>()
                        .Name("grid_#=ImpactAnalysisId#")
                        .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels","Filter"))))
                        .Columns(columns =>
                        {
                            // These columns have no titles or templates, so their headers show the
                            // bound member names.
                            columns.Bound(o => o.ImpactAnalysisId);
                            columns.Bound(o => o.Labels.MetadataInstanceMainLabel);
                            columns.Bound(o => o.Labels.MetadataTypeMainLabel);
                            columns.Bound(o => o.Published);
                            columns.Bound(o => o.TrackingDetails.UserFullNameCreation);
                            columns.Bound(o => o.TrackingDetails.FormattedCreationTime);
                            columns.Bound(o => o.TrackingDetails.UserFullNameUpdate);
                            columns.Bound(o => o.TrackingDetails.FormattedUpdateTime);
                            columns.Bound(o => o.FormattedLastVisualizationTime);
                            columns.Bound(o => o.VisualizationCount);
                        })
                        .Pageable()
                        .Sortable()
                        ).ToClientTemplate());
            EndContext();
            BeginContext(28476, 13, true);
            // Closes the template script block. It is the last output of the page body, and the
            // layout renders around it.
            WriteLiteral("\r\n</script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The injected properties are assigned before ExecuteAsync runs. TranslationProvider
        /// supplies every label on this page, and Url builds the links and the delete endpoint.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// The delete endpoint and the eye links come from this helper, so they follow the app's
        /// routing, including any path base.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to the page model. Html.Kendo(), Html.Translation and Html.PartialAsync all go
        /// through this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<ImpactAnalysisManagementViewModel> Html { get; private set; }
        /// <summary>
        /// Runs the tag helpers of each scope opened in ExecuteAsync, such as the header
        /// translation.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    }
}
#pragma warning restore 1591
