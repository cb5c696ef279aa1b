/*
 * Holds a database entry as four string properties: id, technology, server name and name.
 */
namespace CalreVik.Front.UI.Areas.Import.Models.Import
{
    public class DatabaseIntermediaire
    {
        public string Id { get; set; }
        public string Technology { get; set; }
        public string ServerName { get; set; }
        public string Name { get; set; }
    }
}
