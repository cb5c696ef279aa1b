/*
 * Extends the parameter element service with domain lookups.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IDomainService : IParameterElementService<Domain>
    {
        /// <summary>
        /// Null when no cached domain is flagged common.
        /// </summary>
        Domain GetCommonDomain();
        Domain GetByName(string domainName);
    }

}
