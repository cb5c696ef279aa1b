/*
 * Returns the session for a user, inserting one only if none exists for that user id; the check
 * loads all sessions and filters them in memory.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using Newtonsoft.Json;
using CalreVik.Framework.DAL.Base;


namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class SessionSeedingOperations : ISessionSeedingOperations
    {
        private readonly ISessionsRecordRepository _sessionRepository;
        public SessionSeedingOperations(ISessionsRecordRepository sessionsRecordRepository)
        {
            _sessionRepository = sessionsRecordRepository;

        }
        public SessionsRecord GetOrCreateSession(long userId, List<long> roleIds)
        {
            var allSessions = _sessionRepository.GetAll();
            if (!allSessions.Any(s => s.UserId == userId))
            {
                // Role ids are stored as JSON text, e.g. a list of 3 and 7 becomes "[3,7]". An
                // existing session keeps its old RoleIds whatever list is passed.
                var session = new SessionsRecord() { UserId = userId, RoleIds = JsonConvert.SerializeObject(roleIds), CreationTime = DateTime.UtcNow, Duration = TimeSpan.FromSeconds(850) };
                _sessionRepository.Save(session);
                return session;
            }
            return allSessions.Where(s => s.UserId == userId).First();
        }
    }
}
