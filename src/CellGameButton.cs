using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of GamesListView: shows an event's name.
/// </summary>
public class CellGameButton : MonoBehaviour
{
    public Text gameName;

    public void Populate(GameModel game)
    {
        if (gameName == null)
        {
            gameName = GetComponentInChildren<Text>();
        }

        gameName.text = game.name;
    }
}
