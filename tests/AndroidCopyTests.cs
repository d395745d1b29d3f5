/*
 * Checks, through the example host, what the Android tools window's copy button writes into
 * Assets/Plugins/Android from an editor install laid out under the temporary project folder. The
 * constructor builds the AndroidPlayer folder beside the Editor/Unity program path that
 * UNITY_EDITOR_PATH names. Each test writes only the install files it needs, clicks the button in
 * one Run, then reads the copies back. The last test drives the panel's gradle parser directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Brilenor.UnityKit.Android;
using Xunit;

public class AndroidCopyTests : Host
{
    const string CopyButton = "Copy and modify AndroidManifest.xml and gradle file";
    /// <summary>
    /// The AndroidPlayer folder of that install; tests put manifests under Apk and the gradle
    /// template under Tools/GradleTemplates.
    /// </summary>
    readonly string androidPlayer;

    public AndroidCopyTests()
    {
        // A folder made to look like an editor install, with the program at Editor/Unity. The
        // project is new: it has no Assets/Plugins/Android yet.
        androidPlayer = Path.Combine(project, "install/Editor/Data/PlaybackEngines/AndroidPlayer");
        // Only GradleTemplates is made here, so tests that skip the Apk manifests run with that
        // folder absent.
        Directory.CreateDirectory(androidPlayer + "/Tools/GradleTemplates");
        Environment.SetEnvironmentVariable("UNITY_EDITOR_PATH", Path.Combine(project, "install/Editor/Unity"));
    }

    [Fact]
    public void CopyButtonWritesManifestsAndGradleTemplate()
    {
        Directory.CreateDirectory(androidPlayer + "/Apk");
        // All three manifests start as the same empty application, so every permission and service
        // checked below comes from the copy step.
        foreach (var name in new[] { "AndroidManifest.xml", "LauncherManifest.xml", "UnityManifest.xml" })
            File.WriteAllText(androidPlayer + "/Apk/" + name, "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\"><application /></manifest>");
        File.WriteAllText(androidPlayer + "/Tools/GradleTemplates/mainTemplate.gradle", "dependencies {\n**DEPS**}\n");

        // Run returns all console output from every draw, so the message only has to appear
        // somewhere in it.
        Assert.Contains("Copy and Modify Success!", Run("Tools/BrilenorAndroidDevelopment", "click", CopyButton));

        foreach (var name in new[] { "AndroidManifest.xml", "LauncherManifest.xml" })
        {
            var doc = new XmlDocument();
            doc.Load("Assets/Plugins/Android/" + name);
            // Both AndroidManifest and LauncherManifest must gain seven uses-permission elements
            // and a service whose name and enabled are set in the android namespace.
            Assert.Equal(7, doc.SelectNodes("/manifest/uses-permission").Count);
            var service = (XmlElement)doc.SelectSingleNode("/manifest/application/service");
            Assert.Equal("com.xtremeprog.sdk.ble.BleService", service.GetAttribute("name", "http://schemas.android.com/apk/res/android"));
            Assert.Equal("true", service.GetAttribute("enabled", "http://schemas.android.com/apk/res/android"));
        }
        // UnityManifest.xml is copied unchanged.
        Assert.Equal(File.ReadAllText(androidPlayer + "/Apk/UnityManifest.xml"), File.ReadAllText("Assets/Plugins/Android/UnityManifest.xml"));
        var gradle = File.ReadAllText("Assets/Plugins/Android/mainTemplate.gradle");
        // The appcompat line goes right after the opening brace, the fileTree line just before the
        // DEPS marker, and the marker is kept.
        Assert.Matches("dependencies \\{\n implementation 'com.android.support:appcompat-v7:28.0.0'\nimplementation fileTree\\(dir: 'libs', include: \\['\\*.jar'\\]\\) \n\\*\\*DEPS\\*\\*\\}", gradle);
    }

    [Fact]
    public void TemplateWithoutDependenciesGetsABlockWithBothLines()
    {
        // A template with no dependencies block at all.
        File.WriteAllText(androidPlayer + "/Tools/GradleTemplates/mainTemplate.gradle", "apply plugin: 'com.android.library'\n");

        Run("Tools/BrilenorAndroidDevelopment", "click", CopyButton);

        var gradle = File.ReadAllText("Assets/Plugins/Android/mainTemplate.gradle");
        // A new block is appended after a blank line and ends with the marker, with no newline
        // after it.
        Assert.StartsWith("apply plugin: 'com.android.library'\n\ndependencies {", gradle);
        Assert.Contains("implementation fileTree(dir: 'libs', include:['*.jar'])", gradle);
        Assert.Contains("implementation 'com.android.support:appcompat-v7:28.0.0'", gradle);
        Assert.EndsWith("**DEPS**}", gradle);
    }

    [Fact]
    public void AppcompatGoesIntoTheDepsBlockAloneNotBuildscript()
    {
        // The buildscript block holds its own nested dependencies block, which must stay
        // untouched.
        const string buildscript = "buildscript {\n    dependencies {\n        classpath 'com.android.tools.build:gradle:3.4.0'\n**BUILD_SCRIPT_DEPS**}\n}\n";
        File.WriteAllText(androidPlayer + "/Tools/GradleTemplates/mainTemplate.gradle", buildscript + "dependencies {\n**DEPS**}\n");

        Run("Tools/BrilenorAndroidDevelopment", "click", CopyButton);

        var gradle = File.ReadAllText("Assets/Plugins/Android/mainTemplate.gradle");
        Assert.StartsWith(buildscript + "dependencies {\n implementation 'com.android.support:appcompat-v7:28.0.0'\n", gradle);
        // Exactly one appcompat line, in the outer block.
        Assert.Single(Regex.Matches(gradle, "appcompat-v7"));
    }

    [Fact]
    public void GradleProjectSavesASetValueInsideOnePairOfBraces()
    {
        File.WriteAllText("build.gradle", "// top\next {\n    minSdk: 21\n    name: \"kit\"\n}\napply plugin: 'x'\n");
        var gradle = new AndroidToolsPanel.GradleProject("build.gradle");
        // A braced block reads back as a string dictionary.
        var ext = (Dictionary<string, string>)gradle.GetValue("ext");
        Assert.Equal("kit", ext["name"]);
        ext["minSdk"] = "24";
        gradle.SetValue("ext", ext);

        gradle.Save("build.gradle");

        // Only the text inside the braces is rewritten: each value quoted, followed by a comma and
        // indented eight spaces, the closing brace indented four; lines outside stay as they were.
        Assert.Equal("// top\next {\n        minSdk: \"24\",\n        name: \"kit\",\n    }\napply plugin: 'x'\n", File.ReadAllText("build.gradle"));
    }
}
