namespace PELDEBEX.ServerCluster.Common
{
    using System;

    /// <summary>
    /// Relates an entity (left) to an item (right).
    /// </summary>
    [Serializable]
    public class ItemRelation
    {
        public EntityType LeftType { get; set; }

        public Guid LeftId { get; set; }

        public ItemType RightType { get; set; }

        public Guid RightId { get; set; }
    }
}
