/*
 * Carries a transition operation's outcome: the status value, the saved transition after a
 * successful upsert, and validation error messages.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Workflows;

namespace CalreVik.BLL.Services.Workflows.TransitionsManagement
{
    public class TransitionsManagementServiceResult
    {
        public Transition Transition { get; set; }

        public TransitionsManagementServiceResultEnum TransitionsManagementServiceResultEnum { get; set; }

        public IList<string> ErrorsDetails { get; set; }
    }
}
