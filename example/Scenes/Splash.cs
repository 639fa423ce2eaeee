// Part of the host that plays Unity's part: the builder of scene "splash" (build index 0).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class SplashScene
    {
        public static void Register() { Scenes.Add("splash", 0, Make); }

        static void Make()
        {
            // The director (kept across loads by its Awake) with its leaderboard and its message popup.
            var director = Build.Obj("GameDirector", null, typeof(GameDirector), typeof(LeaderBoard));
            var gd = director.GetComponent<GameDirector>();
            gd.leaderBoard = director.GetComponent<LeaderBoard>();
            var popup = Build.Canvas("ErrorPopUp", director.transform);
            gd.errorPopUp = Build.Inactive(popup.gameObject);
            gd.errorPopUpText = Build.Text(popup.transform, "ErrorPopUpText");
            Build.Button(popup.transform, "errorMsgPopUpClose", gd, "errorMsgPopUpClose");

            Build.Obj("LoadingViewController", null, typeof(LoadingViewController));

            // The "IF" logo pieces, revealed one by one, then build index 1 is loaded.
            var canvas = Build.Canvas("SplashCanvas");
            var splash = Build.UI("Spash_IF", canvas.transform).AddComponent<Spash_IF>();
            splash.IF_Childs = new GameObject[4];
            for (int i = 0; i < splash.IF_Childs.Length; i++)
                splash.IF_Childs[i] = Build.Inactive(Build.Image(splash.transform, "IF_" + i, "Splash/IF_" + i).gameObject);

            // Google Play services (kept across loads by its Awake).
            Build.Obj("GooglePlayService", null, typeof(MultiplayerController));

            // Facebook: the FBscript singleton, kept across loads, with its welcome canvas.
            var fb = Build.Obj("FBManager", null, typeof(FBscript)).GetComponent<FBscript>();
            fb.fbCanvas = Build.Canvas("FBCanvas", fb.transform, false);
            fb.DialogLoggedOut = Build.UI("DialogLoggedOut", fb.fbCanvas.transform);
            fb.DialogUsername = Build.Text(fb.fbCanvas.transform, "DialogUsername").gameObject;
            fb.DialogProfilePic = Build.Image(fb.fbCanvas.transform, "DialogProfilePic").gameObject;
            Build.Button(fb.fbCanvas.transform, "CloseLogingCanvas", fb, "CloseLogingCanvas");
            // The welcome's challenge: an app request to friends who play (ShareWithUsers).
            Build.Button(fb.fbCanvas.transform, "ShareWithUsers", fb, "ShareWithUsers");
        }
    }
}
