/*
 * Provides a Unity editor window that keeps an AES-encrypted developer token in a one-line JSON
 * file under StreamingAssets and prepares Android build files in Assets/Plugins/Android. OnGUI
 * loads and decrypts the stored token while none is shown. Its Save button calls WriteJson, which
 * encrypts the typed token through the string Encrypt helper. The second button runs
 * CopyAndModifyAndroidFiles, which finds the player's manifest templates and mainTemplate.gradle
 * inside the Unity install folder, copies them into the project, and adds permissions, a service
 * and dependencies. The string Encrypt/Decrypt pair wraps the byte-level pair with UTF-8, CBC,
 * PKCS7 and Base64, and turns a failed cipher step into an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEditor;

using UnityEngine;
namespace  Brilenor.UnityKit.Android
{

    public class AndroidToolsPanel : EditorWindow
    {
        /// <summary>
        /// Holds the deserialized config file; only its token field, the Base64 ciphertext written
        /// by WriteJson, is read here.
        /// </summary>
        private BrilenorTokenConfig config;    
        /// <summary>
        /// Contents of the edit text area; it stays null until the user types, and WriteJson
        /// encrypts whatever it holds at Save time.
        /// </summary>
        private string token;
        /// <summary>
        /// Decrypted token shown as a label; an empty value also works as the "not loaded yet" flag
        /// that makes OnGUI read the file.
        /// </summary>
        private string savedToken = "";

        /// <summary>
        /// The attribute adds the entry to the editor's Tools menu, and Unity calls this static
        /// method when it is chosen.
        /// </summary>
        [MenuItem("Tools/BrilenorAndroidDevelopment")]
        static  void Open()
        {
            // Focuses an already open instance of this window or creates one with this title.
            GetWindow<AndroidToolsPanel>("Brilenor Android Development");
  
        }
        void OnGUI()
        {
            // Must be the same path that WriteJson writes, or a saved token is never shown.
            var dicPath = Application.streamingAssetsPath + "/BrilenorDevelopmentConfig.json";
            // The config is read only while savedToken is empty, so a shown token is not reread on
            // every repaint.
            if (savedToken == ""&& File.Exists(dicPath))
            {
                StreamReader reader = new StreamReader(dicPath);
                // Only the first line is read, which is enough because WriteJson writes the whole
                // JSON object on one line.
                var data = reader.ReadLine();
                reader.Close();
                if (string.IsNullOrEmpty(data))
                {
                    
                    savedToken = "";
                }
                else
                {
                    config = BrilenorJsonUtils.ToObject<BrilenorTokenConfig>(data);
                    // An empty result from a failed decrypt leaves savedToken empty, so the file is
                    // read again on the next repaint.
                    savedToken = Decrypt(config.token, "YOUR_AES_KEY", "YOUR_AES_IV");
                }
            }
            // Layout opening, first printing information, beautifying UI effect
            GUILayout.BeginVertical();
            {
                // A copy of the skin's button style, so these changes apply to this window's
                // buttons only.
                GUIStyle centerButtonStyle = new GUIStyle(GUI.skin.button);
                centerButtonStyle.alignment = TextAnchor.MiddleCenter;
                // Show text in button
                centerButtonStyle.normal.textColor  = Color.white;
                 GUILayout.Label("Developer Token:");
                 // Read-only display of the last stored token; editing happens in the text area
                 // below.
                 EditorGUILayout.LabelField(savedToken);
                 GUILayout.Label("Edit Developer Token:");
                 // The text area returns the edited text each repaint, so it has to be assigned
                 // back to keep the user's typing.
                 token = EditorGUILayout.TextArea(token,GUILayout.MaxHeight(40f));
                GUILayout.Space(10);
                // richText
                
                centerButtonStyle.richText = true;
                // Button returns true only on the GUI pass in which it was clicked, so WriteJson
                // runs once per click.
                if(GUILayout.Button("Save",centerButtonStyle))
                {
                    WriteJson();
                }
                
                //Android Operation
                EditorGUILayout.LabelField("Android Operate", GUILayout.ExpandWidth(true));
                // Triggers the file search and patching; this can take a while because it scans
                // the whole install tree.
                if(GUILayout.Button("Copy and modify AndroidManifest.xml and gradle file",centerButtonStyle))
                {
                    CopyAndModifyAndroidFiles();
                }
            }
            // Layout closed
            GUILayout.EndVertical();
        }
        
        /// <summary>
        /// Searches the folder holding the editor application recursively, once per file name. For
        /// each manifest, the first path that contains "AndroidPlayer" and sits directly in an
        /// "Apk" folder is used. AndroidManifest.xml and LauncherManifest.xml are patched on the
        /// way into Assets/Plugins/Android. UnityManifest.xml is copied unchanged. If a name is not
        /// found, its step is skipped silently.
        /// </summary>
        public  void CopyAndModifyAndroidFiles()
        {
            // Path of the editor executable; its parent directory is taken as the root of the
            // search.
            string applicationPath = EditorApplication.applicationPath;

            string unityRootDirectory = Path.GetDirectoryName(applicationPath);

            // 获取Unity安装目录下所有的AndroidManifest.xml文件路径
            string[] androidManifestFiles = Directory.GetFiles(unityRootDirectory, "AndroidManifest.xml", SearchOption.AllDirectories);

            // 找到包含AndroidPlayer目录的文件
            foreach (string file in androidManifestFiles)
            {
                // For example, ".../AndroidPlayer/Apk/AndroidManifest.xml" passes both tests,
                // while a file in any other folder under AndroidPlayer fails the "Apk" check;
                // break keeps only the first hit.
                if (file.Contains("AndroidPlayer") && Path.GetFileName(Path.GetDirectoryName(file)) == "Apk")
                {
                    // 复制file文件到Plugin的Android目录下完成替换
                   AddServiceAndPermissionToAndroid(file, "AndroidManifest.xml");
                    break;
                }
            }


            // 获取Unity安装目录下所有的LauncherManifest.xml文件路径
            string[] launcherManifestFiles = Directory.GetFiles(unityRootDirectory, "LauncherManifest.xml", SearchOption.AllDirectories);
            foreach (string file in launcherManifestFiles)
            {
                if (file.Contains("AndroidPlayer") && Path.GetFileName(Path.GetDirectoryName(file)) == "Apk")
                {
                    // 复制file文件到Plugin的Android目录下完成替换

                    AddServiceAndPermissionToAndroid(file, "LauncherManifest.xml");
                    break;
                }
            }


            // 获取Unity安装目录下所有的UnityManifest.xml文件路径
            string[] unityManifestFiles = Directory.GetFiles(unityRootDirectory, "UnityManifest.xml", SearchOption.AllDirectories);
            foreach (string file in unityManifestFiles)
            {
                if (file.Contains("AndroidPlayer") && Path.GetFileName(Path.GetDirectoryName(file)) == "Apk")
                {
                    // 复制file文件到Plugin的Android目录下完成替换
                    string projectPath = Application.dataPath;
                    // Application.dataPath is the project's Assets folder, so this resolves to
                    // Assets/Plugins/Android.
                    string relativePath = Path.Combine(projectPath, "Plugins/Android");
                    string absolutePath = Path.GetFullPath(relativePath);
                    Directory.CreateDirectory(absolutePath);
                    absolutePath = Path.Combine(absolutePath, "UnityManifest.xml");
                    // 判断文件夹路径是否存在，存在后删除
                    if (File.Exists(absolutePath))
                    {
                        // File.Copy without the overwrite flag throws if the target exists, so any
                        // earlier copy is removed first.
                        File.Delete(absolutePath);
                    }

                    // The UnityManifest template goes in unchanged, unlike the other two
                    // manifests.
                    File.Copy(file, absolutePath);
                    break;
                }
            }


            // 设置搜索模式，找到包含Template.gradle文件
            string[] gradleFiles = Directory.GetFiles(unityRootDirectory, "mainTemplate.gradle", SearchOption.AllDirectories);

            if (gradleFiles.Length > 0)
            {
                // There is no break here, so every match whose path contains "Android" is copied
                // over the project file in turn; only the last match's edits remain.
                foreach (string item in gradleFiles)
                {
                    if (item.Contains("Android"))
                    {
                        ///判断是否存在
                        if (File.Exists("Assets/Plugins/Android/mainTemplate.gradle"))
                        {
                            // 复制file文件到Plugin的Android目录下完成替换
                            File.Delete("Assets/Plugins/Android/mainTemplate.gradle");

                        }

                        // These relative paths resolve against the editor's working directory,
                        // which is the project folder, so they name the same place as the
                        // dataPath-based paths above.
                        Directory.CreateDirectory("Assets/Plugins/Android");
                        File.Copy(item, "Assets/Plugins/Android/mainTemplate.gradle");
                        // 读取Gradle文件内容
                        string gradleContent = File.ReadAllText("Assets/Plugins/Android/mainTemplate.gradle");
                        // 判断是否已经存在dependencies
                        string dependenciesPattern = @"dependencies\s*{[\s\S]*?\*\*DEPS\*\*";
                        // The pattern matches a "dependencies {" that is followed, anywhere later,
                        // by the **DEPS** marker; if none is found, a complete block is appended
                        // instead.
                        bool dependenciesExist = Regex.IsMatch(gradleContent, dependenciesPattern);
                        if (!dependenciesExist)
                        {
                            // 添加依赖
                            gradleContent += "\ndependencies {\n    implementation fileTree(dir: 'libs', include:['*.jar'])\n  implementation 'com.android.support:appcompat-v7:28.0.0'\n    **DEPS**" + "}";
                            // The appended block ends with its own **DEPS** marker, so a later run
                            // of this method finds it and takes the else branch.
                            File.WriteAllText("Assets/Plugins/Android/mainTemplate.gradle", gradleContent);
                        }
                        else
                        {
                            // 判断是否已经存在appcompat-v7支持库
                            string pattern = @"dependencies\s*{[\s\S]*?implementation\s+'com\.android\.support:\s*appcompat-v7[^']*'[\s\S]*?}";
                            // Checks whether any dependencies block already has an appcompat-v7
                            // implementation line of any version before inserting one.
                            bool exist = Regex.IsMatch(gradleContent, pattern);

                            if (!exist)
                            {
                                // 插入appcompat-v7支持库; only the dependencies block that holds **DEPS**
                                // gets it, not the buildscript one.
                                string insertAppcompatV7Pattern = @"dependencies\s*{(?=[^}]*\*\*DEPS\*\*)";
                                // The replacement begins with "dependencies {" again, so the
                                // matched opening is reproduced and the new implementation line
                                // lands right after it. The lookahead requires **DEPS** before any
                                // closing brace, so only the block holding the marker matches.
                                string insertAppcompatV7 = "dependencies {\n implementation 'com.android.support:appcompat-v7:28.0.0'";

                                // 更新Gradle文件内容
                                string updatedGradleContent = Regex.Replace(gradleContent, insertAppcompatV7Pattern, insertAppcompatV7, RegexOptions.Multiline);
                                File.WriteAllText("Assets/Plugins/Android/mainTemplate.gradle", updatedGradleContent);
                            }
                            // The file is reread because the branch above may have rewritten it,
                            // and the in-memory gradleContent would then miss the inserted line.
                            gradleContent = File.ReadAllText("Assets/Plugins/Android/mainTemplate.gradle");
                            // 判断是否已经存在fileTree依赖
                            string fileTreePattern = @"dependencies\s*{[\s\S]*fileTree\s*\(\s*dir\s*:\s*'libs'\s*,\s*include\s*:\s*\['\*\.jar'\]\s*\)";
                            bool fileTreeExist = Regex.IsMatch(gradleContent, fileTreePattern);

                            if (!fileTreeExist)
                            {
                                // 插入fileTree依赖
                                string updatedGradleContent = gradleContent.Replace("**DEPS**", "implementation fileTree(dir: 'libs', include: ['*.jar']) \n**DEPS**");
                                // The jar line is put in front of the marker and the marker is
                                // kept, so later insertions still have an anchor; Replace acts on
                                // every occurrence of **DEPS**.
                                File.WriteAllText("Assets/Plugins/Android/mainTemplate.gradle", updatedGradleContent);
                            }


                        }


                    }
                }


            }
            // Logged whatever the outcome, including when no template files were found.
            Debug.Log("Copy and Modify Success!");
        }
 
        /// <summary>
        /// Loads the manifest at path and appends the seven uses-permission elements under the root
        /// manifest element. It adds one service element under application and saves the result as
        /// Assets/Plugins/Android/name, overwriting any earlier file. Because the source is always
        /// the install template, repeated runs rewrite the output rather than piling up extra
        /// elements.
        /// </summary>
        public	void AddServiceAndPermissionToAndroid(string path,string name)
        {
          //AndroidManifest.xml file location,finally need to copy it to Assets/Plugins/Android
   

            string[] permissionArray = { "android.permission.READ_EXTERNAL_STORAGE",
                "android.permission.INTERNET", "android.permission.ACCESS_NETWORK_STATE",
                "android.permission.BLUETOOTH", "android.permission.BLUETOOTH_ADMIN",
                "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION" };
            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities that the manifest
            // might reference.
            doc.XmlResolver = null;
            XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(doc.NameTable);
            nameSpaceManager.AddNamespace("android", "http://schemas.android.com/apk/res/android");
           


            doc.Load(path);
            // Absolute XPath to the root element; permission elements are appended as its last
            // children.
            XmlNode NodeManifest = doc.SelectSingleNode("/manifest");//Get nodes
            foreach (var item in permissionArray)
            {
                XmlElement elementUserPermission = doc.CreateElement("uses-permission");
                // Giving the prefix and namespace URI makes the attribute serialize as
                // android:name, bound to the manifest's android namespace.
                XmlAttribute attributeElementUserPermission = doc.CreateAttribute("android", "name", "http://schemas.android.com/apk/res/android");
                attributeElementUserPermission.Value = item;
                elementUserPermission.Attributes.Append(attributeElementUserPermission);
                NodeManifest.AppendChild(elementUserPermission);
            }
            // Relative XPath from the manifest node, so only a direct application child is found.
            XmlNode NodeApplication = NodeManifest.SelectSingleNode("application");
            XmlElement servicesElement = doc.CreateElement("service");
            XmlAttribute nameAttribute = doc.CreateAttribute("android", "name", "http://schemas.android.com/apk/res/android");
            nameAttribute.Value = "com.xtremeprog.sdk.ble.BleService";
            // The service gets android:enabled="true" next to its android:name.
            XmlAttribute enabledAttribute = doc.CreateAttribute("android", "enabled", "http://schemas.android.com/apk/res/android");
            enabledAttribute.Value = "true";
            servicesElement.Attributes.Append(nameAttribute);
            servicesElement.Attributes.Append(enabledAttribute);

            NodeApplication.AppendChild(servicesElement);

            string projectPath = Application.dataPath;
            string relativePath = Path.Combine(projectPath, "Plugins/Android");
            string absolutePath = Path.GetFullPath(relativePath);
            Directory.CreateDirectory(absolutePath);
            absolutePath = Path.Combine(absolutePath, name);
            // Save overwrites an existing file of the same name without a check.
            doc.Save(absolutePath);
        }
        /// <summary>
        /// Reads a Gradle-style file into a map from block name to that block's "key: value" pairs.
        /// GetValue and SetValue work on that map, and Save rewrites each block whose value is
        /// still a string dictionary back into the text of a given file.
        /// </summary>
        public class GradleProject
        {
            /// <summary>
            /// After parsing, each value is a Dictionary&lt;string, string&gt;; SetValue may store
            /// any object, but ReplaceProperties writes back only string dictionaries.
            /// </summary>
            private Dictionary<string, object> properties;

            public GradleProject(string path)
            {
                properties = new Dictionary<string, object>();
                string content = File.ReadAllText(path);
                ParseProperties(content);
            }

            /// <summary>
            /// Returns null for an unknown block name instead of throwing.
            /// </summary>
            public object GetValue(string key)
            {
                if (properties.ContainsKey(key))
                {
                    return properties[key];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Adds a new block name or replaces the whole value of an existing one.
            /// </summary>
            public void SetValue(string key, object value)
            {
                if (properties.ContainsKey(key))
                {
                    properties[key] = value;
                }
                else
                {
                    properties.Add(key, value);
                }
            }

            /// <summary>
            /// The text is reread from path at save time, so the rewrite applies to that file's
            /// current contents, not to the text parsed by the constructor.
            /// </summary>
            public void Save(string path)
            {
                string content = File.ReadAllText(path);
                content = ReplaceProperties(content);
                File.WriteAllText(path, content);
            }

            private void ParseProperties(string content)
            {
                // For "android {\n  version: 1\n}" the key group is "android" and the value group
                // is "version: 1". The lazy body stops at the first newline followed by optional
                // whitespace and '}', so in a nested block the outer match ends at the inner
                // closing brace.
                string pattern = @"(?<key>[^\s{]+)\s*{(?<value>[\s\S]*?)\n\s*}";
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                MatchCollection matches = regex.Matches(content);

                foreach (Match match in matches)
                {
                    string key = match.Groups["key"].Value.Trim();
                    string valueContent = match.Groups["value"].Value.Trim();
                    // Drops a stray leading brace left in the captured body.
                    if (valueContent.StartsWith("{"))
                    {
                        valueContent = valueContent.Substring(1);
                    }

                    Dictionary<string, string> values = new Dictionary<string, string>();
                    string[] lines = valueContent.Split('\n');
                    foreach (string line in lines)
                    {
                        string trimedLine = line.Trim();
                        if (trimedLine.Length == 0)
                        {
                            continue;
                        }

                        // Only lines with a colon become pairs; Gradle lines like "key value"
                        // without a colon are skipped.
                        int index = trimedLine.IndexOf(':');
                        if (index < 0)
                        {
                            continue;
                        }
                        string propKey = trimedLine.Substring(0, index).Trim();
                        string propValue = trimedLine.Substring(index + 1).Trim();
                        // Surrounding double quotes are stripped, so the value "\"1.0\"" is stored
                        // as 1.0.
                        if (propValue.StartsWith("\"") && propValue.EndsWith("\""))
                        {
                            propValue = propValue.Substring(1, propValue.Length - 2);
                        }

                        // Dictionary.Add throws ArgumentException if one block has the same key
                        // twice, and that exception escapes the constructor.
                        values.Add(propKey, propValue);
                    }

                    // A block name that appears again keeps its first block, the one that
                    // ReplaceProperties rewrites.
                    properties.TryAdd(key, values);
                }
            }

            /// <summary>
            /// Rewrites each parsed block's body as key: "value" lines. The old body is found by
            /// text and replaced where it stands in that block.
            /// </summary>
            private string ReplaceProperties(string content)
            {
                foreach (var kvp in properties)
                {
                    string key = kvp.Key;
                    // Requires exactly one space before the brace, so a block parsed from "name{"
                    // is not found here and is left untouched.
                    string startTag = key + " {";
                    int start = content.IndexOf(startTag);
                    if (start < 0)
                    {
                        continue;
                    }

                    // The block is taken to end at the first closing brace at the start of a line
                    // after its name; +2 includes the "\n}".
                    int end = content.IndexOf("\n}", start);
                    if (end < 0)
                    {
                        end = content.Length;
                    }
                    else
                    {
                        end += 2;
                    }

                    string propertyBlock = content.Substring(start, end - start).Trim();
                    // The old body runs from the first '{' to the next '{' or the block's end, so
                    // nested braces leave part of the block untouched.
                    string propertyKeyValues = "{" + propertyBlock.Split('{')[1];
                    if (kvp.Value is Dictionary<string, string> values)
                    {
                        string newPropertyKeyValue = "{\n";
                        foreach (var entry in values)
                        {
                            // Every pair is written quoted and followed by a comma, e.g. version:
                            // "1.0",, whatever its original form.
                            newPropertyKeyValue += "        " + entry.Key + ": \"" + entry.Value + "\",\n";
                        }
                       

                        newPropertyKeyValue += "    }";
                        // Searching from start keeps an identical text earlier in the file from
                        // being replaced instead of this block's body.
                        int bodyStart = content.IndexOf(propertyKeyValues, start);
                        content = content.Remove(bodyStart, propertyKeyValues.Length).Insert(bodyStart, newPropertyKeyValue);
                    }

                   
                }
                return content;
            }
        }
        /// <summary>
        /// Replaces the config file with one JSON line holding the encrypted token, then shows the
        /// plaintext token in the window. Any exception, including a null token when nothing was
        /// typed, is caught and only its message is logged.
        /// </summary>
        public void WriteJson()
        {
            
            try
            {
                var dicPath = Application.streamingAssetsPath + "/BrilenorDevelopmentConfig.json";
                if (File.Exists(dicPath))
                {
                    File.Delete(dicPath);
                }
                else
                {
                    if (!Directory.Exists(Application.streamingAssetsPath))
                    {
                        Directory.CreateDirectory(Application.streamingAssetsPath);
                    }
                }

                // Creating and disposing the file releases its handle before the StreamWriter
                // opens the same path.
                File.Create(dicPath).Dispose();
                StreamWriter sw = new StreamWriter(dicPath);
                var data = new Dictionary<string, object>();
                // Encrypt returns an empty string if the cipher step fails, and that empty string
                // is stored as the token.
                data.Add("token", Encrypt(token, "YOUR_AES_KEY", "YOUR_AES_IV"));
                sw.WriteLine(BrilenorJsonUtils.ToJson(data));
                sw.Close();
                sw.Dispose();
                // Setting the plaintext here means OnGUI sees a non-empty savedToken and skips
                // rereading the file it just wrote.
                savedToken = token;
                Repaint();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

        }
        /// <summary>
        /// Parameter bag for the byte-level Encrypt and Decrypt; Key and IV are strings that those
        /// methods turn into fixed-length byte arrays.
        /// </summary>
        public  class AesModel
        {

            /// <summary>
            /// 需要加密或解密的数据
            /// </summary>
            public byte[] Data { get; set; }
            /// <summary>
            /// 密钥
            /// </summary>
            public string Key { get; set; }
            /// <summary>
            /// 偏移量
            /// </summary>
            public string IV { get; set; }
            /// <summary>
            /// 加密模式,支持CBC ECB...
            /// </summary>
            public System.Security.Cryptography.CipherMode Mode { get; set; }
            /// <summary>
            /// 填充方式填充方式(NoPadding(不填充),PKCS7(最常见),Zeros(0填充),ISO10126)
            /// </summary>
            public PaddingMode Padding { get; set; }


        }

        /// <summary>
        /// The Key string is padded with spaces to 32 characters, UTF-8 encoded and cut to 32
        /// bytes, giving a 256-bit key; for example "abc" becomes "abc" followed by 29 spaces.
        /// Longer strings are cut by bytes, so a multi-byte character may be split. A null Key or
        /// IV throws before the try block.
        /// </summary>
        public static byte[] Encrypt(AesModel aesModel)//加密，返回Byte[]
        {

            byte[] key = new byte[32];
            byte[] temp1 = Encoding.UTF8.GetBytes(aesModel.Key.PadRight(key.Length));
            Array.Copy(temp1, key, key.Length);

            // The IV is derived the same way with 16 bytes; the default empty IV becomes 16
            // spaces.
            byte[] iv = new byte[16];
            byte[] temp2 = Encoding.UTF8.GetBytes(aesModel.IV.PadRight(iv.Length));
            Array.Copy(temp2, iv, iv.Length);
            RijndaelManaged RM = new RijndaelManaged();
            RM.Mode = aesModel.Mode;
            RM.Padding = aesModel.Padding;
            RM.Key = key;
            RM.IV = iv;
            byte[] result = null;
            try
            {
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, RM.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(aesModel.Data, 0, aesModel.Data.Length);
                        // FlushFinalBlock writes the padded last block into the memory stream;
                        // reading ToArray before it would lose that block.
                        csEncrypt.FlushFinalBlock();
                        result = msEncrypt.ToArray();
                    }
                }

            }
            catch
            {


            }
            // Null here means the cipher step threw; the string overload turns that into an empty
            // string.
            return result;
        }

        /// <summary>
        /// Derives key and IV exactly as Encrypt does, so both must get the same strings. The
        /// plaintext is read in 1 MB chunks until Read returns 0. A wrong key or corrupt data makes
        /// the padding check throw, and the method then returns null.
        /// </summary>
        public  static byte[] Decrypt(AesModel aesModel)//解密 byte[]
        {
            byte[] key = new byte[32];
            byte[] temp1 = Encoding.UTF8.GetBytes(aesModel.Key.PadRight(key.Length));
            Array.Copy(temp1, key, key.Length);

            byte[] iv = new byte[16];
            byte[] temp2 = Encoding.UTF8.GetBytes(aesModel.IV.PadRight(iv.Length));
            Array.Copy(temp2, iv, iv.Length);
            RijndaelManaged RM = new RijndaelManaged();
            RM.Mode = aesModel.Mode;
            RM.Padding = aesModel.Padding;
            RM.Key = key;
            RM.IV = iv;
            byte[] result = null;
            try
            {
                using (MemoryStream msDecrypt = new MemoryStream(aesModel.Data))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, RM.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (MemoryStream msOut = new MemoryStream())
                        {
                            byte[] tempD = new byte[1024*1024 * 1];
                            int len = 0;
                            while ((len = csDecrypt.Read(tempD, 0, tempD.Length)) > 0)
                            {
                                msOut.Write(tempD, 0, len);
                            }
                            result = msOut.ToArray();
                        }

                    }
                }

            }
            catch
            {


            }
            return result;

        }

      
        /// <summary>
        /// UTF-8 bytes are encrypted with CBC and PKCS7 and returned as Base64; a failure yields ""
        /// rather than null. A null data string throws from GetBytes.
        /// </summary>
        public  static string Encrypt(string data, string key, string iv = "")
        {
            byte[] temp = Encoding.UTF8.GetBytes(data);
            byte[] enc = Encrypt(new AesModel() { Data = temp, Key=key,IV=iv, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 });
            if (enc == null) return "";
            return Convert.ToBase64String(enc);

        }
        public  static string Decrypt(string data, string key, string iv = "")
        {
            // FromBase64String runs outside any try, so a stored token that is not valid Base64
            // throws FormatException to the caller.
            byte[] temp = Convert.FromBase64String(data);
            byte[] enc = Decrypt(new AesModel() { Data = temp, Key = key, IV = iv, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 });
            if (enc == null) return "";
            return Encoding.UTF8.GetString(enc);
        }


    }
}
