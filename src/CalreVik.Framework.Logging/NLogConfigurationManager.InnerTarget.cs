using NLog.Targets;
using NLog.Targets.Wrappers;

namespace CalreVik.Framework.Logging
{
    public partial class NLogConfigurationManager
    {
        /// <summary>
        /// Follows the chain of wrapped targets down to the first target of the requested type;
        /// null when the chain holds none
        /// </summary>
        private static TTarget GetInnerTarget<TTarget>(WrapperTargetBase wrapperTarget) where TTarget : Target
        {
            Target current = wrapperTarget?.WrappedTarget;
            while (current != null)
            {
                if (current is TTarget target) return target;
                current = (current as WrapperTargetBase)?.WrappedTarget;
            }
            return null;
        }
    }
}
