namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// The kinds of business entities.
    /// </summary>
    public enum EntityType
    {
        Client,
        Contact,
        Employee,
        PhoneCompany,
        Phone
    }
}
