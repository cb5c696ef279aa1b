/*
 * Base for key constraints whose column list lives in the element collection kept by
 * CartographyElementBase.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;

public abstract class ConstraintElementBase : CartographyElementBase
{

    [DataMember]
    public List<ColumnElement> Columns
    {
        // ToList builds a new list on every read, so adding to the returned list leaves the
        // element unchanged.
        get => GetElements<ColumnElement>().ToList();
        set => AddElements(value);
    }
}
