/*
 * Serializable holder for an app store's ID, key and test-mode flag.
 */
using System;

namespace AppStoresSupport
{
    [Serializable]
    public class AppStoreSetting
    {
        public string AppID = string.Empty;
        public string AppKey = string.Empty;
        public bool IsTestMode;
    }
}
