/*
 * Enumerates platforms; Unknown is first, so it is the enum's default value.
 */
namespace Facebook.Unity {
    public enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }
}
