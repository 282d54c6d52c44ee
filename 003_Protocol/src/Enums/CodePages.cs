/*
 * Two code page choices, each numbered explicitly starting from one.
 */
namespace Protocol.Enums{
    public enum CodePages
    {
        Ansi256 = 1,
        Pars = 2
    }
}
