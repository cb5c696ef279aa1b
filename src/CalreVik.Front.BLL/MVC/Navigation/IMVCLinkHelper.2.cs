using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.Front.BLL.MVC.Navigation
{
    /// <summary>
    ///     MVC LinkHelper interface
    /// </summary>
    public interface IMVCLinkHelper
    {
        /// <summary>
        /// Get computed link based on the <paramref name="linkElement"/> values
        /// </summary>
        /// <param name="linkElement">link element</param>
        /// <returns>[relative path to root][controller]/[action]/[?parameters1=parameterValue1&...&parameter2=parameterValue2]#[hash]</returns>
        string GetLink(IMVCHyperlinkElement linkElement); 
    }
}
