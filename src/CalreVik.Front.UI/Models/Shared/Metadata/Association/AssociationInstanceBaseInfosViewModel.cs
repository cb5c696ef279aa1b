/*
 * Base for association instance view models. It holds the instance id, definition id and labels.
 * Derived Load methods call InnerLoad to fill them.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Association;

public abstract class AssociationInstanceBaseInfosViewModel
{
    public long? Id { get; set; }
    /// <summary>
    /// IsNew is true while the instance has no Id.
    /// </summary>
    public bool IsNew => !Id.HasValue;
    public long? AssociationDefinitionId { get; set; }
    public string AssociationDefinitionLabel { get; set; }
    
    public string MainLabel { get; set; }

    /// <summary>
    /// The instance's AssociationDefinition must be loaded, because its label is read here.
    /// </summary>
    protected virtual void InnerLoad(AssociationInstance associationInstance)
    {
        Id = associationInstance.Id;
        AssociationDefinitionId = associationInstance.AssociationDefinitionId;
        AssociationDefinitionLabel = associationInstance.AssociationDefinition.GetLabel();
        MainLabel = associationInstance.GetMainLabel();
    }
}
