namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    using System.Collections.Generic;
    using ServerCluster.Common;

    /// <summary>
    /// The entities for the business panel to select.
    /// </summary>
    public class SelectItemsArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectItemsArgs"/> class.
        /// </summary>
        public SelectItemsArgs(EntityType entityType, IList<EntityItem> items)
        {
            EntityType = entityType;
            Items = items;
        }

        public EntityType EntityType { get; private set; }

        public IList<EntityItem> Items { get; private set; }
    }
}
