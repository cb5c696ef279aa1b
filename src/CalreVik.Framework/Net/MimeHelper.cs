/*
 * Maps a file name to a MIME type through ASP.NET Core's extension table, with a generic binary
 * type as the fallback.
 */
using Microsoft.AspNetCore.StaticFiles;

namespace CalreVik.Framework.Net
{
    public static class MimeHelper
    {
        private static readonly FileExtensionContentTypeProvider ContentTypeProvider = new FileExtensionContentTypeProvider();

        /// <summary>
        /// MIME type from the file name's extension; application/octet-stream when unknown
        /// </summary>
        public static string GuessMimeType(string fileName)
        {
            // Only the extension is looked at, so "report.pdf" gives "application/pdf" and a name
            // without an extension falls through.
            if (!string.IsNullOrEmpty(fileName) && ContentTypeProvider.TryGetContentType(fileName, out var contentType))
                return contentType;
            return "application/octet-stream";
        }
    }
}
