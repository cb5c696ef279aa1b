/*
 * Contract for a setting tied to a definition. Its value can be read as text or as a nullable
 * struct of a chosen type, and compared with an object or a string.
 */
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using System;

namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    public interface ISetting : IIdentifiable
    {
        ISettingDefinition SettingDefinition { get; }

        DateTime? CreationTime { get; }

        long? SettingDefinitionId { get; set; }

        string SettingKey { get; }

        string GetStringValue();

        TOut? GetValueAs<TOut>() where TOut : struct;

        bool CompareValue(object referenceValue);

        bool CompareStringValue(string valueToCompare);
    }
}
