/*
 * Formats an assembly's title, version, build date and optional build type as one readable string,
 * either plain text or HTML where the first line is wrapped in a strong tag. The setters of the
 * first three properties are internal, so only code in this assembly fills them.
 */
using System;
using System.Text;

namespace CalreVik.Framework.ApplicationInfos
{
    public class AssemblyBuildInfos
    {
        #region Properties

        public DateTime? BuildDate { get; internal set; }
        public string Version { get; internal set; }
        public string Title { get; internal set; }
        public AssemblyBuildTypeInfo BuildTypeDetails { get; set; }

        #endregion

        #region Public methods

        public string ToFormattedString(bool html = false)
        {
            StringBuilder output = new StringBuilder();
            if (html) output.Append("<strong>");
            output.Append(Title + (Version != null ? " (version " + Version : ""));
            if (BuildDate != null) output.Append(", built " + BuildDate.Value.ToString("dddd dd MMMM yyyy HH:mm") + ")");
            else output.Append(", build date not available)");
            // With build type details, the first line ends with a period and the type goes on a
            // second line. That line break is a br tag in HTML and the platform newline otherwise,
            // and the strong tag is closed on both branches.
            if (BuildTypeDetails != null)
            {
                output.Append(".");
                if (html) output.Append("</strong><br/>");
                else output.Append(Environment.NewLine);
                output.Append(" Build type : " + BuildTypeDetails.ToFormattedString(html));
            }
            else if (html) output.Append("</strong>");
            return output.ToString();
        }

        #endregion
    }
}
