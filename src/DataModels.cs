/*
 * Holds the program's list of games and list of teams, and finds entries in them by numeric id.
 * PopulateDataModels, called with local set to true, is the only code shown that creates the two
 * lists. It parses an embedded JSON document with SimpleJSON and passes each team node and game
 * node to the TeamModel and GameModel constructors. GetGame and GetTeam then search those lists
 * one entry at a time, so population must happen before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

[Serializable]
public class DataModels
{
    /// <summary>
    /// Filled by PopulateDataModels in the same order as the JSON "games" array; the lookups return
    /// the first entry with a matching id.
    /// </summary>
    public List<GameModel> games;
    public List<TeamModel> teams;

    /// <summary>
    /// Leaves both lists null, so a lookup called before PopulateDataModels(true) fails inside its
    /// foreach with a NullReferenceException.
    /// </summary>
    public DataModels()
    {
    }

    /// <summary>
    /// Returns the first game whose id equals gameId, or null when none matches; for example,
    /// GetGame(2) returns the "Long Jump" entry from the embedded data.
    /// </summary>
    public GameModel GetGame(int gameId)
    {
        foreach (var game in games)
        {
            if (game.id == gameId)
            {
                return game;
            }
        }

        return null;
    }

    /// <summary>
    /// Works the same way as GetGame; list position and id differ in the embedded data, so
    /// GetTeam(1) returns the eleventh entry, "Pakistan", not the first.
    /// </summary>
    public TeamModel GetTeam(int teamId)
    {
        foreach (var team in teams)
        {
            if (team.id == teamId)
            {
                return team;
            }
        }

        return null;
    }

    /// <summary>
    /// With local false nothing is assigned and the lists keep whatever they already held; each
    /// call with true builds new lists that replace the old ones.
    /// </summary>
    public void PopulateDataModels(bool local)
    {
        if (local)
        {
            // The top-level object has a "teams" array of id, name and initial, and a "games"
            // array whose items carry id, name, "subgames" (id, name, sceneName) and "practice"
            // (id, challenge).
            var jsonString = "{\"teams\":[{\"id\":2,\"name\":\"Argentina\",\"initial\":\"ARG\"},{\"id\":3,\"name\":\"Brazil\",\"initial\":\"BRA\"},{\"id\":4,\"name\":\"China\",\"initial\":\"CHN\"},{\"id\":5,\"name\":\"Germany\",\"initial\":\"GER\"},{\"id\":6,\"name\":\"Greece\",\"initial\":\"GRE\"},{\"id\":7,\"name\":\"Holland\",\"initial\":\"HOL\"},{\"id\":8,\"name\":\"Japan\",\"initial\":\"JPN\"},{\"id\":9,\"name\":\"Korea\",\"initial\":\"KOR\"},{\"id\":10,\"name\":\"Mexico\",\"initial\":\"MEX\"},{\"id\":11,\"name\":\"New Zealand\",\"initial\":\"NZL\"},{\"id\":1,\"name\":\"Pakistan\",\"initial\":\"PAK\"},{\"id\":12,\"name\":\"Russia\",\"initial\":\"RUS\"},{\"id\":13,\"name\":\"Sweden\",\"initial\":\"SWE\"},{\"id\":14,\"name\":\"United States\",\"initial\":\"USA\"}],\"games\":[{\"id\":0,\"name\":\"Race\",\"subgames\":[{\"id\":0,\"name\":\"100 Meter\",\"sceneName\":\"Race\"},{\"id\":1,\"name\":\"110 Meter\",\"sceneName\":\"Race\"}],\"practice\":[{\"id\":0,\"challenge\":18},{\"id\":1,\"challenge\":17},{\"id\":2,\"challenge\":16},{\"id\":3,\"challenge\":15},{\"id\":4,\"challenge\":14},{\"id\":5,\"challenge\":13.5},{\"id\":6,\"challenge\":13},{\"id\":7,\"challenge\":12.5},{\"id\":8,\"challenge\":12},{\"id\":9,\"challenge\":11},{\"id\":9,\"challenge\":10}]},{\"id\":1,\"name\":\"Hurdle Race\",\"subgames\":[{\"id\":0,\"name\":\"100 Meter\",\"sceneName\":\"Hurdle Race\"},{\"id\":1,\"name\":\"110 Meter\",\"sceneName\":\"Hurdle Race\"}],\"practice\":[{\"id\":0,\"challenge\":25},{\"id\":1,\"challenge\":23},{\"id\":2,\"challenge\":23},{\"id\":3,\"challenge\":21},{\"id\":4,\"challenge\":19},{\"id\":5,\"challenge\":17},{\"id\":6,\"challenge\":15},{\"id\":7,\"challenge\":13},{\"id\":8,\"challenge\":12},{\"id\":9,\"challenge\":11},{\"id\":9,\"challenge\":10}]},{\"id\":2,\"name\":\"Long Jump\",\"subgames\":[{\"id\":0,\"name\":\"Long Jump\",\"sceneName\":\"Long Jump\"}],\"practice\":[{\"id\":0,\"challenge\":6},{\"id\":1,\"challenge\":6.5},{\"id\":2,\"challenge\":7},{\"id\":3,\"challenge\":7.5},{\"id\":4,\"challenge\":7.8},{\"id\":5,\"challenge\":8},{\"id\":6,\"challenge\":8.5},{\"id\":7,\"challenge\":8.8},{\"id\":8,\"challenge\":9},{\"id\":9,\"challenge\":9.5},{\"id\":9,\"challenge\":10}]},{\"id\":3,\"name\":\"Javlin\",\"subgames\":[{\"id\":0,\"name\":\"javlin\",\"sceneName\":\"javlin\"}],\"practice\":[{\"id\":0,\"challenge\":50},{\"id\":1,\"challenge\":60},{\"id\":2,\"challenge\":65},{\"id\":3,\"challenge\":70},{\"id\":4,\"challenge\":75},{\"id\":5,\"challenge\":80},{\"id\":6,\"challenge\":85},{\"id\":7,\"challenge\":88},{\"id\":8,\"challenge\":90},{\"id\":9,\"challenge\":95},{\"id\":9,\"challenge\":100}]},{\"id\":4,\"name\":\"swimming\",\"subgames\":[{\"id\":0,\"name\":\"100 Meter swimming\",\"sceneName\":\"swimming\"},{\"id\":1,\"name\":\"110 Meter swimming\",\"sceneName\":\"swimming\"}],\"practice\":[{\"id\":0,\"challenge\":35},{\"id\":1,\"challenge\":30},{\"id\":2,\"challenge\":25},{\"id\":3,\"challenge\":22},{\"id\":4,\"challenge\":20},{\"id\":5,\"challenge\":19},{\"id\":6,\"challenge\":18},{\"id\":7,\"challenge\":17},{\"id\":8,\"challenge\":16},{\"id\":9,\"challenge\":15},{\"id\":9,\"challenge\":14}]},{\"id\":5,\"name\":\"Weight Lifting\",\"subgames\":[{\"id\":0,\"name\":\"Weight Lifting\",\"sceneName\":\"lifting\"}],\"practice\":[{\"id\":0,\"challenge\":130},{\"id\":1,\"challenge\":150},{\"id\":2,\"challenge\":170},{\"id\":3,\"challenge\":190},{\"id\":4,\"challenge\":200},{\"id\":5,\"challenge\":210},{\"id\":6,\"challenge\":220},{\"id\":7,\"challenge\":230},{\"id\":8,\"challenge\":240},{\"id\":9,\"challenge\":250},{\"id\":9,\"challenge\":260}]},{\"id\":6,\"name\":\"Discus Throw\",\"subgames\":[{\"id\":0,\"name\":\"Discus Throw\",\"sceneName\":\"Disk\"}],\"practice\":[{\"id\":0,\"challenge\":50},{\"id\":1,\"challenge\":60},{\"id\":2,\"challenge\":65},{\"id\":3,\"challenge\":70},{\"id\":4,\"challenge\":75},{\"id\":5,\"challenge\":80},{\"id\":6,\"challenge\":85},{\"id\":7,\"challenge\":88},{\"id\":8,\"challenge\":90},{\"id\":9,\"challenge\":95},{\"id\":9,\"challenge\":100}]}]}";

            //Create our top node
            var outerNode = JSON.Parse(jsonString);

            JSONArray teamsArray = outerNode["teams"].AsArray;
            // A new list is created before filling, so calling this again does not append
            // duplicate teams.
            teams = new List<TeamModel>();
            foreach (JSONNode team in teamsArray)
            {
                // Each whole node goes to the TeamModel constructor, which reads its own fields
                // from it.
                teams.Add(new TeamModel(team));
            }

            JSONArray gamesArray = outerNode["games"].AsArray;
            games = new List<GameModel>();
            foreach (JSONNode game in gamesArray)
            {
                // Each game node, including its subgames and practice arrays, is handed whole to
                // GameModel.
                games.Add(new GameModel(game));
            }
        }
    }
}
