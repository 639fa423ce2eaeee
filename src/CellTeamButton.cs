using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// One team toggle of TeamListView: shows the team's flag and name, and makes the team the
/// player's when its toggle is switched on.
/// </summary>
public class CellTeamButton : MonoBehaviour
{
    public Image flag;
    public Text teamName;
    public Toggle toggle;

    private TeamModel cellTeam;
    private bool listening;

    public void PopulateIcons(TeamModel team)
    {
        cellTeam = team;

        if (toggle == null)
        {
            toggle = GetComponent<Toggle>();
        }
        if (flag == null)
        {
            flag = GetComponentInChildren<Image>();
        }
        if (teamName == null)
        {
            teamName = GetComponentInChildren<Text>();
        }

        flag.overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + team.name, typeof(Sprite));
        teamName.text = team.name;

        // Added to the cell made from the prefab, never to the prefab itself.
        if (!listening)
        {
            toggle.onValueChanged.AddListener(OnToggleChanged);
            listening = true;
        }
    }

    void OnToggleChanged(bool isOn)
    {
        // Only switching on picks the team; the group switching the others off changes nothing.
        if (toggle.isOn && cellTeam != null)
        {
            GameDirector.instance.SelectedTeam = cellTeam;
            GameDirector.instance.SelectAITeams();
        }
        else if (!toggle.isOn && toggle.group != null && !toggle.group.AnyTogglesOn())
        {
            // The last team switched off leaves no team: id 0 and no name, as PlayGame and
            // TeamSelectMethod test for.
            GameDirector.instance.SelectedTeam = new TeamModel(new JSONClass());
        }
    }
}
