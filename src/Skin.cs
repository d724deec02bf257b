/*
 * Colour schemes; DarkBlue is zero, so it is the default value.
 */
namespace AlneNex.RateThings
{
    internal enum Skin
    {
        DarkBlue,
        Green
    }
}
