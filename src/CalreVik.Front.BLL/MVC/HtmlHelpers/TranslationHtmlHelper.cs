/*
 * Looks up UI labels by group and item key through IUITranslationProvider, returning them either
 * as plain strings or as HTML content. It extends the framework HtmlHelper so it can be resolved
 * from request services; the Translation extensions resolve it there and call Contextualize with
 * the current ViewContext before each lookup.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.ViewFeatures.Buffers;
using System.Text.Encodings.Web;

namespace CalreVik.Front.BLL.MVC.HtmlHelpers
{
    public class TranslationHtmlHelper : HtmlHelper
    {
        private readonly IUITranslationProvider _translationContext;
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public TranslationHtmlHelper(IHtmlGenerator htmlGenerator, ICompositeViewEngine viewEngine, IModelMetadataProvider metadataProvider, IViewBufferScope bufferScope, HtmlEncoder htmlEncoder, UrlEncoder urlEncoder, IUITranslationProvider translationContext) : base(htmlGenerator, viewEngine, metadataProvider, bufferScope, htmlEncoder, urlEncoder)
        {
            _translationContext = translationContext;
        }

        public IHtmlContent GetTranslation(string groupKey , string itemKey)
        {
            // SetContent stores the label as text, so it is HTML-encoded when written and any
            // markup in a translation shows literally.
            var htmlContentBuilder = new HtmlContentBuilder();

            var translationLabel = GetTranslationString(groupKey, itemKey);

            htmlContentBuilder.SetContent(translationLabel);

            return htmlContentBuilder;
        }

        public string GetTranslationString(string groupKey, string itemKey)
        {
            // Blank keys never reach the provider: the call logs at debug level and yields an
            // empty string.
            if (string.IsNullOrWhiteSpace(groupKey) || string.IsNullOrWhiteSpace(itemKey))
            {
                Logger.Debug($"Translation HtmlHelper invoked with null or empty GroupKey or ItemKey. GroupKey = {groupKey}, ItemKey = {itemKey}");
                return string.Empty;
            }

            var translationLabel = _translationContext.GetLabel(groupKey, itemKey);

            return translationLabel;
        }
    }
}
