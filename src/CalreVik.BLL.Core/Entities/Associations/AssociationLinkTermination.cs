/*
 * Defines a translatable parameter element for an association link termination, tied to a link
 * type and carrying picture and style keys. It takes label lookup and internal-name handling from
 * ParameterElementBase and supplies its own identifier, translation key and validation.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Constants.Security;
using CalreVik.Contracts.DTO;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Associations
{
    [DebuggerDisplay("AssociationLinkTermination Id={Id}")]
    public class AssociationLinkTermination : ParameterElementBase, IIdentifiable, IValidatable
    {
        /// <summary>
        /// For Id 5 this yields "AssociationLinkTermination:5"; when Id has no value, "null" is
        /// passed as the fallback text.
        /// </summary>
        public override string PrintableIdentifier => "AssociationLinkTermination:" + NullableTools.SafeToString(Id, "null");
        public long? AssociationLinkTypeId { get; set; }
        public string PictureKey { get; set; }
        public string StyleKey { get; set; }

        /// <summary>
        /// Replaces the base rules instead of extending them, so InternalName is not checked and
        /// only a missing AssociationLinkTypeId yields a RequiredValue error. Because this is an
        /// iterator, the null-factory throw happens on first enumeration, not at the call.
        /// </summary>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            if(!this.AssociationLinkTypeId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredValue, nameof(AssociationLinkTypeId));
            }

        }

        public override string TranslationGroupKey => "Entities.AssociationLinkTerminations";
    }
}
