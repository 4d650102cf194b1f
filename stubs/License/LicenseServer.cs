// Stand-in for the PELDEBEX licence server: it refuses every feature. Nothing turns a feature on.
namespace PELDEBEX.ServerCluster.License
{
    /// <summary>
    /// Answers which features the client's licence enables: none.
    /// </summary>
    public static class LicenseServer
    {
        /// <summary>
        /// Refuses the feature.
        /// </summary>
        public static bool IsEnabled(ClientFeatureType feature)
        {
            return false;
        }
    }
}
