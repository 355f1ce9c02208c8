/*
 * Loads all Luban config tables at once. Load must run before Tables is read, and the tables call
 * LoadByteBuf for each data file name.
 */
using GameBase;
using Luban;
using TEngine;
using UnityEngine;

namespace Mellenex
{
    /// <summary>
    /// 配置表加载（Luban），数据文件位于 Assets/AssetRaw/Configs
    /// </summary>
    public class ConfigSystem : Singleton<ConfigSystem>
    {
        public GameConfig.Tables Tables { get; private set; }

        public void Load()
        {
            Tables = new GameConfig.Tables(LoadByteBuf);
        }

        private static ByteBuf LoadByteBuf(string file)
        {
            // Each file name is loaded as a TextAsset, and its raw bytes are wrapped for Luban to
            // read.
            var textAsset = GameModule.Resource.LoadAsset<TextAsset>(file);
            return new ByteBuf(textAsset.bytes);
        }
    }
}
