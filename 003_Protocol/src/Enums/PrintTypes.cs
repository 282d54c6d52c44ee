/*
 * Print target options: both copies, cardholder, merchant, or none.
 */
namespace Protocol.Enums{
    public enum PrintTypes
    {
        Both = 0,
        CardHolder = 1,
        Merchant = 2,
        NON = 3
    }
}
