namespace PELDEBEX.ServerCluster.Common
{
    using System;

    /// <summary>
    /// A business entity (client, contact, employee, phone company) with its name.
    /// </summary>
    [Serializable]
    public class EntityItem : EntityBase
    {
        public string Name { get; set; }
    }
}
