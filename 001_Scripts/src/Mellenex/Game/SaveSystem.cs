/*
 * Saves and loads a PlayerSave as JSON text in a single file whose path is fixed at construction.
 * Save stamps the game version and overwrites the file. Load reads the default file or a given
 * path, and returns null for a missing file or any read or parse error. Read and write errors are
 * logged rather than rethrown.
 */
using System;
using System.IO;
using System.IO.Compression;
using TEngine;
using UnityEngine;
using Log = TEngine.Log;

namespace Mellenex.Game
{
    public class SaveSystem
    {
        private string filePath;       // 存档文件路径
        private const string DefaultFileName = "Mellenex.ImpactDivision2.bin"; // 默认文件名
        private string CurSaveName;        // 当前文件名
        private string mVersion;
        
        /// <summary>
        /// Fixes the file path once, so changing CurSaveName later does not move it.
        /// </summary>
        public SaveSystem()
        {
            mVersion = TEngine.Version.GameVersion;
            CurSaveName = DefaultFileName;
            // 设置文件路径
            switch (Application.platform)
            {
                // In the editor, the file sits in the project's Assets folder (dataPath); every
                // other platform uses persistentDataPath.
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    filePath = Path.Combine(Application.dataPath, CurSaveName);
                    break;
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.Android:
                    filePath = Path.Combine(Application.persistentDataPath, CurSaveName);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    filePath = Path.Combine(Application.persistentDataPath, CurSaveName);
                    break;
                default:
                    filePath = Path.Combine(Application.persistentDataPath, CurSaveName);
                    break;
            }
        }

        // 保存存档
        public void Save(global::Mellenex.Data.PlayerSave data)
        {
            try
            {
                // The version is written into the passed object itself, so the caller's instance
                // changes too.
                data.mVersion = TEngine.Version.GameVersion;
                var json = TEngine.Utility.Json.ToJson(data);
                // WriteAllText replaces any existing file in full.
                File.WriteAllText(filePath, json);
                Log.Info($"存档已保存: {filePath}");
            }
            catch (Exception e)
            {
                Log.Error($"保存存档时出错: {e.Message}");
            }
        }

        // 读取存档
        public global::Mellenex.Data.PlayerSave Load(string path = "")
        {
            // An empty path means the default save file.
            string loadPath = path.Equals(string.Empty) ? filePath : path;
            if (File.Exists(loadPath))
            {
                try
                {
                    var json = File.ReadAllText(loadPath);
                    // An exception from ToObject is caught below and gives null.
                    var data = TEngine.Utility.Json.ToObject<global::Mellenex.Data.PlayerSave>(json);
                    Log.Info($"存档已加载: {loadPath}");
                    return data;
                }
                catch (Exception e)
                {
                    Log.Error($"加载存档时出错: {e.Message}");
                    return null;
                }
            }
            else
            {
                Log.Warning($"存档文件不存在: {loadPath}");
                return null;
            }
        }
        
        /// <summary>
        /// Parses like Load but from a string, and returns null when parsing throws.
        /// </summary>
        public global::Mellenex.Data.PlayerSave LoadJsonString(string jsonstr)
        {
            try
            {
                var data = TEngine.Utility.Json.ToObject<global::Mellenex.Data.PlayerSave>(jsonstr);
                Log.Info($"存档已加载: ");
                return data;
            }
            catch (Exception e)
            {
                Log.Error($"加载存档时出错: {e.Message}");
                return null;
            }
        }

        // 删除存档文件
        public void Delete()
        {
            // Does nothing when no file exists.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                Log.Info($"存档已删除: {filePath}");
            }
        }

        // 获取文件路径
        public string GetFilePath()
        {
            return filePath;
        }
    }
}
