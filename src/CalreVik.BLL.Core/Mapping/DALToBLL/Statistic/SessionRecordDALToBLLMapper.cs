/*
 * Converts session records into Session entities and back. Role ids are kept in the record as a
 * JSON array string. ReverseMapToInstance also writes defaults back into the source entity: a
 * missing creation time becomes the current UTC time. For API sessions the same happens to a
 * missing last-use time, and the stored duration is derived from these two times.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Statistic
{
    /// <summary>
    /// Mapper for Sessions
    /// </summary>
    public class SessionRecordDALToBLLMapper : BaseMapper<SessionsRecord, Session>
    {
        /// <inheritdoc />
        public override Session Map(SessionsRecord source)
        {
            Session instance = new Session();
            MapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override SessionsRecord ReverseMap(Session source)
        {
            SessionsRecord instance = new SessionsRecord();
            ReverseMapToInstance(source, instance);
            return instance;
        }

        /// <inheritdoc />
        public override void MapToInstance(SessionsRecord source, Session target)
        {
            target.Id = source.SessionId;
            target.UserId = source.UserId;
            
            // A null string leaves target.RoleIds as it was. A value such as "[1,2]" becomes the
            // list 1, 2.
            if (source.RoleIds != null)
            {
                target.RoleIds = JsonConvert.DeserializeObject<List<long>>(source.RoleIds);
            }
            
            target.Duration = source.Duration;
            target.CreationTime = source.CreationTime;
            target.IsApiSession = source.IsApiSession;
            target.ExtensionUsage = source.ExtensionUsage;
            target.LastApiUseTime = source.LastApiUseTime;
        }

        /// <inheritdoc />
        public override void ReverseMapToInstance(Session source, SessionsRecord target)
        {
            if (source.Id != null)
            {
                target.SessionId = source.Id.Value;
            }
            
            target.UserId = source.UserId.GetValueOrThrow();

            if (source.RoleIds != null)
            {
                target.RoleIds = JsonConvert.SerializeObject(source.RoleIds);
            }

            // The chained assignment sets both the record and the entity, so the caller's entity
            // also carries the defaulted time. It must run before the Duration calculation below,
            // which reads CreationTime.Value.
            source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
            target.IsApiSession = source.IsApiSession;
            target.ExtensionUsage = source.ExtensionUsage;

            if (source.IsApiSession)
            {
                target.LastApiUseTime = source.LastApiUseTime = source.LastApiUseTime ?? DateTime.UtcNow;
                // For example, a session created at 10:00 and last used at 10:45 gets a Duration
                // of 45 minutes. For API sessions the entity's own Duration value is ignored.
                target.Duration = source.LastApiUseTime.Value.Subtract(source.CreationTime.Value);
            }
            else
            {
                // Non-API sessions keep the Duration already held on the entity.
                target.Duration = source.Duration;
            }
        }
    }
}
