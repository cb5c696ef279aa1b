/*
 * Describes a workflow metadata operation as a parameter element with its own printable identifier
 * and the translation group key for its localized texts.
 */
using System;
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("MetadataOperation Id={Id}")]
    public class MetadataOperation : ParameterElementBase
    {
        public override string PrintableIdentifier
        {
            get { return "Action:" + Id.SafeToString(forNull: "null") + " with key '" + InternalName + "'"; }
        }

        public override string TranslationGroupKey => "Entities.WorkflowMetadataOperations";
    }
}
