/*
 * Maps sessions between entity and DTO. The entity's list of role ids becomes a JSON string in the
 * DTO and is parsed back on the reverse path. The other fields, including duration, API flags and
 * times, are copied as they are.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Contracts.DTO.Statistic;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic
{
    public class SessionBLLToDTOMapper : BaseMapper<Session, SessionDTO>
    {
        public SessionBLLToDTOMapper()
        {
        }

        public override SessionDTO Map(Session source)
        {
            var target = new SessionDTO();
            MapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(Session source, SessionDTO target)
        {
            target.Id = source.Id;
            // The entity's UserId passes through GetValueOrThrow on its way to the DTO, while
            // ReverseMapToInstance assigns the DTO's value straight back.
            target.UserId = source.UserId.GetValueOrThrow();

            // When RoleIds is null, the DTO's RoleIds keeps whatever it held before: the default
            // for a new DTO, or an earlier value when an existing DTO is refilled. For example,
            // ids 3 and 7 serialize to "[3,7]".
            if (source.RoleIds != null)
            {
                target.RoleIds = JsonConvert.SerializeObject(source.RoleIds);
            }

            target.CreationTime = source.CreationTime;
            target.Duration = source.Duration;
            target.IsApiSession = source.IsApiSession;
            target.ExtensionUsage = source.ExtensionUsage;
            target.LastApiUseTime = source.LastApiUseTime;
        }

        public override Session ReverseMap(SessionDTO source)
        {
            var target = new Session();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void ReverseMapToInstance(SessionDTO source, Session target)
        {
            target.Id = source.Id;
            target.UserId = source.UserId;

            if (source.RoleIds != null)
            {
                // The string must be a JSON array of integers that fit in Int64. A null string
                // skips this step and keeps the entity's current list, and malformed JSON makes
                // DeserializeObject throw.
                target.RoleIds = JsonConvert.DeserializeObject<List<Int64>>(source.RoleIds);
            }

            target.CreationTime = source.CreationTime;
            target.Duration = source.Duration;
            target.IsApiSession = source.IsApiSession;
            target.ExtensionUsage = source.ExtensionUsage;
            target.LastApiUseTime = source.LastApiUseTime;
        }
    }
}
