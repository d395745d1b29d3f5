/*
 * Provides a Unity editor window that shows and edits an AES-encrypted developer token stored as
 * one JSON line at StreamingAssets/BrilenorDevelopmentConfig.json. OnGUI reads and decrypts the
 * file while no token is shown, and the Save button calls WriteJson, which encrypts and rewrites
 * it. The string Encrypt/Decrypt helpers wrap the byte-level pair with UTF-8, CBC, PKCS7 and
 * Base64, and return "" when the cipher step fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEditor;

using UnityEngine;

namespace Brilenor.UnityKit.iOS
{
    /// <summary>
    /// Offers only the token editor, with no build-file operations.
    /// </summary>
    public class iOSToolsPanel : EditorWindow
    {
        private  BrilenorTokenConfig config;    
        /// <summary>
        /// Text area contents; null until the user types, which makes the encryption in WriteJson
        /// throw and get logged.
        /// </summary>
        private string token;
        /// <summary>
        /// Empty means "not loaded yet"; OnGUI reads the config file only in that state.
        /// </summary>
        private string savedToken = "";

        /// <summary>
        /// Adds the window under Tools/TaldaLinDevelopment; Unity calls this static method from the
        /// menu.
        /// </summary>
        [MenuItem("Tools/TaldaLinDevelopment")]
        static  void Open()
        {
            GetWindow<iOSToolsPanel>("Brilenor iOS Development");
  
        }
        void OnGUI()
        {
            // The config is read only while savedToken is empty, so once a non-empty token is shown
            // the file is not reread on every repaint.
            var dicPath = Application.streamingAssetsPath + "/BrilenorDevelopmentConfig.json";
            if (savedToken == ""&& File.Exists(dicPath))
            {
                StreamReader reader = new StreamReader(dicPath);
                // Only the first line is read because WriteJson writes the JSON as a single line.
                var data = reader.ReadLine();
                reader.Close();
                if (string.IsNullOrEmpty(data))
                {
                    
                    savedToken = "";
                }
                else
                {
                    // The config's token field holds the Base64 ciphertext; Decrypt throws
                    // FormatException, not caught here, if it is not valid Base64.
                    config = BrilenorJsonUtils.ToObject<BrilenorTokenConfig>(data);
                    // Decrypt returns an empty string when decryption throws, which leaves
                    // savedToken empty, so the file is read again on the next OnGUI call.
                    savedToken = Decrypt(config.token, "YOUR_AES_KEY", "YOUR_AES_IV");
                }
            }
            // Layout opening, first printing information, beautifying UI effect
            GUILayout.BeginVertical();
            {
                // A copy of the skin's button style, so the alignment, colour and richText changes
                // affect only this window's buttons.
                GUIStyle centerButtonStyle = new GUIStyle(GUI.skin.button);
                centerButtonStyle.alignment = TextAnchor.MiddleCenter;
                // Show text in button
                centerButtonStyle.normal.textColor  = Color.white;
                 GUILayout.Label("Developer Token:");
                 EditorGUILayout.LabelField(savedToken);
                 GUILayout.Label("Edit Developer Token:");
                 // The returned text must be assigned back each repaint, or the user's edits are
                 // lost.
                 token = EditorGUILayout.TextArea(token,GUILayout.MaxHeight(40f));
                GUILayout.Space(10);
                // richText
                
                centerButtonStyle.richText = true;
                if(GUILayout.Button("Save",centerButtonStyle))
                {
                    WriteJson();
                }
            }
            // Layout closed
            GUILayout.EndVertical();
        }
        
        
        /// <summary>
        /// Deletes the old file, or creates StreamingAssets if missing, then writes {"token":
        /// ciphertext} on one line. It shows the plaintext and repaints. Errors are only logged.
        /// </summary>
        public  void WriteJson()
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

                // Releases the created file's handle before the StreamWriter reopens the path.
                File.Create(dicPath).Dispose();
                StreamWriter sw = new StreamWriter(dicPath);
                var data = new Dictionary<string, object>();
                // An empty string is stored if encryption fails.
                data.Add("token", Encrypt(token, "YOUR_AES_KEY", "YOUR_AES_IV"));
                sw.WriteLine(BrilenorJsonUtils.ToJson(data));
                sw.Close();
                sw.Dispose();
                // A non-empty plaintext here stops OnGUI from rereading the file it just wrote.
                savedToken = token;
                Repaint();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

        }
        
        /// <summary>
        /// The Key string is space-padded to 32 characters, UTF-8 encoded and cut to 32 bytes
        /// (AES-256); for example "abc" plus 29 spaces. The IV is padded and cut to 16 bytes the
        /// same way. Returns null if encryption throws.
        /// </summary>
        public static byte[] Encrypt(AesModel aesModel)//加密，返回Byte[]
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
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, RM.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(aesModel.Data, 0, aesModel.Data.Length);
                        // FlushFinalBlock must come before ToArray so the padded final block is
                        // included.
                        csEncrypt.FlushFinalBlock();
                        result = msEncrypt.ToArray();
                    }
                }

            }
            catch
            {


            }
            return result;
        }

        /// <summary>
        /// Uses the same key and IV derivation as Encrypt and reads the plaintext in 1 MB chunks
        /// until Read returns 0. A wrong key or bad padding throws inside the try, and the method
        /// returns null.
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
        /// Encrypts UTF-8 text with CBC and PKCS7 and returns Base64, or "" if encryption failed.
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
            // Base64 decoding is outside any try, so malformed input throws to the caller instead
            // of returning "".
            byte[] temp = Convert.FromBase64String(data);
            byte[] enc = Decrypt(new AesModel() { Data = temp, Key = key, IV = iv, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 });
            if (enc == null) return "";
            return Encoding.UTF8.GetString(enc);
        }

        /// <summary>
        /// AES 加密/解密 参数模型
        /// </summary>
        public class AesModel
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

    }
}
