namespace Brilenor.UnityKit
{
    /// <summary>
    /// The developer config that the tool panels keep in StreamingAssets; token is encrypted.
    /// </summary>
    public class BrilenorTokenConfig
    {
        public string token { get; set; }
    }
}
