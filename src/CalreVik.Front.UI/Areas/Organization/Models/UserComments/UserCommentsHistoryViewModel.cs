/*
 * Carries an optional metadata id and an optional comment filter id as public fields, with no
 * behaviour.
 */
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.Extensions.Logging;
using System.ComponentModel.DataAnnotations.Schema;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsHistoryViewModel 
    {
        public long? MetadataId;
        public long? CommentFilterId;

    }
}
