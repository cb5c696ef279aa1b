/*
 * Builds absolute URLs for menu link elements that name an area, a controller and an action.
 * BuildParameters turns the element's free-form parameter string into route values, GetLink adds
 * the area, and UriGenerator produces the final link.
 */
using CalreVik.BLL.Core.Entities.Features;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;
using NLog;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    public class MVCLinkHelper : IMVCLinkHelper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly UriGenerator _uriGenerator;

        public MVCLinkHelper(UriGenerator uriGenerator)
        {
            this._uriGenerator = uriGenerator;
        }

        public string GetLink(IMVCHyperlinkElement linkElement)
        {
            // An element without a defined URL yields null instead of a link.
            if (!linkElement.HasUrlDefined)
            {
                return null;
            }

            var parameters = BuildParameters(linkElement.Parameters);
            // Add throws if the parsed parameters already contain an "area" key.
            parameters.Add("area", linkElement.Area);

            return _uriGenerator.GetUriByAction(linkElement.Action, linkElement.Controller, parameters);
        }

        /// <summary>
        /// This is internal so the parsing can be called directly. An empty or whitespace string
        /// gives an empty dictionary.
        /// </summary>
        internal RouteValueDictionary BuildParameters(string linkElementParameters)
        {
            RouteValueDictionary parameters = new RouteValueDictionary();
            if (!string.IsNullOrWhiteSpace(linkElementParameters))
            {
                if (linkElementParameters.StartsWith("/"))
                {
                    // A path-style value such as "/42" becomes the single route value id = "42".
                    parameters.Add("id", linkElementParameters.TrimStart('/'));
                }
                else if(linkElementParameters.StartsWith("?") || linkElementParameters.Contains("="))
                {
                    // The query form applies to "?page=2&sort=x" as well as "page=2". Repeated
                    // keys are merged into one value by ParseQuery, so the Add below sees each key
                    // once.
                    var parsedQuery = QueryHelpers.ParseQuery(linkElementParameters);
                    foreach(var pair in parsedQuery)
                    {
                        parameters.Add(pair.Key, pair.Value);
                    }
                }
                else
                {
                    // Any other shape, such as "abc", is logged and dropped, and the link is built
                    // without parameters.
                    Logger.Info("Unable to identify argument format of " + linkElementParameters + ". Parameters will be ignored");
                }
            }
            return parameters;
        }
    }
}
