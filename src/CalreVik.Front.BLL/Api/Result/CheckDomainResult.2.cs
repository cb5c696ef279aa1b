/*
 * Result of checking a domain, pairing the resolved domain and its nullable id with the inherited
 * status code and messages.
 */
using CalreVik.BLL.Core.Entities.Domains;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckDomainResult : CheckElementResult
    {
        public Domain Domain { get; set; }
        public long? DomainId { get; set; }

        public CheckDomainResult()
        {
            Messages = new List<string>();
        }
    }
}
