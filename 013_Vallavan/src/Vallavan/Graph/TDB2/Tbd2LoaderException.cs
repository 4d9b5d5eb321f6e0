using System;

namespace Vallavan.Graph.TDB2
{
    /// <summary>
    /// A failure of the triple loader: a missing or empty import folder, or a loader run that did
    /// not finish.
    /// </summary>
    [Serializable]
    public sealed class Tbd2LoaderException : Exception
    {
        public Tbd2LoaderException(string message) : base(message)
        {
        }
    }
}
