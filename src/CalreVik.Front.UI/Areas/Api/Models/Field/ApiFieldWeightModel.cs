/*
 * Adds nothing to ApiModelBase beyond a public parameterless constructor, so all of its members
 * come from the base model.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Api;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Meta.Fields;

namespace CalreVik.Front.UI.Areas.Api.Models.Field
{
    public class ApiFieldWeightModel : ApiModelBase
    {
        public ApiFieldWeightModel()
        {
        }
    }
}
