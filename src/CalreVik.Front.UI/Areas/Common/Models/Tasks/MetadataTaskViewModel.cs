/*
 * Groups the task view models of one metadata item with a flag for whether the user may create and
 * assign tasks. The constructor starts the list empty. Its entries are MetadataTaskActionViewModel
 * instances, which get their data from LoadMetadataTask.
 */
using Kendo.Mvc;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.Tasks
{
    public class MetadataTaskViewModel
    {
        public MetadataTaskViewModel()
        {
            MetadataTaskActionViewModels = new List<MetadataTaskActionViewModel>();
        }

        /// <summary>
        /// Id of the metadata item that the listed tasks belong to.
        /// </summary>
        public long MetadataId { get; set; }

        public bool UserCanCreateAndAssignTasks { get; set; }

        public List<MetadataTaskActionViewModel> MetadataTaskActionViewModels { get; set; }




    }
}
