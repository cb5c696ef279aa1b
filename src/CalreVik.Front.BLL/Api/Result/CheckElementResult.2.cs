/*
 * Base result for element checks, made of an HTTP status code and a message list that the
 * constructor starts as an empty list.
 */
using System.Collections.Generic;
using System.Net;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckElementResult
    {
        public HttpStatusCode CodeResponse { get; set; }
        public List<string> Messages { get; set; }

        public CheckElementResult()
        {
            Messages = new List<string>();
        }
    }
}
