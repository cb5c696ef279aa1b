/*
 * Copies a task state entity into a flat view model: internal name and description, localized
 * label and description, start and final flags, display color and order.
 * MetadataTaskActionViewModel uses it to list the possible next states.
 */
using CalreVik.BLL.Core.Entities.Tasks;

namespace CalreVik.Front.UI.Areas.Common.Models.Tasks
{
    public class TaskStateViewModel
    {
        public TaskStateViewModel() { }

        public long? Id { get; set; }
        public string DisplayColor { get; set; }
        public int? DisplayOrder { get; set; }

        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        /// <summary>
        /// Both flags are nullable and copied as is, so an unset value stays null instead of
        /// becoming false.
        /// </summary>
        public bool? IsStart { get; set; }
        public bool? IsFinal { get; set; }

        public string NameLabel { get; set; }
        public string DescriptionLabel { get; set; }

        public void Load(TaskState taskState)
        {
            Id = taskState.Id;
            InternalName = taskState.InternalName;
            NameLabel = taskState.GetLabel();
            InternalDescription = taskState.InternalDescription;
            DescriptionLabel = taskState.GetDescription();
            IsStart = taskState.IsStart;
            IsFinal = taskState.IsFinal;
            DisplayColor = taskState.DisplayColor;
            DisplayOrder = taskState.DisplayOrder;
        }

    }
}
