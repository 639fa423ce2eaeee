using SimpleJSON;

/// <summary>
/// A team's skill in one event. The heroes and AIs read skillValue as a top speed or power.
/// </summary>
public class GameSkillModel
{
    public int gameId;
    public float skillValue;

    public GameSkillModel(int gameId, float skillValue)
    {
        this.gameId = gameId;
        this.skillValue = skillValue;
    }

    // Reads what ToJsonClass writes.
    public GameSkillModel(JSONNode node)
    {
        gameId = node["gameId"].AsInt;
        skillValue = node["skillValue"].AsFloat;
    }

    public JSONClass ToJsonClass()
    {
        JSONClass node = new JSONClass();

        node["gameId"].AsInt = gameId;
        node["skillValue"].AsFloat = skillValue;

        return node;
    }
}
