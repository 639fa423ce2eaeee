/*
 * Defines a void callback that receives the single bool flag isUnityShown.
 */
namespace Facebook.Unity {
    public delegate void HideUnityDelegate(bool isUnityShown);
}
