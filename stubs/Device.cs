// Stand-ins for the phone (not rebuilt): which Android apps are installed (none here), the share
// sheet that NativeShare hands a screenshot and the score to, the native alert, and the
// cross-promotion ad request. Each prints what the player would see.
using System;
using UnityEngine;

public static class IsApplication
{
    public static bool Installed(string package) => false;
}

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithScore(int score) =>
        Console.WriteLine("share sheet: screenshot " + Screen.width + "x" + Screen.height + " with score " + score);
}

public static class NativeAlert
{
    public static void Show(string title, string message) => Console.WriteLine("alert: " + title + " - " + message);
}

public static class TelbetorPromo
{
    public static void RequestTelbetorPromo() => Console.WriteLine("ads: promo requested");
}
