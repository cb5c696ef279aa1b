/*
 * Result of checking a domain, carrying the found domain and its id alongside the base status and
 * messages.
 */
using CalreVik.BLL.Core.Entities.Domains;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckDomainResult : CheckElementResult
    {
        public Domain Domain { get; set; }
        public long? DomainId { get; set; }
        
        public CheckDomainResult()
        {
            Messages = new ();
        }
    }
}
