/*
 * Connects the game to the platform's social service (Game Center on iOS). Start signs in the
 * local user, and the static methods report a best score, open the leaderboard and open the
 * achievements screen. Other scripts, such as GamePlay's leaderboard button, call these methods.
 * The leaderboard ID used for both reporting and display is the app's bundle identifier with
 * leaderboardID appended. Every load and report call is asynchronous, and its result is only
 * written to the log.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
	using UnityEngine.SocialPlatforms.GameCenter;
public class GameCenter : MonoBehaviour {
	/// <summary>
	/// Suffix only; callers prepend Application.bundleIdentifier, so "app.id" becomes
	/// "app.id.leaderboard1".
	/// </summary>
	public static string leaderboardID=".leaderboard1";   

    // Use this for initialization
    void Start ()
    {
        // Signs in only when no user is signed in yet, so a second instance of this component does
        // not start a new sign-in.
        if(!Social.localUser.authenticated)
        {
             Social.localUser.Authenticate((bool success)=>{
                 
                 ProcessAuthentication(success);
             });
        }
        
        // Lets the platform show its own banner when an achievement completes, with no UI of the
        // game's own.
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
    }
		
    
    
    void ProcessAuthentication (bool a_success) {
        if (a_success) {
            Debug.Log ("SocialAPI: isAuthenticated=" +Social.localUser.authenticated +
                " userName= " + Social.localUser.userName +
                " id=" + Social.localUser.id +
                " underage=" + Social.localUser.underage);


        } else {
        }
    }

	public static void leaderBoard()
	{
			 
	        
		string real_LeaderboardID = Application.bundleIdentifier + leaderboardID;
		// The scores callback runs later, so the log may appear after the leaderboard UI below is
		// already open; an empty result logs nothing.
		Social.LoadScores(real_LeaderboardID, scores => {
			if (scores.Length > 0) {
				string leaderboard = "Leaderboard:\n";
				foreach (IScore score in scores)
					leaderboard += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
				Debug.Log(leaderboard);

			}
		});
		 
		Debug.Log ("=====++++===== Opening Leader Board with id : " + real_LeaderboardID );
			GameCenterPlatform.ShowLeaderboardUI(real_LeaderboardID,TimeScope.AllTime);
		 
	}
		 

	public static void uploadDataToGameCenter( long Best )
	{
		string iOS_LeaderboardID =  Application.bundleIdentifier + leaderboardID;
		// Without a signed-in user the score is dropped, not queued for later.
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(Best  ,iOS_LeaderboardID , success => 
				{
					if (success)
						Debug.Log("==iOS GC report score ok: " + Best + "\n");
					else
						Debug.Log("==iOS GC report score Failed: " + iOS_LeaderboardID + "\n"); 

				});
		}
		else
		{
		}
	}



	public static void showAchievements()
	{
        Social.LoadAchievements(ProcessLoadAchievements);
        
	}
    
    
    
    
    
    
    
    	 /// <summary>
    	 /// Lists each achievement in the log, then opens the achievements UI whether or not any
    	 /// were returned.
    	 /// </summary>
    	 private static void ProcessLoadAchievements (IAchievement[] a_achievements) {
		if (a_achievements.Length >0) {
		Debug.Log ("Got " + a_achievements.Length + " achievement instances");

		string achievements = "My achievements : \n";
		foreach (var achievement in a_achievements)
			achievements += "\t" + achievement.id + "  " +
				achievement.percentCompleted + "  " + 
					achievement.lastReportedDate + "\n";

		Debug.Log (achievements);
		} else
		Debug.Log ("No achievements returned.");
		Social.ShowAchievementsUI ();
		}


	public static void uploadAchievements()
	{
	}



	private static System.Action<IScore[]> _continuationAction; 
	
	private static System.Action<IAchievementDescription[]> _descriptionAction; 
	
	private static System.Action<IAchievement[]> _achievementAction;
	 /// <summary>
	 /// Debug helper that logs the achievement descriptions and the count of the user's
	 /// achievements, each from its own async callback.
	 /// </summary>
	 private static void forTesting()
	{
	
		Debug.Log ("****************************testing**************************************");
		Social.LoadAchievementDescriptions (delegate(IAchievementDescription[] descriptions) {
			if (descriptions.Length > 0) {
				Debug.Log ("Got " + descriptions.Length + " achievement descriptions");
				string achievements = "Achievement Descriptions:\n";
				foreach (IAchievementDescription achievement in descriptions) {
					achievements += "\t" + achievement.id +
						" " + achievement.title + 
							" " + achievement.unachievedDescription + "\n";

				}

				Debug.Log (achievements);
			} else {
				Debug.Log ("Failed to load achievement descriptions");

			}

			});



		Social.LoadAchievements (delegate(IAchievement[] achievements) {
			if (achievements.Length == 0) {
				Debug.Log ("Error: no achievements found");
			} else {
				Debug.Log ("Got " + achievements.Length + " achievements");



			}	

			});

		Debug.Log ("******************************testing************************************");
	}


}
