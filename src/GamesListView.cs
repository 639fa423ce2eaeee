using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that itterates and shows the game names on top of buttons
/// in a vertical list.
/// </summary>
public class GamesListView : MonoBehaviour
{

    public GameObject cellPrefab;
    public float verticalSpacing;
    public RectTransform firstCellTransform;

    // Use this for initialization
    void Start()
    {
        List<GameModel> gameModels = GameDirector.instance.dataModel.games;
        for (int i = 0; i < gameModels.Count; i++)
        {
            GameObject cellObject = Instantiate(cellPrefab);

            // Must set parent before setting the transform
            cellObject.transform.SetParent(transform);
            // Scale is set after parenting, so it replaces the scale SetParent adjusted.
            cellObject.transform.localScale = new Vector3(2.0f, 0.8695652f, 1.0f);
            cellObject.gameObject.name = gameModels[i].name;
            // Cell i sits verticalSpacing * i from the first cell on y. With spacing -100, cell 2
            // is 200 below it.
            cellObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(firstCellTransform.anchoredPosition3D.x,
                firstCellTransform.anchoredPosition3D.y + verticalSpacing * i, firstCellTransform.anchoredPosition3D.z);

            // Text with the game name
            cellObject.GetComponent<CellGameButton>().Populate(gameModels[i]);
        }
    }
}
