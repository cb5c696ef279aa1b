/*
 * Describes a workflow action category as a parameter element whose validation produces no errors,
 * so IsValid returns true whenever validation runs to completion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("ActionCategory Id={Id}")]
    public class ActionCategory : ParameterElementBase
    {
        /// <summary>
        /// Because this is an iterator, the null check runs only when the returned sequence is
        /// first enumerated, not at the call itself; a null factory then throws
        /// NullReferenceException.
        /// </summary>
        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }

        /// <summary>
        /// Builds a fresh SimpleEntityModelErrorFactory and checks whether Validate yields
        /// anything; with the empty Validate above, this returns true.
        /// </summary>
        public override bool IsValid()
        {
            IEntityModelErrorFactory entityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(entityModelErrorFactory).Any();
        }
        
        public override string PrintableIdentifier
        {
            get { return "Action:" + Id.SafeToString(forNull: "null") + " with key '" + InternalName + "'"; }
        }

        public override string TranslationGroupKey => "Entities.WorkflowActionCategories";
    }
}
