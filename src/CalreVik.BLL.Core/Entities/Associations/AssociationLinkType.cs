/*
 * Defines the translatable parameter element for an association link type, relying on
 * ParameterElementBase for labels and internal fields.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Associations
{    
    [DebuggerDisplay("AssociationLinkType Id={Id}")]
    public class AssociationLinkType : ParameterElementBase
    {
        public override string PrintableIdentifier => "AssociationLinkType:" + NullableTools.SafeToString(Id, "null");

        /// <summary>
        /// Yields no errors and skips the base InternalName rule, so the inherited IsValid returns
        /// true for every instance; the null check runs only once the result is enumerated.
        /// </summary>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            yield break;
        }

        public override string TranslationGroupKey => "Entities.AssociationLinkTypes";

    }
}
