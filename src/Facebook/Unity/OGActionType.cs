/*
 * Enumerates three action kinds, SEND, ASKFOR and TURN; SEND is the default.
 */
namespace Facebook.Unity
{
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}
