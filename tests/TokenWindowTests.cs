/*
 * Checks the developer token windows of both panels: a saved token is written as one JSON line
 * holding an encrypted Base64 value and shown again on the next open, an empty config shows no
 * token, and the static Encrypt and Decrypt pair gives an empty string for a wrong key and throws
 * FormatException on text that is not Base64.
 */
using System;
using System.IO;
using System.Text;
using Brilenor.UnityKit.Android;
using Brilenor.UnityKit.iOS;
using Xunit;

public class TokenWindowTests : Host
{
    [Theory]
    [InlineData("Tools/TaldaLinDevelopment")]
    [InlineData("Tools/BrilenorAndroidDevelopment")]
    public void SavedTokenIsStoredEncryptedAndShownByTheNextWindow(string menu)
    {
        // The text area takes the typed text on the draw after type, so Save sees it.
        Run(menu, "type", "my token", "click", "Save");

        var lines = File.ReadAllLines("Assets/StreamingAssets/BrilenorDevelopmentConfig.json");
        Assert.Single(lines);
        Assert.Matches("^\\{\"token\":\"[A-Za-z0-9+/=]+\"\\}$", lines[0]);
        Assert.DoesNotContain("my token", lines[0]);
        // Rules out plain Base64 of the token.
        Assert.DoesNotContain(Convert.ToBase64String(Encoding.UTF8.GetBytes("my token")), lines[0]);
        // A second Run reads the saved file and shows the decrypted token under its label.
        Assert.Contains("Developer Token:\nmy token\n", Run(menu).Replace("\r", ""));
    }

    [Fact]
    public void EmptyConfigFileShowsNoToken()
    {
        Directory.CreateDirectory("Assets/StreamingAssets");
        File.WriteAllText("Assets/StreamingAssets/BrilenorDevelopmentConfig.json", "");

        // The line after the label is empty.
        Assert.Contains("Developer Token:\n\nEdit", Run("Tools/TaldaLinDevelopment").Replace("\r", ""));
    }

    [Fact]
    public void WrongKeyDecryptsToEmptyString()
    {
        Assert.Equal("", iOSToolsPanel.Decrypt(iOSToolsPanel.Encrypt("my token", "YOUR_AES_KEY", "YOUR_AES_IV"), "OTHER_KEY", "YOUR_AES_IV"));
        Assert.Equal("", AndroidToolsPanel.Decrypt(AndroidToolsPanel.Encrypt("my token", "YOUR_AES_KEY", "YOUR_AES_IV"), "OTHER_KEY", "YOUR_AES_IV"));
    }

    [Fact]
    public void TextThatIsNotBase64Throws()
    {
        Assert.Throws<FormatException>(() => iOSToolsPanel.Decrypt("not base64!", "YOUR_AES_KEY", "YOUR_AES_IV"));
        Assert.Throws<FormatException>(() => AndroidToolsPanel.Decrypt("not base64!", "YOUR_AES_KEY", "YOUR_AES_IV"));
    }
}
