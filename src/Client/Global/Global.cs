namespace PELDEBEX.Client.Global
{
    using System;
    using System.Windows.Forms;
    using ServerCluster.License;

    /// <summary>
    /// The state of the running client.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Gets or sets the id of the logged-in user.
        /// </summary>
        public static Guid LoginUserId { get; set; }

        /// <summary>
        /// Gets or sets the main form.
        /// </summary>
        public static Form FrmMain { get; set; }

        /// <summary>
        /// Gets or sets whether the main form has finished loading.
        /// </summary>
        public static bool IsFinishedLoading { get; set; }

        /// <summary>
        /// Determines whether the licence enables the feature.
        /// </summary>
        public static bool IsEnabled(ClientFeatureType feature)
        {
            return LicenseServer.IsEnabled(feature);
        }
    }
}
