namespace PELDEBEX.ServerCluster.Common
{
    using System;

    /// <summary>
    /// Names one business entity by its type and id.
    /// </summary>
    [Serializable]
    public class EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityBase"/> class.
        /// </summary>
        public EntityBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityBase"/> class.
        /// </summary>
        public EntityBase(EntityType entityType, Guid id)
        {
            EntityType = entityType;
            Id = id;
        }

        public EntityType EntityType { get; set; }

        public Guid Id { get; set; }
    }
}
