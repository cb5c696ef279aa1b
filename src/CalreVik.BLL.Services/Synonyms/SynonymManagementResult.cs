/*
 * Holds a synonym operation's outcome: its name, optional ID and result code.
 */
namespace CalreVik.BLL.Services.Synonyms
{
    public class SynonymManagementResult
    {
        public string SynonymName { get; set; }
        public long? SynonymId { get; set; }
        public SynonymManagementResultEnum SynonymManagementResultEnum { get; set; }
    }
}
