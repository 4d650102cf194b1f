namespace PELDEBEX.Client.Access.Cache.Shared
{
    using Proxy;
    using ServerCluster.Common;
    using Global = PELDEBEX.Client.Global.Global;

    /// <summary>
    /// The users as the client reads them.
    /// </summary>
    public static class UserDB
    {
        /// <summary>
        /// Reads the logged-in user.
        /// </summary>
        public static User CurrentUser()
        {
            return ServerProvider.Server.UserDB.Read(Global.LoginUserId);
        }
    }
}
