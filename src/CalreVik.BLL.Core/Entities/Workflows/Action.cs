/*
 * Describes a workflow action as a parameter element that records the id of the action category it
 * belongs to and supplies its own printable identifier and translation group key.
 */
using System;
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("Action Id={Id}")]
    public class Action : ParameterElementBase
    {
        public long ActionCategoryId { get; set; }

        public override string PrintableIdentifier
        {
            get { return "Action:" + Id.SafeToString(forNull: "null") + " with key '" + InternalName + "'"; }
        }

        public override string TranslationGroupKey => "Entities.WorkflowActions";
    }
}
