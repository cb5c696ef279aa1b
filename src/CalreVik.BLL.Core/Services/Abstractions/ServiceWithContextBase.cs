
/*
 * Base for services that need a context set before use: derived classes set IsContextSet and call
 * CheckContextInitialization before using it.
 */
namespace CalreVik.BLL.Core.Services.Abstractions
{
    public abstract class ServiceWithContextBase
    {
        protected bool IsContextSet { get; set; }

        protected void CheckContextInitialization()
        {
            if (!IsContextSet)
            {
                // Throws ArgumentNullException with parameter name "Context" when no context has
                // been set yet.
                throw new ArgumentNullException("Context", " Call SetContext method to be done");
            }
        }
    }
}
