// Stand-in for the PELDEBEX server's data: what the in-memory server (StubServer) loads from its XML file.
namespace PELDEBEX.ServerCluster
{
    using System;
    using System.Collections.Generic;
    using Common;

    /// <summary>
    /// The users, calls, each user's state of the calls, entities and item relations.
    /// </summary>
    public class ServerData
    {
        public List<User> Users { get; set; } = new List<User>();

        public List<CallData> Calls { get; set; } = new List<CallData>();

        public List<ItemNew> ItemNews { get; set; } = new List<ItemNew>();

        public List<EntityItem> Entities { get; set; } = new List<EntityItem>();

        public List<ItemRelation> ItemRelations { get; set; } = new List<ItemRelation>();
    }

    /// <summary>
    /// A call with its recording.
    /// </summary>
    public class CallData : Phone.Phone
    {
        public Guid RecordingId { get; set; }
    }
}
