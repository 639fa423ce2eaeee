/*
 * Holds an opponent's id, name and participant id, and keeps its ready flag and team look in step
 * with values passed to SetPlayerInformation. The ready value arrives as a float, and the team is
 * applied only on the first call, loading a material named after the team and putting it on the
 * first renderer found under this object.
 */
using UnityEngine;

public class opponentLongJumpScript : MonoBehaviour {

    public int id;
    public string OpponentName;
    public string ScriptId;

    public bool SetTeamCheck;
    public bool ReadyPlayer = false;

    public Material selectedTeamMaterial;

    // Use this for initialization
    void Start ()
    {
        
    }

    public void SetId(int oppoId)
    {
        id = oppoId;
    }

    public void SetName(string playerName)
    {
        OpponentName = playerName;
    }

    public void SetSenderId(string ParticipantId)
    {
        this.ScriptId = ParticipantId;
    }

    public string GetSenderId()
    {
        return this.ScriptId;
    }

    public void SetPlayerInformation(float posX, float posZ, float speed, float teamId, float playerReady)
    {


        // is ready
        if (playerReady >= 0.5f)
        {              
            // A value of 0.5 or more counts as ready, so 0.7 sets true and 0.3 sets false.
            this.ReadyPlayer = true;
            Debug.Log("ReadyPlayer true = " + this.ReadyPlayer);
        }
        else
        {
            this.ReadyPlayer = false;
            Debug.Log("ReadyPlayer false = " + this.ReadyPlayer);
        }

        if (SetTeamCheck == false)
        {
            // The cast truncates the float team id, so 2.9 becomes team 2.
            SetTeam((int)teamId);

            SetTeamCheck = true;
        }
    }

    private void SetTeam(int teamId)
    {
        string TeamName = GameDirector.instance.dataModel.GetTeam(teamId).name;

        selectedTeamMaterial = (Material)Resources.Load("TeamMaterials/Materials/" + TeamName, typeof(Material));
        GetComponentInChildren<Renderer>().material = selectedTeamMaterial;
    }

    private void FixedUpdate()
    {
    }
}
