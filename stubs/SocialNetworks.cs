// Stand-in for the phone's share sheet plug-in: prints the title and link it is asked to share.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) { Debug.Log("share sheet: " + title + " " + url); }
}
