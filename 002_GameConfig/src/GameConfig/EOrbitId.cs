/*
 * Declares the single orbit name wp_normal_360 and a _map entry mapping it to itself.
 */
using System;
using System.Collections.Generic;

namespace GameConfig
{
[Serializable]
public static class EOrbitId
{
    public static readonly string wp_normal_360 = "wp_normal_360";
    public static readonly Dictionary<string, string> _map = new Dictionary<string, string>()
    {
        { "wp_normal_360", "wp_normal_360" },
    };
}
}
