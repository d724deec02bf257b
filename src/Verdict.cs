/*
 * Rating outcome; Unknown is zero, so it is the default value.
 */
namespace AlneNex.RateThings
{
    public enum Verdict
    {
        Unknown,
        Likes,
        Dislikes
    }
}
