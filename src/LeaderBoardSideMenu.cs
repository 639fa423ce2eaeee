/*
 * A Unity component that exposes TurnOnAgain, which takes no action when called.
 */
using UnityEngine;

public class LeaderBoardSideMenu : MonoBehaviour
{

    public void TurnOnAgain()
    {
    }
}
