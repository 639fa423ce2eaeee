/*
 * Fills one leaderboard row in the UI. The row background uses the second sprite for the local
 * player and the first sprite otherwise. A name longer than eight characters is cut to eight and
 * followed by "...".
 */
using UnityEngine;
using UnityEngine.UI;


public class LeaderBoardButtonScript : MonoBehaviour
{

    public Image userImageToSet;
    public Text PosstionOfPlayer;
    public Text Name;
    public Text Score;
    public Text Unit;
    public Sprite[] imagesToSet;


    public void PopulateData(string PositionName, string UserName, string Scores,string unit ,bool User)
    {
        int i;
        int.TryParse(PositionName, out i);
        if (User)
        {
            // imagesToSet needs at least two sprites, or this indexing fails.
            GetComponent<Image>().overrideSprite = imagesToSet[1];
        }
        else
        {
            GetComponent<Image>().overrideSprite = imagesToSet[0];
        }
        if (UserName.Length > 8)
        {
            UserName = UserName.Substring(0, 8);
            Name.text = UserName + "...";
        }
        else
        {
            Name.text = UserName;
        }
        Score.text = Scores;
        PosstionOfPlayer.text = PositionName;
        Unit.text = unit;
    }


}
