using System;

namespace CalreVik.Front.BLL.BrowserExtension
{
    /// <summary>
    /// A url the browser extension detects (stored as JSON in the App_BrowserExtension_UrlDetection setting).
    /// </summary>
    public class BrowserExtensionUrlDetection
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string UrlBase { get; set; }
    }
}
