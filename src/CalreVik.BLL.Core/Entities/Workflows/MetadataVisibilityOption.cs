/*
 * Describes a workflow metadata visibility option as a parameter element. It prints as its type
 * name, its id (or "null") and its internal name, and has its own translation group key.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;


namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("MetadataVisibilityOption Id={Id}")]
    public class MetadataVisibilityOption : ParameterElementBase
    {
        public override string PrintableIdentifier
        {
            get { return "MetadataVisibilityOption:" + Id.SafeToString(forNull: "null") + " with key '" + InternalName + "'"; }
        }

        public override string TranslationGroupKey => "Entities.WorkflowMetadataVisibilityOptions";
    }
}
