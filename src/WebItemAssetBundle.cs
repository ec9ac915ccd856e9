/*
 * Loads an asset bundle item through Unity's WWW from a primary or backup URL, and checks Unity's
 * cache for the primary URL.
 */
using UnityEngine; using System;
using App.Layout;

public class WebItemAssetBundle : WebItem
{
	public WebItemAssetBundle(string fname, Action<WebItem> handler ) : base(fname, handler) {}

	protected override CachedBundle _CreateCacheItem()
	{
		string url_filename = filename;
		//是用压缩包里的原版文件，还是下载的文件:( 
		//不是调试模式，还没有最新， 找备份
		string url = Game.MakeUrl(url_filename, isFnameMD5);
		WWW www;
		if (!Application.isEditor && (PatchConfig.RetryAttempts > PatchConfig.ReadResourceVersion() || !System.IO.File.Exists(url.Replace("file://", string.Empty))) )
		{ www = new WWW(Game.MakeBackupUrl(url_filename, isFnameMD5)); }
		else 
		{ www = new WWW(url); }
		return new CachedBundle(www, filename, true);
	}
	
	protected override bool _IsVersionCached()
	{
		string url = Game.MakeUrl(filename, isFnameMD5);
		// Only version 0 of the primary URL is checked.
		bool has_cached = Caching.IsVersionCached(url, 0);
		return has_cached;
	}
	
	protected override void _Reconnect() {}
}
