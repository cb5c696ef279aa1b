/*
 * Stores a user's grid parameters as a string for one metadata type and language, optionally per
 * domain. It reports an error when that string is missing.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Users
{
    [DebuggerDisplay("UserGridOption Id={Id}")]
    public class UserGridOption : IIdentifiable, IValidatable
    {
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "UserGridOption:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long MetadataTypeId { get; set; }
        public long? DomainId { get; set; }
        public long LanguageId { get; set; }
        public long UserId { get; set; }
        public string Parameters { get; set; }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            // Uses IsNullOrEmpty, not whitespace: null or "" yields an Invalid error, while "  "
            // passes. The factory null check above only runs once the iterator is enumerated.
            if (string.IsNullOrEmpty(Parameters))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Invalid, "Parameters");
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }
    }
}
