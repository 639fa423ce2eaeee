/*
 * Builds one toggle per team in the director's team list, placed in a horizontal row starting at
 * the first cell's position, and switches on the toggle for the selected team.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TeamListView : MonoBehaviour {

	public Toggle cellPrefab;
	public float HorizontalSpacing;
	public RectTransform FirstCellTransform; 

	public ToggleGroup toggleGroup;
	// Use this for initialization
	void Start()
	{
		List<TeamModel> teams = GameDirector.instance.dataModel.teams;

		for (int i = 0; i < teams.Count; i++)
		{
			Toggle tempToggle = Instantiate<Toggle>(cellPrefab);
			tempToggle.GetComponent<Toggle>().group = toggleGroup;
			tempToggle.transform.SetParent(this.transform);
			tempToggle.transform.localScale = new Vector3(1,1,1);
			tempToggle.gameObject.name = teams[i].name;
			// Each cell sits HorizontalSpacing times its index to the right of the first cell;
			// with spacing 180 the third cell (i = 2) is 360 units right.
			tempToggle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(FirstCellTransform.anchoredPosition3D.x + (HorizontalSpacing * i), FirstCellTransform.anchoredPosition3D.y , FirstCellTransform.anchoredPosition3D.z);
			tempToggle.GetComponent<CellTeamButton>().PopulateIcons(teams[i]);

			// The container width is grown to (i+1)*179 after each cell, so three teams end at
			// 537, regardless of HorizontalSpacing.
			this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((i+1) * 179,this.gameObject.GetComponent<RectTransform>().sizeDelta.y);

			// The selected team is matched by name, not by id.
			if (GameDirector.instance.SelectedTeam != null && GameDirector.instance.SelectedTeam.name == teams[i].name)
			{
				tempToggle.gameObject.GetComponent<Toggle>().isOn = true;

			}else if (GameDirector.instance.SelectedTeam == null)
			{
				tempToggle.gameObject.GetComponent<Toggle>().isOn = true;
			}

		}
	}


}
