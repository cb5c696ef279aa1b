/*
 * Thrown by ValidateEntries when data-annotation checks fail, and carries one
 * EntityValidationResult per invalid entity. Its Message is rebuilt on every read from those
 * results: two blank lines, then for each entity a header with its full type name and state. Under
 * each header comes one line per failed rule, with the property names, their current values and
 * the error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace CalreVik.Framework.DAL.EF6
{
    [Serializable]
    public class FormattedDbEntityValidationException : Exception
    {
        private readonly IEnumerable<EntityValidationResult> _entitiesValidationResults;

        public FormattedDbEntityValidationException(IEnumerable<EntityValidationResult> entitiesValidationResults)
        {
            _entitiesValidationResults = entitiesValidationResults;
        }

        protected FormattedDbEntityValidationException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) { }

        /// <summary>
        /// For an entity whose Name is empty and fails a Required rule, the line reads -- Property:
        /// "Name", Value: "", Error: followed by the rule's message in quotes.
        /// </summary>
        public override string Message
        {
            get
            {
                var msgBuilder = new StringBuilder();

                msgBuilder.AppendLine();
                msgBuilder.AppendLine();

                foreach (var entityValidationResult in _entitiesValidationResults)
                {
                    msgBuilder.AppendLine(string.Format("- Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationResult.EntityEntry.Entity.GetType().FullName, entityValidationResult.EntityEntry.State));

                    foreach (var validationResult in entityValidationResult.ValidationResults)
                    {
                        // Results that name several members, such as cross-property rules, list
                        // all names and their values joined by commas on one line.
                        if (validationResult.MemberNames.Count() > 1)
                        {
                            var memberNames = validationResult.MemberNames;
                            // Values come from the entry's CurrentValues at the moment Message is
                            // read, not from when the exception was thrown.
                            var memberValues = memberNames.Select(m => entityValidationResult.EntityEntry.CurrentValues.GetValue<object>(m));
                            msgBuilder.AppendLine(string.Format("-- Properties: \"{0}\", Values: \"{1}\", Error: \"{2}\"",
                                string.Join(", ", memberNames), string.Join(", ", memberValues), validationResult.ErrorMessage));
                        }
                        else
                        {
                            // A result with no member names gives a null name here, and no value
                            // is looked up for it.
                            var propertyName = validationResult.MemberNames.FirstOrDefault();
                            var propertyValue = propertyName != null ? entityValidationResult.EntityEntry.CurrentValues.GetValue<object>(propertyName) : null;
                            msgBuilder.AppendLine(string.Format("-- Property: \"{0}\", Value: \"{1}\", Error: \"{2}\"", propertyName, propertyValue, validationResult.ErrorMessage));
                        }
                    }
                }

                msgBuilder.AppendLine();

                return msgBuilder.ToString();
            }
        }
    }
}
