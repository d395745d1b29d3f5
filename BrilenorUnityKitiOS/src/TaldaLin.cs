/*
 * Holds plain data classes for commands and toy status, a startup hook that wakes the iOS SDK, and
 * serializable UnityEvent subclasses with fixed argument types. The hook calls TaldaLinSDK only on
 * iPhone players.
 */
using UnityEngine;
using Brilenor.UnityKit.iOS;
using System;
using UnityEngine.SceneManagement;
using Brilenor.UnityKit;
using UnityEngine.UIElements;
using UnityEngine.Events;

namespace Brilenor.UnityKit.iOS
{
    public class BrilenorCommand
    {
        public BrilenorCommandType type { get; set; }
        public int value { get; set; }
    }

    public class TaldaLin
    {
        /// <summary>
        /// Unity calls this static method once per launch, before the first scene loads.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void AwakeiOSSDK()
        {
            // In the editor and on other platforms the check fails, so no native call is made.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                TaldaLinSDK.SceneAwake();
            }
        }
    }

    public class TaldaLinToy
    {
        public string name { get; set; }
        public string identifier { get; set; }
        public string type { get; set; }
        public string version { get; set; }
        public string macAddress { get; set; }
        public bool isConnected { get; set; }
        public int rssi { get; set; }
        public int battery { get; set; }
    }

    /// <summary>
    /// Concrete [Serializable] subclasses let Unity serialize these events and show them in the
    /// Inspector, which generic UnityEvent&lt;T&gt; types cannot do directly.
    /// </summary>
    [Serializable]
    public class OniOSGetToysEvent : UnityEvent<TaldaLinToy> { }
    [Serializable]
    public class OniOSGetBatteryEvent : UnityEvent<string, int> { }
    [Serializable]
    public class OniOSGetTypeEvent : UnityEvent<string, string> { }
    [Serializable]
    public class OniOSConnectEvent : UnityEvent<string, int, string> { }
    [Serializable]
    public class OniOSCommandEvent : UnityEvent<string, int, string> { }
}
