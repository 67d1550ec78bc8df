/*
 * Enumerates the platforms offered at sign-up, numbered from zero.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatformSignUp
    {
        iOS = 0,
        Android = 1
    }
}
