namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// The server as the client reaches it.
    /// </summary>
    public interface IClientImpl
    {
        IPhoneDB PhoneDB { get; }

        IItemRelationDB ItemRelationDB { get; }

        IItemNewDB ItemNewDB { get; }

        IUserDB UserDB { get; }

        ICommonDB CommonDB { get; }
    }
}
