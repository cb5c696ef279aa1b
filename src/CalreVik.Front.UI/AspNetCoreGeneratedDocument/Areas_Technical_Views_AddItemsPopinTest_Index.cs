/*
 * Renders a test page whose model supplies a group id: a hidden modal Kendo window that loads its
 * content from the AddItems action of AddItemsPopinTest, plus a button that opens it. ExecuteAsync
 * sets the page title and layout, writes a heading, emits the window markup and script, and then
 * writes the button, a jQuery click binding and a narrow-screen CSS rule. The window name and the
 * button id are the only links between the server-built widget and the client script.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCoreGeneratedDocument.Areas_Technical_Views_AddItemsPopinTest_Index), "mvc.1.0.view", "/Areas/Technical/Views/AddItemsPopinTest/Index.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Kendo.Mvc.UI;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4dfa9628cb789164b878cfcfa3170d2429fc21e6", @"/Areas/Technical/Views/AddItemsPopinTest/Index.cshtml")]
    internal sealed class Areas_Technical_Views_AddItemsPopinTest_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList.EditGroupModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no await, which is why warning 1998 is disabled around it; output is written
        /// strictly in the order of the calls below.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line (2,2)-(2,66) "Globalization_UI/Globalization_UI/Areas/Technical/Views/AddItemsPopinTest/Index.cshtml"
ViewBag.Title = "Popin example with add items to list control";

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,2)-(3,30) "Globalization_UI/Globalization_UI/Areas/Technical/Views/AddItemsPopinTest/Index.cshtml"
// Names the layout this page is wrapped in after ExecuteAsync finishes writing the body.
Layout = "_LayoutTechnical";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<h2>Popin example with add items to list control using Telerik Multiselect control</h2>\r\n\r\n");
#nullable restore
#line (7,1)-(18,55) "Globalization_UI/Globalization_UI/Areas/Technical/Views/AddItemsPopinTest/Index.cshtml"
// The name addItemsPopin becomes the element id that the click handler below looks up, so both
// must change together. Model.Id is passed as the route id, so a null Model throws here.
// Visible(false) keeps the window hidden until the button opens it, and the placeholder text shows
// until the AJAX content arrives.
Write(Html.Kendo().Window()
    .Name("addItemsPopin")
    .Title("Add items to group")
    .Content("loading user info...")
    .Modal(true)
    .LoadContentFrom("AddItems", "AddItemsPopinTest", new { area = "Technical", id = Model.Id })
    .Draggable()
    .Resizable()
    .Width(700)
    .Height(720)
    .Events(ev =>
    {
        // These are global JavaScript function names; the onClose function written below is not
        // wired to this event.
        ev.Open("openTelerikPopIn").Close("closeTelerikPopIn");

    })
    .Visible(false)
);

#line default
#line hidden
#nullable disable
            // The click handler centers the window before opening it. The media rule hides every
            // k-window below 1024px width, so on narrow screens the button opens nothing visible.
            WriteLiteral(@"

<div class=""row"">
    <div class=""col-6""><div style=""width:700px""></div></div>
    <div class=""col-6"">
        <br />
        <button class=""btn btn-primary"" id=""addItems"">Add items to group.</button>
    </div>
</div>

<script>
    function onClose()
    {
        //$(""#addItemsPopin"").data(""kendoWindow"").close();
        //$(""#undo"").show();
    }

    $(document).ready(function ()
    {
        $(""#addItems"").bind(""click"", function ()
        {
            //
            $(""#addItemsPopin"").data(""kendoWindow"").center().open();
        });

    });
</script>

<style>
    @media screen and (max-width: 1023px) {
        div.k-window {
            display: none !important;
        }
    }
</style>");
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is set by property injection before ExecuteAsync runs; the Kendo window builder
        /// above starts from it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public IHtmlHelper<CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList.EditGroupModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
