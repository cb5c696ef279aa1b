/*
 * Probes each DbSet of a context through reflection and reports the outcome as a MessageList
 * instead of throwing for individual tables. Failures on a single set become Error messages and
 * empty tables become Warnings, while anything that escapes the loop is wrapped in a
 * TechnicalException. For a context with two sets, the list holds a start message, a count
 * message, one message per set and an end message.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.DAL.Base;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Linq;

namespace CalreVik.Framework.DAL.EF6
{
    public class DBModelConsistencyChecker : IDBModelConsistencyChecker
    {
        public DBModelConsistencyChecker()
        {
        }


        public MessageList CheckModelIntegrity(DbContext context)
        {
            try
            {
                var messages = new MessageList();

                messages.Add(new ExecutionMessage(MessageLevelEnum.Information, "Beginning of DB model verification"));

                // Sets are found by property type names starting with DbSet and are sorted by
                // property name, so the report order stays the same across runs.
                var properties = context.GetType().GetProperties().Where(p => p.PropertyType.Name.StartsWith("DbSet")).OrderBy(b => b.Name).ToList();
                messages.Add(new ExecutionMessage(MessageLevelEnum.Information, "Found " + properties.Count + " different known entity types"));
                foreach (var property in properties)
                {
                    var collection = property.GetValue(context, null);
                    // The entity type is the first generic argument of the runtime set object;
                    // reading the property and its type sits outside the per-set try, so a failure
                    // there ends the whole check through the outer catch.
                    var collectionType = collection.GetType().GetGenericArguments().First();

                    try
                    {
                        if (((IQueryable<object>)collection).FirstOrDefault() != null)
                        {
                            // Non-empty sets cost two queries, FirstOrDefault and then Count.
                            var countElt = ((IQueryable<object>)collection).Count();
                            messages.Add(new ExecutionMessage(MessageLevelEnum.Information, "First record of " + collectionType.Name + " successfully loaded (total record count : " + countElt + ")"));
                        }
                        else
                        {
                            messages.Add(new ExecutionMessage(MessageLevelEnum.Warning, "No error raised while accessing " + collectionType.Name + " but the table appears to be empty"));
                        }
                    }
                    catch (Exception ex)
                    {
                        messages.Add(new ExecutionMessage(MessageLevelEnum.Error, "Error while accessing table " + collectionType.Name + " : " + ex.ToString()));
                    }
                }

                messages.Add(new ExecutionMessage(MessageLevelEnum.Information, "End of DB model verification"));

                return messages;
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToAccessDatabase, "Unable to process database integrity check", ex);
            }
        }
    }
}
