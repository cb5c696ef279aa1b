/*
 * Returns the schedule agent with a given internal name, creating it on first use. When GetByName
 * finds nothing, a new record is filled with fixed login, password and URL literals and port 0,
 * then saved and returned. Otherwise the stored agent is returned as is, even if its connection
 * fields differ from those literals. A later call with the same name finds the saved agent.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleAgentSeedingOperations : IScheduleAgentSeedingOperations
    {
        private readonly IScheduleAgentsRecordRepository _agentRepository;

        public ScheduleAgentSeedingOperations(IScheduleAgentsRecordRepository agentsRecordRepository)
        {
            _agentRepository = agentsRecordRepository;
        }

        public ScheduleAgentsRecord GetOrCreateAgent(string internalName)
        {
            var agentRecord = _agentRepository.GetByName(internalName);
            if (agentRecord == null)
            {
                var newAgentRecord = new ScheduleAgentsRecord
                {
                    InternalName = internalName,
                    Login = "FakeLogin",       
                    Password = "FakePassword", 
                    Url = "http://agentBaseUrl.com:8080/", 
                    Port = 0, 
                };
                _agentRepository.Save(newAgentRecord);
                return newAgentRecord;
            }
            return agentRecord;
        }
    }
}
