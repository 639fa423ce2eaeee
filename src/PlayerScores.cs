/*
 * Keeps race results two ways: an in-memory array of ScoreModel entries that grows one slot per
 * save, and a top five of times and names per game stored in PlayerPrefs. It also maps a team
 * number from 1 to 14 and a game number from 0 to 6 onto a fixed display name. The methods share
 * no state, except that PlayerNames keeps its answer in a field between calls.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerScores {
	/// <summary>
	/// Starts as null; Array.Resize on a null array creates a new one, so the first save makes a
	/// one-slot array.
	/// </summary>
	ScoreModel[] p_info ;
    /// <summary>
    /// Count of saved entries, equal to p_info's length after each save and the index where the
    /// next entry goes.
    /// </summary>
    private int counter;
    private string NameOfPlayer;
	
    /// <summary>
    /// p_info grows by one slot for each score saved.
    /// </summary>
    public void saveScoreModel(int gId, int pId, string pName, float pScores, float Flag_Positions){

		Array.Resize(ref p_info, counter + 1);
		p_info[counter] = new ScoreModel (gId, pId,pName,pScores, Flag_Positions);
	
		// Incremented after the write, so counter always names the next free index.
		counter++;

	}

    /// <summary>
    /// Scans ranks 1 to 5, for example gid 2 at rank 3 uses the keys "23Scores" and "23Names". The
    /// scores are race times, so lower is better; a missing key reads as 0, an empty slot.
    /// </summary>
    public void SaveScorePrefs(int gid,float Score, string Name) {
        string nameKey;
        string scoreKey;
        float prevScore;
        // An equal time does not beat a stored one, so it ranks after it.
        for(int i=1;i<=5;i++) {
            // For gid 12 and rank 3 the key is "123Names"; the rank is always one digit, so keys
            // of different games never collide.
            nameKey = gid.ToString()+i.ToString()+"Names";
            scoreKey =gid.ToString()+i.ToString()+"Scores";
            prevScore= PlayerPrefs.GetFloat(scoreKey);
            // The first slot the score beats takes it, and the entries from there on move one
            // rank down (the fifth drops out). A score that beats none of the five is dropped.
            if(prevScore <= 0 || Score < prevScore) {
                // Shifting runs from rank 5 upward so each entry is copied before it is
                // overwritten. Example: stored times 10, 12, 15 and two empty ranks, new time 11.
                // Rank 1 keeps 10 and rank 2 matches. Then rank 5 takes 0, rank 4 takes 15, rank 3
                // takes 12, and rank 2 gets 11, giving 10, 11, 12, 15, 0.
                for(int j=5;j>i;j--) {
                    // Score and name are copied together, so each rank's pair stays matched;
                    // copying an empty rank copies its default values.
                    PlayerPrefs.SetFloat(gid.ToString()+j.ToString()+"Scores",PlayerPrefs.GetFloat(gid.ToString()+(j-1).ToString()+"Scores"));
                    PlayerPrefs.SetString(gid.ToString()+j.ToString()+"Names",PlayerPrefs.GetString(gid.ToString()+(j-1).ToString()+"Names"));
                }
                // The new entry fills the freed rank, and the return ends the scan so it is
                // written only once.
                PlayerPrefs.SetFloat(scoreKey,Score);
                PlayerPrefs.SetString(nameKey,Name);
                return;
            }
        } 
    }

    /// <summary>
    /// Looks up the row for teamId and the entry in it for gameId. A teamId outside 1 to 14 or a
    /// gameId outside 0 to 6 matches nothing, so the method returns whatever the field held from
    /// the previous call, or null on a new instance.
    /// </summary>
    public string PlayerNames(int gameId,int teamId) {

        // Each case covers one team with an if-else chain over gameId 0 to 6; the first match sets
        // the field, the rest of the chain is skipped, and the field is returned after the switch.
        switch(teamId) {
            case 1:
                if (gameId == 0)
                {
                    NameOfPlayer = "Hameed Akhtar";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Arif Khan";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Yasir Shah";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Hameed Gul";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Haris Sohail";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Jawad Farooqi";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Aaban Tariq";
                }
            // C# does not let a case fall through into the next label, so each case ends in break
            // and control goes to the return after the switch.
            break;
            case 2:
                if (gameId == 0)
                {
                    NameOfPlayer = "Lucas Lange";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Daniel Eduardo";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Emmanuel Palermo";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Braian Godoy Toledo";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Martín Sebastián";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Guido Pella";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Rocío Dahlgren";
                }
            break;
            case 3:
                if (gameId == 0)
                {
                    NameOfPlayer = "Daniel Xavier";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Bruno da Silva";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Talles Russo";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Júlio Alves";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Philip Vela";
                    // Returning here gives the same result as breaking out and returning after the
                    // switch.
                    return NameOfPlayer;
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Fernando Reis";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Wagner Romani";
                }
            break;
            case 4:
                if (gameId == 0)
                {
                    NameOfPlayer = "Zhang yixing";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Liu Shing";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Yi Fan Gu";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Huang Zhou Yang";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Yi Tao Fan";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Fan Zhou Bing";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Jay Chou";
                }
            break;
            case 5:
                if (gameId == 0)
                {
                    NameOfPlayer = "Maximilian Levy";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Tony Martin";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Ludger Koch";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Tom Hoff";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Patrick Roper";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Almir Kudla";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Christoph Marcus";
                }
            break;
            case 6:
                if (gameId == 0)
                {
                    NameOfPlayer = "Christos Byron";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Chris Michail";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Alexander Roper";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Miltiadis Kalomiris";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Andreas Kristian";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Theodor Byron";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Nich Riga";
                }
			break;
            // Cases 7 to 14 repeat the same shape: one fixed string per gameId from 0 to 6 and
            // nothing for any other value.
            case 7:
                if (gameId == 0)
                {
                    NameOfPlayer = "Pieter Lanz";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Pieter Lanz";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Terry Tom";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Bart Wevers";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Ferry Wieten";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Robert Head";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Bart Frank";
                }
            break;
            case 8:
                if (gameId == 0)
                {
                    NameOfPlayer = "Yukiya Sasaki";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Yukiya Sasaki";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Reiko Takeda";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Taizo Kitai";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Kosuke Ono";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Daiya Miyake";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Ryohei Eto";
                }
            break;
            case 9:
                if (gameId == 0)
                {
                    NameOfPlayer = "Kang Chae-yong";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Kim Jung-sub";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Yun Seung-hyeok";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Kim Bon-chan";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Ha Sun-woo";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Yoon Dae-hwon";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Lee Woo-jin";
                }
            break;
            case 10:
                if (gameId == 0)
                {
                    NameOfPlayer = "Luis Prado";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Luis Marcos";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Ismael Carrillo";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Diego Rivera";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Long Yuan Ricardo";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Rodolf Lopez";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Diego Rivera";
                }
            break;
            case 11:
                if (gameId == 0)
                {
                    NameOfPlayer = "Eddie Fisher";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Eddie Webster";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Quentin Oliver";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Stuart Gill";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Glenn Sanders";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Richie Samuels";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Stuart Walsh";
                }
            break;
            case 12:
                if (gameId == 0)
                {
                    NameOfPlayer = "Roman Shtokalov";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Andrey Shtokalov";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Andrey Martin";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Petr Vasily";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Aleksander Dolgova";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Misha Nikitin";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Petr Vasily";
                }
            break;
            case 13:
                if (gameId == 0)
                {
                    NameOfPlayer = "Perseus Bahta";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Daniel Härstedt";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Michel Fougberg";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Axel Ståhl";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Simon Gardell";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Stefan Johansson";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Axel Ståhl";
                }
            break;
            case 14:
                if (gameId == 0)
                {
                    NameOfPlayer = "Justin Roberts";
                }
                else if (gameId == 1)
                {
                    NameOfPlayer = "Kerron Gardner";
                }
                else if (gameId == 2)
                {
                    NameOfPlayer = "Will Reese";
                }
                else if (gameId == 3)
                {
                    NameOfPlayer = "Sean Johnson";
                }
                else if (gameId == 4)
                {
                    NameOfPlayer = "Nathan Brown";
                }
                else if (gameId == 5)
                {
                    NameOfPlayer = "Kendrick Smith";
                }
                else if (gameId == 6)
                {
                    NameOfPlayer = "Tavis Hill";
                }
            break;
        }
        // The field, not a local, is returned, so a call that matches no case repeats the earlier
        // result.
        return NameOfPlayer;
    }
}
