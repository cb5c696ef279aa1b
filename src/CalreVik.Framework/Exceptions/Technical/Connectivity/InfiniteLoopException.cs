/*
 * Reports a detected infinite loop in the named method under the InfiniteLoopError code. It
 * derives directly from TechnicalException and has no ScheduleTechnology.
 */
namespace CalreVik.Framework.Exceptions.Technical.Connectivity;

public class InfiniteLoopException : TechnicalException
{
    /// <summary>
    /// A call that passes only methodName binds to this overload, because C# prefers a candidate
    /// that needs no default argument.
    /// </summary>
    public InfiniteLoopException(string methodName) : base(
        TechnicalExceptionCodesEnum.InfiniteLoopError,
        $"An infinite loop was detected during execution of  {methodName}")
    {
        
    }
    
    public InfiniteLoopException(string methodName, Exception? innerException = null) : base(
        TechnicalExceptionCodesEnum.InfiniteLoopError,
        $"An infinite loop was detected during execution of  {methodName}", innerException)
    {
        
    }
}
