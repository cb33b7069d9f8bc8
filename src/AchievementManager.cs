/*
 * Reports achievements to Unity's Social platform, with one public method per achievement, each
 * sending 100 percent progress for the id held in its matching string field. Every method first
 * checks that the local user is authenticated and otherwise does nothing, so a report made before
 * sign-in is dropped rather than kept for later. The result arrives asynchronously in a callback
 * that only logs success or failure. Callers reach the component through the lazy Instance
 * property, which reuses a scene object if one exists.
 */
using System;
using UnityEngine;

public class AchievementManager : MonoBehaviour {

	/// <summary>
	/// Backing field for Instance; it is public, so any code can replace or clear it, and the
	/// getter only searches while it compares equal to null.
	/// </summary>
	public static AchievementManager _instance;
	/// <summary>
	/// Achievement ids passed to Social.ReportProgress; as public fields Unity serializes them, so
	/// their values come from the scene or prefab, and each unlock method reads exactly one of
	/// them.
	/// </summary>
	public string FirstCoinCollect;
	public string Level2Id;
	public string Level3Id;
	public string Level4Id;
	public string Level5Id;
	public string Level6Id;
	public string Level7Id;
	public string Level8Id;
	public string Level9Id;
	public string Level10Id;
	public string Level11Id;
	public string Level12Id;
	public string Level13Id;
	public string Level14Id;
	public string Level15Id;
	public string christmasId;
	public string creaturesId;
	public string monstersId;
	public string heroesId;
	public string villansId;
	public string zombieId;

	/// <summary>
	/// Finds or creates the component on first use. Unity's overloaded null check also treats a
	/// destroyed component as null, so after the holder is destroyed the next read searches the
	/// scene again and, if none is found, builds a new GameObject.
	/// </summary>
	public static AchievementManager Instance
	{
        get
        {
            //create a new instance if we don't have one
            if (_instance == null)
            {
            //find instance in the game objects
            _instance = FindObjectOfType<AchievementManager>();
            //if we still haven't found, create a new Game Object
            if (_instance == null)
                {
                //create new game object and add AchievementManager script to it
                var go = new GameObject("AchievementManager");
                // A component created here has every id field at its default null, since nothing
                // in this class assigns them.
                _instance = go.AddComponent<AchievementManager>();
                }
            }
            return _instance;
	   }
	}
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Marks the first-coin achievement complete, since 100.0 is full progress in the Social API.
	/// Nothing records that the report was sent, so every call while authenticated reports again,
	/// and a call while signed out is lost. Its log messages label it Level1.
	/// </summary>
	public void unlockFirstCoinCollectAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			// The lambda runs later, when the platform answers; a false success covers any failed
			// report and is only logged, with no retry.
			Social.ReportProgress(FirstCoinCollect, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level1 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level1 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports Level2Id through the same authentication check and logging callback as the
	/// first-coin method.
	/// </summary>
	public void unlockLevel2Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level2Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level2 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level2 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level3Id, reported at full progress; a signed-out call leaves no trace.
	/// </summary>
	public void unlockLevel3Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level3Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level3 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level3 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level4Id; the log text, not the id, names the level in the output.
	/// </summary>
	public void unlockLevel4Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level4Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level4 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level4 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level5Id; the callback only logs, so callers never learn the outcome.
	/// </summary>
	public void unlockLevel5Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level5Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level5 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level5 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level6Id, same flow; calling twice sends a second request.
	/// </summary>
	public void unlockLevel6Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level6Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level6 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level6 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level7Id at 100.0 progress when the user is signed in.
	/// </summary>
	public void unlockLevel7Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level7Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level7 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level7 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level8Id; nothing here orders the level reports, so any of them may be sent first.
	/// </summary>
	public void unlockLevel8Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level8Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level8 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level8 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level9Id, reported and logged like the others.
	/// </summary>
	public void unlockLevel9Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level9Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level9 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level9 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level10Id; the method name and the id field share the same number.
	/// </summary>
	public void unlockLevel10Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level10Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level10 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level10 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level11Id at full progress, gated on authentication.
	/// </summary>
	public void unlockLevel11Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level11Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level11 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level11 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level12Id; the callback logs success or failure only.
	/// </summary>
	public void unlockLevel12Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level12Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level12 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level12 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level13Id, the same authenticated single report.
	/// </summary>
	public void unlockLevel13Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level13Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level13 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level13 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level14Id, reported at 100.0.
	/// </summary>
	public void unlockLevel14Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level14Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level14 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level14 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Level15Id, the highest-numbered level field reported here.
	/// </summary>
	public void unlockLevel15Achievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(Level15Id, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("Level15 achievement unlocked");
                   
				}
				else
                {
					Debug.Log("Level15 achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports christmasId; the remaining event methods follow the same pattern as the level
	/// methods.
	/// </summary>
	public void unlockChristmasAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(christmasId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("christmas achievement unlocked");
                   
				}
				else
                {
					Debug.Log("christmas achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports monstersId.
	/// </summary>
	public void unlockMonstersAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(monstersId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("monsters achievement unlocked");
                   
				}
				else
                {
					Debug.Log("monsters achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports creaturesId.
	/// </summary>
	public void unlockCreaturesAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(creaturesId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("creatures achievement unlocked");
                   
				}
				else
                {
					Debug.Log("creatures achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports heroesId.
	/// </summary>
	public void unlockHeroesAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(heroesId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("heroes achievement unlocked");
                   
				}
				else
                {
					Debug.Log("heroes achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports the villansId field.
	/// </summary>
	public void unlockVilansAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(villansId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("villans achievement unlocked");
                   
				}
				else
                {
					Debug.Log("villans achievement failed to be unlocked");
				}
			});
		}
	}
	/// <summary>
	/// Reports zombieId, the last achievement in this class.
	/// </summary>
	public void unlockZombieAchievenment()
    {
		if(Social.localUser.authenticated)
        {
			Social.ReportProgress(zombieId, 100.0, (bool success) => { 
				if(success)
                {
					Debug.Log("zombie achievement unlocked");
                   
				}
				else
                {
					Debug.Log("zombie achievement failed to be unlocked");
				}
			});
		}
	}
}
