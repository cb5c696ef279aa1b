/*
 * Renders the organization user-comments page. It has a header with Validate and Delete buttons, a
 * confirm-delete popin, and a Kendo grid of UserCommentsGridViewModel rows that loads its data by
 * Ajax from the GetComments action. The inline script connects these parts. After each grid data
 * bind it hooks the edit, history and answer icons to handlers that open a summary popin for the
 * clicked row's Id. The two buttons post the Ids of all checked rows, then clear the selection and
 * reread the grid. ExecuteAsync writes everything in order, taking action URLs from Url and labels
 * from TranslationProvider; both are injected before it runs.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Organization_Views_UserComments_UserCommentsList), "mvc.1.0.view", "/Areas/Organization/Views/UserComments/UserCommentsList.cshtml")]
namespace AspNetCore
{
    using global::System;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;
    using global::CalreVik.Front.BLL.MVC.HtmlHelpers;
    using global::CalreVik.Front.UI.Models.Shared.Dialogs;
    using global::CalreVik.Front.UI.Areas.Organization.Models.UserComments;
    #line 1 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System.Data;

    #line default
    #line hidden
    #line 16 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System;

    #line default
    #line hidden
    #line 17 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System.Collections.Generic;

    #line default
    #line hidden
    #line 18 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #line 19 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    #line 20 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;

    #line default
    #line hidden
    #line 21 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 22 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 23 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    #line 24 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 25 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 26 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 27 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 28 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.Framework.Extensions;

    #line default
    #line hidden
    #line 29 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 30 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 31 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 32 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 34 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #line 35 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Services;

    #line default
    #line hidden
    #line 41 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.Front.BLL;

    #line default
    #line hidden
    #line 42 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI;

    #line default
    #line hidden
    #line 44 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 45 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 47 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 48 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 49 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 50 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 51 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http.Features;

    #line default
    #line hidden
    #line 52 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Services.Security;

    #line default
    #line hidden
    #line 53 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 54 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 55 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 56 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 58 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 59 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Microsoft.Extensions.DependencyInjection;

    #line default
    #line hidden
    #line 60 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 61 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using System.Security.Claims;

    #line default
    #line hidden
    #line 62 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 63 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 64 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 67 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\_ViewImports.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    /// <summary>
    /// Ties the page class to SHA1 checksums of its view file and of the area's _ViewImports file,
    /// which Razor hosting can compare with the files on disk.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"01a763f7a8bfda98c248bdea8b1c8cf0db09465d", @"/Areas/Organization/Views/UserComments/UserCommentsList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Organization/Views/_ViewImports.cshtml")]
    public class Areas_Organization_Views_UserComments_UserCommentsList
        : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase>
    {
        /// <summary>
        /// Writes the page top to bottom as alternating literals and expressions. Several script
        /// literals end inside an open JavaScript string that the next Write completes and the
        /// literal after it closes. Reordering or dropping a single write therefore leaves the
        /// emitted script unbalanced, not just missing a value.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 6 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
  
    // Sets the title before any content is written, so ViewBag.Title already holds it when the
    // rest of the page renders.
    ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "OrganizationCommentsList");

#line default
#line hidden
            // Each BeginContext/EndContext pair brackets one write with its offset and length in
            // the view and whether it is literal text; the pairs add nothing to the response.
            BeginContext(217, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(407, 47, false);
#line 11 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
// Writes the summary popin partial ahead of the script, whose edit, history and answer handlers
// all call openSummaryPopin.
Write(await Html.PartialAsync("Popins/_SummaryPopin"));

#line default
#line hidden
            EndContext();
            BeginContext(454, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(526, 776, true);
            // Opens the page script. onDataBoundUserCommentsGrid is wired to the grid's DataBound
            // event, so it runs after every read, page change or regroup and binds click handlers
            // to the icons in the freshly rendered rows. The history handler matches .fa-comments,
            // which only the history column renders. The answer column uses the singular
            // fa-comment icon and is reached through its .answerComment wrapper instead. Each
            // handler finds the row's data item through the nearest tr and reads its Id.
            WriteLiteral(@"
<script type=""text/javascript"">

    function DefineHeightContentView() {
        var heightTopBar = $(""#topbar"").height();
        $("".spacer"").height(heightTopBar);

    }



    function onDataBoundUserCommentsGrid()
    {
        $(""#UserCommentsGrid .fa-comments"").on(""click"", showHistorySummary);
        $(""#UserCommentsGrid .userCommentEdit "").on(""click"", editUserComments);
        $(""#UserCommentsGrid .answerComment"").on(""click"", answerComments);
    }

    function answerComments(e)
    {

        // We get the Id of the domain group displayed on the cell
        var grid = $(""#UserCommentsGrid"").data(""kendoGrid"");
        var model = grid.dataItem($(e.target).closest(""tr""));
        var userCommentId = model.Id;
        var url = '");
            EndContext();
            BeginContext(1304, 75, false);
#line 45 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                   // Drops the AnswerComments URL into the single-quoted string the previous
                   // literal opened. The next literal closes the quote and appends the query, so a
                   // row with Id 42 yields that URL followed by ?userCommentId=42.
                   Write(Url.Action("AnswerComments", "UserComments", new { Area = "Organization" }));

#line default
#line hidden
            EndContext();
            BeginContext(1380, 59, true);
            WriteLiteral("\' + \"?userCommentId=\"+ userCommentId;\r\n        var title =\'");
            EndContext();
            BeginContext(1440, 116, false);
#line 46 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
               // The translated label lands between single quotes in the script and becomes the
               // popin title.
               Write(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "comment"));

#line default
#line hidden
            EndContext();
            BeginContext(1556, 334, true);
            // answerComments opens its popin at 70% wide by 65% high. editUserComments, which
            // starts here, repeats the same row lookup but later passes an empty title and 60% by
            // 60%.
            WriteLiteral(@"';
        // We load the content of the popin
        openSummaryPopin(url, title, ""70%"", ""65%"");
    }

    function editUserComments(e)
    {
        var grid = $(""#UserCommentsGrid"").data(""kendoGrid"");
        var model = grid.dataItem($(e.target).closest(""tr""));
        var userCommentId = model.Id;
        var url ='");
            EndContext();
            BeginContext(1892, 83, false);
#line 57 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
              // Edit URL for the popin; only rows whose AllowEdition was true render the
              // .userCommentEdit icon that leads here.
              Write(Url.Action("UserCommentEditInPopin", "UserComments", new { Area = "Organization" }));

#line default
#line hidden
            EndContext();
            BeginContext(1976, 436, true);
            // showHistorySummary, which starts here, follows the same pattern as the other two
            // handlers: row data item, Id, URL with userCommentId, then openSummaryPopin at 60% by
            // 60%.
            WriteLiteral(@"' + ""?userCommentId=""+ userCommentId;
        // We load the content of the popin
        openSummaryPopin(url,"""",""60%"" ,""60%"" );
    }

    function showHistorySummary(e)
    {
        // We get the Id of the domain group displayed on the cell
        var grid = $(""#UserCommentsGrid"").data(""kendoGrid"");
        var model = grid.dataItem($(e.target).closest(""tr""));
        var userCommentId = model.Id;
        var url = '");
            EndContext();
            BeginContext(2414, 80, false);
#line 68 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                   // History URL, completed with ?userCommentId= by the following literal, in the
                   // same way as the answer URL.
                   Write(Url.Action("UserCommentsHistory", "UserComments", new { Area = "Organization" }));

#line default
#line hidden
            EndContext();
            BeginContext(2495, 59, true);
            WriteLiteral("\' + \"?userCommentId=\"+ userCommentId;\r\n        var title =\'");
            EndContext();
            BeginContext(2555, 94, false);
#line 69 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
               // The translated "Historical" label becomes the history popin's title.
               Write(TranslationProvider.GetLabel("Generic.Labels", "Historical"));

#line default
#line hidden
            EndContext();
            BeginContext(2649, 580, true);
            // validationUserComments, which starts here, reads the checked rows with grid.select()
            // and pushes each row's data item Id. With rows holding Ids 3 and 9 checked, the
            // request carries userCommentsId with both values. The list is built fresh on every
            // click, so it always reflects the current selection rather than a cached one.
            WriteLiteral(@"';
        // We load the content of the popin
        openSummaryPopin(url,title,""60%"" ,""60%"" );
    }

    function validationUserComments()
    {
        var grid = $(""#UserCommentsGrid"").data(""kendoGrid"");
        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { userCommentsId: items };
        $.ajax({
            type: ""POST"",
            url: """);
            EndContext();
            BeginContext(3230, 77, false);
#line 93 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
              // Validation posts to the UserComments controller in the Common area, while the
              // popin URLs on this page all target the Organization area.
              Write(Url.Action("UserCommentsValidation", "UserComments", new { Area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(3307, 945, true);
            // Both outcomes pass the response to loadNotification. Only success clears the
            // selection and rereads the grid, so after a failed call the rows stay checked and the
            // user can retry. ConfirmDeleteUserComments, which begins here, collects the checked
            // Ids exactly as validation does.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }
    function ConfirmDeleteUserComments()
    {
        var grid = $(""#UserCommentsGrid"").data(""kendoGrid"");

        var selectedElements = grid.select();
        var items = [];
        for (var i = 0; i < selectedElements.length; i++)
        {
            var item = grid.dataItem(selectedElements[i]);
            items.push(item.Id);
        }

        var request = { userCommentsId: items };
        $.ajax({
            type: ""POST"",
            url:  """);
            EndContext();
            BeginContext(4253, 75, false);
#line 128 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
              // Deletion also posts to the Common area, with the same userCommentsId payload as
              // validation.
              Write(Url.Action("UserCommentsDeletion", "UserComments", new { Area = "Common" }));

#line default
#line hidden
            EndContext();
            BeginContext(4328, 1457, true);
            // Deletion handles success and error the same way validation does. ChangeGrid is the
            // grid's Change handler: on every selection change it hands the grid and each of the
            // Delete and Validation buttons to DisabledWrappedButtonGrid. Both buttons are
            // rendered with the disableBtn class, and nothing else on this page touches them after
            // load. The style block removes the right margin of the last action button and gives
            // the grid container borderless, rounded padding. This literal stops midway through a
            // class name that the next literal finishes.
            WriteLiteral(@""",
            data: request,
            dataType: ""json"",
            success: function(result)
            {
                loadNotification(result);
                grid.clearSelection(); // call delete selection the grid
                grid.dataSource.read(); // call read to refresh the grid
            },
            error: function(result, status, error)
            {
                loadNotification(result);
            }
        });
    }

    function ChangeGrid()
    {
        DisabledWrappedButtonGrid($(""#UserCommentsGrid""), $(""#Delete""));
        DisabledWrappedButtonGrid($(""#UserCommentsGrid""), $(""#Validation""));
    }

</script>

<style>

    .buttons-action > div:last-child > div {
        margin-right: 0 !important;
    }

    #commentContent {
        border: none !important;
        border-radius: 20px !important;
        padding: 15px !important;
        overflow-y: overlay;
        min-height: auto;
    }
</style>

<div class=""row d-flex justify-co");
            // Continues the same class attribute ("justify-content-center") and opens the header
            // row, whose title and two buttons sit in two half-width columns.
            WriteLiteral(@"ntent-center"">
    <div id=""commentContainer"" class=""col-11 px-0"">
        <div id=""page-header"" class=""page-detail"">
            <div id=""pageHeaderContent"" class=""my-auto w-100"">

                <div class=""col-12 d-flex flex-row px-0"">
                    <div class=""col-6 pl-0 d-flex align-items-center"">
                        <h1>
                            <i class=""fas fa-tags""></i>
                            ");
            EndContext();
            BeginContext(5786, 106, false);
#line 203 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                       // Header text comes from the translation helper, so the h1 holds only the
                       // icon and this label.
                       Write(Html.Translation("UI.Organization.UserCommentsManagements", "headerPage"));

#line default
#line hidden
            EndContext();
            BeginContext(5892, 409, true);
            // The Validation button calls validationUserComments directly, with no confirmation
            // step. Its id is the one ChangeGrid passes along with the grid.
            WriteLiteral(@"
                        </h1>
                    </div>
                    <div class=""col-6 pr-0"">
                        <div class=""buttons-action pr-0"">

                            <div class=""wrapperBtnTop disableBtn"" onclick=""validationUserComments()"" id=""Validation"">
                                <div class=""iconBtn-green"">
                                    <div class=""tooltipText"">");
            EndContext();
            BeginContext(6302, 83, false);
#line 210 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                                                        // Tooltip text for the Validation button, taken from
                                                        // the generic label set.
                                                        Write(Html.Translation("Generic.Labels", "validButton"));

#line default
#line hidden
            EndContext();
            BeginContext(6385, 172, true);
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-check-circle\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n");
            EndContext();
#line 214 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                            // The dialog model is built before the Delete button because the
                            // button's onclick reads its PopInName. The model carries a translated
                            // header and body text and a single action labelled with the confirm
                            // button text. That action names the script's
                            // ConfirmDeleteUserComments function, which is the only code here that
                            // posts a deletion. The name confirmDeleteDialog and the final flag
                            // are passed through as given.
                            DialogViewModel deleteDialogModel = new DialogViewModel(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerDeleteDialog"),
                                TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "labelDeleteDialog"),
                                new List<DialogActionViewModel>()
                                {
                            new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteUserComments",false)
                                }, "confirmDeleteDialog", true);

#line default
#line hidden
            BeginContext(7556, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(7585, 81, false);
#line 222 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                       // Renders the shared confirm popin from deleteDialogModel. The Delete
                       // button below refers to this dialog only by name, so the popin has to be
                       // on the page for the button to open anything.
                       Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModel));

#line default
#line hidden
            EndContext();
            BeginContext(7666, 69, true);
            WriteLiteral("\r\n\r\n                            <div class=\"wrapperBtnTop disableBtn\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 7735, "\"", 7787, 3);
            // The onclick value is written in three pieces: the text showDialog(', the dialog
            // model's PopInName, then '). Clicking Delete therefore opens the dialog named by the
            // model and never posts anything itself; the post happens only through the dialog's
            // confirm action.
            WriteAttributeValue("", 7745, "showDialog(\'", 7745, 12, true);
#line 225 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
WriteAttributeValue("", 7757, deleteDialogModel.PopInName, 7757, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 7785, "\')", 7785, 2, true);
            EndWriteAttribute();
            BeginContext(7788, 141, true);
            // The Delete button's id is the one ChangeGrid passes to DisabledWrappedButtonGrid.
            WriteLiteral(" id=\"Delete\">\r\n                                <div class=\"iconBtn-dark mr-0\">\r\n                                    <div class=\"tooltipText\">");
            EndContext();
            BeginContext(7930, 84, false);
#line 227 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                                                        // Tooltip text for the Delete button, from the
                                                        // generic label set.
                                                        Write(Html.Translation("Generic.Labels", "deleteButton"));

#line default
#line hidden
            EndContext();
            BeginContext(8014, 482, true);
            WriteLiteral(@"</div>
                                    <span><i class=""fas fa-trash-alt""></i></span>
                                </div>
                            </div>

                        </div>
                    </div>
                </div>

            </div>
            </div>
            <div>
                <div class=""col-12 k-content k-state-active gridContainer"" id=""commentContent"">
                    <div class=""col-12 px-0"">
                        ");
            EndContext();
            BeginContext(8498, 6588, false);
#line 246 "E:\Projets\MetaData\CalreVik.Front.UI\Areas\Organization\Views\UserComments\UserCommentsList.cshtml"
                   // The grid name UserCommentsGrid becomes the element id that every script
                   // function resolves with data("kendoGrid"), so renaming it breaks all the
                   // handlers. The Ajax data source reads GetComments with 20 rows per page,
                   // reports failures through TelerikGridErrorHandler, groups first by
                   // MetadataType and then by MainLabelMetadataInstance, and sorts by creation
                   // ElapsedTime. The pager offers 10, 20, 50 or 100 rows and ten page buttons.
                   // Sorting allows several columns at once, shows their order, and can be unset.
                   // String filters are cleared and re-added with translated operator names.
                   Write(Html.Kendo().Grid<UserCommentsGridViewModel>()
                        .Name("UserCommentsGrid")
                        .ColumnMenu(columnMenu =>
                            columnMenu.Messages(message =>
                                {
                                    // Only the Filter entry of the column menu is relabelled; the
                                    // other menu texts keep their defaults.
                                    message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"));
                                })
                        ).Columns(columns =>
                        {
                            // Checkbox column whose checks make up grid.select() for the two
                            // buttons. PersistSelection keeps these checks across pages.
                            columns.Select().Width(42);

                            // Edit column; the Kendo template emits the .userCommentEdit icon only
                            // when the row's AllowEdition is truthy. Rows without it show an empty
                            // cell, so no edit handler is bound for them.
                            columns.Template("#if(AllowEdition){#<div class='d-flex flex-row justify-content-center userCommentEdit' style='width: 20px !important;'><i class='decoration-none fas fa-edit'></i></div>#}#").Title(" ").Width(42);

                            // Comment content is written into the cell without HTML encoding, so
                            // the cell renders its markup rather than showing tags as text.
                            columns.Bound(c => c.Content).Encoded(false).Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUserComment")).Width(500);

                            // The author column binds through CreationInformation, so filtering
                            // and sorting use the nested UserFullName value.
                            columns.Bound(c => c.CreationInformation.UserFullName).Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUser"));

                            // The column binds ElapsedTime, so sorting and filtering use that
                            // value, while the cell shows the preformatted ElapsedTimeLabel text.
                            columns.Bound(c => c.CreationInformation.ElapsedTime).ClientTemplate("#=CreationInformation.ElapsedTimeLabel#").Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridPublish"));
                            // Same split as the publish column, for the last update: sort and
                            // filter on ElapsedTime, display ElapsedTimeLabel.
                            columns.Bound(c => c.UpdateInformation.ElapsedTime).ClientTemplate("#=UpdateInformation.ElapsedTimeLabel#").Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridUpdate"));

                            // Only IsValid strictly equal to true shows the green check. False,
                            // null or a missing value all fall to the red cross.
                            columns.Bound(c => c.IsValid).Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridIsValid"))
                            .ClientTemplate("#if(IsValid == true){#<i class='fas fa-check text-success'></i>#} else {#<i class='fas fa-times text-danger'></i>#}#");

                            // MetadataType is also the first grouping level set on the data
                            // source.
                            columns.Bound(c => c.MetadataType).Filterable(true).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridMetadataType"));

                            // Links each row to the metadata instance action in the AdvancedModule
                            // area, opened in a new tab. The Kendo placeholder for
                            // MetadataInstanceId is passed as the Id route value, and the link
                            // text is the row's MainLabelMetadataInstance, which is also the
                            // second grouping level.
                            columns.Bound(c => c.MainLabelMetadataInstance).Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridMetadata"))
                            .ClientTemplate("<div class='d-flex flex-row justify-content-center'><a href='" + Url.Action("MetadataInstanceAction", "Metadata", new { Id = "#=MetadataInstanceId #", Area = "AdvancedModule" }) + "' target='_blank'>#=MainLabelMetadataInstance#<a /></div>");

                            // History column; its fa-comments icon is the selector
                            // onDataBoundUserCommentsGrid binds to showHistorySummary.
                            columns.Template("<div class='d-flex flex-row justify-content-center historyComment'><i class='fas fa-comments'></i></div>")
                            .Title(TranslationProvider.GetLabel("UI.Organization.UserCommentsManagements", "headerTitleGridHistorical")).Width(50);

                            // The answer icon appears only when data.ParentId == null. Because
                            // JavaScript's == treats null and undefined alike, both count as a
                            // top-level comment. A reply with ParentId 7 gets no icon and so no
                            // answer handler.
                            columns.Template("#if(data.ParentId == null){#<div class='d-flex flex-row justify-content-center answerComment'><i class='fas fa-comment'></i></div>#}#")
                            .Title(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "comment"));
                        })
                        .Pageable(pageable => pageable
                            .Refresh(true)
                            .ButtonCount(10)
                            .PageSizes(new int[] { 10, 20, 50, 100 })
                    )
                    .Sortable(sortable => sortable
                        .AllowUnsort(true)
                        .SortMode(GridSortMode.MultipleColumn)
                            .ShowIndexes(true)
                    )
                    .Groupable()
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                    .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                    .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                    .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                    .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                    .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                    .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                    .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                    .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty"))
                    )))
                    .Mobile()
                    .PersistSelection(true)
                    .Events(c => c.Change("ChangeGrid"))
                    .DataSource(dataSource => dataSource.Ajax()
                    .PageSize(20)
                    .Events(events => events.Error("TelerikGridErrorHandler"))
                    .Read(read => read.Action("GetComments", "UserComments", new { Area = "Organization" }))
                    .Group(g => g.Add(c => c.MetadataType))
                    .Group(g => g.Add(c => c.MainLabelMetadataInstance))
                    .Sort(s => s.Add(c => c.CreationInformation.ElapsedTime))
                    ).Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    .Scrollable(s => s.Height("auto"))
                    .Events(e => e.DataBound("onDataBoundUserCommentsGrid"))
                        );

#line default
#line hidden
            EndContext();
            BeginContext(15087, 574, true);
            // Sizes the comment container once the document is ready and again on every window
            // resize, through DefineHeightContent and DefineTabstripWithGridHeight. It also binds
            // scrollEventAction to the grid container's scroll. The script sits after the markup
            // so the elements it sizes already exist when it runs.
            WriteLiteral(@"
                    </div>
                </div>
            </div>

        </div>
</div>
<script>

    //WARNING : let script after body
    $(document).ready(function () {
        $(window)
            .resize(function () {
                DefineHeightContent('#commentContainer', '#commentContent');
                DefineTabstripWithGridHeight();
            });

        $('#commentContent').scroll(scrollEventAction);
        DefineHeightContent('#commentContainer', '#commentContent');
        DefineTabstripWithGridHeight();
    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled by the view engine before ExecuteAsync runs.
        /// TranslationProvider supplies every label written into the script, the dialog and the
        /// grid.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds every action URL on the page, including the ones written into script strings
        /// and the grid's link template.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html renders the two partials, the translated header and tooltips, and the Kendo grid
        /// builder, all typed to the page model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.BLL.MVC.Models.CalreVikViewModelBase> Html { get; private set; }
    }
}
#pragma warning restore 1591
