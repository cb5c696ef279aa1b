/*
 * Base class for subclasses that call REST endpoints synchronously through one HttpClient per
 * instance, with the timeout taken from configuration. Each GET comes as a pair: a core method
 * returns the payload along with the reason phrase or status code, and a thin wrapper keeps only
 * the payload. The stream getter and PostDataStringAndStatusApiRest return null on a non-2xx
 * status. The string getters, the paginated getter and the header-returning POST throw instead.
 * Every call blocks on the task's Result.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using CalreVik.Connectivity.Core.DependencyInjection;
using CalreVik.Connectivity.Core.Service;

namespace CalreVik.Connectivity.Core.Connection
{
    public abstract class ApiRestDiscoveryService
    {
        /// <summary>
        /// This field is not readonly, so subclasses can replace it. Default-header changes made
        /// through it, such as the Clear in the header-returning POST, apply to every later
        /// request.
        /// </summary>
        protected HttpClient HttpClient;
        
        protected readonly ILogger Logger;

        protected ApiRestDiscoveryService(ILogger logger)
        {
            Logger = logger;
            
            // The timeout is 100000 ms when TimeoutHttpConnectivityInMs is unset. A longer request
            // is cancelled, and through Result the cancellation surfaces as an AggregateException.
            HttpClient = new HttpClient
            {
                Timeout = TimeSpan.FromMilliseconds(ConfigurationParameter.GetTimeoutHttpConnectivity()),
            };
        }

        /// <summary>
        /// A 2xx status returns the open response stream. Any other status is only logged and
        /// yields a null stream, so callers must check Item1 before reading.
        /// </summary>
        protected (Stream, string) GetDataStreamAndReasonPhraseApiRest(string serviceUrl)
        {
            Logger.Debug("Retrieving data from api base url " + serviceUrl);

            var httpResult = HttpClient.GetAsync(serviceUrl).Result;

            Logger.Debug("Response code received: " + httpResult.StatusCode.ToString());
            
            if (httpResult.IsSuccessStatusCode)
            {
                return (httpResult.Content.ReadAsStreamAsync().Result, httpResult.ReasonPhrase);
            }
            Logger.Debug($"The export api response differs from succes it was {httpResult.StatusCode}");
            Logger.Debug("The returned reason phrase from the export API is " + httpResult.ReasonPhrase);
            Logger.Debug($"The returned content from the export API is {httpResult.Content}");

            return (null, httpResult.ReasonPhrase);
        }
        
        protected Stream GetDataStreamApiRest(string serviceUrl)
        {
            return GetDataStreamAndReasonPhraseApiRest(serviceUrl).Item1;
        }
        
        /// <summary>
        /// A "?" is put in front of additionalFilter, so the filter must leave it out. For example,
        /// "/items" with "type=a" requests "/items?type=a". A null serviceUrl becomes the empty
        /// string.
        /// </summary>
        protected (string Result, HttpStatusCode HttpStatusCode) GetDataStringAndStatusApiRest(string serviceUrl, string additionalFilter = "")
        {
            Logger.Debug("Retrieving data from api base url " + serviceUrl);
            
            var url = serviceUrl ?? "";
            if(!string.IsNullOrEmpty(additionalFilter))
            {
                url += "?" + additionalFilter;
            }
            
            var httpResult = HttpClient.GetAsync(url).Result;

            Logger.Debug("Response code received: " + httpResult.StatusCode.ToString());
            if (httpResult.IsSuccessStatusCode)
            {
                return (httpResult.Content.ReadAsStringAsync().Result, httpResult.StatusCode);
            }
            
            // The failure body goes into the exception message. When the body is blank, the
            // response headers are used so the message still carries some detail.
            var content = httpResult.Content.ReadAsStringAsync().Result;
            if (string.IsNullOrWhiteSpace(content))
            {
                content = httpResult.Headers.ToString();
            }
                
            throw new Exception($"Failed to get data: {httpResult.StatusCode} {content}");
        }
        
        protected string GetDataStringApiRest(string serviceUrl, string additionalFilter = "")
        {
            return GetDataStringAndStatusApiRest(serviceUrl, additionalFilter).Item1;
        }

        /// <summary>
        /// This is a lazy iterator: nothing runs, not even the first log line, until enumeration
        /// starts. additionalFilter is appended right after the offset value with no separator, so
        /// it must begin with "&amp;".
        /// </summary>
        protected IEnumerable<string> GetDataStringApiRestWithPagination(string serviceUrl, int limit = 100, int offset = 0, string additionalFilter = "")
        {
            Logger.Debug("Retrieving data from api base url " + serviceUrl);

            bool notEndOfResult = true;
            while (notEndOfResult)
            {
                var url = $"{serviceUrl}?limit={limit}&offset={offset}{additionalFilter}";
                var httpResult = HttpClient.GetAsync(url).Result;

                Logger.Debug("Response code received: " + httpResult.StatusCode.ToString());
                if (httpResult.IsSuccessStatusCode)
                {
                    var result = httpResult.Content.ReadAsStringAsync().Result;
                    yield return result;
                    // This runs only after the caller has taken the page, and it stops once a page
                    // holds fewer than limit items. With limit 100 and 237 records, the offsets
                    // are 0, 100 and 200, and the page of 37 ends the loop. Exactly 200 records
                    // cost a third request that returns an empty array. The body must be a JSON
                    // array at its root.
                    notEndOfResult = JsonDocument.Parse(result).RootElement.GetArrayLength() == limit;
                    offset += limit;
                }
                else
                {
                    var content = httpResult.Content.ReadAsStringAsync().Result;
                    throw new Exception($"Failed to get data: {httpResult.StatusCode} {content}");
                }
            }
        }

        protected Dictionary<string, IEnumerable<string>> PostDataStringApiRestReturnHeaderValue(string serviceUrl, string jsonContent)
        {
            var responseHeadersDataDictionary = new Dictionary<string, IEnumerable<string>>();

            
            Logger.Debug("Sending POST request to api base url " + serviceUrl);
            
            // This removes every default header, including an Authorization set earlier, for this
            // and all later requests on the client.
            HttpClient.DefaultRequestHeaders.Clear();
            HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            var httpResult = HttpClient.PostAsync(serviceUrl, content).Result;

            Logger.Debug("Response code received: " + httpResult.StatusCode.ToString());
            if (httpResult.IsSuccessStatusCode)
            {
                // Only response headers are copied. Content headers such as Content-Type stay on
                // httpResult.Content.Headers.
                foreach (var kvp in httpResult.Headers)
                {
                    responseHeadersDataDictionary.Add(kvp.Key, kvp.Value);
                }
            }
            else
            {
                throw new Exception($"Failed to post data:{httpResult.StatusCode} {httpResult.ReasonPhrase}");
            }

            return responseHeadersDataDictionary;
        }
        
        protected (string Result, HttpStatusCode HttpStatusCode) PostDataStringAndStatusApiRest(string serviceUrl, string jsonContent)
        {
            Logger.Debug("Sending POST request to api base url " + serviceUrl);

            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            var httpResult = HttpClient.PostAsync(serviceUrl, content).Result;

            Logger.Debug("Response code received: " + httpResult.StatusCode.ToString());
            if (httpResult.IsSuccessStatusCode)
            {
                return (httpResult.Content.ReadAsStringAsync().Result, httpResult.StatusCode);
            }

            return (null, httpResult.StatusCode);
        }

        protected string PostDataStringApiRest(string serviceUrl, string jsonContent)
        {
            var result = PostDataStringAndStatusApiRest(serviceUrl, jsonContent);
            // A 2xx response with an empty body also ends in the exception.
            if (!string.IsNullOrEmpty(result.Item1))
            {
                return result.Item1;
            }

            throw new Exception($"Failed to post data: {result.Item2}");
        }
    }
}
