namespace PELDEBEX.Client.Framework.Business
{
    using Access.Cache.Shared;
    using ServerCluster.Common;

    /// <summary>
    /// The permissions of the logged-in user.
    /// </summary>
    public static class Administration
    {
        /// <summary>
        /// Determines whether the logged-in user holds the permission.
        /// </summary>
        public static bool IsAllowed(Permission permission)
        {
            return UserDB.CurrentUser().Permissions.Contains(permission);
        }
    }
}
