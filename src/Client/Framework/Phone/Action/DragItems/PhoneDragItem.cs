namespace PELDEBEX.Client.Framework.Phone.Action.DragItems
{
    using System;
    using EventArgs;

    /// <summary>
    /// Calls dragged or copied from a module.
    /// </summary>
    [Serializable]
    public class PhoneDragItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneDragItem"/> class.
        /// </summary>
        public PhoneDragItem(string module, NewPhoneEventArgs[] items)
        {
            Module = module;
            Items = items;
        }

        public string Module { get; private set; }

        public NewPhoneEventArgs[] Items { get; private set; }
    }
}
