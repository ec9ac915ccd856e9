/*
 * List data for one selectable color: a fixed id and icon URL, plus an icon texture loaded on
 * demand and a checked flag.
 */
using DanceGame;
using UnityEngine;

namespace Gameplay
{
    internal class ColorOptionData : ListItemData
    {
        public readonly int ColorId;
        public readonly string IconUrl;
        /// <summary>
        /// Null until the ColorIconDownloader load callback fills it; its release callback sets it
        /// back to null.
        /// </summary>
        public Texture IconTexture;
        public bool IsChecked;

        public ColorOptionData(int colorId, string iconUrl)
        {
            this.ColorId = colorId;
            this.IconUrl = iconUrl;
        }
    }
}
