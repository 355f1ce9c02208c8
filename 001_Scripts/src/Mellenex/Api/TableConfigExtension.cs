/*
 * Formats a perk as a rich-text block for display. GetDesc writes one bulleted line per attribute
 * value through ApiCfg.GetAttrDesc, then one per skill through ApiCfg.GetSkillDesc. It wraps the
 * text in a colour tag taken from the perk's quality, or in a fixed inactive colour.
 */
using System;
using System.Linq;
using System.Text;
using Mellenex.Data;
using Mellenex.Game;
using GameBase;
using UnityEngine;
using TEngine;
using GameConfig;
using GameConfig.item;

namespace Mellenex.Api
{
    public static class TableConfigExtension
    {
        private const string PERK_DESC_MARK_CHAR = "●";
        private const string PERK_DEACTIVE_COLOR = "#ACBBCA";

        public static string GetDesc(this Perk perk, bool active = true)
        {
            // With neither values nor skills, the result is an empty string, not an empty colour
            // tag.
            if (perk.Value.Count + perk.Skills.Count == 0)
            {
                return string.Empty;
            }

            // Can re-run ApiCfg.Init when Quailty has no colour entry.
            ApiCfg.GetQualityColorHtml(perk.Quailty, out string htmlColor);

            if (!active)
            {
                htmlColor = PERK_DEACTIVE_COLOR;
            }

            var builder = new StringBuilder();

            // Loops over Value's count. Newlines are stripped from each attribute name before the
            // _map lookup.
            for (var index = 0; index < perk.Value.Count; index++)
            {
                builder.Append(PERK_DESC_MARK_CHAR);
                builder.Append(ApiCfg.GetAttrDesc(
                    GameConfig.EGameAttrId._map[perk.AttrName[index].Replace("\n", "")],
                    perk.Value[index])
                );

                if (index < perk.Value.Count - 1)
                {
                    builder.Append("\n");
                }
                
            }

            // Example: two attributes and one skill give three lines joined by two newlines, with
            // none at the end.
            if (perk.Skills.Count > 0 && perk.Value.Count > 0)
            {
                builder.Append("\n");
            }

            for (var index = 0; index < perk.Skills.Count; index++)
            {
                builder.Append(PERK_DESC_MARK_CHAR);
                builder.Append(ApiCfg.GetSkillDesc(perk.Skills[index]));
                if (index < perk.Skills.Count - 1)
                {
                    builder.Append("\n");
                }
            }

            return $"<color={htmlColor}>{builder}</color>";
        }
    }
}
