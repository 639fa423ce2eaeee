/*
 * Builds a skill screen for the selected team, showing its character and flag sprites and one bar
 * per game in the data model. Each bar is placed relative to a first cell, filled with skill
 * segments scaled from the team's skill for that game, and given the game's icon. Start finds the
 * manager, builds the bars and, after a short wait, sets the scroll bar value to 1, while the up
 * and down buttons step it by 0.01.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class setSkillstBars : MonoBehaviour
{
    public GameObject manager;
    public GameObject BarPrefab;
    public float vertivalSpacing;
    public RectTransform FirstCellTransform;
    public Image SkillPrefab;
    public float HorizontalSpacing;
    public Image SkillIconPrefab;
    public float IconvertivalSpacing;
    public Button SkillButtonPrefab;


    public Image TeamCharacter;
    public GameObject ScrollBar;


    public Image TeamSelect_GameSelect;
    


    // Use this for initialization
    void Start ()
    {
        // Found by object name; it is read only by the button listeners added in
        // SkillSetButtonCreation.
        manager = GameObject.Find("_manager");
        SkillSetBarCreation();
        StartCoroutine(barvalue());
    }
    IEnumerator barvalue()
    {
        // Start and SkillSetBarCreation each start this coroutine, so on startup it runs twice,
        // each time setting the value 0.3 seconds later.
        yield return new WaitForSeconds(0.3f);
        ScrollBar.GetComponent<Scrollbar>().value = 1;

    }
    public void DownButton()
    {
        // The check comes before the step, so stepping stops only once the value has reached 0.
        if (ScrollBar.GetComponent<Scrollbar>().value > 0)
        {
            ScrollBar.GetComponent<Scrollbar>().value -= 0.01f;
        }
    }
    public void UpButton()
    {
        if (ScrollBar.GetComponent<Scrollbar>().value < 1)
        {
            ScrollBar.GetComponent<Scrollbar>().value += 0.01f;
        }
    }

    public void SkillSetBarCreation()
    {
        // Earlier children are deactivated, not destroyed, so a rebuild leaves them in the
        // hierarchy and adds the new bars after them.
        if (this.gameObject.transform.childCount > 0)
        {
            for (int i = 0; i < this.gameObject.transform.childCount; i++)
            {
                GameObject child = this.gameObject.transform.GetChild(i).gameObject;
                child.SetActive(false);
            }
        }

        StartCoroutine(barvalue());

        TeamCharacter.overrideSprite = (Sprite)Resources.Load("NewGameUI/Profile_Screen/characters/" + GameDirector.instance.SelectedTeam.name, typeof(Sprite));
        TeamSelect_GameSelect.overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.SelectedTeam.name, typeof(Sprite));


        List<GameModel> games = GameDirector.instance.dataModel.games;

        for (int i = 0; i < games.Count; i++)
        {
           

            GameObject Bar = Instantiate(BarPrefab);
            Bar.transform.SetParent(this.transform);
            Bar.transform.localScale = new Vector3(1, 1, 1);
            Bar.gameObject.name = games[i].name;
            // Each bar is offset from the first cell by its index times vertivalSpacing, so with a
            // spacing of -60 the third game (i = 2) sits 120 units below it.
            Bar.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(FirstCellTransform.anchoredPosition3D.x, FirstCellTransform.anchoredPosition3D.y + (vertivalSpacing * i), FirstCellTransform.anchoredPosition3D.z);
            SetSkills(games[i].id, Bar, SkillPrefab, HorizontalSpacing);
            SkillSetIconCreation(games[i].id, Bar);

        }

    }

    public void SetSkills(int gameId, GameObject skillset, Image BarImage, float Spacing)
    {
        // The skill is mapped to segments, where a tenth of the min-to-max speed range is one
        // segment. With min 2, max 12 and skill 7.5, this gives (7.5 - 2) / 1 = 5.5.
        float Skill = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, gameId).skillValue;

        float SkillBar = Skill - GameDirector.instance.ReturnMinSpeed();
        SkillBar = SkillBar / ((GameDirector.instance.ReturnMaxSpeed() - GameDirector.instance.ReturnMinSpeed())/10f);


        // Below one segment, only a single partly filled image is shown, at the first slot.
        if (SkillBar < 1)
        {
            Image BarDecimals = Instantiate(BarImage);


            BarDecimals.transform.SetParent(skillset.transform);
            BarDecimals.GetComponent<RectTransform>().anchoredPosition = new Vector3(15 + (Spacing * 0), 2, 0);
            BarDecimals.transform.localScale = new Vector3(1, 1, 1);
            BarDecimals.fillAmount = SkillBar;
        }

        else
        {
            // For 5.5, this draws five full images at x = 15, 15 + Spacing and so on, then a
            // half-filled one at the next slot, because i is 5 after the loop.
            float barFraction = (SkillBar % 1);
            SkillBar = (int)SkillBar / 1;

            int i = 0;
            for (; i < SkillBar; i++)
            {
                Image BarFull = Instantiate(BarImage);

                BarFull.transform.SetParent(skillset.transform);
                BarFull.GetComponent<RectTransform>().anchoredPosition = new Vector3(15 + (Spacing * i), 2, 0);
                BarFull.transform.localScale = new Vector3(1, 1, 1);
            }

            if (barFraction > 0)
            {
                Image BarDecimals = Instantiate(BarImage);

                BarDecimals.transform.SetParent(skillset.transform);
                BarDecimals.GetComponent<RectTransform>().anchoredPosition = new Vector3(15 + (Spacing * i), 2, 0);
                BarDecimals.transform.localScale = new Vector3(1, 1, 1);
                BarDecimals.fillAmount = barFraction;
            }
        }

    }

    public void SkillSetIconCreation(int gameId, GameObject skillset)
    {
        List<GameModel> games = GameDirector.instance.dataModel.games;
        // Runs once: one icon, named after the game given by gameId.
        for (int i = 0; i < 1; i++)
        {

            Image skillIcon = Instantiate(SkillIconPrefab);
            // The icon sprite is looked up by the numeric game id, not by the game name.
            skillIcon.overrideSprite = (Sprite)Resources.Load("NewGameUI/Profile_Screen/button/" + gameId, typeof(Sprite));
            skillIcon.transform.SetParent(skillset.transform);
            skillIcon.transform.localScale = new Vector3(1, 1, 1);
            skillIcon.gameObject.name = GameDirector.instance.dataModel.GetGame(gameId).name;
            // With i always 0, the icon sits at x = -140, level with the bar.
            skillIcon.GetComponent<RectTransform>().anchoredPosition = new Vector3((-140), 0 - (IconvertivalSpacing * i), 0);
        }
    }
    public void SkillSetButtonCreation(int gameId, GameObject skillset)
    {
        for (int i = 0; i < 1; i++)
        {

            Button skillButton = Instantiate(SkillButtonPrefab);
            skillButton.transform.SetParent(skillset.transform);
            skillButton.transform.localScale = new Vector3(1, 1, 1);
            skillButton.GetComponent<RectTransform>().anchoredPosition = new Vector3((118), 0 - (IconvertivalSpacing * i), 0);
            // Each button's delegate captures its own gameId, so a click passes that game to the
            // manager's gameControllerNew.
            skillButton.GetComponent<Button>().onClick.AddListener(delegate { manager.GetComponent<gameControllerNew>().skills(gameId); });
        }
    }
}
