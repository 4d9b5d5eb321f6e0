using System;

namespace Vallavan.Graph
{
    /// <summary>
    /// A failure of a code graph service operation.
    /// </summary>
    [Serializable]
    public class CodeGraphServiceException : Exception
    {
        public CodeGraphServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
