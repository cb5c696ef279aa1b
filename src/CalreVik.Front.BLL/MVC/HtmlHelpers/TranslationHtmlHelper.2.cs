/*
 * Provides an HtmlHelper subclass that looks up UI labels by group key and item key through an
 * injected translation provider. It is resolved per use by the view extensions and contextualized
 * before either lookup method is called. GetTranslation wraps the plain string result of
 * GetTranslationString as HTML content.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.ViewFeatures.Buffers;
using NLog;
using System.Text.Encodings.Web;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public class TranslationHtmlHelper : HtmlHelper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This is the label source for every lookup, and it is supplied through the constructor
        /// alongside the standard HtmlHelper dependencies.
        /// </summary>
        private readonly IUITranslationProvider _translationContext;

        public TranslationHtmlHelper(IHtmlGenerator htmlGenerator, ICompositeViewEngine viewEngine,
            IModelMetadataProvider metadataProvider, IViewBufferScope bufferScope,
            HtmlEncoder htmlEncoder, UrlEncoder urlEncoder, IUITranslationProvider translationContext)
            : base(htmlGenerator, viewEngine, metadataProvider, bufferScope, htmlEncoder, urlEncoder)
        {
            this._translationContext = translationContext;
        }

        public IHtmlContent GetTranslation(string groupKey, string itemKey)
        {
            var htmlBuilder = new HtmlContentBuilder();
            var translation = GetTranslationString(groupKey, itemKey);
            // SetContent treats the label as text, so any markup in a translation is HTML-encoded
            // when rendered rather than interpreted.
            htmlBuilder.SetContent(translation);
            return htmlBuilder;
        }

        public string GetTranslationString(string groupKey, string itemKey)
        {
            // A null, empty or whitespace-only key in either position never reaches the provider.
            // The call logs at debug level and renders nothing.
            if (string.IsNullOrWhiteSpace(groupKey) || string.IsNullOrWhiteSpace(itemKey))
            {
                Logger.Debug("Translation HtmlHelper invoked with null or empty GroupKey or ItemKey. GroupKey = " + groupKey + ", ItemKey = " + itemKey);
                return string.Empty;
            }
            else
            {
                return _translationContext.GetLabel(groupKey, itemKey);
            }
        }
    }
}
