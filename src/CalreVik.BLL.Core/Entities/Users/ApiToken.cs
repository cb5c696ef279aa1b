/*
 * Describes an API token owned by a user, with a name, an action type, creation and expiry dates
 * and a revocation flag. It validates the required fields and the length-limited ones.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Users
{
    [DebuggerDisplay("ApiToken Id={Id}")]
    public class ApiToken : IIdentifiable, IValidatable
    {
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "ApiToken:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long UserId { get; set; }
        public string TokenName { get; set; }
        public ApiAction Type { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public DateTime? CreationDate { get; set; }
        public bool Revoked { get; set; }
        public bool IsExpired
        {
            get
            {
                // Comparing with a null ExpirationDate is false under lifted operators, so a token
                // with no expiry date is not expired. Revoked plays no part here.
                return (DateTime.UtcNow > ExpirationDate);
            }
        }
        public bool ExtensionUsage { get; set; }
        /// <summary>
        /// A null name, a missing CreationDate, a name over 20 characters or a Type name over 5
        /// characters each yield an error, so IsValid returns false for them.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Thrown on the first enumeration rather than at call time, because Validate is an
            // iterator.
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            if (TokenName == null)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(TokenName));
            if (!CreationDate.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(CreationDate));
            if (TokenName != null && TokenName.Length > 20)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.LenghtExceeded, nameof(TokenName));
            // Measures the length of the enum member's name, not its numeric value. A four-letter
            // name passes and a six-letter one fails. An undefined numeric value prints as digits
            // and is measured the same way.
            if (Type.ToString().Length > 5)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.LenghtExceeded, nameof(Type));
        }
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            // Any() stops at the first error, so the later checks are skipped once one fails.
            return !(Validate(factory).Any());
        }
    }
}
