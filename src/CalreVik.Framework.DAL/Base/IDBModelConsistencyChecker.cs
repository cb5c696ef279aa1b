/*
 * Contract that checks a DbContext's model integrity and reports the results as a message list.
 */
using CalreVik.Framework.ExecutionMessages;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.Framework.DAL.Base
{
    public interface IDBModelConsistencyChecker
    {
        MessageList CheckModelIntegrity(DbContext context);
    }
}
