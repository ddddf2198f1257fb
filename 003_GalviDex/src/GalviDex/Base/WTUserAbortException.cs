namespace GalviDex.Base
{
    /// <summary>
    /// The user cancelled a dialog or an operation.
    /// </summary>
    public class WTUserAbortException : WTException
    {
        public WTUserAbortException() : base("Aborted by the user") { }

        public WTUserAbortException(string message) : base(message) { }
    }
}
