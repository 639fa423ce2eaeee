/*
 * Extends IResult with two read-only views of a response: ResultList as a list of objects, and a
 * Unity Texture2D.
 */
namespace Facebook.Unity {
    using System.Collections.Generic;
    using UnityEngine;

    public interface IGraphResult : IResult
    {
        IList<object> ResultList
        {
            get;
        }

        Texture2D Texture
        {
            get;
        }
    }
}
