/*
 * Declares a parameter element with a nullable id, internal name and internal description.
 */
namespace CalreVik.BLL.Services.Abstractions
{
    public interface IParameterElementModel
    {
        long? Id { get; set; }
        string InternalName { get; set; }
        string InternalDescription { get; set; }
    }
}
