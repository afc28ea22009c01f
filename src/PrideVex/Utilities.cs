using UnityEngine;

namespace PrideVex
{
    public static class Utilities
    {
        // Set for good by a processed ad-removal purchase (Purchaser), which saves it.
        public static bool bannerRemoved;

        public static void Check()
        {
            bannerRemoved = PlayerPrefs.GetInt("bannerRemoved") == 1;
        }

        public static void ShowAlert(string title, string text)
        {
            NativeAlert.Show(title, text);
        }
    }
}
