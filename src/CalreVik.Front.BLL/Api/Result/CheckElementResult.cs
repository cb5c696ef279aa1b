/*
 * Base result of an element check: an HTTP status code plus a list of messages, which the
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
            Messages = new ();
        }
    }
}
