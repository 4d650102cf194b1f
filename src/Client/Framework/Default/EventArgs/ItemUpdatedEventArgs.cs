namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    using System.Collections.Generic;
    using Types;

    /// <summary>
    /// Items of which one thing changed.
    /// </summary>
    public class ItemUpdatedEventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemUpdatedEventArgs{T}"/> class.
        /// </summary>
        public ItemUpdatedEventArgs(ItemUpdatedType type, IList<T> args)
        {
            Type = type;
            Args = args;
        }

        public ItemUpdatedType Type { get; private set; }

        public IList<T> Args { get; private set; }
    }
}
