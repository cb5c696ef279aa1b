/*
 * Models a server whose repositories are a typed view over the inherited child list, filtered on
 * read and appended on write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting
{
    [DataContract]
    public class ServerElement : ReportingElementBase
    {
        [DataMember]
        public List<RepositoryElement> Repositories
        {
            get
            {
                return GetElements<RepositoryElement>().ToList();
            }
            set
            {
                AddElements(value);
            }
        }

    }
}
