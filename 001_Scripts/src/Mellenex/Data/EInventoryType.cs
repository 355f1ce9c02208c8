/*
 * Display modes for the shared item UI; explicit numbering starts at 1, so Default is 1.
 */
namespace Mellenex.Data
{
    // 共通默认用的ui的展示类型。
    public enum EInventoryType
    {
        Default = 1,            // 仅仅展示数量和描述
        Equip,                  // 装备类型，展示基础1品质和等级等等。
        Battle,                 // 局内背包展示。展示一些特殊信息。
        Shop,                   // 商店内展示。
    }
}
