/*
 * Enumerates three HTTP verbs; GET is first and so the default value.
 */
namespace Facebook.Unity {
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}
