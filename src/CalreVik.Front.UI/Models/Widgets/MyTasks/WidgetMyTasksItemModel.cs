/*
 * Widget entry for a task on a metadata instance: after the shared label and domain load, it keeps
 * the task label and wraps the deadline, converted to the user's time zone, in an ExpirationDate.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.CustomType;

namespace CalreVik.Front.UI.Models.Widgets.MyTasks
{
	public class WidgetMyTasksItemModel : Abstractions.MetadataForWidgetViewModel
	{
		public void InnerLoad(MetadataInstance metadataInstance,
			Task task,
			IFieldValueEvaluator fieldValueEvaluator)
		{
			base.InnerLoad(metadataInstance, fieldValueEvaluator);
			TaskLabel = task.GetLabel();

			ExpirationDate = new ExpirationDate(DataTypeConversionManager.ConvertToTimeZoneUser(task.DeadLine).Value);
		}

		public string TaskLabel { get; set; }

		public ExpirationDate ExpirationDate { get; set; }
	}
}
