/*
 * Renders the create-or-edit page for one domain from a DomainActionViewModel, writing HTML and
 * inline scripts straight to the response in a single pass of ExecuteAsync. The header, the cancel
 * and close links and the name-and-description form are written in both modes. The delete window,
 * the roles and domain-group grids, their confirm dialogs and the large script block are written
 * only when Model.IsNew is false. Tag-helper elements share one execution-context field and one
 * scope manager, so each Begin must be paired with its End in order, nested elements included.
 * Browser behaviour depends on ids, window names and handler names in the markup matching the
 * functions declared in the later scripts.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.HtmlHelpers;
using CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Models.Shared.Dialogs;
using CalreVik.Front.UI.Models.Shared.Tooltip;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_Domains_DomainAction), "mvc.1.0.view", "/Areas/Administration/Views/Domains/DomainAction.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// Create or edit page for one security domain, typed to DomainActionViewModel. IsNew hides
    /// everything keyed on an existing domain. IsCommon also hides delete and locks the name.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Areas/Administration/Views/Domains/DomainAction.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_Domains_DomainAction : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.Domains.DomainActionViewModel>
    {
        /// <summary>
        /// These attribute objects are static, so they are built once for the type and shared by
        /// every render of the page. Each holds a fixed name, value and quote style. Values wrapped
        /// in HtmlString are written without further encoding. Plain string values, such as the
        /// asp-action ones, are handed to tag-helper properties through the string casts below.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("id", new HtmlString("cancelBtn"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This is the cancel link's target action. The anchor gets no asp-route value, so the
        /// helper builds its link from area, controller and action only.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("asp-action", "DomainDetails", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The cancel link, the close link and the form all use this one Domains value. Changing it
        /// moves all three targets together.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("asp-controller", "Domains", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Both header anchors carry this class, which is the same class the save and delete divs
        /// write in plain markup, so all four buttons share one styling hook.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_3 = new TagHelperAttribute("class", new HtmlString("wrapperBtn"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The close link carries this id, which sets it apart from the cancel link. The two links
        /// share the controller and the class attribute objects.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_4 = new TagHelperAttribute("id", new HtmlString("closeBtn"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This is the close link's target action. It leaves the page for the domains list, while
        /// cancel goes to DomainDetails.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_5 = new TagHelperAttribute("asp-action", "DomainsList", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The validation summary div starts with these classes. text-danger colours the messages,
        /// and validation-summary-valid is the class MVC uses for a summary that holds no errors.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_6 = new TagHelperAttribute("class", new HtmlString("text-danger validation-summary-valid"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This is the translation item key for the name label. It pairs with the groupKey value
        /// Generic.Labels, which is captured separately through the attribute buffer.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_7 = new TagHelperAttribute("itemKey", "labelName", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Both the name input and the description textarea reuse this one object, so the two
        /// fields share the same autocomplete setting.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_8 = new TagHelperAttribute("autocomplete", new HtmlString("off"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// These are the classes for the name field's validation message span.
        /// field-validation-valid marks a message span that currently shows no error.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_9 = new TagHelperAttribute("class", new HtmlString("text-danger validator-fields-padding field-validation-valid"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This is the translation item key for the description label, used under the same
        /// Generic.Labels group as the name label.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_10 = new TagHelperAttribute("itemKey", "labelDescription", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This is the class set for the description's validation span. Unlike the name field's
        /// set, it carries no field-validation-valid class.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_11 = new TagHelperAttribute("class", new HtmlString("text-danger validator-fields-padding"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The form posts back to an action named like this page. That one action serves both
        /// create and edit, and Id tells them apart.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_12 = new TagHelperAttribute("asp-action", "DomainAction", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This value is copied into FormTagHelper.Method. The helper then emits method="post" and
        /// treats the form as a post form.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_13 = new TagHelperAttribute("method", "post", HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This class is written onto the rendered form element. It is the form's only HTML class.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_14 = new TagHelperAttribute("class", new HtmlString("saveForm"), HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Holds the context of the element being processed. Nested elements overwrite it, and End
        /// hands back the outer one.
        /// </summary>
        private TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner serves every element on the page. RunAsync initialises and then processes the
        /// helpers that were added to the current context, ordered by their Order property.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        /// <summary>
        /// This field holds the value captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. Each asp-area and groupKey capture overwrites it, so it is
        /// read straight after the End call that filled it.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// This backing field stays null until the property below is first read.
        /// </summary>
        private TagHelperScopeManager __backed__tagHelperScopeManager;

        /// <summary>
        /// Created on first use. It keeps the stack of open tag-helper scopes, so every Begin must
        /// be matched by an End.
        /// </summary>
        private TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // The null check runs on every read. Only the first Begin of a render pays for
                // creating the manager.
                if (__backed__tagHelperScopeManager == null)
                {
                    // StartTagHelperWritingScope and EndTagHelperWritingScope switch the page's
                    // output buffer. The manager passes them on, so a body delegate's writes land
                    // in the element's content instead of the response.
                    __backed__tagHelperScopeManager = new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }

        /// <summary>
        /// There is one field per tag-helper type. Each holds whatever CreateTagHelper returned
        /// most recently, so after a nested element the field no longer refers to an outer instance
        /// of the same type.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        /// <summary>
        /// The form helper is created once, for the single form on the page, after its body
        /// delegate has been handed to Begin.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// This helper is added to the same context as the form helper, right after it. That lets
        /// it append the queued end-of-form inputs when the form runs.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        /// <summary>
        /// The only validation summary sits inside the form. It is set to show every error kind.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationSummaryTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper;
        /// <summary>
        /// The name label and the description label both use this field. The description label's
        /// instance replaces the name label's one.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.LabelTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper;
        /// <summary>
        /// A TranslationTagHelper is created for each label's inner Translation element. Its
        /// GroupKey and ItemKey choose the text.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// The name field is the only input element processed through this helper. Id is written
        /// with HiddenFor instead.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        /// <summary>
        /// This field is reused for the name message span and then the description message span, in
        /// that order.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationMessageTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper;
        /// <summary>
        /// The textarea helper renders InternalDescription as the element's content rather than as
        /// a value attribute.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.TextAreaTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_TextAreaTagHelper;

        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom, and the order matters. The inline scripts near the end
        /// look up elements and dialogs written earlier. They also call functions such as
        /// showDialog and DisabledWrappedButtonGrid by name, which must exist globally when the
        /// scripts run.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The layout runs after this page body, so these ViewBag entries are set before any
            // output, ready for the layout to read.
            ViewBag.ActiveMenuPath = "Administration_Security_Domains";
            // A new domain has no name yet, so only the edit title is given InternalName.
            if (Model.IsNew)
            {
                // In create mode only the title key is passed, with no name argument.
                ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "SecurityDomainsActionCreate");
            }
            else
            {
                // In edit mode the domain's InternalName is passed as an extra argument along with
                // the edit title key.
                ViewBag.Title = PageTitleHtmlHelper.PageTitle(Html, "SecurityDomainsActionEdit", Model.InternalName);
            }
            // Literal line breaks like this one only space out the markup. They carry no
            // behaviour.
            WriteLiteral("\r\n");
            // This partial is rendered for every domain, new or existing, before any grid or
            // script. It is written even when IsNew skips every section that might use it.
            Write(await Html.PartialAsync("~/Areas/Administration/Views/UserGroupInUserGroups/_userAndUserGroupToUserGroups.cshtml"));
            WriteLiteral("\r\n");
            // This partial is also rendered unconditionally. The summary scripts further down call
            // openSummaryPopin, which must be available by the time a grid cell is clicked.
            Write(await Html.PartialAsync("Popins/_SummaryPopin"));
            // This literal leaves the h1 element open. One of the two branches below writes its
            // text, and the next literal closes it.
            WriteLiteral("\r\n\r\n\r\n\r\n<div class=\"row d-flex justify-content-center\">\r\n    <div id=\"domainContainer\" class=\"col-11 px-0\">\r\n        <div id=\"page-header\" class=\"page-detail\">\r\n            <div id=\"pageHeaderContent\" class=\"my-auto w-100\">\r\n                <div class=\"breadcrumbs\"></div>\r\n                <div class=\"col-12 px-0 d-flex flex-row\">\r\n                    <div class=\"col-9 pt-2 pl-0\">\r\n                        <h1>\r\n                            <i class=\"fab fa-dochub\"></i>\r\n");
            if (!Model.IsNew)
            {
                // Write HTML-encodes the name, so markup characters in InternalName appear as text
                // in the heading.
                Write(Model.InternalName);
            }
            else
            {
                // A new domain has no name yet, so a translated heading is shown in its place.
                Write(HtmlHelpersExtensions.Translation(Html, "UI.Administration.DomainAction", "titleNewDomain"));
            }
            // This closes the h1 that was opened before the IsNew branch, whichever branch ran.
            WriteLiteral("                        </h1>\r\n");
            // The description block needs an existing domain, just as the edit title does. A new
            // domain skips straight to the buttons column.
            if (!Model.IsNew)
            {
                // The tooltip below is given this div's id, so keep the two strings equal.
                WriteLiteral("                            <div id=\"DomainDescription\" class=\"infos cut-multiline-text-3 float-left\">");
                // Write HTML-encodes the description, so any markup in it shows as text.
                Write(Model.InternalDescription);
                // This closes the description div before the tooltip partial is written, so the
                // tooltip is rendered as its sibling and not inside it.
                WriteLiteral("</div>\r\n");
                // The same InternalDescription is passed to the tooltip, placed at the top of the
                // element whose id is DomainDescription.
                Write(await Html.PartialAsync("~/Views/Shared/Tooltip/_Tooltip.cshtml", new TooltipViewModel { Text = Model.InternalDescription, Id = "DomainDescription", Position = TooltipPosition.Top }));
            }
            // #saveBtn is a div placed outside the form, not a submit input. Clicking it does
            // nothing that plain HTML would do to submit the form.
            WriteLiteral("                    </div>\r\n                    <div class=\"col-3 pr-0\">\r\n                        <div class=\"buttons-action pr-0\">\r\n                            <div id=\"saveBtn\" class=\"wrapperBtn btnSave\">\r\n                                <div class=\"iconBtn-green\">\r\n                                    <div class=\"tooltipText\">");
            // The save tooltip text comes from the Generic.Labels group, the same group used by
            // the cancel, close, delete and add tooltips.
            Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "saveButton"));
            // The trailing spaces in this literal only indent the anchor that the cancel scope
            // writes next.
            WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-save\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n                            ");
            // Each tag-helper element follows the same order. Begin opens a scope with the body
            // delegate. Helpers and attributes are added, RunAsync processes them, the output is
            // written, and End restores the enclosing context. A missing End would leave later
            // elements attached to the wrong parent.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e017942", async () =>
            {
                // This delegate does not run at Begin. It runs only when the anchor's content is
                // requested, and its writes are captured as that content rather than sent to the
                // response.
                WriteLiteral("\r\n                                <div class=\"iconBtn-orange\">\r\n                                    <div class=\"tooltipText\">");
                // The tooltip text is written inside the anchor's body, so it becomes part of the
                // link's content.
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "cancelButton"));
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-undo\"></i></span>\r\n                                </div>\r\n                            ");
            });
            // A new AnchorTagHelper is created for each element. The field is reused for the close
            // link below, so it only holds the latest one.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            // Add registers the helper with this context. RunAsync only processes helpers that
            // have been added this way.
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // AddHtmlAttribute puts the id straight onto the output element. AddTagHelperAttribute
            // records asp-* values that the helper consumes, and these are not copied onto the
            // rendered a element.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // TagHelperAttribute.Value is typed as object, so it is cast to string before it is
            // assigned to the helper property.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The area value is captured through the attribute buffer, then handed to the helper
            // as a plain string.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            // The attribute is recorded only after the buffer has filled Area. Both the property
            // and the context entry then carry the same Administration string.
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, HtmlAttributeValueStyle.DoubleQuotes);
            // Controller comes from the shared attribute object, the same one the close link and
            // the form use.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            // The class attribute is an ordinary HTML attribute, so it is written onto the a
            // element as given.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // RunAsync is where AnchorTagHelper turns Action, Controller and Area into the href.
            // Any property set after this call would not affect this element.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // A tag helper that did not set its own content has its body run here, so the child
            // markup is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // This runs the body delegate above and writes the icon markup into the anchor.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // The output holds the start tag, the attributes, the content and the end tag, and it
            // is written in one step.
            Write(__tagHelperExecutionContext.Output);
            // For this top-level anchor, End hands back the enclosing context. Any code that reads
            // the field after this must not expect the anchor's context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // This newline sits between the cancel anchor and the optional delete block. It is
            // written in both modes.
            WriteLiteral("\r\n");
            // Delete is offered only for an existing domain that is not common. The same IsCommon
            // flag makes the name field read-only further down.
            if (!Model.IsNew && !Model.IsCommon)
            {
                // These hidden fields are written outside the form below, so the form post does
                // not include them.
                Write(Html.HiddenFor(m => m.Id));
                // HiddenFor reads ModelState before the model. After a failed post, the hidden
                // name therefore carries the posted value rather than Model.InternalName.
                Write(Html.HiddenFor(m => m.InternalName));
                // The window stays hidden until #Delete is clicked. Its content comes from
                // ConfirmDomainDelete for this Id. The actions are cleared and only Close is added
                // back. openTelerikPopIn and closeTelerikPopIn are looked up by name in the
                // browser, so they must exist as global functions.
                Write(Html.Kendo().Window()
                    .Name("confirmDomainDeleteWindow")
                    .Title(TranslationProvider.GetLabel("UI.Administration.DomainDelete", "headerDeleteDomainDialog"))
                    .Modal(true)
                    .LoadContentFrom("ConfirmDomainDelete", "Domains", new { area = "Administration", id = Model.Id })
                    .Draggable()
                    .Resizable()
                    .Width(700)
                    .Height(360)
                    .Visible(false)
                    .Actions(actions => actions.Clear().Close())
                    .Events(events => events.Open("openTelerikPopIn").Close("closeTelerikPopIn")));
                // The final script binds its click handler to the id Delete. The div has no
                // onclick of its own.
                WriteLiteral("                                <div class=\"wrapperBtn\" id=\"Delete\">\r\n                                    <div class=\"iconBtn-dark\">\r\n                                        <div class=\"tooltipText\">");
                // The delete tooltip reuses the Generic.Labels deleteButton key, which the two
                // grid delete buttons use as well.
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "deleteButton"));
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n");
            }
            // This indentation literal is written in both modes. It follows either the delete
            // block or nothing.
            WriteLiteral("                            ");
            // The close link repeats the cancel link's sequence. Area is set before Action here,
            // and the order makes no difference because RunAsync reads all the properties
            // together.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e024039", async () =>
            {
                // The close link's body mirrors the cancel body. The mr-0 class on its icon is the
                // only layout difference.
                WriteLiteral("\r\n                                <div class=\"iconBtn-red mr-0\">\r\n                                    <div class=\"tooltipText\">");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "closeButton"));
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-times\"></i></span>\r\n                                </div>\r\n                            ");
            });
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // The closeBtn id is added first. The class attribute follows after the asp-* values,
            // just as on the cancel link.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_4);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Area, HtmlAttributeValueStyle.DoubleQuotes);
            // This action is read from the DomainsList attribute object, so the close link goes to
            // the domains list.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_5.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            // The href is built here from Area, Action and Controller, all of which were set
            // above.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Once End returns, the header's tag-helper work is finished. The remaining header
            // output is plain literals.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // scrollToNavAction(n) pairs with the section whose id is a followed by n. a1 always
            // exists; a2 and a3 exist only for an existing domain, matching the condition on the
            // sections below.
            WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n            <nav class=\"page-nav w-100\">\r\n                <a id=\"nav-a1\" href=\"#a1\" class=\"active ml-0 pl-0\" onclick=\"scrollToNavAction(1)\">\r\n                    ");
            // The first nav link's text uses the same detailTitle key as the h2 at the top of the
            // form section.
            Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "detailTitle"));
            WriteLiteral("\r\n                </a>\r\n");
            if (!Model.IsNew)
            {
                // The a2 link is written only for an existing domain, and it points at the roles
                // section.
                WriteLiteral("                    <a id=\"nav-a2\" href=\"#a2\" onclick=\"scrollToNavAction(2)\">\r\n                        ");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "roles"));
                // The a3 link points at the domain-groups section, which is also written only for
                // an existing domain.
                WriteLiteral("\r\n                    </a>\r\n                    <a id=\"nav-a3\" href=\"#a3\" onclick=\"scrollToNavAction(3)\">\r\n                        ");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "domainGroups"));
                WriteLiteral("\r\n                    </a>\r\n");
            }
            // This literal opens #domainContent. The final script sizes it against
            // #domainContainer and binds scrollEventAction to its scroll event.
            WriteLiteral("            </nav>\r\n        </div>\r\n        <div id=\"domainContent\" class=\"gridContainer\">\r\n            <section id=\"a1\" class=\"p-0\">\r\n                ");
            // Posts to DomainAction in the Domains controller of the Administration area, for both
            // create and edit. FormTagHelper adds an antiforgery token to a post form by default.
            // RenderAtEndOfFormTagHelper writes inputs that other helpers queued for the end of
            // the form.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e029340", async () =>
            {
                // The form body runs inside the form's content scope. Everything it writes, nested
                // tag-helper output included, ends up inside the form element.
                WriteLiteral("\r\n                    ");
                // This is the only Id inside the form, so it is the one posted with the name and
                // description.
                Write(Html.HiddenFor(d => d.Id));
                WriteLiteral("\r\n                    ");
                // The summary div has an empty body. All of its content comes from
                // ValidationSummaryTagHelper reading ModelState.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("div", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e029980", async () =>
                {
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationSummaryTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper);
                // All shows model-level errors as well as property errors.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper.ValidationSummary = global::Microsoft.AspNetCore.Mvc.Rendering.ValidationSummary.All;
                // The enum value itself is stored as the attribute value on the context. It is not
                // a string.
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-validation-summary", __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationSummaryTagHelper.ValidationSummary, HtmlAttributeValueStyle.DoubleQuotes);
                // These classes are merged with whatever the summary helper sets on the output.
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_6);
                // Model-state errors are turned into the summary's list during this call.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // The detail heading is plain markup written between the summary and the fields
                // table.
                WriteLiteral("\r\n                    <div class=\"col-12\">\r\n                        <h2>");
                // The h2 reuses the detailTitle translation shown in the nav link.
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "detailTitle"));
                WriteLiteral("</h2>\r\n                    </div>\r\n                    <div class=\"col-12\">\r\n                        <table class=\"tableEdit\">\r\n                            <tr class=\"trLine\">\r\n                                <td class=\"formLabel px-0\">\r\n                                    ");
                // LabelTagHelper keeps non-blank child content. The Translation element therefore
                // supplies the label text instead of InternalName's display name, and asp-for
                // still sets the for attribute to match the input below.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("label", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e032477", async () =>
                {
                    WriteLiteral("\r\n                                        ");
                    // This nested Begin runs only when the label asks for its child content during
                    // the label's RunAsync. Its End then restores the label's context before the
                    // label's own code continues.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e032809", async () =>
                    {
                    });
                    // A new TranslationTagHelper instance replaces the previous field value each
                    // time this body runs.
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                    __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral("Generic.Labels");
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    // GroupKey is copied out of the buffer immediately, before any later capture
                    // can overwrite the buffer.
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, HtmlAttributeValueStyle.DoubleQuotes);
                    // The item key labelName comes from a static attribute object. It does not go
                    // through the buffer.
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_7.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_7);
                    // TranslationTagHelper decides what to output from GroupKey and ItemKey. This
                    // page only supplies the two keys.
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    // End brings back the label's context. The label's RunAsync, which is still in
                    // progress, depends on that.
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                                    ");
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.LabelTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper);
                // The expression passes through ModelExpressionProvider, so the name InternalName
                // is taken from the lambda. That gives the label's for attribute the same id the
                // input gets.
                __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalName);
                // asp-for is recorded as a tag-helper attribute, so it does not appear on the
                // rendered label element.
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                // Here the label helper requests its child content, which runs the Translation
                // block above.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                </td>\r\n                                <td class=\"hiddenEdit\">\r\n                                    ");
                // The input is self-closing, so its body delegate is empty and never writes
                // anything.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", TagMode.SelfClosing, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e036452", async () =>
                {
                });
                // The input helper picks the type attribute from InternalName's metadata, because
                // the element gives no type of its own.
                __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
                // asp-for sets the input's name, id and value from InternalName, so the posted
                // field binds back to the same model property.
                __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalName);
                // The model expression sets the name to InternalName. The form post binds that
                // field back to the same property.
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                // autocomplete off stops the browser from offering earlier entries for the name.
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_8);
                // This opens a one-value attribute named readonly. Its final form is decided when
                // the value is added.
                BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "readonly", 1, HtmlAttributeValueStyle.DoubleQuotes);
                // Razor drops the readonly attribute when IsCommon is false and writes
                // readonly="readonly" when it is true. A common domain's name is therefore shown
                // but cannot be typed into, while its description stays editable.
                AddHtmlAttributeValue("", 8086, Model.IsCommon, 8086, 15, false);
                // End closes the readonly attribute before the placeholder attribute is opened.
                EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                // The placeholder is built from one non-literal value, so the text is encoded when
                // it is written into the attribute.
                BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "placeholder", 1, HtmlAttributeValueStyle.DoubleQuotes);
                // TranslationString is used here, instead of the Translation call used in the
                // headings, because the result has to sit inside an attribute value.
                AddHtmlAttributeValue("", 8160, HtmlHelpersExtensions.TranslationString(Html, "UI.Administration.DomainAction", "placeHolderDomainName"), 8160, 115, false);
                EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                // The helper merges its generated name, id and value with the autocomplete,
                // readonly and placeholder attributes added above.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                    ");
                // The message span has an empty body. Its text comes only from ModelState errors
                // for InternalName.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("span", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e039393", async () =>
                {
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationMessageTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper);
                // This binds the span to InternalName, and the helper writes a data-valmsg-for
                // attribute that carries that name.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalName);
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-validation-for", __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                // These classes are added to whatever the validation helper puts on the span.
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_9);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // The second row repeats the label, field and message pattern of the first row for
                // InternalDescription.
                WriteLiteral("\r\n                                </td>\r\n                            </tr>\r\n\r\n                            <tr class=\"trLine\">\r\n                                <td class=\"formLabel px-0\">\r\n                                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("label", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e041390", async () =>
                {
                    WriteLiteral("\r\n                                        ");
                    // The nested Translation element follows the same Begin and End pairing as in
                    // the name label. It reads the labelDescription key.
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e041722", async () =>
                    {
                    });
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
                    __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
                    BeginWriteTagHelperAttribute();
                    WriteLiteral("Generic.Labels");
                    __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
                    __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, HtmlAttributeValueStyle.DoubleQuotes);
                    __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_10.Value;
                    __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_10);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                                    ");
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.LabelTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper);
                // For points at InternalDescription, so the label's for attribute matches the
                // textarea's id.
                __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalDescription);
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_LabelTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                </td>\r\n                                <td class=\"hiddenEdit\">\r\n                                    ");
                // The textarea uses start and end tags. TextAreaTagHelper fills its content from
                // the model value and ignores this empty delegate.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("textarea", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e045374", async () =>
                {
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_TextAreaTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.TextAreaTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_TextAreaTagHelper);
                // No readonly attribute is added to the textarea, so the description can be edited
                // for every domain.
                __Microsoft_AspNetCore_Mvc_TagHelpers_TextAreaTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalDescription);
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_TextAreaTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                // The same autocomplete-off object as the name input is added here as an ordinary
                // HTML attribute.
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_8);
                BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "placeholder", 1, HtmlAttributeValueStyle.DoubleQuotes);
                // The description placeholder uses the same DomainAction translation group as the
                // name placeholder.
                AddHtmlAttributeValue("", 9151, HtmlHelpersExtensions.TranslationString(Html, "UI.Administration.DomainAction", "placeHolderDomainDescription"), 9151, 122, false);
                EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("span", TagMode.StartTagAndEndTag, "aeeb4c605fdbec3c0cb6c8f3dacb0a91537bfd4e9766d7cb00c82acc6c5261e047795", async () =>
                {
                });
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ValidationMessageTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper);
                // This message span is bound to InternalDescription, and its classes come from the
                // attribute object without field-validation-valid.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => __model.InternalDescription);
                __tagHelperExecutionContext.AddTagHelperAttribute("asp-validation-for", __Microsoft_AspNetCore_Mvc_TagHelpers_ValidationMessageTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_11);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // This literal closes the table and its column wrapper inside the form body. The
                // form's own end tag comes from the form output.
                WriteLiteral("\r\n\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </div>\r\n                ");
            });
            // The form helpers are created after the body delegate is defined. They must exist
            // before RunAsync, which is what first runs the delegate.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The form reuses the Domains controller attribute, just as the two anchors do.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Controller = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Administration");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-area", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Area, HtmlAttributeValueStyle.DoubleQuotes);
            // Action is set to DomainAction, so the form posts back to that action.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Action = (string)__tagHelperAttribute_12.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_12);
            // Setting Method to post is what makes FormTagHelper treat this as a post form.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_13.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_13);
            // saveForm is an ordinary class attribute, written onto the form element as given.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_14);
            // The form body, and with it every nested label, input, textarea and span, runs during
            // this call or the content step after it. It does not run at Begin.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // After this End the page is back at the top level, so the later Kendo writes are not
            // inside any tag-helper scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // This closes section a1. For a new domain, the page jumps from here to the closing of
            // the containers.
            WriteLiteral("\r\n            </section>\r\n\r\n");
            // Roles and domain groups are keyed on Model.Id for their reads and windows, so they
            // appear only once the domain exists. This condition must stay in step with the a2 and
            // a3 nav links above.
            if (!Model.IsNew)
            {
                // Section a2 matches the nav-a2 link's href. Its id is what scrollToNavAction(2)
                // is paired with.
                WriteLiteral("                <section id=\"a2\" class=\"p-0 my-3\">\r\n                    <div class=\"col-12 d-flex flex-row\">\r\n                        ");
                // Clearing the actions leaves the title bar without buttons. The window is hidden
                // until #ButtonAddUserGroupRoleForDomain is clicked, and its content is loaded for
                // this domainId.
                Write(Html.Kendo().Window()
                    .Name("windowAddUserGroupRoleForDomain")
                    .Title(TranslationProvider.GetLabel("UI.Administration.DomainAction", "labelAssoUserGroupRole"))
                    .Modal(true)
                    .LoadContentFrom("AddUserGroupRoleForDomain", "Domains", new { area = "Administration", domainId = Model.Id })
                    .Draggable()
                    .Resizable()
                    .Width(700)
                    .Height(720)
                    .Visible(false)
                    .Actions(actions => actions.Clear())
                    .Events(events => events.Open("openTelerikPopIn").Close("closeTelerikPopIn")));
                // The roles heading and its add button follow the window markup inside the same
                // flex row.
                WriteLiteral("\r\n\r\n                        <div class=\"col-6 d-flex align-items-center pl-0\">\r\n                            <h2>\r\n                                ");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "roles"));
                // The id ButtonAddUserGroupRoleForDomain is the element that the script below
                // binds to open windowAddUserGroupRoleForDomain.
                WriteLiteral("\r\n                            </h2>\r\n                        </div>\r\n\r\n                        <div class=\"col-6 text-right buttons-action pr-0\">\r\n                            <div class=\"wrapperBtnTop\" id=\"ButtonAddUserGroupRoleForDomain\">\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "addButton"));
                // The roles delete dialog is built next, before the delete button that refers to
                // its PopInName.
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n");
                // The confirm button names its handler as the string "confirmDeleteUserGroupRole",
                // which is resolved in the browser. It must match the function in the script
                // below, case included.
                DialogViewModel deleteUserRoleDialogModel = new DialogViewModel(
                    TranslationProvider.GetLabel("UI.Administration.DomainDelete", "headerDeleteDomainRolesDialog"),
                    TranslationProvider.GetLabel("UI.Administration.DomainDelete", "messageDeleteDomainRolesDialog"),
                    new List<DialogActionViewModel>
                    {
                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "confirmDeleteUserGroupRole", false)
                    },
                    "confirmDeleteDialog", true, 550, 300, null);
                // PopInName is read from this model after the partial has rendered. The button's
                // onclick below is built from that value.
                Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteUserRoleDialogModel));
                // The button starts with disableBtn. The grid's Change handler passes it to
                // DisabledWrappedButtonGrid as the selection changes. The onclick value is built
                // as showDialog('<PopInName>'), so the dialog opened is the one whose PopInName
                // the partial above rendered.
                WriteLiteral("                                <div class=\"wrapperBtnTop disableBtn\"");
                // The onclick value is assembled from four pieces: showDialog(, a quote preceded
                // by a space, PopInName, and a closing quote with a parenthesis. For a PopInName
                // of abc, the attribute reads showDialog( 'abc').
                BeginWriteAttribute("onclick", " onclick=\"", 12716, "\"", 12777, 4);
                WriteAttributeValue("", 12726, "showDialog(", 12726, 11, true);
                WriteAttributeValue(" ", 12737, "'", 12738, 2, true);
                // PopInName is the only non-literal piece, so it is the only piece that gets
                // attribute-encoded on output.
                WriteAttributeValue("", 12739, deleteUserRoleDialogModel.PopInName, 12739, 36, false);
                WriteAttributeValue("", 12775, "')", 12775, 2, true);
                EndWriteAttribute();
                // The id DeleteUserRoles is the button that ChangeGridUserGroupRoleForDomain hands
                // to DisabledWrappedButtonGrid.
                WriteLiteral(" id=\"DeleteUserRoles\">\r\n                                    <div class=\"iconBtn-dark mr-0\">\r\n                                        <div class=\"tooltipText\">");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "deleteButton"));
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n");
                // The Kendo grid is written straight after this literal, inside the col-12
                // wrapper, between the region comments.
                WriteLiteral("                        </div>\r\n\r\n                    </div>\r\n\r\n                    <div class=\"col-12\">\r\n\r\n                        <!-- #region Grid of associations (user group,role,domain) -->\r\n                        ");
                // Rows come from GetUserGroupOrUserRolesForDomain for this domainId through the
                // Ajax data source, 20 per page. Read errors go to TelerikGridErrorHandler.
                Write(Html.Kendo().Grid<UserOrUserGroupRoleViewModel>()
                    .Name("UserGroupRolesGridForDomain")
                    .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        // The Select column provides the checkboxes whose selection both the
                        // Change handler and confirmDeleteUserGroupRole read.
                        columns.Select().Width(42);
                        // role-clickable here and cell-clickable in the next column are the hooks
                        // onDataBoundUserOrUserGroupRolesGrid binds clicks to. Renaming a class
                        // loses that column's popin.
                        columns.Bound(p => p.RoleName).HtmlAttributes(new { @class = "role-clickable" }).Title(TranslationProvider.GetLabel("UI.Administration.RoleSummary", "headerRoleName"));
                        // userAndUserGroupsTemplate is the global compiled in the script below.
                        // Rows are built only after the Ajax read, by which time it exists.
                        columns.Bound(p => p.ItemName).ClientTemplate("<div class='cell-clickable'>#=userAndUserGroupsTemplate(data)#</div>").Title(TranslationProvider.GetLabel("UI.Administration.DomainAction", "headerUserOrUserGroup"));
                    })
                    .Pageable()
                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                    .Groupable()
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                    .Events(c => c.Change("ChangeGridUserGroupRoleForDomain"))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(20)
                        .Events(events => events.Error("TelerikGridErrorHandler"))
                        .Read(read => read.Action("GetUserGroupOrUserRolesForDomain", "Domains", new { area = "Administration", domainId = Model.Id })))
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    .Events(events => events.DataBound("onDataBoundUserOrUserGroupRolesGrid")));
                // Section a3 matches nav-a3. It holds the domain-group window, its buttons and its
                // grid.
                WriteLiteral("\r\n                        <!-- #endregion -->\r\n                    </div>\r\n\r\n                </section>\r\n                <section id=\"a3\" class=\"p-0\">\r\n                    <div class=\"col-12 d-flex flex-row \">\r\n                        ");
                // Content is the loading text shown until LoadContentFrom has loaded
                // AddDomainGroups for this domain. This window opens through
                // openRefreshedTelerikPopIn, not openTelerikPopIn.
                Write(Html.Kendo().Window()
                    .Name("AddDomainGroupsWindow")
                    .Title(TranslationProvider.GetLabel("UI.Administration.DomainAction", "headerAddDomainIntoDomainGroup"))
                    .Content(TranslationProvider.GetLabel("UI.Administration.DomainAction", "loadingDomainGroups"))
                    .Modal(true)
                    .LoadContentFrom("AddDomainGroups", "DomainInDomainGroups", new { area = "Administration", domainId = Model.Id })
                    .Draggable()
                    .Resizable()
                    .Width(700)
                    .Height(720)
                    .Actions(actions => actions.Clear())
                    .Events(ev => ev.Open("openRefreshedTelerikPopIn").Close("closeTelerikPopIn"))
                    .Visible(false));
                // The domain-groups heading comes after the window markup in the same flex row,
                // just as in section a2.
                WriteLiteral("\r\n                        <div class=\"col-6 d-flex align-items-center pl-0\">\r\n                            <h2>\r\n                                ");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "domainGroups"));
                // The id AddDomainGroups is the element the ready handler in the script below
                // binds to open AddDomainGroupsWindow.
                WriteLiteral("\r\n                            </h2>\r\n                        </div>\r\n\r\n                        <div class=\"col-6 text-right buttons-action pr-0\">\r\n\r\n                            <div class=\"wrapperBtnTop\" id=\"AddDomainGroups\">\r\n                                <div class=\"iconBtn-blue\">\r\n                                    <div class=\"tooltipText\">");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "addButton"));
                WriteLiteral("</div>\r\n                                    <span><i class=\"fas fa-plus-circle\"></i></span>\r\n                                </div>\r\n                            </div>\r\n\r\n\r\n");
                // Confirm calls ConfirmDeleteDomainInDomainGroups by name, so the string must
                // match the function in the script below.
                DialogViewModel deleteDialogModelDomainInDomain = new DialogViewModel(
                    TranslationProvider.GetLabel("UI.Administration.DomainDelete", "headerDeleteMultiDomainDialog"),
                    TranslationProvider.GetLabel("UI.Administration.DomainDelete", "messageDeleteMultiDomainDialog"),
                    new List<DialogActionViewModel>
                    {
                        new DialogActionViewModel(TranslationProvider.GetLabel("Generic.Labels", "confirmButton"), "ConfirmDeleteDomainInDomainGroups", false)
                    },
                    "confirmDeleteDialog", true, 550, 300, null);
                // This second confirm popin uses the same partial and layout arguments as the
                // roles one. Only its title, message and confirm handler differ.
                Write(await Html.PartialAsync("~/Views/Shared/_ConfirmPopin.cshtml", deleteDialogModelDomainInDomain));
                WriteLiteral("                                <div class=\"wrapperBtnTop disableBtn\"");
                // This onclick is built like the roles one, from this dialog's PopInName, so each
                // delete button opens its own dialog.
                BeginWriteAttribute("onclick", " onclick=\"", 21111, "\"", 21178, 4);
                WriteAttributeValue("", 21121, "showDialog(", 21121, 11, true);
                WriteAttributeValue(" ", 21132, "'", 21133, 2, true);
                WriteAttributeValue("", 21134, deleteDialogModelDomainInDomain.PopInName, 21134, 42, false);
                WriteAttributeValue("", 21176, "')", 21176, 2, true);
                EndWriteAttribute();
                // The id DeleteDomainInDomainGroups is the button that
                // ChangeGridDomainInDomainGroups passes to DisabledWrappedButtonGrid.
                WriteLiteral(" id=\"DeleteDomainInDomainGroups\">\r\n                                    <div class=\"iconBtn-dark mr-0\">\r\n                                        <div class=\"tooltipText\">");
                Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "deleteButton"));
                WriteLiteral("</div>\r\n                                        <span><i class=\"fas fa-trash-alt\"></i></span>\r\n                                    </div>\r\n                                </div>\r\n");
                // This closes the buttons column and the heading row. The domain-group grid
                // follows in its own col-12 wrapper.
                WriteLiteral("                        </div>\r\n                    </div>\r\n\r\n                    <div class=\"col-12\">\r\n                        ");
                // Same select, click-class and Ajax pattern as the roles grid, read for this
                // domainId. The cell-clickable class on the label column is what
                // onDataBoundDomainInDomainGroupsGrid binds clicks to.
                Write(Html.Kendo().Grid<DomainInDomainGroupsGridViewModel>()
                    .Name("DomainInDomainGroupsGrid")
                    .Scrollable(s => s.Height("auto"))
                    .ColumnMenu(columnMenu => columnMenu.Messages(message => message.Filter(TranslationProvider.GetLabel("Generic.Labels", "Filter"))))
                    .Columns(columns =>
                    {
                        // The Select column supplies the selection that
                        // ConfirmDeleteDomainInDomainGroups reads through grid.select().
                        columns.Select().Width(42);
                        // The header is given a single space so no title text shows above the
                        // label column.
                        columns.Bound(p => p.DomainGroupLabel).HtmlAttributes(new { @class = "cell-clickable" }).Title(" ");
                    })
                    .Pageable()
                    .Sortable(sortable => sortable.AllowUnsort(true).SortMode(GridSortMode.MultipleColumn).ShowIndexes(true))
                    .Filterable(f => f.Extra(true).Operators(o => o.ForString(s => s.Clear()
                        .Contains(TranslationProvider.GetLabel("Generic.Labels", "Contains"))
                        .DoesNotContain(TranslationProvider.GetLabel("Generic.Labels", "NotContains"))
                        .IsEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is equal to"))
                        .IsNotEqualTo(TranslationProvider.GetLabel("Generic.Labels", "Is not equal to"))
                        .StartsWith(TranslationProvider.GetLabel("Generic.Labels", "Starts with"))
                        .EndsWith(TranslationProvider.GetLabel("Generic.Labels", "End with"))
                        .IsNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NullOrEmpty"))
                        .IsNotNullOrEmpty(TranslationProvider.GetLabel("Generic.Labels", "NotNullOrEmpty")))))
                    .Events(c => c.Change("ChangeGridDomainInDomainGroups"))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(20)
                        .Events(events => events.Error("TelerikGridErrorHandler"))
                        .Read(read => read.Action("GetDomainGroupsContainingDomain", "DomainInDomainGroups", new { area = "Administration", domainId = Model.Id })))
                    .Resizable(resize => resize.Columns(true))
                    .Reorderable(reorder => reorder.Columns(true))
                    .Events(events => events.DataBound("onDataBoundDomainInDomainGroupsGrid")));
                // This closes section a3. Both optional sections end here, inside the IsNew
                // branch.
                WriteLiteral("\r\n                    </div>\r\n                </section>\r\n");
            }
            WriteLiteral("\r\n");
            // The script block repeats the IsNew check and is written after both sections, so the
            // grids, windows and buttons it looks up are already in the page.
            if (!Model.IsNew)
            {
                // The template is compiled once, when this script runs, from the element
                // #userAndUserGroups, so that element must already be in the page at this point.
                // The ItemName column's client template calls it for every row. Both Change
                // handlers pass a grid and its delete button to DisabledWrappedButtonGrid whenever
                // the selection changes. The Add domain group window is opened here without
                // refresh(), unlike the other two windows on this page.
                WriteLiteral("                <script type=\"text/javascript\">\r\n                    var userAndUserGroupsTemplate = kendo.template($('#userAndUserGroups').html());\r\n\r\n                    function ChangeGridUserGroupRoleForDomain() {\r\n                        DisabledWrappedButtonGrid($(\"#UserGroupRolesGridForDomain\"), $(\"#DeleteUserRoles\"));\r\n                    }\r\n                    function ChangeGridDomainInDomainGroups() {\r\n                        DisabledWrappedButtonGrid($(\"#DomainInDomainGroupsGrid\"), $(\"#DeleteDomainInDomainGroups\"));\r\n                    }\r\n\r\n                    // Displays the window when user clicks the Add button\r\n                    $(document)\r\n                        .ready(function () {\r\n                            $(\"#AddDomainGroups\")\r\n                                .bind(\"click\",\r\n                                    function () {\r\n                                        $(\"#AddDomainGroupsWindow\").data(\"kendoWindow\").open();\r\n                                    });\r\n                     ");
                // Click handlers are attached on every dataBound. Paging, sorting, grouping and
                // filtering re-render the rows, which replaces the cells bound the previous time.
                WriteLiteral("   });\r\n\r\n                    /**\r\n                      * Add events on each UserGroupRolesGridForDomain cell during the dataBound event\r\n                      */\r\n                    function onDataBoundUserOrUserGroupRolesGrid() {\r\n                        $(\"#UserGroupRolesGridForDomain .role-clickable\").on(\"click\", showRoleSummary);\r\n                        $(\"#UserGroupRolesGridForDomain .cell-clickable\").on(\"click\", showUserGroupOrUserSummary);\r\n                    }\r\n\r\n                    /**\r\n                     * Display of the summary popin of the role associated with the domain\r\n                     */\r\n                    function showRoleSummary(e) {\r\n                        // We get the Id of the role displayed on the cell\r\n                        var grid = $(\"#UserGroupRolesGridForDomain\").data(\"kendoGrid\");\r\n                        var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n                        var roleId = model.RoleId;\r\n                        var url =\r\n                   ");
                // The URL is the action path written by Url.Action with the role id appended. For
                // a RoleId of 7 the string ends in ?roleId=7.
                WriteLiteral("         '");
                // Url.Action output passes through Write, so it is HTML-encoded as it is placed
                // inside the single-quoted script string.
                Write(Url.Action("RoleSummary", "SecuritySummary", new { area = "Administration" }));
                WriteLiteral("?roleId=' + roleId;\r\n                        var title =\r\n                            '");
                // Html.Raw writes the label without HTML encoding, so it lands in the script
                // exactly as stored, inside single quotes.
                Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.RoleSummary", "roleSummaryTitle")));
                // ItemId carries a one-letter type prefix, "U" or "G", in front of the id, so
                // "G42" becomes "42" for the query string. The branch tests Type == "UserGroup"
                // rather than the prefix, and any other Type, including a missing one, is treated
                // as a user. openSummaryPopin takes width before height, so a group opens 50% wide
                // by 30% high and a user 30% wide by 90% high.
                WriteLiteral("';\r\n                        // We load the content of the popin\r\n                        openSummaryPopin(url, title, \"90%\", \"90%\");\r\n                    }\r\n\r\n                    /**\r\n                     * Display of the summary popin of a child user or userGroup\r\n                     */\r\n                    function showUserGroupOrUserSummary(e) {\r\n                        // We get the Id of the item displayed on the row\r\n                        var grid = $(\"#UserGroupRolesGridForDomain\").data(\"kendoGrid\");\r\n                        var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n                        var url;\r\n                        var title;\r\n                        var height;\r\n                        var width;\r\n                        // We remove the letter (\"U\" or \"G\" at the begining)\r\n                        var itemId = model.ItemId.substring(1);\r\n                        // If it's a UserGroup\r\n                        if (model.Type == \"UserGroup\") {\r\n                            url = \"");
                // This is the user-group branch. It uses the prefix-stripped itemId under the
                // userGroupId query name.
                Write(Url.Action("UserGroupSummary", "SecuritySummary", new { area = "Administration" }));
                WriteLiteral("?userGroupId=\" + itemId;\r\n                            title =\r\n                                \"");
                // The group summary title is inserted raw into a double-quoted script string.
                Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.UserGroupSummary", "userGroupSummaryTitle")));
                WriteLiteral("\";\r\n                            height = \"30%\";\r\n                            width = \"50%\";\r\n                        }\r\n                        // Otherwise, it's a user\r\n                        else {\r\n                            url = \"");
                // The user branch sends the same prefix-stripped itemId, but under the userId
                // query name.
                Write(Url.Action("UserSummary", "SecuritySummary", new { area = "Administration" }));
                WriteLiteral("?userId=\" + itemId;\r\n                            title =\r\n                                \"");
                // The user summary title is inserted raw, in the same way as the group title.
                Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.UserSummary", "userSummaryTitle")));
                WriteLiteral("\";\r\n                            height = \"90%\";\r\n                            width = \"30%\";\r\n                        }\r\n                        // We load the content of the popin\r\n                        openSummaryPopin(url, title, width, height);\r\n                    }\r\n\r\n                    /**\r\n                    * Add events on each domainInDomainGroupsGrid cell during the dataBound event\r\n                    */\r\n                    function onDataBoundDomainInDomainGroupsGrid() {\r\n                        $(\"#DomainInDomainGroupsGrid .cell-clickable\").on(\"click\", showDomainGroupSummary);\r\n                    }\r\n\r\n                    /**\r\n                     * Display of the summary popin of the domain group associated with the domain\r\n                     */\r\n                    function showDomainGroupSummary(e) {\r\n                        // We get the Id of the domain group displayed on the cell\r\n                        var grid = $(\"#DomainInDomainGroupsGrid\").data(\"kendoGrid\");\r\n                  ");
                WriteLiteral("      var model = grid.dataItem($(e.target).closest(\"tr\"));\r\n                        var domainGroupId = model.DomainGroupId;\r\n                        var url =\r\n                            '");
                // The domain-group URL adds DomainGroupId, which is read from the clicked row's
                // data item.
                Write(Url.Action("DomainGroupSummary", "SecuritySummary", new { area = "Administration" }));
                WriteLiteral("?domainGroupId=' +\r\n                            domainGroupId;\r\n                        var title =\r\n                            '");
                // This title is inserted raw inside single quotes. The popin then opens 50% wide
                // and 30% high.
                Write(Html.Raw(TranslationProvider.GetLabel("UI.Administration.DomainGroupSummary", "domainGroupSummaryTitle")));
                // ConfirmDeleteDomain is declared at global scope so it can be called by name.
                // Nothing in this page binds it. The JSON reply from DomainDelete is used directly
                // as the next location, so a successful delete must return a URL string. A failure
                // only logs to the console and leaves the page as it was.
                WriteLiteral("';\r\n                        // We load the content of the popin\r\n                        openSummaryPopin(url, title, \"50%\", \"30%\");\r\n                    }\r\n\r\n                    // Submit the form to the corresponding action in the form tag\r\n                    function ConfirmDeleteDomain(transferDomainId) {\r\n                        var parameters = {\r\n                            DomainLabel: '");
                // InternalName goes through Write, so it is HTML-encoded inside the single-quoted
                // DomainLabel value.
                Write(Model.InternalName);
                WriteLiteral("',\r\n                            Id: '");
                // The Id is written inside quotes, so DomainDelete receives it as a string field.
                Write(Model.Id);
                WriteLiteral("',\r\n                            TransferDomainId: transferDomainId\r\n                        };\r\n                        $.ajax({\r\n                            type: \"PUT\",\r\n                            url: \"");
                // DomainDelete is called with PUT. The parameters object is sent as form data,
                // together with the transferDomainId argument.
                Write(Url.Action("DomainDelete", "Domains", new { Area = "Administration" }));
                // Collects the DomainInDomainGroupId of every selected row. An empty selection
                // still sends the request. jQuery form-encodes the array with bracketed keys, e.g.
                // selectedDomainInDomainGroupIds[]=5.
                WriteLiteral("\",\r\n                            data: parameters,\r\n                            dataType: \"json\",\r\n                            success: function (result) {\r\n                                window.location.href = result;\r\n                            },\r\n                            error: function (result, status, error) {\r\n                                console.log(\"error\");\r\n                            }\r\n                        });\r\n                    }\r\n\r\n                    // Function button confirm delete DomainInDomainGroups\r\n                    function ConfirmDeleteDomainInDomainGroups() {\r\n                        var domainInDomainGroupsGrid = $(\"#DomainInDomainGroupsGrid\").data(\"kendoGrid\");\r\n                        var selectedElements = domainInDomainGroupsGrid.select();\r\n                        var items = [];\r\n\r\n                        for (var i = 0; i < selectedElements.length; i++) {\r\n                            var item = domainInDomainGroupsGrid.dataItem(selectedElements[i]);\r\n            ");
                // Each pushed value is the DomainInDomainGroupId of a selected row. The selection
                // order sets the array order.
                WriteLiteral("                items.push(item.DomainInDomainGroupId);\r\n                        }\r\n                        var request = { selectedDomainInDomainGroupIds: items, domainId: ");
                // The domainId is written without quotes here, unlike the quoted Id in
                // ConfirmDeleteDomain, so Id's text must form a valid script value on its own.
                Write(Model.Id);
                WriteLiteral(" };\r\n                        $.ajax({\r\n                            type: \"POST\",\r\n                            url:\r\n                                \"");
                // The delete request posts to the DomainInDomainGroups controller, not to Domains.
                Write(Url.Action("DomainGroupInDomainsDelete", "DomainInDomainGroups", new { Area = "Administration" }));
                // As with the roles grid, success and error both notify, clear the selection and
                // re-read, so the grid is reloaded from the server whatever the outcome.
                WriteLiteral("\",\r\n                            data: request,\r\n                            dataType: \"json\",\r\n                            success: function (result) {\r\n                                loadNotification(result);\r\n                                domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid\r\n                                domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid\r\n                            },\r\n                            error: function (result, status, error) {\r\n                                loadNotification(result);\r\n                                domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid\r\n                                domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid\r\n                            }\r\n                        });\r\n                    }\r\n\r\n                    //Function to display the window with lists of domains and roles in dropdownlists\r\n                    $(");
                // This handler is bound as soon as the script runs, not inside a ready callback.
                // It finds the button only because the button's markup is written earlier in the
                // page. refresh() before each open reloads AddUserGroupRoleForDomain every time,
                // instead of showing what an earlier visit left.
                WriteLiteral("\"#ButtonAddUserGroupRoleForDomain\")\r\n                        .on(\"click\",\r\n                            function () {\r\n                                var window = $(\"#windowAddUserGroupRoleForDomain\").data(\"kendoWindow\");\r\n                                window.refresh();\r\n                                window.center().open();\r\n                            });\r\n\r\n                    // Function button confirm delete UserGroupRole\r\n                    function confirmDeleteUserGroupRole() {\r\n                        var gridUserGroupRole = $(\"#UserGroupRolesGridForDomain\").data(\"kendoGrid\");\r\n                        var selectedElements = gridUserGroupRole.select();\r\n                        var itemUserGroups = [];\r\n                        var itemUsers = [];\r\n                        for (var i = 0; i < selectedElements.length; i++) {\r\n                            var item = gridUserGroupRole.dataItem(selectedElements[i]);\r\n                            if (item.ItemId.startsWith(\"G\")) {\r\n                         ");
                // Selected rows are split by the first letter of ItemId. "G" rows go to
                // selectedUserGroupRolesIds and "U" rows to selectedUserRolesIds, and both lists
                // carry UserRoleOrUserGroupRoleId. A row with any other prefix is sent in neither
                // list.
                WriteLiteral("       itemUserGroups.push(item.UserRoleOrUserGroupRoleId);\r\n                            }\r\n                            else if (item.ItemId.startsWith(\"U\")) {\r\n                                itemUsers.push(item.UserRoleOrUserGroupRoleId);\r\n                            }\r\n                        }\r\n\r\n\r\n                        var request = { selectedUserGroupRolesIds: itemUserGroups, selectedUserRolesIds: itemUsers };\r\n                        $.ajax({\r\n                            type: \"POST\",\r\n                            url: \"");
                // The role deletion posts both id lists to a single Domains action, which receives
                // them as two separate arrays.
                Write(Url.Action("UserRolesOrUserGroupRolesDeleteForDomain", "Domains", new { Area = "Administration" }));
                // Success and error take the same path: show the notification, clear the selection
                // and re-read the grid. Either way the rows are reloaded from the server.
                WriteLiteral("\",\r\n                            data: request,\r\n                            dataType: \"json\",\r\n                            success: function (result) {\r\n                                loadNotification(result);\r\n                                gridUserGroupRole.clearSelection(); // call delete selection the grid\r\n                                gridUserGroupRole.dataSource.read(); // call read to refresh the grid\r\n                            },\r\n                            error: function (result, status, error) {\r\n                                loadNotification(result);\r\n                                gridUserGroupRole.clearSelection(); // call delete selection the grid\r\n                                gridUserGroupRole.dataSource.read(); // call read to refresh the grid\r\n                            }\r\n                        });\r\n                    }\r\n                </script>\r\n");
            }
            // This script runs for every domain, new or existing. The #Delete binding matches
            // nothing when the delete button was not written (new or common domains), so it does
            // nothing then. Content height is recomputed from #domainContainer and #domainContent
            // on ready and on every resize. refresh() before each open reloads the
            // ConfirmDomainDelete content every time the delete window is opened.
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n\r\n    function CloseWindow() {\r\n        var window = $(\"#confirmDomainDeleteWindow\").data(\"kendoWindow\");\r\n        window.close();\r\n    }\r\n\r\n    $(document).ready(function () {\r\n        DefineHeightContent('#domainContainer', '#domainContent');\r\n        $(window)\r\n            .resize(function () {\r\n                DefineHeightContent('#domainContainer', '#domainContent');\r\n            });\r\n        $('#domainContent').scroll(scrollEventAction);\r\n        //Function to display the window with lists of redirect domains\r\n        $(\"#Delete\").on(\"click\",\r\n            function () {\r\n                var window = $(\"#confirmDomainDeleteWindow\").data(\"kendoWindow\");\r\n                window.refresh();\r\n                window.center().open();\r\n            });\r\n    });\r\n\r\n</script>");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Set by the Razor view activator before ExecuteAsync runs. TranslationProvider supplies
        /// the plain label strings used in the Kendo builders and scripts, while the Translation
        /// helpers read through Html.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; } = default!;
        /// <summary>
        /// ModelExpressionProvider turns each asp-for lambda into the name and metadata that the
        /// label, input, textarea and message helpers use.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url builds every action path that the inline scripts embed, so the browser never
        /// assembles those paths itself.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to DomainActionViewModel. HiddenFor, the partials, the Kendo builders and
        /// the translation calls all go through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.Domains.DomainActionViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
