/*
 * Wraps the Facebook SDK for a Unity scene: it initializes the SDK, logs in with read permissions,
 * fetches the player's first name, a 128x128 picture and an app link, and shows the name and
 * picture on a canvas. Control runs from Awake to InitFB, then to SetInit or AuthCallBack, which
 * call GetProfile; its three asynchronous callbacks fill ProfileName, ProfilePic and AppLinkURL.
 * DealWithFBMenus applies these values to the UI and starts polling coroutines for any that have
 * not arrived yet. The PlayerPrefs key "ShowFbMenu" records whether the welcome canvas was already
 * shown. Share, ShareLink and Invite build a System.Uri from AppLinkURL, so the app-link callback
 * must have run first, since a null string makes that constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class FBscript : MonoBehaviour
{
    public bool IsLoggedIn { get; set; }
    public string ProfileName { get; set; }
    public Sprite ProfilePic { get; set; }
    public string AppLinkURL { get; set; }

    /// <summary>
    /// Cached singleton reference, filled either lazily by the instance getter or in Awake.
    /// </summary>
    private static FBscript _instance;

    public Canvas fbCanvas;
    /// <summary>
    /// Copy of the "ShowFbMenu" flag, reread on every DealWithFBMenus call: 0 means the welcome
    /// canvas has not been shown yet.
    /// </summary>
    private int StartMenu;
    public GameObject DialogLoggedOut;
    public GameObject DialogUsername;
    public GameObject DialogProfilePic;

    /// <summary>
    /// Image URLs indexed by GameId; both arrays hold 7 entries, so only GameId 0 to 6 is valid.
    /// </summary>
    private string[] GameLinks;
    private string[] ImageLinksLevelUp;
    private string InviteImageLink;


    public static FBscript instance
    {
        get
        {
            // Searches the scene only while nothing is cached, so later calls return the stored
            // reference.
            if (_instance == null)
            {
                _instance = FindObjectOfType<FBscript>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        GameLinks = new string[7];
        GameLinks[0] = "http://www.gameimages.example/blockyolyampics/0.png";
        GameLinks[1] = "http://www.gameimages.example/blockyolyampics/1.png";
        GameLinks[2] = "http://www.gameimages.example/blockyolyampics/2.png";
        GameLinks[3] = "http://www.gameimages.example/blockyolyampics/3.png";
        GameLinks[4] = "http://www.gameimages.example/blockyolyampics/4.png";
        GameLinks[5] = "http://www.gameimages.example/blockyolyampics/5.png";
        GameLinks[6] = "http://www.gameimages.example/blockyolyampics/6.png";

        ImageLinksLevelUp = new string[7];
        ImageLinksLevelUp[0] = "http://www.gameimages.example/Level_up_screens/0.png";
        ImageLinksLevelUp[1] = "http://www.gameimages.example/Level_up_screens/1.png";
        ImageLinksLevelUp[2] = "http://www.gameimages.example/Level_up_screens/2.png";
        ImageLinksLevelUp[3] = "http://www.gameimages.example/Level_up_screens/3.png";
        ImageLinksLevelUp[4] = "http://www.gameimages.example/Level_up_screens/4.png";
        ImageLinksLevelUp[5] = "http://www.gameimages.example/Level_up_screens/5.png";
        ImageLinksLevelUp[6] = "http://www.gameimages.example/Level_up_screens/6.png";

        InviteImageLink = "http://www.gameimages.example/Level_up_screens/Invite.jpg";

        // Only the first FBscript to wake is found and kept alive across scene loads.
        if (_instance == null)
        {
            _instance = FindObjectOfType<FBscript>();
            DontDestroyOnLoad(_instance);
        }

        InitFB();
        
        // FB.Init completes asynchronously, so this call reads the login state as it stands now;
        // SetInit updates IsLoggedIn later but does not refresh the menus.
        DealWithFBMenus(FB.IsLoggedIn);
    }

    public void InitFB()
    {
        // Init runs once per session; if the SDK is already up, only the login flag is copied.
        if (!FB.IsInitialized)
            FB.Init(SetInit, OnHideUnity);
        else
        {
            IsLoggedIn = FB.IsLoggedIn;        
        }
    }

    public void FBlogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        FB.LogInWithReadPermissions(permissions, AuthCallBack);
    }
    void AuthCallBack(IResult result)
    {
        // Every login error is reported to the player as missing internet, through a popup with
        // code 0.
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            string errorMsg = "internet is not available";
            GameDirector.instance.errorMsgPopUpCalling(errorMsg, 0);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                IsLoggedIn = true;
                GetProfile();
                Debug.Log("FB is logged in");
                GameDirector.instance.achievementComplete("ACHIEVEMENT_ID_LOGIN");
            }
            else
            {
                Debug.Log("FB is not logged in");
            }
            // Runs whether or not login succeeded; DealWithFBMenus does nothing when logged out.
            DealWithFBMenus(FB.IsLoggedIn);
        }
    }

    void DealWithFBMenus(bool isLoggedIn)
    { 
        // GetInt returns 0 when the key is absent, so a first run behaves like a pending welcome.
        StartMenu = PlayerPrefs.GetInt("ShowFbMenu");
        if (isLoggedIn)
        {
            if (StartMenu == 0)
            {
                StartCoroutine("UserWelcome");
            }
            // When the name has not arrived, WaitForProfileName calls this method again once it
            // has. Each re-entry rereads the flag, so UserWelcome starts again if its one-second
            // wait has not yet set the flag to 1.
            if (ProfileName != null)
            {
                Text ProfileNameText = DialogUsername.GetComponent<Text>();
                ProfileNameText.text = ProfileName;
            }
            else
                StartCoroutine("WaitForProfileName");

            if (ProfilePic != null)
            {
                Image ProfilePicImage = DialogProfilePic.GetComponent<Image>();
                ProfilePicImage.sprite = ProfilePic;
            }
            else
                StartCoroutine("WaitForProfilePic");
        }
    }
    IEnumerator UserWelcome()
    {
        
        // The one-second wait comes before the canvas is shown and the flag is set to 1.
        yield return new WaitForSeconds(1.0f);
        fbCanvas.enabled = true;
        PlayerPrefs.SetInt("ShowFbMenu", 1);
    }

    IEnumerator WaitForProfileName()
    {
        // Polls once per frame until DisplayUsername stores a name; if that request fails,
        // ProfileName stays null and the loop keeps running.
        while (ProfileName == null)
        {
            yield return null;
        }
        DealWithFBMenus(FB.IsLoggedIn);
    }
    IEnumerator WaitForProfilePic()
    {
        while (ProfilePic == null)
        {
            yield return null;
        }
        DealWithFBMenus(FB.IsLoggedIn);
    }


    void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("FB is logged in");
            GetProfile();

        }
        else
        {
            PlayerPrefs.SetInt("ShowFbMenu", 0);//If the user is not logged in change the flag to 0
            Debug.Log("FB is not logged in");
        }
        // Set after either branch, so IsLoggedIn matches the SDK once init has finished.
        IsLoggedIn = FB.IsLoggedIn;
    }
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pauses game time while the SDK hides the game, for example behind a login dialog,
            // and resumes it at normal speed afterwards.
            Time.timeScale = 0;
        }
        else
            Time.timeScale = 1;
    }

    public void GetProfile()
    {
        // The three requests run independently and may finish in any order; each callback fills
        // one property.
        FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUsername);
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic);
        FB.GetAppLink(DealWithAppLink);
    }
    void DisplayUsername(IResult result)
    {
        if (result.Error == null)
        {
            ProfileName = "" + result.ResultDictionary["first_name"];
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    void DisplayProfilePic(IGraphResult result)
    {
        if (result.Texture != null)
        {
            // The 128x128 rect matches the size requested from the picture endpoint, and the zero
            // vector puts the pivot at the bottom-left corner.
            ProfilePic = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }
    void DealWithAppLink(IAppLinkResult result)    //This just converts the Uri to a string
    {
        // When the SDK returns no app link, a fixed fallback URL is stored so that the share and
        // invite Uri calls still get a non-null value.
        if (!System.String.IsNullOrEmpty(result.Url))
        {
            AppLinkURL = "" + result.Url + "";
            Debug.Log(AppLinkURL);
        }
        else
        {
            AppLinkURL = "http://google.com";
        }
    }



    public void ShareWithUsers()
    {
        string description = "Come and join me, I bet you can't beat my score!";
        List<object> filters = new List<object> { "app_users" };
        FB.AppRequest(description, null, filters, null, null, null, null, ShareWithUsersCallback);
    }

    public void Share(int GameId, string Title, string description)
    {
        string URL;
        // Outside practice mode the GameLinks image is used, otherwise the level-up image with the
        // same index.
        if (!GameDirector.instance.Practice)
        {
            URL = GameLinks[GameId];
        }
            else
            {
                URL = ImageLinksLevelUp[GameId];
            }

        FB.FeedShare(string.Empty, new System.Uri(AppLinkURL), Title, string.Empty,description, new System.Uri(URL),string.Empty,ShareCallback);
    }

    public void ShareLink(int GameId, string Title, string description)
    {
        // Unlike Share, this method always uses GameLinks, whatever the Practice setting.
        FB.ShareLink(new System.Uri(AppLinkURL), Title, description, new System.Uri(GameLinks[GameId]), LinkShareCallback);
    }

    void LinkShareCallback(IShareResult result)
    {
        // Cancelled is checked first and Error second; success is only counted when RawResult is
        // non-empty, and it completes the share achievement and adds 1 to the share count.
        if (result.Cancelled)
        {
            Debug.Log("Challenge Cancelled");
        }
        else if (!System.String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Challenge!");
        }
        else if (!System.String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Challenge");
            GameDirector.instance.achievementComplete("ACHIEVEMENT_ID_SHARE");
            GameDirector.instance.incrementalAchievment("ACHIEVEMENT_ID_SHARE_COUNT", 1);
        }
    }

    void ShareWithUsersCallback(IAppRequestResult result)
    {
        // Same checks as the other callbacks, but a successful request grants no achievement.
        if (result.Cancelled)
        {
            Debug.Log("Challenge Cancelled");
        }
        else if (!System.String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Challenge!");
        }
        else if (!System.String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Challenge");
           
        }
    }
    void ShareCallback(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Share Cancelled");
        }
        else if (!System.String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on share!");
        }
        else if (!System.String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on share");
            GameDirector.instance.achievementComplete("ACHIEVEMENT_ID_SHARE");
            GameDirector.instance.incrementalAchievment("ACHIEVEMENT_ID_SHARE_COUNT", 1);
        }
    }

    public void Invite()
    {
        // Goes through the mobile-only SDK API, pairing the app link with the fixed invite image.
        FB.Mobile.AppInvite(new System.Uri(AppLinkURL),new System.Uri(InviteImageLink),InviteCallback);
    }

    void InviteCallback(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite Cancelled");
        }
        else if (!System.String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on invite!");
        }
        else if (!System.String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Invite");
        }
    }
    public void CloseLogingCanvas()
    {
        fbCanvas.enabled = false;
    }

    public void Logout()
    {
        FB.LogOut();
        IsLoggedIn = false;
        // Resetting the flag makes the welcome canvas appear again after the next login;
        // ProfileName and ProfilePic keep their old values.
        PlayerPrefs.SetInt("ShowFbMenu", 0);
    }
    
}
