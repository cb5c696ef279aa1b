/*
 * Declares a single Save taking a help id, the complement text and a nullable complement id.
 */
namespace CalreVik.BLL.Services.Help
{
    public interface IHelpManagementService
    {
        HelpManagementResult Save(long helpId, string helpComplementText, long? helpComplementId);
    }
}
