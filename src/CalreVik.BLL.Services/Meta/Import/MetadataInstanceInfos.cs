/*
 * Groups a field value collection, a composite key and association ancestry information for one
 * metadata instance.
 */
using CalreVik.BLL.Core.Collections.Fields;

namespace CalreVik.BLL.Services.Meta.Import;

public class MetadataInstanceInfos
{
    public MetadataInstanceInfos()
    {
    }

    public FieldValueCollection FieldValueCollection { get; set; }
    public string CompositeKey { get; set; }

    public AssociationInstanceInfos AssociationInstanceAncestryInfos { get; set; }
}
