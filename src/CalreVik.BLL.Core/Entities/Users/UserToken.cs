/*
 * Holds a token value issued to a user, with its usage label, usage and disable dates and creation
 * time. It has no validation rules.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Users
{
    [DebuggerDisplay("UserToken Id={Id}")]
    public class UserToken : IIdentifiable, IValidatable
    {
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "UserToken:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long UserId { get; set; }
        public string TokenValue { get; set; }
        public DateTime? DateUsage { get; set; }
        public DateTime? DateDisabled { get; set; }
        public DateTime? CreationTime { get; internal set; }
        public string Usage { get; set; }

        /// <summary>
        /// Yields nothing, so IsValid returns true for every instance. A null factory throws only
        /// when the sequence is enumerated; IsValid passes a new one, so it cannot trigger this.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            yield break;
        }
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }

    }
}
