/*
 * Signs the local player in to the Google Play Games platform once at start, keeps one copy of the
 * component across scene loads, and sends scores to and opens the leaderboard UI only when the
 * player is signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GoogleLeaderboardd : MonoBehaviour
{

    public string leaderboardID;
    public static GoogleLeaderboardd _instance = null;

    void Awake()
    {
        // The first instance becomes the shared one and survives scene changes; a later duplicate
        // destroys only this component, so the rest of its GameObject stays.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Activate must run before Authenticate so that the Social calls go to Play Games; if a
        // user is already signed in, both are skipped.
        if (!Social.localUser.authenticated)
        {
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("User Authenticated");
                }
                else
                {
                    Debug.Log("Authentication failed.");
                }
            });
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void postMyHighScore()
    {
        // The lifetime coin total is the value UiController.Update saves under
        // "totalCoinsCollected" when the quit keys are pressed.
        if (Social.localUser.authenticated)
        {
            // Reports the saved lifetime coin total to the leaderboard ID set in the Inspector. The
            // callback only logs the result.
            Social.ReportScore(
                PlayerPrefs.GetInt("totalCoinsCollected"),
                 leaderboardID,
                  (bool success) =>
                  {
                      if (success) { Debug.Log("Score posted Succesfully"); }
                      else
                      {
                          Debug.Log("Failed to post score");
                      }
                  });
        }
    }

    public void showLeaderboardUI()
    {
        Debug.Log("Please show the leader board");
        // The log on the line above runs on every call, while the UI opens only for a signed-in
        // user.
        if (Social.localUser.authenticated)
        {
            Debug.Log("ShowingLeaderboard");
            Social.ShowLeaderboardUI();
        }
    }

}
