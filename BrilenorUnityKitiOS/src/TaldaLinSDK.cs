using System.Runtime.InteropServices;

namespace Brilenor.UnityKit.iOS
{
    /// <summary>
    /// The kit's bridge to the native iOS SDK, which Unity's iOS player links into the app.
    /// </summary>
    public static class TaldaLinSDK
    {
        [DllImport("__Internal")]
        public static extern void SceneAwake();
    }
}
