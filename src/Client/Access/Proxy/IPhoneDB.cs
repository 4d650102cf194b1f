namespace PELDEBEX.Client.Access.Proxy
{
    using System;
    using System.Collections.Generic;
    using ServerCluster.Common;
    using ServerCluster.Phone;

    /// <summary>
    /// The server's calls.
    /// </summary>
    public interface IPhoneDB
    {
        /// <summary>
        /// Reads the user's calls whose state changed since the timestamp.
        /// </summary>
        IList<PhoneUser> ReadAll(Guid userId, DateTime fromTimestamp);

        /// <summary>
        /// Stores the user's state of the call and returns the call as it stands now.
        /// </summary>
        Phone Update(Phone phone, ItemNew itemNew);
    }
}
