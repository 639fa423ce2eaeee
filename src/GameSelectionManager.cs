using System.Collections.Generic;

/// <summary>
/// The events the player picked, in the order they are played. currentIndex points at the event
/// being played now.
/// </summary>
public class GameSelectionManager
{
    // Never null, so callers can read Count at any time.
    public List<GameModel> selectedGames;
    public int currentIndex;

    public GameSelectionManager()
    {
        selectedGames = new List<GameModel>();
        currentIndex = 0;
    }

    /// <summary>
    /// The event to play now, or null when nothing is selected or every event has been played.
    /// </summary>
    public GameModel GetNextGame()
    {
        if (currentIndex >= 0 && currentIndex < selectedGames.Count)
        {
            return selectedGames[currentIndex];
        }

        return null;
    }

    /// <summary>
    /// Appends the event. An event already in the list is ignored, so callers can compare Count
    /// before and after to see whether it was added.
    /// </summary>
    public void RegisterGame(GameModel game)
    {
        foreach (GameModel selectedGame in selectedGames)
        {
            if (selectedGame.id == game.id)
            {
                return;
            }
        }

        selectedGames.Add(game);
    }

    public void UnregisterGame(GameModel game)
    {
        for (int i = selectedGames.Count - 1; i >= 0; i--)
        {
            if (selectedGames[i].id == game.id)
            {
                selectedGames.RemoveAt(i);
            }
        }
    }

    // The event just played is done; GetNextGame now returns the following one.
    public void MarkGameAsCompleted()
    {
        currentIndex++;
    }

    public void SelectListReset()
    {
        selectedGames.Clear();
        currentIndex = 0;
    }
}
