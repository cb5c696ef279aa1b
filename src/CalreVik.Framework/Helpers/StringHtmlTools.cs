/*
 * Strips HTML tags from text, optionally keeping each tag's href or src value in its place. It
 * also renders a list of strings as an unordered HTML list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalreVik.Framework.Helpers
{
    public static class StringHtmlTools
    {
        private static readonly Regex RegexHref;
        private static readonly Regex RegexSrc;
        private static readonly Regex RegexAllTags;


        static StringHtmlTools()
        {
            // Matches a tag holding a space then href=, captures the value up to the next space or
            // '>', and replaces the whole tag with that value. Quotes stay, so <a
            // href="x.html">link</a> ends as "x.html"link.
            RegexHref = new Regex(
                "<([^>]*) href=(?<content>[^ >]*)([^>])*>",
                RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Compiled
            );

            RegexSrc = new Regex(
                "<([^>]*) src=(?<content>[^ >]*)([^>])*>",
                RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Compiled
            );

            RegexAllTags = new Regex(
                "<[^>]*>",
                RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Compiled
            );
        }


        public static string CleanHTMLTags(this string value, bool preserveLinks = false)
        {
            if (value == null)
            {
                return null;
            }

            var cleaned = value;

            if (preserveLinks)
            {
                cleaned = RegexHref.Replace(cleaned, "${content}");
                cleaned = RegexSrc.Replace(cleaned, "${content}");
            }

            // Runs after the link passes, so the tags they leave behind, such as </a>, are removed
            // too.
            cleaned = RegexAllTags.Replace(cleaned, string.Empty);


            return cleaned;
        }

        public static string ToHtmlList(this IList<string> values)
        {
            if (values == null) return null;

            // Items are joined without encoding, and an empty list gives <ul></ul>.
            return "<ul>" + string.Join(" ", values.Select(value => "<li>" + value + "</li>")) + "</ul>";
        }
    }
}
