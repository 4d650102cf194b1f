namespace PELDEBEX.ServerCluster.Phone
{
    using System;

    /// <summary>
    /// A phone call.
    /// </summary>
    [Serializable]
    public class Phone
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Phone"/> class.
        /// </summary>
        public Phone()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Phone"/> class as a copy of the call.
        /// </summary>
        public Phone(Phone phone)
        {
            Id = phone.Id;
            CallerName = phone.CallerName;
            CallerNumber = phone.CallerNumber;
            DialName = phone.DialName;
            DialNumber = phone.DialNumber;
            StartTime = phone.StartTime;
            Duration = phone.Duration;
            CallState = phone.CallState;
            CommentId = phone.CommentId;
        }

        public Guid Id { get; set; }

        public string CallerName { get; set; }

        public string CallerNumber { get; set; }

        public string DialName { get; set; }

        public string DialNumber { get; set; }

        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the duration in seconds.
        /// </summary>
        public int Duration { get; set; }

        public CallState CallState { get; set; }

        /// <summary>
        /// Gets or sets the id of the user's comment on the call.
        /// </summary>
        public Guid CommentId { get; set; }
    }
}
