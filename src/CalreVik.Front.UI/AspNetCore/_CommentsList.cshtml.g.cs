#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using CalreVik.Front.BLL.MVC.HtmlHelpers;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using CalreVik.Front.BLL.Helpers.Globalization;
    using CalreVik.Front.BLL.Interfaces.MVC;
    using Kendo.Mvc.UI;
    using Microsoft.AspNetCore.Http;
    using Kendo.Mvc.UI.Fluent;
    using CalreVik.Front.UI;
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a8bf6f71624a491f2a0ecd8d48a5bcd967cd820b", @"/Areas/Common/Views/UserComments/_CommentsList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_UserComments__CommentsList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
BeginContext(118, 311, true);
            WriteLiteral(@"
<script type=""text/x-kendo-template"" id=""commentForm"">
    <div class=""comment-form-action"">
        <div class=""buttons-action px-0 justify-content-end"">
            <div class=""wrapperBtn comment-form-save"">
                <div class=""iconBtn-green mx-0"">
                    <div class=""tooltipText"">");
EndContext();
BeginContext(430, 82, false);
#line (9,47)-(9,134) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "saveButton"));

#line default
#line hidden
EndContext();
BeginContext(512, 266, true);
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-save""></i></span>
                </div>
            </div>
            <div class=""wrapperBtn comment-form-cancel"" >
                <div class=""iconBtn-red mr-0"">
                    <div class=""tooltipText"">");
EndContext();
BeginContext(779, 84, false);
#line (14,47)-(14,136) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "cancelButton"));

#line default
#line hidden
EndContext();
BeginContext(863, 963, true);
            WriteLiteral(@"</div>
                    <span><i class=""fas fa-times""></i></span>
                </div>
            </div>
            </div>
    </div>
    <div class=""comment-form-content""
         #if(typeof data !==""undefined"" ){ #
         data-id=""#=data.id#""
         #}#>
        <textarea class=""comment-form-content-input""
                  col=""50""
                  row=""50""
                  placeholder=""write comment here"">
       # if (typeof data != ""undefined"" && typeof data.BeforeEditHtml != ""undefined""){#
            #: data.contentForEditing #
        #}#
        </textarea>
    </div>
    # if (typeof data != ""undefined""){#
    <div class=""comment-value-before-edit d-none"">
        #= data.BeforeEditHtml #
    </div>
    #}#

</script>

<script type=""text/x-kendo-template"" id=""Comment"">
    <li class=""comment-level row mx-2"" data-id=""#=data.Id#"">
        <div class=""comment col-12 d-flex flex-row pl-3 pr-0 py-0"">
");
EndContext();
#line hidden
BeginContext(1864, 132, true);
            WriteLiteral("            <div class=\"comment-information col-xl-2 col-lg-3 col-md-3 col-3\">\r\n                <div class=\"comment-date-publish\">\r\n");
EndContext();
BeginContext(2029, 260, true);
            WriteLiteral(@"                    <div class=""comment-avatar"">
                        # if(data.CreateUserAvatar !== null){ #
                        <img class=""  taskUserAvatar"" src=""#: data.CreateUserAvatar#"">
                        #}#
                    </div>
");
EndContext();
BeginContext(2373, 867, true);
            WriteLiteral(@"                    <div class=""comment-date-publish-creation mt-0 pt-0"">
                        <label class=""comment-name by-author mb-0 text-center"">
                            #: data.CreationInformation.UserFullName #
                        </label>
                        <span class=""text-center"">
                            <i class=""fas fa-plus""></i>
                            #= data.CreationInformation.ElapsedTimeLabel #
                        </span>
                    </div>
                    # if(data.IsUpdate){ #
                    <div class=""comment-date-publish-update"">
                        <span>
                            <i class=""fas fa-retweet""></i>
                            #= data.UpdateInformation.ElapsedTimeLabel #
                        </span>
                    </div>
                    #}#
");
EndContext();
BeginContext(3290, 362, true);
            WriteLiteral(@"                </div>
                <div class=""comment-validation d-flex justify-content-center"">
                    #if(data.IsValid){#
                    <i class=""fas fa-check fa-2x""></i>
                    #}else{#
                    <i class=""fas fa-times fa-2x""></i>
                    #}#

                </div>

            </div>

");
EndContext();
BeginContext(3680, 639, true);
            WriteLiteral(@"            <div class=""comment-content-container col-xl-10 col-lg-9 col-md-9 col-9 pr-0"" data-contentforEditing=""#=kendo.htmlEncode(data.ContentForEditing)#"">
                <div class=""comment-action buttons-action flex-row justify-content-end pr-0 mb-1"">
                    <!-- Reply button and action -->
                    #if(data.MetadataCommentParentId === null && !data.UsedByHistory && data.UserCommentRight.Post){#
                        <div class=""wrapperBtn addComment""  data-parent=""#=data.Id#"">
                            <div class=""iconBtn-blue mr-0"">
                                <div class=""tooltipText"">");
EndContext();
BeginContext(4320, 125, false);
#line (103,62)-(103,187) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "reply")));

#line default
#line hidden
EndContext();
BeginContext(4445, 613, true);
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-comment""></i></span>
                            </div>
                        </div>
                    #}#

                    <!-- end View More Comment button and action -->
                    <!-- button action user is created comment or is admin  -->
                    # if( !data.UsedByHistory && data.UserCommentRight.Edit){#
                        <div class=""wrapperBtn editComment"" data-id=""#=data.Id#"">
                            <div class=""iconBtn-green mr-0"">
                                <div class=""tooltipText"">");
EndContext();
BeginContext(5059, 105, false);
#line (117,62)-(117,167) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("Generic.Labels", "editButton")));

#line default
#line hidden
EndContext();
BeginContext(5164, 459, true);
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-pen""></i></span>
                            </div>
                        </div>
                    #}#
                    # if( !data.UsedByHistory && data.UserCommentRight.Delete){#
                        <div class=""wrapperBtn deleteComment"" data-id=""#=data.Id#"">
                            <div class=""iconBtn-dark mr-0"">
                                <div class=""tooltipText"">");
EndContext();
BeginContext(5624, 84, false);
#line (126,62)-(126,151) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "deleteButton"));

#line default
#line hidden
EndContext();
BeginContext(5708, 565, true);
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-trash-alt""></i></span>
                            </div>
                        </div>
                    #}#
                    <!-- button action admin validation  -->
                    # if( !data.UsedByHistory && data.UserCommentRight.IsAdmin && data.ReviewInformation === null){#
                        <div class=""wrapperBtn validComment ""  data-id=""#=data.Id#"">
                            <div class=""iconBtn-green mr-0"">
                                <div class=""tooltipText"">");
EndContext();
BeginContext(6274, 83, false);
#line (134,62)-(134,150) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(HtmlHelpersExtensions.Translation(Html, "Generic.Labels", "validButton"));

#line default
#line hidden
EndContext();
BeginContext(6357, 1797, true);
            WriteLiteral(@"</div>
                                <span><i class=""fas fa-check-circle""></i></span>
                            </div>
                        </div>
                    #}#
                    <!--end  button action admin validation  -->
                </div>
                <div class=""comment-content"">
                    #if(data.RedirectMetadata){#
                    <div class=""comment-metadata-information row"">
                        <div class=""comment-metadata-information-metadataType-state  col-1 text-center"">
                            #if(data.UseStyleKey){#
                            <i class=""#:data.TypeIcon# metadataTypePicture""
                               #if(data.State !=null ){#
                               style=""background-color: #:data.State.Color#""
                               #}#
                               alt=""#:data.MetadataTypeLabel#""
                               title=""#:data.MetadataTypeLabel#"" />
                            #}else{#
       ");
            WriteLiteral(@"                     <img src=""#:data.TypeIcon#"" class=""metadataTypePicture""
                                 #if(data.State !=null){#
                                 style=""background-color: #:data.State.Color#""
                                 #}#
                                 alt=""#:data.MetadataTypeLabel#""
                                 title=""#:data.MetadataTypeLabel#"" />
                            #}#
                        </div>
                        <div class=""comment-metadata-information-label  col-11 p-0"">
                            #if(data.RedirectUrl != null){#
                            <a style=""color:initial"" href=""#:data.RedirectUrl#"">
                                #:data.MetadataLabel#
                            </a>
");
EndContext();
BeginContext(8250, 373, true);
            WriteLiteral(@"                            #}else{#
                            <a style=""color:initial"">
                                #:data.MetadataLabel#
                            </a>
                            #}#
                        </div>
                    </div>
                    #}#
                    <p>#= data.Content # </p>
                </div>

");
EndContext();
BeginContext(8670, 436, true);
            WriteLiteral(@"        <div class=""answer-container col-12 pr-0"">
            <div class=""col-12 d-flex flex-row justify-content-end pr-0"">
                # if(data.HaveResponse) {#
                <a class=""showResponse stretched-link mainThemeBgActionButton text-light"" data-id=""#=data.Id#"">
                    <i class=""far fa-comments""></i>
                    # if(data.CountResponse > 1){#
                       #= data.CountResponse # ");
EndContext();
BeginContext(9107, 129, false);
#line (175,27)-(175,156) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "responses")));

#line default
#line hidden
EndContext();
BeginContext(9236, 81, true);
            WriteLiteral("\r\n                    #} else {#\r\n                       #= data.CountResponse # ");
EndContext();
BeginContext(9318, 128, false);
#line (177,50)-(177,178) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "response")));

#line default
#line hidden
EndContext();
BeginContext(9446, 381, true);
            WriteLiteral(@"
                    #}#
                    <span>
                    </span>
                </a>
                <a class=""displayResponse d-none stretched-link mainThemeBgActionButton text-light"" data-id=""#=data.Id#"">
                    <i class=""far fa-comments""></i>
                    # if(data.CountResponse > 1){#
                       #= data.CountResponse # ");
EndContext();
BeginContext(9828, 129, false);
#line (184,27)-(184,156) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "responses")));

#line default
#line hidden
EndContext();
BeginContext(9957, 81, true);
            WriteLiteral("\r\n                    #} else {#\r\n                       #= data.CountResponse # ");
EndContext();
BeginContext(10039, 128, false);
#line (186,50)-(186,178) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "response")));

#line default
#line hidden
EndContext();
BeginContext(10167, 106, true);
            WriteLiteral("\r\n                    #}#\r\n                </a>\r\n                #}#\r\n            </div>\r\n        </div>\r\n");
EndContext();
BeginContext(10323, 20, true);
            WriteLiteral("            </div>\r\n");
EndContext();
BeginContext(10374, 367, true);
            WriteLiteral(@"
        </div>

        <div class=""comment-form-container"" data-parent=""#=data.Id#"">
            <div class=""commment-form""></div>
        </div>
    </li>

</script>


<script type=""text/x-kendo-template"" id=""CommentDashboard"">

    <div class="" col-6  mb-3"" data-id=""#=data.Id#"">
            <div class=""row"">
                <div class=""col-12"">
");
EndContext();
BeginContext(10777, 666, true);
            WriteLiteral(@"                    <div class=""comment-content-container"" data-contentforEditing=""#=kendo.htmlEncode(data.ContentForEditing)#"">
                            #if(data.RedirectMetadata){#
                            <div class=""comment-metadata-information "">
                                <div class=""row"">
                                    <div class=""col-10"">
                                        #if(data.RedirectUrl != null){#
                                        <a style=""color:initial;"" class=""cut-text"" href=""#:data.RedirectUrl#"">
                                            #:data.MetadataLabel#
                                        </a>
");
EndContext();
BeginContext(11551, 574, true);
            WriteLiteral(@"                                        #}else{#
                                        <a style=""color:initial;"" class=""cut-text"""">
                                            #:data.MetadataLabel#
                                        </a>
                                        #}#
                                    </div>
                                </div>
                            </div>
                            #}#
                            <p class=""commentaries-cutted-text text-muted"">#= data.Content # </p>
                    </div>
");
EndContext();
BeginContext(12164, 44, true);
            WriteLiteral("                </div>\r\n            </div>\r\n");
EndContext();
BeginContext(12244, 275, true);
            WriteLiteral(@"            <div class=""row"">
                <div class=""col-12"">
                    <div class=""comment-information d-flex flex-column  justify-content-start  pb-1"" style=""border-bottom: solid 1px grey;"">
                        <div class=""comment-date-publish row"">
");
EndContext();
BeginContext(12560, 349, true);
            WriteLiteral(@"                            <div class=""comment-avatar col-auto pr-0 mr-1 d-flex justify-content-start"">
                                # if(data.CreateUserAvatar !== null){ #
                                <img class=""commentUserAvatar"" src=""#: data.CreateUserAvatar#"">
                                #}#
                            </div>
");
EndContext();
BeginContext(13009, 1485, true);
            WriteLiteral(@"                            <div class=""col-8"">
                                <div class=""comment-date-publish-creation row d-flex justify-content-between"">
                                    <label class=""comment-name by-author mb-0"">
                                        #: data.CreationInformation.UserFullName #
                                    </label>
                                    <div class=""comment-validation mr-4"">
                                    </div>
                                </div>
                                <div class=""comment-date-publish-update row"">
                                # if(data.IsUpdate){ #
                                    <span class=""text-muted"" style=""opacity: 0.6;"">
                                        <i class=""fas fa-retweet"" style=""font-size: 10pt !important;""></i>
                                        #= data.UpdateInformation.ElapsedTimeLabel #
                                    </span>
                                #}");
            WriteLiteral(@"else{#
                                    <span class=""text-center mr-2 text-muted"" style=""opacity: 0.6;"">
                                        <i class=""fas fa-plus"" style=""font-size: 10pt !important;""></i>
                                        #= data.CreationInformation.ElapsedTimeLabel #
                                    </span>
                                #}#
                                </div>
                            </div>
");
EndContext();
BeginContext(14552, 104, true);
            WriteLiteral("                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");
EndContext();
BeginContext(14697, 520, true);
            WriteLiteral(@"    </div>

</script>

<script type=""text/x-kendo-template"" id=""CommentsList"">
    # if(data.IsTopLevel & data.RightPost && !data.ForDashboard) { #
    <div class=""comment-form-container col-11 px-2"">
        <div class=""commment-form""></div>
        <div class=""col-12 d-flex pt-2 pr-0 justify-content-end mb-4"">
            <div class=""col-auto pr-0"">
                <a class=""addComment mainThemeBgActionButton text-light"">
                    <i class=""fas fa-plus mr-2""></i>
                     <span>");
EndContext();
BeginContext(15218, 130, false);
#line (277,28)-(277,157) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "newComment")));

#line default
#line hidden
EndContext();
BeginContext(15348, 172, true);
            WriteLiteral("</span>\r\n                </a>\r\n            </div>\r\n        </div>\r\n    <hr/>\r\n    </div>\r\n    # } #\r\n    #if(data.Comments.length == 0){#\r\n    <br />\r\n    <span>\r\n         ");
EndContext();
BeginContext(15521, 130, false);
#line (289,10)-(289,139) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "noComments")));

#line default
#line hidden
EndContext();
BeginContext(15651, 210, true);
            WriteLiteral("\r\n    </span>\r\n    #}else{#\r\n\r\n        # if (data.ForDashboard){#\r\n            <div class=\"col-12\">\r\n                <div class=\"row\">\r\n                    # for (var i = 0; i < data.Comments.length; i++) { #\r\n");
EndContext();
BeginContext(15936, 321, true);
            WriteLiteral(@"                        #= kendo.render(kendo.template($(""\\#CommentDashboard"").html()), [data.Comments[i]]) #
                    # } #
                </div>
            </div>
        #} else {#
            <ul class=""comments-level col-11"">
                # for (var i = 0; i < data.Comments.length; i++) { #
");
EndContext();
BeginContext(16328, 121, true);
            WriteLiteral("                   #= kendo.render(kendo.template($(\"\\\\#Comment\").html()), [data.Comments[i]]) #\r\n                # } #\r\n");
EndContext();
BeginContext(16492, 478, true);
            WriteLiteral(@"                # if(data.HaveMoreComments){#
                <li>
                    <div class=""comment-action buttons-action flex-column justify-content-center"">
                        <button class=""comment-view-more fixed"" type=""button"" data-count=""10"" data-start=""#= data.Start#"" #if(data.HaveParent){# data-parent=""#=data.Parent#"" #}#>
                            <i class=""far fa-comments""></i>
                            <span>
                                ");
EndContext();
BeginContext(16971, 128, false);
#line (323,33)-(323,161) 27 "Areas/Common/Views/UserComments/_CommentsList.cshtml"
Write(Html.Raw(TranslationProvider.GetLabel("UI.AdvancedModule.CommentsMetadataAction", "viewMore")));

#line default
#line hidden
EndContext();
BeginContext(17099, 146, true);
            WriteLiteral("\r\n                            </span>\r\n                        </button>\r\n                    </div>\r\n                </li>\r\n                #}#\r\n");
EndContext();
BeginContext(17288, 54, true);
            WriteLiteral("            </ul>\r\n        # } #\r\n    #}#\r\n</script>\r\n");
EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider TranslationProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
