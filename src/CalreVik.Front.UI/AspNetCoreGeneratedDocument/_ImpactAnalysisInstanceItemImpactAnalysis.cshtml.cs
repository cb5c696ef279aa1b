#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(global::AspNetCoreGeneratedDocument.Areas_ImpactAnalysis_Views_ImpactAnalysis__ImpactAnalysisInstanceItemImpactAnalysis), @"mvc.1.0.view", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.ClientHandlers;
    using Kendo.Mvc.UI.Grid;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using CalreVik.Front.UI.Areas.ImpactAnalysis;
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    using CalreVik.Front.BLL;
    using CalreVik.Front.BLL.MVC;
    using CalreVik.Front.BLL.MVC.TagHelpers;
    using Microsoft.AspNetCore.Html;
    
    #line 1 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities;
    
    #line default
    #line hidden
    #line 2 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 3 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Globalization;
    
    #line default
    #line hidden
    #line 4 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 5 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 6 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 7 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 8 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 9 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Security;
    
    #line default
    #line hidden
    #line 10 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 11 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.Users;
    
    #line default
    #line hidden
    #line 12 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities.ImpactAnalysis;
    
    #line default
    #line hidden
    #line 13 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 14 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Abstractions;
    
    #line default
    #line hidden
    #line 15 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization.Abstractions;
    
    #line default
    #line hidden
    #line 16 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 17 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 82 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 83 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 84 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 85 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 117 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI;
    
    #line default
    #line hidden
    #line 118 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas;
    
    #line default
    #line hidden
    #line 119 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 120 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
    
    #line default
    #line hidden
    #line 121 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Services.Globalization;
    
    #line default
    #line hidden
    #line 122 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.BLL.Core.Entities;
    
    #line default
    #line hidden
    #line 123 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\_ViewImports.cshtml"
    using CalreVik.Front.UI.Areas.ImpactAnalysis;
    
    #line default
    #line hidden
    #nullable restore
    /// <summary>
    /// The page is typed to ImpactAnalysisInstanceViewModel, so Model has that type. The Identifier
    /// value is the same view path that the assembly-level attribute registers.
    /// CreateNewOnMetadataUpdate makes a metadata update (hot reload) produce a new type instead of
    /// patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", @"/Areas/ImpactAnalysis/Views/ImpactAnalysis/_ImpactAnalysisInstanceItemImpactAnalysis.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Areas_ImpactAnalysis_Views_ImpactAnalysis__ImpactAnalysisInstanceItemImpactAnalysis : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisInstanceViewModel>
    {
        #line hidden
        /// <summary>
        /// The view engine fills the RazorInject properties when it activates the page, before
        /// ExecuteAsync runs. The default! initializers only silence nullable warnings until that
        /// happens.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to the same view model as the page, so its expression-based helpers
        /// resolve against ImpactAnalysisInstanceViewModel members.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<CalreVik.Front.UI.Areas.ImpactAnalysis.Models.ImpactAnalysisInstanceViewModel> Html { get; private set; } = default!;
        #pragma warning disable 1998
        /// <summary>
        /// The body contains no await, which is why warning 1998 is disabled around it. It still
        /// returns a Task because it overrides RazorPage's async contract, and every write goes to
        /// the page's current output writer.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The outer div carries the id of the form diagram_{ForUser}_{Id}, which the button
            // further down rebuilds in its onclick.
            WriteLiteral("<div");
            // The class attribute declares zero value parts, so it is written as an empty class=""
            // on the outer div.
            BeginWriteAttribute("class", " class=\"", 94, "\"", 102, 0);
            EndWriteAttribute();
            // The trailing 4 is the number of value parts written before EndWriteAttribute: the
            // literal "diagram_", ForUser, the literal "_" and Id. For ForUser "u1" and Id 42 this
            // renders id="diagram_u1_42".
            BeginWriteAttribute("id", " id=\"", 103, "\"", 143, 4);
            WriteAttributeValue("", 108, "diagram_", 108, 8, true);
            // ForUser is written through a HelperResult. PushWriter redirects Write to the
            // attribute's value writer, and PopWriter must follow so that later output goes back
            // to the page writer. Write HTML-encodes the value.
            WriteAttributeValue("", 116, new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_attribute_value_writer) => {
                PushWriter(__razor_attribute_value_writer);
                Write(Model.ForUser);
                PopWriter();
            }), 116, 17, false);
            WriteAttributeValue("", 133, "_", 133, 1, true);
            // Id is a non-literal part (last argument false), so it is HTML-encoded. The numeric
            // arguments are positions and lengths in the view source, not rendered text.
            WriteAttributeValue("", 134, Model.Id, 134, 9, false);
            EndWriteAttribute();
            // data-id holds the bare Id, without the diagram_ prefix or the ForUser part that the
            // id attribute adds.
            WriteLiteral(" data-id=\'");
#nullable restore
#line 2 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                             Write(Model.Id);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"'>
    <div class=""row px-3"">
        <div class=""col py-2"">
            <div class=""row impactAnalysisItem"">
                <div>
                </div>
                <div class=""col-11"">
                    <div class=""row"">
                        <div class=""col-9 cut-text pr-4 descriptionInstance clip-text-hover"" style=""width:100px;"">
                            <span>");
#nullable restore
#line 9 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                             // Write encodes Description, so any markup it contains is shown as
                             // text rather than rendered.
                             Write(Model.Description);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                        </div>
                        <div class=""col-3"">
                            <div class=""row"">
                                <a class="" fa fa-plus picto""></a>
                                <span>");
#nullable restore
#line 14 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                 // CreationTime is a nullable value read with .Value and no check,
                                 // so a model without a creation time throws
                                 // InvalidOperationException here. ToString("d") uses the current
                                 // culture's short date pattern, so the displayed format follows
                                 // the request culture.
                                 Write(Model.TrackingDetails.CreationTime.Value.ToString("d"));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                            </div>
                        </div>
                    </div>
                    <div class=""row"">
                        <div class=""col-9"">
                            <div class=""row"">
                                <div class=""col-12 px-0"">
                                    <div class=""comment-information d-flex flex-column  justify-content-start  pb-1"">
                                        <div class=""comment-date-publish row"">
");
            // The avatar column div is always written, so the row layout keeps that column even
            // when no image follows.
            WriteLiteral("                                            <div class=\"comment-avatar col-auto pr-0 mr-2 d-flex justify-content-start\">\r\n");
#nullable restore
#line 28 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                               // Only a null CreateUserAvatar skips the image; an
                                               // empty string still writes an img with an empty
                                               // src.
                                               if (Model.CreateUserAvatar != null)
                                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                                    <img class=\"commentUserAvatar\"");
            BeginWriteAttribute("src", " src=\'", 1754, "\'", 1783, 1);
#nullable restore
#line 30 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
// The avatar value is HTML-encoded into a single-quoted src attribute.
WriteAttributeValue("", 1760, Model.CreateUserAvatar, 1760, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The closing ">" of the img tag and its line break are written only inside the if
            // branch, together with the opening tag.
            WriteLiteral(">\r\n");
#nullable restore
#line 31 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            </div>\r\n");
            WriteLiteral(@"                                            <div class=""col-8 centerContentRow"">
                                                <div class=""comment-date-publish-creation row d-flex justify-content-between"">
                                                    <label class=""comment-name by-author mb-0"">
                                                        ");
#nullable restore
#line 38 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                                   // Write encodes UserFullNameCreation inside the
                                                   // label, and a null name writes nothing, leaving the
                                                   // label empty.
                                                   Write(Model.TrackingDetails.UserFullNameCreation);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                                                    </label>
                                                </div>
                                            </div>
                                        </div>
                                    </div>
                                </div>
                            </div>
                        </div>
                        <div class=""col-3 centerContentRow"">
                            <div class=""row"">
");
#nullable restore
#line 51 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                    
                                // UpdateTime is checked with HasValue, unlike CreationTime, so the
                                // edit icon and update date appear only when it has a value;
                                // otherwise this row stays empty.
                                if (Model.TrackingDetails.UpdateTime.HasValue)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <a class=\" fa fa-edit picto\"></a>\r\n                                    <span>");
#nullable restore
#line 54 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                     // The update date uses the same culture-dependent short date
                                     // format as the creation date.
                                     Write(Model.TrackingDetails.UpdateTime.Value.ToString("d"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n");
#nullable restore
#line 55 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"                            </div>
                        </div>
                    </div>
                </div>
                <div class=""col-1 centerContentRow pb-2 pl-1"">
                    <div class=""wrapperBtn""");
            // The onclick value has six parts that together form a JavaScript call. For ForUser
            // "u1" and Id 42 it renders loadImpactAnalysisSelected('diagram_'+'u1'+'_' +42);,
            // whose argument evaluates to "diagram_u1_42", the same string as the outer div's id.
            BeginWriteAttribute("onclick", " onclick=\"", 3461, "\"", 3542, 6);
            WriteAttributeValue("", 3471, "loadImpactAnalysisSelected(\'diagram_\'+\'", 3471, 39, true);
#nullable restore
#line 59 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
// ForUser is HTML-encoded as an attribute value, and the browser decodes the entities before it
// runs the handler.
WriteAttributeValue("", 3510, Model.ForUser, 3510, 14, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3524, "\'+\'_\'", 3524, 5, true);
            // The " " prefix puts a space before the plus sign. Id follows outside any quotes, so
            // it enters the expression as a bare token that is concatenated to the preceding
            // string.
            WriteAttributeValue(" ", 3529, "+", 3530, 2, true);
#nullable restore
#line 59 "C:\GARBEZO.fr\CalreVik\Dashboard\CalreVik.Front.UI\Areas\ImpactAnalysis\Views\ImpactAnalysis\_ImpactAnalysisInstanceItemImpactAnalysis.cshtml"
WriteAttributeValue("", 3531, Model.Id, 3531, 9, false);

#line default
#line hidden
#nullable disable
            // The closing ");" ends the handler call and the attribute value, and
            // EndWriteAttribute then writes the closing double quote.
            WriteAttributeValue("", 3540, ");", 3540, 2, true);
            EndWriteAttribute();
            // The style block is written on every render of this fragment, so a page listing
            // several instances contains one copy per item. impactAnalysisItem draws the separator
            // line under each item, while picto and centerContentRow use auto top and bottom
            // margins to center the icons, dates and button vertically in their rows.
            WriteLiteral(@">
                        <div class=""iconBtn-purple circleBtn"">
                            <span><i class=""fas fa-eye""></i></span>
                        </div>
                    </div>
                </div>

                    
            </div>
        </div>
    </div>

</div>

<style>
    .impactAnalysisItem {
        border-bottom: 1px solid rgb(207, 207, 207);
    }
    .picto {
        margin-top: auto;
        margin-bottom: auto;
        margin-right : 10px;
    }

    .centerContentRow{
        margin-top : auto;
        margin-bottom : auto;
    }
</style>
");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
