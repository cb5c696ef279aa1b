/*
 * Diagram node for one metadata item, carrying its type, domain, icon, attached metadata,
 * neighbouring metadata lists, search direction and group placement. Through
 * IImpactAnalysisGroupableNode it shares GroupKey and InLogicalGroup with logical group nodes.
 */
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

public class ImpactAnalysisNodeData : ImpactAnalysisNodeBase, IImpactAnalysisGroupableNode
{
    public string Name { get; set; }

    public string MetadataTypeId { get; set; }

    public string DomainId { get; set; }

    public string Icon { get; set; }

    public string AttachedMetadata { get; set; }


    /// <summary>
    /// Neither list has an initializer, so both stay null unless they are assigned or deserialized.
    /// </summary>
    public List<string> MetadataPrevious { get; set; }

    public List<string> MetadataAfter { get; set; }

    public int SearchDirection { get; set; }

    public bool IsGroup { get; set; }

    public bool IsParentGroup { get; set; }

    public long IndexInGroup { get; set; }

    public string KeyOrderGroup { get; set; }

    public string GroupKey { get; set; }

    public bool InLogicalGroup { get; set; }

    #region Reference data

    public bool IsLimitChildGroup { get; set; }

    public string MetadataInLimitGroup { get; set; }

    public bool IsLimitChildGroupRefData { get; set; }

    public bool IsLimitChildGroupRefDataFromAssociation { get; set; }

    #endregion
}
