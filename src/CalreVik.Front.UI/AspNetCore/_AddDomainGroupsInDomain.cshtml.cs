/*
 * Renders the dialog for adding domain groups to a domain: page-local CSS and scripts, a
 * translated heading, a server-filtered Kendo MultiSelect of groups, translated Save and Cancel
 * buttons, and a startup script that posts the selection and refreshes the surrounding grid.
 * ExecuteAsync writes everything in one fixed sequence, interleaving literal markup with values
 * from the model, the translation provider and the URL helper. Both button labels come from one
 * TranslationTagHelper field, run inside a Begin/End scope that shares a single execution context.
 * The markup ids selectedDomainGroups, AddDomainGroupInDomains and CancelDomainGroupInDomains link
 * the C# widget configuration to the JavaScript handlers.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using System.Threading.Tasks;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 2 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;

    #line default
    #line hidden
    #line 3 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.TagHelpers;

    #line default
    #line hidden
    #line 4 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Framework.Extensions;

    #line default
    #line hidden
    #line 5 "/Areas/Administration/Views/_ViewImports.cshtml"
    using CalreVik.Front.BLL.MVC.HtmlHelpers;

    #line default
    #line hidden
    /// <summary>
    /// These attributes record SHA1 hashes of the view file and of the imports file whose using
    /// directives appear above.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a4659d1eb26818b9f5f424e08d70b530c36e2843", @"/Areas/Administration/Views/DomainInDomainGroups/_AddDomainGroupsInDomain.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0271e9b0abb5c92b9a81e2f4e446c4a4d5aae9a", @"/Areas/Administration/Views/_ViewImports.cshtml")]
    public class Areas_Administration_Views_DomainInDomainGroups__AddDomainGroupsInDomain : Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups.DomainsWindowViewModel>
    {
        /// <summary>
        /// Holds the context of the Translation element being rendered; each scope Begin replaces
        /// it and the matching End puts the enclosing one back.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Receives the rendered groupKey text between EndWriteTagHelperAttribute and its
        /// assignment to GroupKey.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and then reused, so every tag helper writes through the page's
        /// own StartTagHelperWritingScope and EndTagHelperWritingScope callbacks.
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
        /// One field serves both buttons; it is overwritten with a fresh helper before each label
        /// is rendered.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        /// <summary>
        /// Static and shared: the same attribute instance supplies ItemKey and is also copied into
        /// the element's attribute list.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();

        /// <summary>
        /// Output order is the page order: each BeginContext(start, length, isLiteral) and
        /// EndContext pair wraps one chunk, e.g. the first literal starts at 262 and spans 2064
        /// characters.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(262, 2064, true);
            // Change counts the MultiSelect values and enables the save button only when the count
            // is above zero. GetParams falls back to an empty text when no filter value is
            // present, so a read with no typed text sends text "".
            WriteLiteral(@"<style>
    .k-multiselect {
        max-height: 200px;
        min-height: 200px;
        overflow-y: overlay;
    }

    .k-multiselect-wrap li {
        float: none;
        display: block;
        text-align: left;
    }

        .k-multiselect-wrap li > span.k-select {
            text-align: left;
        }
</style>

<script>

    function Change(e)
    {
        //verifiy multiselect value and activate or not a button's save
        var multiSelectItems = $('#selectedDomainGroups').data('kendoMultiSelect');
        var count = multiSelectItems.value().length;
        if (count <= 0)
        {
            $('#AddDomainGroupInDomains').prop(""disabled"", true);
        }
        else
        {
            $('#AddDomainGroupInDomains').prop(""disabled"", false);
        }

    }
    function ShowSelection()
    {
        var selection = $(""#selectItemsContainer #selectedDomainGroups"").data(""kendoMultiSelect"").value();
        console.log(selection);
        $('#selectItemsContainer span#selectionSummary').html(""Selected groups : "" + selection);
    }

    function ScrollBottom(multiselect)
    {
        // Scroll to bottom of div containing the multiselect
        var objDiv = $(multiselect.sender.wrapper);
        objDiv.scrollTop(objDiv.prop('scrollHeight'));
    }

    function GetParams(val)
    {
        //console.log(""Text : "" + val.filter.filters[0]);
        //console.log(""Type : "" + $('#elementType').val());

        var type = $('#selectItemsContainer #elementType').val();

        var filter = """";
        //if (typeof val.filter.filters[0] !== ""undefined"")
        if (typeof val.filter !== ""undefined"" && typeof val.filter.filters[0] !== ""undefined"" && typeof val.filter.filters[0].value !== ""undefined"")
        {
            filter = val.filter.filters[0].value;
        }

        return {
            ""type"": type,
            ""text"": filter
        };
    }
</script>


<div id=""selectItemsContainer"">

    <h3 class=""font-weight-normal"">
        ");
            EndContext();
            BeginContext(2327, 153, false);
            // The heading comes from a format label in the DomainAction group, with
            // Model.DomainLabel passed in as the format argument.
            Write(TranslationProvider.GetLabelFormat("UI.Administration.DomainAction", "labelAddDomainInDomainGroups", Model.DomainLabel));

            EndContext();
            BeginContext(2480, 36, true);
            WriteLiteral("\r\n    </h3>\r\n    <br />\r\n    <label>");
            EndContext();
            BeginContext(2517, 90, false);
            // Label text is looked up by group and key through the HtmlHelper extension from the
            // imported namespaces.
            Write(Html.TranslationString("Generic.Labels", "domainGroups"));

            EndContext();
            BeginContext(2607, 16, true);
            WriteLiteral("</label>\r\n\r\n    ");
            EndContext();
            BeginContext(2625, 885, false);
#line 92 "/Areas/Administration/Views/DomainInDomainGroups/_AddDomainGroupsInDomain.cshtml"
// AutoBind(false) stops the widget from loading data when the page first renders. With
// ServerFiltering on, each read calls GetDomainGroups with domainId from the model, and the type
// and text values from GetParams are added to it. The name becomes the element id that the scripts
// use, and the Height of 200 matches the CSS min and max height.
Write(Html.Kendo().MultiSelect()
        .Name("selectedDomainGroups")
        .DataTextField("DomainGroupLabel")
        .DataValueField("DomainGroupId")
        .Placeholder(TranslationProvider.GetLabel("UI.Administration.DomainAction", "labelSelectDomainGroup"))
            .AutoBind(false)
            .Height(200)
            .Popup(c=>
                c.Position("bottom left")
                .Origin("top left")
            )
            .Events(c => c.Change("Change"))
            .EnforceMinLength(true)
            .DataSource(source => source.Read(read => { read.Action("GetDomainGroups", "DomainInDomainGroups", new { domainId = Model.DomainId}).Data("GetParams"); }).ServerFiltering(true))
        );

#line default
#line hidden
            EndContext();
            BeginContext(3511, 324, true);
            // The save button starts out disabled and only the Change handler can enable it, so a
            // selection is needed before the first post.
            WriteLiteral(@"

    <br />
    <span id=""selectionSummary""></span>
    <br /><br /><br /><br /><br /><br /><br /><br /><br /><br /><br />

    <div class=""modal-footer pr-0"">
        <button type=""submit"" id=""AddDomainGroupInDomains"" class=""bt"" disabled=""disabled"">
            <i class=""fas fa-check""></i>    
            <span>");
            EndContext();
            BeginContext(3835, 112, false);
            // Begin opens a new output scope for the Translation element; the body is empty
            // because the element has no child content, and the string id tells this element apart
            // from the cancel one.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a4659d1eb26818b9f5f424e08d70b530c36e284310439", async() => {
            }
            );
            // A new helper is created for each element, so values from the save label cannot carry
            // over to the cancel label.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            // The groupKey literal is written through a temporary writing scope, and the resulting
            // string is what gets assigned.
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Value is typed as object, so it is cast back to the string the attribute was built
            // with.
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper set the content, SetOutputContentAsync fills it from the element's
            // child content, which is empty here.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End must run before the next Begin so that scopes stay balanced and the outer
            // context comes back.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(3947, 178, true);
            WriteLiteral(@"</span>
        </button>
        <button type=""submit"" id=""CancelDomainGroupInDomains"" class=""bt bt-cancel"">
            <i class=""fas fa-arrow-left""></i>
            <span>");
            EndContext();
            BeginContext(4125, 113, false);
            // This block does the same as the save label above, except that ItemKey is
            // cancelButton.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "a4659d1eb26818b9f5f424e08d70b530c36e284312666", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
            WriteLiteral("Generic.Labels");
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
            BeginContext(4238, 576, true);
            // The handlers look up the window, the MultiSelect and the grid once, on document
            // ready, so these widgets must exist by then; the window and the grid are not part of
            // this markup.
            WriteLiteral(@"</span>
        </button>
    </div>
</div>

<script>
    $(document)
        .ready(function ()
        {
            var windowAddDomainGroupsWindow = $('#AddDomainGroupsWindow').data(""kendoWindow"");
            var multiSelectDomainGroups = $(""#selectedDomainGroups"").data(""kendoMultiSelect"");
            var domainInDomainGroupsGrid = $(""#DomainInDomainGroupsGrid"").data(""kendoGrid"");

            $(""#AddDomainGroupInDomains"")
                .on(""click"",
                    function()
                    {
                        var currentDomain = ");
            EndContext();
            BeginContext(4815, 32, false);
            // The domain id is written without quotes as the value of currentDomain in the script,
            // so it has to render as a valid JavaScript literal.
            Write(Model.DomainId.GetValueOrThrow());

            EndContext();
            BeginContext(4847, 428, true);
            WriteLiteral(@";

                        var newDomainInDomainGroupModel =
                        {
                            ""currentDomain"": currentDomain,
                            ""selectedDomainGroupsIds"": multiSelectDomainGroups.value()
                        };
                            $.ajax({
                                type: ""POST"",
                                url:
                                    """);
            EndContext();
            BeginContext(5276, 95, false);
            // The POST address is built from the action, the controller and the Administration
            // area, and it is written into a JavaScript string literal.
            Write(Url.Action("SaveDomainGroupsInDomain", "DomainInDomainGroups", new { area = "Administration"}));

            EndContext();
            BeginContext(5371, 2159, true);
            // Success and error run the same steps: show the notification, clear the selection,
            // trigger change (which runs Change and disables save again), close the window, then
            // clear the grid selection and reload the grid. The cancel handler clears and closes
            // the same way but does not touch the grid.
            WriteLiteral(@""",
                                data: newDomainInDomainGroupModel,
                                dataType: ""json"",
                                success: function(result)
                                {
                                    window.loadNotification(result);
                                    multiSelectDomainGroups.value(""""); // remove selected values from multielect
                                    multiSelectDomainGroups.trigger(""change""); // clean the multiselect componenet
                                    windowAddDomainGroupsWindow.close();
                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid
                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid
                                },
                                error: function(result, status, error)
                                {
                                    window.loadNotification(result);
                                    multiSelectDomainGroups.value(""""); // remove selected values from multielect
                                    multiSelectDomainGroups.trigger(""change""); // clean the multiselect componenet
                                    windowAddDomainGroupsWindow.close();
                                    domainInDomainGroupsGrid.clearSelection(); // call delete selection the grid
                                    domainInDomainGroupsGrid.dataSource.read(); // call read to refresh the grid
                                }
                            });                        
                    });

            $(""#CancelDomainGroupInDomains"")
                .on(""click"",
                    function()
                    {
                        var multiSelectDomainGroups = $(""#selectedDomainGroups"").data(""kendoMultiSelect"");
                        multiSelectDomainGroups.value("""");
                        multiSelectDomainGroups.trigger(""change"");
                        windowAddDomainGroupsWindow.close();
                    });
        });
</script>");
            // This closes the last chunk, which ends with the script tag.
            EndContext();
        }

        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The RazorInject properties are filled in before the page runs; TranslationProvider
        /// provides the heading and the placeholder text.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the save address that is placed in the script.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to DomainsWindowViewModel, the model that supplies DomainId and DomainLabel; it is
        /// also the entry point for Html.Kendo() and TranslationString.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups.DomainsWindowViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
