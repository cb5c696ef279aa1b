/*
 * Outcome of a state add, update or delete: status code, validation messages, and the state after
 * a successful upsert.
 */
using CalreVik.BLL.Core.Entities.Workflows;

using System.Collections.Generic;


namespace CalreVik.BLL.Services.Workflows.StatesManagement
{
    public class StatesManagementServiceResult
    {
        public State State { get; set; }

        public StatesManagementServiceResultEnum StatesManagementServiceResultEnum { get; set; }

        public IList<string> ErrorsDetails { get; set; }


    }
}
