/*
 * Holds the version, title, optional build date and optional build-type details read from an
 * assembly, and turns them into one line of text, or HTML when asked. When build-type details are
 * present, they are appended on a second line.
 */
using System;
using System.Text;

namespace CalreVik.Framework.ApplicationInfos
{
    public class AssemblyBuildInfos
    {
        public DateTime? BuildDate { get; internal set; }
        public string Version { get; internal set; }
        public string Title { get; internal set; }
        public AssemblyBuildTypeInfo BuildTypeDetails { get; set; }

        /// <summary>
        /// In HTML mode the opening &lt;strong&gt; is closed before the build-type details, or at
        /// the end when there are none.
        /// </summary>
        public string ToFormattedString(bool html = false)
        {
            var sb = new StringBuilder();

            if (html)
            {
                sb.Append("<strong>");
            }

            // With Title "App" and Version "1.2" this starts "App (version 1.2"; either date
            // branch below then appends the closing parenthesis.
            sb.Append(Title + (Version != null ? " (version " + Version : ""));

            if (BuildDate.HasValue)
            {
                // The format uses the current culture, giving full day and month names and a
                // 24-hour time.
                sb.Append(", built " + BuildDate.Value.ToString("dddd dd MMMM yyyy HH:mm") + ")");
            }
            else
            {
                sb.Append(", build date not available)");
            }

            if (BuildTypeDetails != null)
            {
                sb.Append(".");
                if (html)
                {
                    sb.Append("</strong><br/>");
                }
                else
                {
                    sb.Append(Environment.NewLine);
                }

                sb.Append(" Build type : " + BuildTypeDetails.ToFormattedString(html));
            }
            else if (html)
            {
                sb.Append("</strong>");
            }

            return sb.ToString();
        }

    }
}
