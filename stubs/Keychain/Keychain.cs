// Stand-in for the iOS keychain plug-in (FSG.iOSKeychain.Keychain): the values are kept in
// Keychain.json under UnityEngine.Application.persistentDataPath. A missing key reads as "".
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace FSG.iOSKeychain
{
    public static class Keychain
    {
        /// <summary>
        /// Unlike iOS keychain items, which can outlive an app's removal, this file goes with the
        /// app's data folder.
        /// </summary>
        static string File_ { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "Keychain.json"); } }

        static Dictionary<string, string> Values()
        {
            return File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_)) : new Dictionary<string, string>();
        }

        public static string GetValue(string key) { return Values().TryGetValue(key, out string v) ? v : ""; }

        public static void SetValue(string key, string value)
        {
            Dictionary<string, string> values = Values();
            values[key] = value ?? "";
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(values));
        }
    }
}
