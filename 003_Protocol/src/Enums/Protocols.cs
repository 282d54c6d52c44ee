namespace Protocol.Enums{
    /// <summary>
    /// define type of our protocols
    /// </summary>
    public enum Protocols
    {
        /// <summary>
        /// These values report which wire format an IManager handles.
        /// </summary>
        TLV = 0,
        JSON = 1,
        SimpleTLV = 2
    }
}
