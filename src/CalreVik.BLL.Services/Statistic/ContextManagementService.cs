/*
 * Looks up contexts by loading every context from the context service and filtering the list in
 * memory, either by exact internal name or by the view flag.
 */
using System.Linq;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Statistic
{
    /// <summary>
    /// Service allowing the management of context
    /// </summary>
    public class ContextManagementService : IContextManagementService
    {
        private readonly IContextService _contextService;

        public ContextManagementService(IContextService contextService)
        {
            _contextService = contextService;
        }

        public Context GetContextByName(string internalName)
        {
            // Returns null when no context has this internal name. The match is an exact,
            // case-sensitive string comparison, and if several contexts share the name, the first
            // one returned wins.
            return _contextService.GetAll().FirstOrDefault(c => c.InternalName == internalName);
        }

        /// <summary>
        /// Get the contexts where IsViewContext.
        /// </summary>
        public List<Context> GetViewContexts()
        {
            return _contextService.GetAll().Where(c => c.IsViewContext).ToList();
        }
    }
}
