/*
 * Lists ten anchor and collider names as static readonly strings and repeats them in _map, where
 * every key maps to the identical string.
 */
using System;
using System.Collections.Generic;

namespace GameConfig
{
[Serializable]
public static class EAnchorId
{
    public static readonly string anchor_root = "anchor_root";
    public static readonly string anchor_body = "anchor_body";
    public static readonly string anchor_aim_rot = "anchor_aim_rot";
    public static readonly string anchor_fire_01 = "anchor_fire_01";
    public static readonly string anchor_fire_02 = "anchor_fire_02";
    public static readonly string anchor_fire_03 = "anchor_fire_03";
    public static readonly string anchor_fire_04 = "anchor_fire_04";
    public static readonly string anchor_above = "anchor_above";
    public static readonly string collider_body = "collider_body";
    public static readonly string collider_block = "collider_block";
    /// <summary>
    /// Because keys equal values, _map works as a name lookup: ContainsKey tests whether a string
    /// is one of the ten names, and the indexer throws KeyNotFoundException for anything else. The
    /// default comparer is case-sensitive.
    /// </summary>
    public static readonly Dictionary<string, string> _map = new Dictionary<string, string>()
    {
        { "anchor_root", "anchor_root" },
        { "anchor_body", "anchor_body" },
        { "anchor_aim_rot", "anchor_aim_rot" },
        { "anchor_fire_01", "anchor_fire_01" },
        { "anchor_fire_02", "anchor_fire_02" },
        { "anchor_fire_03", "anchor_fire_03" },
        { "anchor_fire_04", "anchor_fire_04" },
        { "anchor_above", "anchor_above" },
        { "collider_body", "collider_body" },
        { "collider_block", "collider_block" },
    };
}
}
