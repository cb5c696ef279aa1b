/*
 * Declares mapping of one cartography element into a FieldValueCollection for a metadata type,
 * with nullable domain, execution and technology choice ids. The acting user is not a parameter of
 * that mapping call; it goes in through the separate void SetContext.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping;

public interface ICartographyElementMapper
{
    FieldValueCollection MapToFieldValueCollection(ICartographyElement cartographyElement, MetadataType metadataType, long? domainId, long? scheduleExecutionId, long? technologyValueListChoiceId, Field toolTechnologyField);

    void SetContext(IUserInfos actingUser);
}
