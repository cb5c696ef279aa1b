/*
 * Renders an empty popular-tags container and a script that, once the document is ready, posts to
 * the GetMostPopularTags action of the Tag controller in the Common area and puts the returned
 * HTML into the container. After that insert, and on every window resize, horizontalScrollOnTags
 * shows the left and right scroll buttons only when the tags overflow their box, and binds them to
 * scroll by a fifth of the content width. The page has no model; its only server-side work is
 * building that URL.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Areas/Common/Views/Tags/_TagsForSearchBarContainer.cshtml"

#line default
#line hidden

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(global::AspNetCore.Areas_Common_Views_Tags__TagsForSearchBarContainer), "mvc.1.0.view", "/Areas/Common/Views/Tags/_TagsForSearchBarContainer.cshtml")]
namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Untyped page: Model is object and Html is dynamic, since nothing here reads model data.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6a3ce35700ebee84eb7c841a7e2895032e2359aa", @"/Areas/Common/Views/Tags/_TagsForSearchBarContainer.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c7341e053aef9e594d945e218739b9707a74a6b", @"/Areas/Common/Views/_ViewImports.cshtml")]
    public class Areas_Common_Views_Tags__TagsForSearchBarContainer : Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes only the container and the script; nothing in this method awaits.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 319, true);
            WriteLiteral("<div class=\"col-10 d-flex flex-row w-100 pl-0 mt-1\" id=\"popularTagsContainer\"></div>\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function()\r\n    {\r\n        loadingPopularTags();\r\n\r\n        $(window).resize(horizontalScrollOnTags);\r\n    });\r\n\r\nfunction loadingPopularTags()\r\n{\r\n    $.ajax({\r\n        url: \'");
            EndContext();
            BeginContext(320, 62, false);
#line 13 "/Areas/Common/Views/Tags/_TagsForSearchBarContainer.cshtml"
         // Url.Action builds the endpoint path on the server, so the script posts to whatever
         // route maps to Tag/GetMostPopularTags in the Common area.
         Write(Url.Action("GetMostPopularTags", "Tag", new {area = "Common"}));

#line default
#line hidden
            EndContext();
            // The response is read as HTML and replaces the container's content; #tagsContainer,
            // #scrollLeft and #scrollRight are looked up only after that insert, inside
            // horizontalScrollOnTags.
            BeginContext(382, 1644, true);
            WriteLiteral(@"',
        dataType: 'html',
        type: ""POST"",
        contentType: 'application/json;',
        beforeSend: function () {
            //showSpinner();
        },
        complete: function () {
            //hideSpinner();
        },
        success: function (data) {
            $('#popularTagsContainer').html(data);

            horizontalScrollOnTags();
        },
        error: function () {
            console.log(""Error on loading most popular tags"");
        }
    });
}

function horizontalScrollOnTags() {

    const scrollLeft = $('#scrollLeft');
    const scrollRight = $('#scrollRight');
    const tagsContainer = $('#tagsContainer');

    $(document).ready(function()
    {
        if (tagsContainer[0].clientWidth < tagsContainer[0].scrollWidth)
        {
            scrollLeft.show();
            scrollRight.show();

            scrollLeft.off('click.tagScroll').on('click.tagScroll',
                function()
                {
                    tagsContainer[0].scrollBy({
               ");
            // Each click scrolls by scrollWidth / 5, so 1000px of tags moves 200px per click. The
            // namespaced click.tagScroll handlers are removed before being bound again, so
            // repeated resizes do not stack them.
            WriteLiteral(@"         top: 0,
                        left: - (tagsContainer[0].scrollWidth / 5),
                        behavior: ""smooth""
                    })
                })

            scrollRight.off('click.tagScroll').on('click.tagScroll',
                function()
                {
                    tagsContainer[0].scrollBy({
                        top: 0,
                        left: tagsContainer[0].scrollWidth / 5,
                        behavior: ""smooth""
                    })
                })
        } else
        {
            scrollLeft.hide();
            scrollRight.hide();
        }
    });
}
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed as dynamic to match the untyped page model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
