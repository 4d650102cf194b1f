namespace PELDEBEX.Client.Framework.Default.Types
{
    /// <summary>
    /// What changed on updated items.
    /// </summary>
    public enum ItemUpdatedType
    {
        Comment,
        File,
        IsKnown,
        IsRead,
        Call
    }
}
