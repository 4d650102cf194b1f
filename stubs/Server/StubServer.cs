// Stand-in for the PELDEBEX server: an in-memory server behind IClientImpl and its DB interfaces, loaded from
// an XML data file (ServerData; simple values are attributes). It keeps every change for the run.
namespace PELDEBEX.ServerCluster
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;
    using Client.Access.Proxy;
    using Common;
    using Phone;

    /// <summary>
    /// The server, with the data of its file.
    /// </summary>
    public class StubServer : IClientImpl, IPhoneDB, IItemRelationDB, IItemNewDB, IUserDB, ICommonDB
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StubServer"/> class from the data file.
        /// </summary>
        public StubServer(string dataFile)
        {
            var overrides = new XmlAttributeOverrides();
            foreach (var type in new[] { typeof(User), typeof(Phone.Phone), typeof(CallData), typeof(ItemNew), typeof(EntityBase), typeof(EntityItem), typeof(ItemRelation) })
                foreach (var property in type.GetProperties().Where(p => p.DeclaringType == type && !p.PropertyType.IsGenericType))
                    overrides.Add(type, property.Name, new XmlAttributes { XmlAttribute = new XmlAttributeAttribute() });
            using (var stream = File.OpenRead(dataFile))
                Data = (ServerData)new XmlSerializer(typeof(ServerData), overrides).Deserialize(stream);
        }

        /// <summary>
        /// Gets the data the server holds now.
        /// </summary>
        public ServerData Data { get; private set; }

        public IPhoneDB PhoneDB { get { return this; } }

        public IItemRelationDB ItemRelationDB { get { return this; } }

        public IItemNewDB ItemNewDB { get { return this; } }

        public IUserDB UserDB { get { return this; } }

        public ICommonDB CommonDB { get { return this; } }

        public IList<PhoneUser> ReadAll(Guid userId, DateTime fromTimestamp)
        {
            return (from itemNew in Data.ItemNews
                    where itemNew.UserId == userId && itemNew.ItemType == ItemType.PHONE && itemNew.Timestamp >= fromTimestamp
                    let call = Data.Calls.Single(c => c.Id == itemNew.ItemId)
                    select new PhoneUser(call)
                    {
                        CommentId = itemNew.CommentId,
                        ItemNewDirection = itemNew.Direction,
                        ItemNewIsKnown = itemNew.IsKnown,
                        ItemNewIsRead = itemNew.IsRead,
                        ItemNewTimestamp = itemNew.Timestamp,
                        RecordingId = call.RecordingId
                    }).ToList();
        }

        public Phone.Phone Update(Phone.Phone phone, ItemNew itemNew)
        {
            Update(itemNew);
            return new Phone.Phone(Data.Calls.Single(c => c.Id == phone.Id)) { CommentId = itemNew.CommentId };
        }

        public IList<ItemRelation> ListAll(ItemType itemType, Guid itemId)
        {
            return Data.ItemRelations.Where(r => r.RightType == itemType && r.RightId == itemId).Select(Copy).ToList();
        }

        public ItemNew Read(ItemType itemType, Guid itemId, Guid userId)
        {
            return Copy(Find(itemType, itemId, userId));
        }

        public void Update(ItemNew itemNew)
        {
            Data.ItemNews.Remove(Find(itemNew.ItemType, itemNew.ItemId, itemNew.UserId));
            Data.ItemNews.Add(Copy(itemNew));
        }

        public void Delete(ItemType itemType, Guid itemId, Guid userId)
        {
            Data.ItemNews.Remove(Find(itemType, itemId, userId));
        }

        public User Read(Guid userId)
        {
            return Copy(Data.Users.Single(u => u.Id == userId));
        }

        public EntityItem Read(EntityBase entity)
        {
            return Copy(Data.Entities.Single(e => e.EntityType == entity.EntityType && e.Id == entity.Id));
        }

        private ItemNew Find(ItemType itemType, Guid itemId, Guid userId)
        {
            return Data.ItemNews.Single(n => n.ItemType == itemType && n.ItemId == itemId && n.UserId == userId);
        }

        /// <summary>
        /// Copies what crosses to the client, as the wire does.
        /// </summary>
        private static T Copy<T>(T item)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, item);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
