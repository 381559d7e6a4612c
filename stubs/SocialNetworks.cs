// Stand-in for the share plug-in: it says what would be shared; nothing is posted.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string text, string url)
    {
        Console.WriteLine("share: \"" + text + "\" " + url);
    }
}
