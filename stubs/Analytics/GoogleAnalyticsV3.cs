// Stand-in for the Google Analytics plugin: LogScreen prints the screen's name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(AppViewHitBuilder builder)
    {
        Debug.Log("[analytics] screen " + builder.screenName);
    }
}

public class AppViewHitBuilder
{
    internal string screenName;

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }
}
