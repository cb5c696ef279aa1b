/*
 * Renders the popup content where an administrator picks domain groups to attach to one domain:
 * server side it writes markup, styles and scripts, filling in translated labels, a Kendo
 * MultiSelect, the domain id and the save URL from the model and injected helpers. In the browser
 * the multiselect fetches candidate groups from GetDomainGroups, with GetParams adding the element
 * type and typed text to each request, and Change keeps the save button disabled while nothing is
 * selected. Clicking save posts the domain and selected group ids to SaveDomainGroupsInDomain,
 * then resets the multiselect, closes the AddDomainGroupsWindow window and reloads the
 * DomainInDomainGroupsGrid grid whether the call succeeded or failed. Cancel only resets and
 * closes, sending no request.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Administration_Views_DomainInDomainGroups__AddDomainGroupsInDomain), "mvc.1.0.view", "/Areas/Administration/Views/DomainInDomainGroups/_AddDomainGroupsInDomain.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Kendo.Mvc.UI;
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    using CalreVik.Framework.Extensions;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using CalreVik.Front.BLL.MVC.ModelBinders;
    using CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups;
    using Microsoft.AspNetCore.Mvc;
    #line hidden
    /// <summary>
    /// Links this class to the same view path as the assembly-level registration, so MVC can match
    /// the type to the view when it is resolved.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/Administration/Views/DomainInDomainGroups/_AddDomainGroupsInDomain.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_Administration_Views_DomainInDomainGroups__AddDomainGroupsInDomain : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<DomainsWindowViewModel>
    {
        /// <summary>
        /// Immutable itemKey attributes for the save and cancel labels; being static and read-only
        /// they are shared by every render of this view.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "validButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("itemKey", "cancelButton", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of whichever translation tag is being rendered; Begin replaces it and
        /// End restores the previous one, so each Begin must be matched by an End before the next
        /// tag starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the groupKey text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute, before it is copied onto the helper.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and then reused, so both translation tags in one render go
        /// through the same scope stack.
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
        /// One field serves both translation tags; each tag assigns a fresh instance from
        /// CreateTagHelper before configuring it, so no settings carry over from the save label to
        /// the cancel label.
        /// </summary>
        private global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in document order: styles and helper scripts, title,
        /// multiselect, the two buttons with translated labels, then the ready handler that wires
        /// the clicks.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The styles list selected multiselect tags one per line, left aligned. Change reads
            // the multiselect value array: with 0 items the save button is disabled, with 1 or
            // more it is enabled.
            WriteLiteral(@"<style>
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
        //");
            // GetParams sends text only when filter, its first entry and that entry's value all
            // exist; otherwise text stays the empty string. Example: typing "adm" gives { type:
            // <value of #elementType>, text: "adm" }, while a request made with no filter gives
            // text "".
            WriteLiteral(@"if (typeof val.filter.filters[0] !== ""undefined"")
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


<div id=""selectItemsContainer"" class=""col-12 h-100 d-flex flex-column align-items-start"">
    <div class=""row w-100 mx-0 mb-5"">
        <div class=""col-12 px-0"">
            <h3 class=""font-weight-normal"">
                ");
            // The title uses a format label with the domain label as its single argument.
            Write(
#nullable restore
#line 38 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
                 TranslationProvider.GetLabelFormat("UI.Administration.DomainAction", "labelAddDomainInDomainGroups", new object[]{Model.DomainLabel})

#line default
#line hidden
#nullable disable
            );
            WriteLiteral(@"
            </h3>
        </div>
    </div>
    <div class=""row mx-0 w-100 my-1"">
        <div class=""col-12 px-0"">
            <label>");
            Write(
#nullable restore
#line 46 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
              Html.TranslationString("Generic.Labels", "domainGroups")

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("</label>\r\n        </div>\r\n    </div>\r\n    <div class=\"row w-100 mx-0 mb-auto mt-1 popinMultiselectContainer\">\r\n        <div class=\"col-12 px-0 h-100\">\r\n            ");
            // AutoBind(false) means no request is made until the widget first needs data, and
            // ServerFiltering(true) sends the typed text to the server instead of filtering loaded
            // items. Options carry DomainGroupLabel as text and DomainGroupId as value, so
            // multiSelect.value() later yields group ids.
            Write(
#nullable restore
#line 51 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
       Html.Kendo()
            .MultiSelect()
            .Name("selectedDomainGroups")
            .DataTextField("DomainGroupLabel")
            .DataValueField("DomainGroupId")
            .HtmlAttributes(new { style = "max-height: 100%; overflow: auto;" })
            .Placeholder(TranslationProvider.GetLabel("UI.Administration.DomainAction", "labelSelectDomainGroup"))
            .AutoBind(false)
            .Events(c => c.Change("Change"))
            .EnforceMinLength(true)
            .DataSource(source =>
                {
                    source.Read(read =>
                            {
                                // The route carries area and the domain id, and the object
                                // returned by GetParams is added to each read request, so the
                                // server receives id, type and text together.
                                read.Action("GetDomainGroups", "DomainInDomainGroups", new { area = "Administration", id = Model.DomainId })
                                    .Data("GetParams");
                            })
                            .ServerFiltering(true);
                }
            )

#line default
#line hidden
#nullable disable
            );
            // The save button is rendered disabled; only Change, or an explicit change trigger,
            // turns it on.
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n\r\n    <span id=\"selectionSummary\"></span>\r\n\r\n    <div class=\"row mx-0 w-100 d-flex justify-content-end\">\r\n        <button type=\"submit\" id=\"AddDomainGroupInDomains\" class=\"bt\" disabled=\"disabled\">\r\n            <i class=\"fas fa-check\"></i>    \r\n            <span>");
            // Renders the save label: open a tag scope, create and register the translation
            // helper, capture groupKey through the attribute buffer, take itemKey from the static
            // attribute, run the helper, write its output and close the scope. Add must follow
            // Begin, because the helper joins the context that Begin returned.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "976bda7fa5aba545d8b19b2c3c169a4209ac70f4df72becf98c450155f4ecdd111009", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 80 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
                                                                    WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("groupKey", __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.GroupKey, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper.ItemKey = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When the helper leaves its content untouched, the tag's own body is rendered
            // instead; that body is empty here, so the label comes only from what the helper
            // produces.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("</span>\r\n        </button>\r\n        <button type=\"submit\" id=\"CancelDomainGroupInDomains\" class=\"bt bt-cancel\">\r\n            <i class=\"fas fa-arrow-left\"></i>\r\n            <span>");
            // Same sequence for the cancel label, differing only in the cancelButton item key.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("Translation", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "976bda7fa5aba545d8b19b2c3c169a4209ac70f4df72becf98c450155f4ecdd113169", async() => {
            }
            );
            __CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper = CreateTagHelper<global::CalreVik.Front.BLL.MVC.TagHelpers.TranslationTagHelper>();
            __tagHelperExecutionContext.Add(__CalreVik_Front_BLL_MVC_TagHelpers_TranslationTagHelper);
            BeginWriteTagHelperAttribute();
#nullable restore
#line 86 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
                                                                    WriteLiteral("Generic.Labels");

#line default
#line hidden
#nullable disable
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
            // Widgets are looked up once when the document is ready, and the save handler reuses
            // these references; data() returns undefined for an id that is not present at that
            // moment.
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
            // The domain id is written unquoted into the script, so its text form becomes a
            // JavaScript expression.
            Write(
#nullable restore
#line 107 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
                       Model.DomainId.GetValueOrThrow()

#line default
#line hidden
#nullable disable
            );
            // jQuery form-encodes this object, so the array of selected group ids travels as
            // repeated form fields next to currentDomain.
            WriteLiteral(";\r\n\r\n                        var newDomainInDomainGroupModel =\r\n                        {\r\n                            \"currentDomain\": currentDomain,\r\n                            \"selectedDomainGroupsIds\": multiSelectDomainGroups.value()\r\n                        };\r\n                            $.ajax({\r\n                                type: \"POST\",\r\n                                url:\r\n                                    \"");
            Write(
#nullable restore
#line 118 "D:\Projets\WebMeta\Global\CalreVik\UI\Areas\Administration\Views\DomainInDomainGroups\_AddDomainGroupsInDomain.cshtml"
                               Url.Action("SaveDomainGroupsInDomain", "DomainInDomainGroups", new { area = "Administration" })

#line default
#line hidden
#nullable disable
            );
            // Success and error run the same cleanup: clearing the value and triggering change
            // disables the save button again, then the window closes and the grid drops its
            // selection and rereads its data. The notification receives whatever object jQuery
            // passes as the first callback argument.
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
  ");
            // Cancel looks the multiselect up again, clears it and fires change so the save button
            // is disabled for the next opening, then closes the window without calling the server.
            WriteLiteral(@"                                  multiSelectDomainGroups.value(""""); // remove selected values from multielect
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
                    }");
            WriteLiteral(@");
        });
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled in by MVC before ExecuteAsync runs: TranslationProvider
        /// gives the title and placeholder, Url builds the save address, and Html provides
        /// TranslationString and the Kendo builder.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUITranslationProvider TranslationProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<DomainsWindowViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
