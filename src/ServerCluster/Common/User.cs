namespace PELDEBEX.ServerCluster.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A user of the client with the permissions granted.
    /// </summary>
    [Serializable]
    public class User
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<Permission> Permissions { get; set; } = new List<Permission>();
    }
}
