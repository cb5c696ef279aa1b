/*
 * Wraps one semantic-layer object together with its source ids and its qualification. The
 * qualification is read from ObjectQualificationField in the given language before the instance's
 * field values are unloaded, so it is captured while those values are still present.
 */
using System.Collections.Generic;

using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution
{
    class SemanticLayerObjectForEngineMapping : FinalElementForEngineMapping
    {
        public string Qualification;

        public SemanticLayerObjectForEngineMapping(MetadataInstance instance, List<long> sourceIds, Field ObjectQualificationField, long currentLanguage) :base(instance, sourceIds)
        {
            Qualification = instance.FieldValues.GetActiveFieldValue(ObjectQualificationField, currentLanguage, false).Value;
            Instance.UnloadFieldValues();
        }
    }
}
