/*
 * Registers load and release callbacks with AddPreloadRange for color option rows. Load fetches
 * the row's icon by URL into the texture cache and redraws the row. Release hands the cache entry
 * back and clears the texture, so a later load fetches it again. Both callbacks do nothing for
 * data that is not a ColorOptionData, and both return true.
 */
using DanceGame;
using UnityEngine;

namespace Gameplay
{
    public class ColorIconDownloader : ListItemProxy
    {
        public ColorIconDownloader()
        {
            this.AddPreloadRange(2f, 2f, 1.5f, 1.5f, (ListItemProxy proxy) =>
            {
                // -- 下载icon
                ListItemProxy This = proxy;
                ColorOptionData item = This.GetItemData() as ColorOptionData;
                if (item != null)
                {
                    // Skips the download when a texture is already held, so repeated loads do not
                    // fetch the icon twice.
                    if (item.IconTexture == null)
                    {
                        Game.TryDownloadAssetBundle(item.IconUrl, delegate (WebItem webitem)
                        {
                            item.IconTexture = TextureCache.AcquireFromWeb(webitem);
                            // Redraws the row now that IconTexture is set, so its widget can show
                            // the icon.
                            This.RefreshItemUI();
                        });
                    }
                }
                return true;
            },
            (ListItemProxy proxy) =>
            {
                //-- 释放icon
                ColorOptionData item = proxy.GetItemData() as ColorOptionData;
                if (item != null)
                {
                    if (item.IconTexture != null)
                    {
                        TextureCache.ReleaseEntry(item.IconUrl);
                        item.IconTexture = null;
                    }
                }

                return true;
            });
        }
    }
}
