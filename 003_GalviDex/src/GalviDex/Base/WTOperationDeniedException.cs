namespace GalviDex.Base
{
    /// <summary>
    /// An operation on an item was refused; Item names the item (a file name, say).
    /// </summary>
    public class WTOperationDeniedException : WTException
    {
        public string Item { get; private set; }

        public WTOperationDeniedException(string message, string item) : base(message)
        {
            Item = item;
        }
    }
}
