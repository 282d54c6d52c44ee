namespace Protocol.Interfaces
{
    /// <summary>
    /// Marks an entry of a frame (a TLV, SimpleTLV or JSON bean).
    /// </summary>
    public interface IBean
    {
    }
}
