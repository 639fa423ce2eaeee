/*
 * Defines a parameterless void callback that carries no result argument.
 */
namespace Facebook.Unity {

    public delegate void InitDelegate();
}
