/*
 * Holds a metadata creation origin's id, label and description for display in workflow screens.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Administration.Models.Workflows
{
    public class OriginViewModel
    {

        public long? Id { get; set; }
        public string Label { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Being internal, Load can only be called from code inside this assembly.
        /// </summary>
        internal void Load(MetadataCreationOrigin metadataCreationOrigin)
        {
            Id = metadataCreationOrigin.Id;
            Label = metadataCreationOrigin.GetLabel();
            Description = metadataCreationOrigin.GetDescription();
        }
    }
}
