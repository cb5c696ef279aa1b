/*
 * Turns the problem details returned by a connectivity agent into a title and detail for display.
 * The agent's detail is kept, while its title is replaced by a localized label chosen from the
 * integer ErrorCode extension.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Net.GenericHttpClient;
using Autofac;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Services.Connectivity.ApiClient
{
    public class ConnectivityApiError
    {
        public string Title { get; set; }
        public string Detail { get; set; }

        /// <summary>
        /// A null input gives a null error, so callers can pass a successful response's missing
        /// problem details straight through.
        /// </summary>
        public static ConnectivityApiError Build(HttpProblemDetails problemDetails)
        {
            if(problemDetails is null)
                return null;

            var translator = DependencyLocator.Container.Resolve<IUITranslationProvider>();
            var connectivityApiError = new ConnectivityApiError
            {
                Title = problemDetails.Title,
                Detail = problemDetails.Detail
            };

            // A missing ErrorCode, or one whose text doesn't parse as an integer, gives the
            // "noResult" title.
            if (!problemDetails.Extensions.TryGetValue("ErrorCode", out var rawCode)
                || !int.TryParse(rawCode?.ToString(), out var errorCode))
            {
                connectivityApiError.Title = translator.GetLabel("ConnectivityApi.Errors", "noResult");
                return connectivityApiError;
            }
                
            switch (errorCode)
            {
                case (int)TechnicalExceptionCodesEnum.ConnectionError:
                    connectivityApiError.Title = translator.GetLabel("ConnectivityApi.Errors", "connectionError");
                    break;
                case (int)TechnicalExceptionCodesEnum.RequestError:
                    connectivityApiError.Title = translator.GetLabel("ConnectivityApi.Errors", "requestError");
                    break;
                // Any other parsed code falls back to the generic error label.
                default:
                    connectivityApiError.Title = translator.GetLabel("Generic.Errors", "errorMessage");
                    break;
            }

            return connectivityApiError;
        }
    }
}
