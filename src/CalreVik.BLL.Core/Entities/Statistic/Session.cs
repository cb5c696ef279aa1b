using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Statistic
{
    /// <summary>
    /// Session object modelling. The model definition is composed of instancable classe(s) and associated features are dynamic properties.
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public class Session : IIdentifiable
    {
        public Session()
        {
        }

        #region Entity properties

        /// <summary>
        /// Primary Key (PK) that identifies the session. Generated at user connection time, and stored in the asp.net object.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// The user linked to the session.
        /// </summary>
        public long? UserId { get; set; }

        /// <summary>
        /// The list of role identifier linked to the session.
        /// </summary>
        public List<long> RoleIds { get; set; }

        /// <summary>
        /// The login date/time of the user in the application.
        /// </summary>
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// The session duration.
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Last date/time the session was used via the REST API.
        /// </summary>
        public DateTime? LastApiUseTime { get; set; }

        /// <summary>
        /// Is this session an API session, or an exploration application session.
        /// </summary>
        public bool IsApiSession { get; set; }

        /// <summary>
        /// Is access granted to the session.
        /// </summary>
        public bool ExtensionUsage { get; set; }
        #endregion

        #region Entity metadata

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public string PrintableIdentifier
        {
            get { return "Session:" + this.Id.SafeToString("null"); }
        }

        /// <summary>
        /// States that the current entity as been persisted or not yet.
        /// </summary>
        public bool IsNew
        {
            // An entity counts as new as long as no Id has been assigned. A persisted session
            // therefore always has a non-null Id.
            get { return !this.Id.HasValue; }
        }
        #endregion

        #region Validation and business rules

        /// <summary>
        /// Model validation of the element : this may be used to verify other errors before saving.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Validate is an iterator, so this check runs only when the result is enumerated.
            // Calling Validate without iterating it never throws.
            if (modelAnomalyFactory == null) throw new NullReferenceException("modelAnomalyFactory");

            // UserId is the only mandatory field. A null RoleIds list, a zero Duration or a
            // missing CreationTime produce no error.
            if (!this.UserId.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MandatoryFieldIsMissing, "UserId");
        }

        /// <summary>
        /// Check if the current entity's field set is valid : the only check is done at the entity level, and relation do not play any role in assessing the result.
        /// </summary>
        public bool IsValid()
        {
            // A fresh factory is used on each call. Any() stops at the first error, so later
            // checks are not evaluated.
            var validationFactory = new SimpleEntityModelErrorFactory();
            return (!Validate(validationFactory).Any());
        }
        #endregion
    }
}
