namespace PELDEBEX.Client.Access.Proxy
{
    using System;
    using ServerCluster.Common;

    /// <summary>
    /// The server's users.
    /// </summary>
    public interface IUserDB
    {
        User Read(Guid userId);
    }
}
