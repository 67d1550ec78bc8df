/*
 * Enumerates the analytics target platforms, with None as the zero value.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2
    }
}
