/*
 * Defines a generic callback taking one result, restricted to IResult implementations.
 */
namespace Facebook.Unity {
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
