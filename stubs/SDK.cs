// Stand-in for the TB platform SDK, a sign-in platform that is not rebuilt: its exit shows no
// dialog and quits the game.
using UnityEngine;

public static class SDK
{
    public static void TBu9TSDKExitGame()
    {
        Application.Quit();
    }
}
