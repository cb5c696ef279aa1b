/*
 * Holds the descriptive details of a database link. It declares no behaviour, and none of its
 * properties carry DataMember.
 */
namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    public class DBLinkElement : CartographyElementBase
    {
        public string Owner { get; set; }
        public string UserName { get; set; }
        public string Host { get; set; }
        public DateTime CreationDate { get; set; }
        public string Instance { get; set; }
    }
}
