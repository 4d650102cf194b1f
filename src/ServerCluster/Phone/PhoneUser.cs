namespace PELDEBEX.ServerCluster.Phone
{
    using System;
    using Common;

    /// <summary>
    /// A call joined with one user's state of it and its recording.
    /// </summary>
    [Serializable]
    public class PhoneUser : Phone
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneUser"/> class from the call.
        /// </summary>
        public PhoneUser(Phone phone)
            : base(phone)
        {
        }

        public ItemDirection ItemNewDirection { get; set; }

        public bool ItemNewIsKnown { get; set; }

        public bool ItemNewIsRead { get; set; }

        public DateTime ItemNewTimestamp { get; set; }

        public Guid RecordingId { get; set; }
    }
}
