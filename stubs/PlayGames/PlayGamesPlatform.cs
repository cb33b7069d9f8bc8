// Stand-in for the Play Games plugin (a sign-in service: not rebuilt). Activate makes it the
// platform that UnityEngine.Social, in the engine's stand-in, answers for.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate()
        {
            Debug.Log("[play games] activated");
        }
    }
}
