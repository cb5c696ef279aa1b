/*
 * A parameter element with a settable flag that marks it as common.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

namespace CalreVik.BLL.Core.Entities.Domains
{
    public interface IDomain : IParameterElement
    {
        bool IsCommon { get; set; }
    }
}
