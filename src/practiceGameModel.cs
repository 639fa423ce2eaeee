/*
 * Read-only record of a practice game's id and challenge, filled once from a JSON node's "id" and
 * "challenge" fields.
 */
using System;
using SimpleJSON;

[System.Serializable]
public class practiceGameModel
{

    int _id;
    public int id
    {
        get
        {
            return _id;
        }
    }
    float _challenge;
    public float challenge
    {
        get
        {
            return _challenge;
        }
    }

    public practiceGameModel(JSONNode obj)
    {
        _id = obj["id"].AsInt;
        _challenge = obj["challenge"].AsFloat;
    }
}
