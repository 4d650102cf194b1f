namespace PELDEBEX.Client.Framework.Phone.Action.EventArgs
{
    using System.Collections.Generic;
    using ServerCluster.Common;

    /// <summary>
    /// Calls to associate with an entity, for a user.
    /// </summary>
    public class AssociateEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociateEventArgs"/> class.
        /// </summary>
        public AssociateEventArgs(string module, IList<NewPhoneEventArgs> items, EntityType itemType,
                                  EntityBase entity, EntityType entityType, User user)
        {
            Module = module;
            Items = items;
            ItemType = itemType;
            Entity = entity;
            EntityType = entityType;
            User = user;
        }

        public string Module { get; private set; }

        public IList<NewPhoneEventArgs> Items { get; private set; }

        public EntityType ItemType { get; private set; }

        public EntityBase Entity { get; private set; }

        public EntityType EntityType { get; private set; }

        public User User { get; private set; }
    }
}
