/*
 * Download item for plain, non-bundle files: it picks a primary or backup URL, wraps the WWW in a
 * CachedBundle with the bundle flag off, and reports MD5 checks as passing and versions as never
 * cached.
 */
using System;
using App.Layout;
using UnityEngine;

public class WebItemWWW : WebItem
{
    public WebItemWWW(string fname, Action<WebItem> handler) : base(fname, handler)
    {
    }

    protected override CachedBundle _CreateCacheItem()
    {
        string fname = this.filename;
		DebugLog.AssertConditionFormatted(!fname.EndsWith(".unity3d"), @"Invalid download type, filename= {0}", fname);

		{
			WWW www = null;
			string url = Game.MakeUrl(fname, this.isFnameMD5);

			if (!Application.isEditor)
			{
				if (PatchConfig.RetryAttempts > PatchConfig.ReadResourceVersion() || !System.IO.File.Exists(url.Replace("file://",string.Empty)))
				{
					www = new WWW(Game.MakeBackupUrl(fname, this.isFnameMD5));
				}
				else
				{
					www = new WWW(url);
				}
			}
			else
			{
				www = new WWW(url);
			}
			
			var wwwi = new CachedBundle(www, this.filename, false);
            return wwwi;
        }
    }

    protected override void _Reconnect()
    {
        // Whitelist membership is lifted only for the Dispose call and restored before
        // reconnecting.
        var inWhiteList = WebItem.IsInWhiteList(this.filename);
        if (inWhiteList)
            WebItem.RemoveFromWhiteList(this.filename);

        Dispose();

        if (inWhiteList)
            WebItem.AddToWhiteList(this.filename);

        Game.Reconnect(this);

        Debug.Log(filename + ": MD5 is error");
    }

    public override bool CheckMD5()
    {
        return true;
    }

    protected override bool _IsVersionCached()
    {
        return false;
    }
}
