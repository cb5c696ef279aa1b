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
    /// <summary>
    /// API token belonging to a user.
    /// </summary>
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
                // When ExpirationDate is null the lifted comparison is false, so a token without
                // an expiry never counts as expired.
                return (DateTime.UtcNow > ExpirationDate);
            }
        }
        public bool ExtensionUsage { get; set; }
        /// <summary>
        /// Validation throws instead of yielding errors. A null name, a missing CreationDate, a
        /// name over 20 characters or a Type name over 5 characters each raise an exception,
        /// including when it is called from IsValid.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            if (TokenName == null)
                throw new NullReferenceException("TokenName");
            if (!CreationDate.HasValue)
                throw new NullReferenceException("CreationDate");
            if (TokenName.Length > 20)
                throw new OverflowException("TokenName");
            if (Type.ToString().Length > 5)
                throw new OverflowException("Type");

            yield break;
        }
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }
    }
}
