using System;

namespace TELTETEC
{
    /// <summary>
    /// Thrown when the user cancels a step; caught to leave the option quietly.
    /// </summary>
    public class WDCancelException : Exception
    {
        public WDCancelException() : base("Cancelled.") { }
    }
}
