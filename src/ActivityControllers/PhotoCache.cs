/*
 * Caches player face photos and line photos fetched over HTTP, and reports each result through
 * callbacks. Face photos take two routes. QueryFacePhoto posts a lookup form, downloads a JPEG and
 * fires the FacePhotoHandler delegate. SubscribeFacePhoto posts to a second endpoint, loads an
 * asset bundle and calls the one-shot subscribers listed for that key. Both routes write into the
 * same facePhotos dictionary and cache null on a failed lookup, so later calls reuse that null
 * unless forced. Line photos are downloaded and passed to LinePhotoHandler, and the default boy
 * and girl images arrive through Game.TryDownload into public texture fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using App.Layout;
using Gameplay;
using UnityEngine;

namespace ActivityControllers
{
    class PhotoCache
    {
        /// <summary>
        /// Keyed by line id. QueryLinePhoto skips the download when a key is present, and
        /// RemoveLinePhoto drops it.
        /// </summary>
        private Dictionary<LineKey, Texture2D> linePhotos;
        public Texture boyTexture;
        public DefaultPhotoHandler defaultPhotoLoaded;
        /// <summary>
        /// A present key with a null value means the lookup failed, and non-forced queries then
        /// report null without asking again. FaceKey compares field by field, so the small and
        /// large photos of one role are separate entries.
        /// </summary>
        private Dictionary<FaceKey, Texture2D> facePhotos;
        public Texture boyPhotoTexture;
        public Texture girlTexture;
        public Texture texture;
        public DefaultPhotoChangedHandler defaultPhotoChanged;
        /// <summary>
        /// Waiting subscribers per key. NotifyFaceSubscribers calls them once and then removes the
        /// whole list.
        /// </summary>
        private Dictionary<FaceKey, List<IFacePhotoSubscriber>> faceSubscribers;
        private LinePhotoHandler linePhotoHandler;
        private FacePhotoHandler facePhotoHandler;

        #region
        public PhotoCache()
        {
            facePhotos = new Dictionary<FaceKey, Texture2D>();
            faceSubscribers = new Dictionary<FaceKey, List<IFacePhotoSubscriber>>();
            linePhotos = new Dictionary<LineKey, Texture2D>();
        }
        #endregion
        #region
        /// <summary>
        /// Single shared instance created when the type loads. The public constructor still allows
        /// other instances, each with its own caches.
        /// </summary>
        public static PhotoCache Instance = new PhotoCache();
        #endregion
        #region
        /// <summary>
        /// Synchronized takes a lock on this instance, so concurrent add and remove calls run one
        /// at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddLinePhotoHandler(LinePhotoHandler handler)
        {
            linePhotoHandler += handler;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveLinePhotoHandler(LinePhotoHandler handler)
        {
            linePhotoHandler -= handler;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddFacePhotoHandler(FacePhotoHandler handler)
        {
            facePhotoHandler += handler;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveFacePhotoHandler(FacePhotoHandler handler)
        {
            facePhotoHandler -= handler;
        }
        #endregion
        #region
        /// <summary>
        /// Removing an absent id does nothing.
        /// </summary>
        public void RemoveLinePhoto(string lineId)
        {
            LineKey key = new LineKey { lineId = lineId };
            if (linePhotos.ContainsKey(key)) linePhotos.Remove(key);
        }
        #endregion
        #region
        /// <summary>
        /// Starts the download on a Game coroutine only when the id is not in linePhotos. The
        /// result reaches listeners through LinePhotoHandler.
        /// </summary>
        public void QueryLinePhoto(string lineId, string url)
        {
            DebugLog.Log("QueryLineFacePhoto:lineId_ = {0},url = {1}", lineId, url);
            LineKey key = new LineKey { lineId = lineId };
            if (!linePhotos.ContainsKey(key))
            {
                Game.StartCoroutine(DownloadLinePhoto(key, url));
            }
        }
        #endregion
        #region
        /// <summary>
        /// Runs the download on owner instead, so a null owner starts nothing. The download also
        /// ends with the owner's coroutines, for example when its GameObject is destroyed.
        /// </summary>
        public void QueryLinePhotoWithOwner(string lineId, string url, MonoBehaviour owner)
        {
            DebugLog.Log("QueryLineFacePhoto2:lineId_ = {0},url = {1}", lineId, url);
            LineKey key = new LineKey { lineId = lineId };
            if (!linePhotos.ContainsKey(key) && owner != null)
            {
                owner.StartCoroutine(DownloadLinePhoto(key, url));
            }
        }
        #endregion
        #region
        /// <summary>
        /// Waits for the WWW request to finish. On error it only logs, so handlers hear nothing. On
        /// success it passes the texture, which may be null, to OnLinePhotoLoaded.
        /// </summary>
        private IEnumerator DownloadLinePhoto(LineKey key, string url)
        {
            DebugLog.Log("Try Download texture " + url);

            WWW www = new WWW(url);
            yield return www;
            while (!www.isDone)
                yield return null;

            if (www.error != null)
            {
                DebugLog.Log("Download Error:" + www.error);
            }

            else
            {
                Texture2D t = www.texture;
                DebugLog.Log(t == null ? "texture == null" : "texture != null");
                this.OnLinePhotoLoaded(key, t);
            }
        }
        #endregion
        #region
        private void OnLinePhotoLoaded(LineKey key, Texture2D photo)
        {
            if (linePhotoHandler != null)
                linePhotoHandler(key.lineId, photo);
        }
        #endregion
        #region
        /// <summary>
        /// Fills boyTexture and raises defaultPhotoLoaded with Male. LoadDefaultPhotos fetches the
        /// same file, but into boyPhotoTexture and through defaultPhotoChanged.
        /// </summary>
        public void LoadDefaultBoyPhoto()
        {
            Game.TryDownload("emotions/default_photo_boy.png", (item) => OnBoyPhotoLoaded(item));
        }
        #endregion
        #region
        private void RaiseDefaultPhotoLoaded(Metadata.Gender gender, Texture photo)
        {
            if (defaultPhotoLoaded != null)
                defaultPhotoLoaded(gender, photo);
        }
        #endregion
        #region
        /// <summary>
        /// Only the entry with this exact small flag is removed; the other size stays cached.
        /// </summary>
        public void RemoveFacePhoto(int serverId, long roleId, bool small)
        {
            FaceKey key = new FaceKey { serverId = serverId, roleId = roleId, small = small };
            if (facePhotos.ContainsKey(key)) facePhotos.Remove(key);
        }
        #endregion
        #region
        /// <summary>
        /// force bypasses the cache, including a cached null. Otherwise any cached entry, null or
        /// not, is reported at once through FacePhotoHandler without a request.
        /// </summary>
        public void QueryFacePhoto(int serverId, long roleId, bool small, bool force)
        {
            FaceKey key = new FaceKey { serverId = serverId, roleId = roleId, small = small };
            if (force || !facePhotos.ContainsKey(key))
            {
                Game.StartCoroutineInWorld(RequestFacePhoto(key));
            }

            else
            {
                DebugLog.Log("cached!, {0},{1}", key.serverId, key.roleId);
                this.OnFacePhotoLoaded(key, facePhotos[key]);
            }
        }
        #endregion
        #region
        private IEnumerator RequestFacePhoto(FaceKey key)
        {
            // Compares with the local player's id. The form sends bool.ToString(), which is True
            // or False; only the log line lowercases it.
            bool isSelf = key.roleId == LocalPlayer.GetInstance().GetId();

            WWWForm form = new WWWForm();
            form.AddField("serverid", key.serverId.ToString());

            form.AddField("roleid", key.roleId.ToString());

            form.AddField("isuserself", isSelf.ToString());

            UnityEngine.Debug.Log("serverid=" + key.serverId + "&roleid=" + key.roleId + "&isuserself=" + isSelf.ToString().ToLower());
            WWW www = new WWW("http://photo.example/photo/mTouchUpload!getFacePic.action", form);
            while (!www.isDone)
                yield return null;

            // A failed request caches null for the key and reports null, so later non-forced
            // queries return null without retrying.
            if (www.error != null)
            {
                if (!facePhotos.ContainsKey(key))
                    facePhotos.Add(key, null);
                else
                    facePhotos[key] = null;
                UnityEngine.Debug.Log("error-" + www.error);

                this.OnFacePhotoLoaded(key, null);
            }

            else
            {

                string s = www.text;
                UnityEngine.Debug.Log(s);
                // The JSON object is cut from the first '{' to the last '}'. Example: for
                // cb({"s":1}), startIndex is 3 and endIndex is 9, giving the 7 characters {"s":1}.
                // A reply with no '{' makes IndexOf return -1 and Substring throw, which ends the
                // coroutine with no callback.
                int startIndex = s.IndexOf("{");
                int endIndex = s.LastIndexOf("}");
                s = s.Substring(startIndex, endIndex - startIndex + 1);
                Hashtable hashlist = (Hashtable)JsonParser.Parse(s);
                // An s field of "0" is handled like a failed request: null is cached and reported.
                if (hashlist["s"].ToString() == "0")
                {
                    if (!facePhotos.ContainsKey(key))
                        facePhotos.Add(key, null);
                    else
                        facePhotos[key] = null;
                    this.OnFacePhotoLoaded(key, null);
                }

                else
                {
                    // Builds the image path from f, serverId, roleId, a size marker and i.
                    // Example: f = a1, serverId 5, roleId 42, small true and i = 7 give
                    // a1/5/42_s_7.jpg after the base address.
                    Game.StartCoroutineInWorld(DownloadFacePhoto(key, "http://photo.example/event/mtouch/" + hashlist["f"] + "/" + key.serverId + "/" + key.roleId + (key.small ? "_s_" : "_b_") + hashlist["i"] + ".jpg"));
                }

            }
        }
        #endregion
        #region
        /// <summary>
        /// On a download error it only logs; the key keeps whatever it held, and no
        /// FacePhotoHandler call is made. On success the texture is stored before listeners run, so
        /// a handler that queries again gets the cached copy.
        /// </summary>
        private IEnumerator DownloadFacePhoto(FaceKey key, string url)
        {
            UnityEngine.Debug.Log("Try Download texture " + url);

            WWW www = new WWW(url);
            yield return www;
            while (!www.isDone)
                yield return null;

            if (www.error != null)
            {
                UnityEngine.Debug.Log("Download Error:" + www.error);
            }

            else
            {
                Texture2D t = www.texture;
                UnityEngine.Debug.Log(t == null ? "texture == null" : "texture != null");
                this.facePhotos[key] = t;
                this.OnFacePhotoLoaded(key, t);
            }
        }
        #endregion
        #region
        /// <summary>
        /// Passes small back so listeners can tell which size arrived.
        /// </summary>
        private void OnFacePhotoLoaded(FaceKey key, Texture2D photo)
        {
            if (facePhotoHandler != null)
                facePhotoHandler(key.serverId, key.roleId, photo, key.small);
        }
        #endregion
        #region
        /// <summary>
        /// Both downloads start together and finish independently, and each raises
        /// defaultPhotoChanged for its own gender.
        /// </summary>
        public void LoadDefaultPhotos()
        {
            Game.TryDownload("emotions/default_photo_boy.png", (item) => OnDefaultBoyPhotoLoaded(item));
            Game.TryDownload("emotions/default_photo_girl.png", (item) => OnDefaultGirlPhotoLoaded(item));
        }
        #endregion
        #region
        private void RaiseDefaultPhotoChanged(Metadata.Gender gender, Texture photo)
        {
            if (defaultPhotoChanged != null)
                defaultPhotoChanged(gender, photo);
        }
        #endregion
        #region
        /// <summary>
        /// The key is built without small, so subscriptions always share the small = false cache
        /// entries with QueryFacePhoto. A subscriber is listed once per key even if it subscribes
        /// twice. Unless force is set, a cached entry, including null, notifies at once.
        /// </summary>
        public void SubscribeFacePhoto(IFacePhotoSubscriber subscriber, int serverId, long roleId, bool force)
        {
            FaceKey key = new FaceKey { serverId = serverId, roleId = roleId };
            List<IFacePhotoSubscriber> list = null;
            if (faceSubscribers.ContainsKey(key))
            {
                list = faceSubscribers[key];
            }
            else
            {
                list = new List<IFacePhotoSubscriber>();
                faceSubscribers.Add(key, list);
            }
            if (!list.Contains(subscriber))
                list.Add(subscriber);

            if (force || !facePhotos.ContainsKey(key))
            {
                this.StartFacePhotoQuery(serverId, roleId, key);
            }
            else
            {
                DebugLog.Log("QueryFacePhoto2 cached!, {0},{1}", key.serverId, key.roleId);
                this.NotifyFaceSubscribers(key, facePhotos[key]);
            }
        }
        #endregion
        #region
        private void StartFacePhotoQuery(int serverId, long roleId, FaceKey key)
        {
            Game.StartCoroutineInWorld(QueryFacePhotoRoutine(serverId, roleId, key));
        }
        #endregion
        #region
        /// <summary>
        /// Unlike RequestFacePhoto, this reads a single url field from the reply and loads it as an
        /// asset bundle, instead of building an image path.
        /// </summary>
        private IEnumerator QueryFacePhotoRoutine(int serverId, long roleId, FaceKey key)
        {
            DebugLog.Log("_CoQueryFacePhoto_Client2");
            bool isSelf = roleId == LocalPlayer.GetInstance().GetId();

            WWWForm form = new WWWForm();
            form.AddField("serverid", serverId.ToString());

            form.AddField("roleid", roleId.ToString());

            form.AddField("isuserself", isSelf.ToString());

            string s = "formData:" + Encoding.Default.GetString(form.data);
            DebugLog.Log(s);
            string s2 = "www:http://photo.example/photo/touchUpload!getFacePic.action?callback=?";
            DebugLog.Log(s2);
            WWW www = new WWW("http://photo.example/photo/touchUpload!getFacePic.action?callback=?", form);
            yield return www;

            // A failed request caches null and calls every waiting subscriber with null, which
            // also clears them.
            if (www.error != null)
            {
                if (!facePhotos.ContainsKey(key))
                    facePhotos.Add(key, null);
                else
                    facePhotos[key] = null;
                this.NotifyFaceSubscribers(key, null);
            }
            else
            {
                string s3 = "www.text:" + www.text;
                DebugLog.Log(s3);
                string text = www.text;
                int startIndex = text.IndexOf("{");
                int endIndex = text.LastIndexOf("}");
                text = text.Substring(startIndex, endIndex - startIndex + 1);
                Hashtable hashlist = (Hashtable)JsonParser.Parse(text);
                string url = (string)hashlist["url"];

                string s4 = "url from json:" + url;
                DebugLog.Log(s4);
                // A missing or empty url is handled like a failed request.
                if (url == null || url.Length < 1)
                {

                    if (!facePhotos.ContainsKey(key))
                        facePhotos.Add(key, null);
                    else
                        facePhotos[key] = null;
                    this.NotifyFaceSubscribers(key, null);
                }

                else
                {
                    Game.StartCoroutineInWorld(LoadFacePhotoBundle(key, url));
                }
            }

        }
        #endregion
        #region
        /// <summary>
        /// On a bundle error it logs and stops. Nothing is cached, and the subscribers stay listed
        /// until a later notification for this key.
        /// </summary>
        private IEnumerator LoadFacePhotoBundle(FaceKey key, string url)
        {
            WebItem ass = Game.TryDownloadAssetBundle(url);
            yield return ass;
            while (!ass.isDone)
                yield return null;

            if (ass.error != null)
            {
                UnityEngine.Debug.Log("Download Error:" + ass.error);
                yield break;
            }

            // The texture is cached and subscribers are told before the bundle is released.
            Texture2D t = TextureCache.AcquireFromWeb(ass);
            if (!facePhotos.ContainsKey(key))
                facePhotos.Add(key, t);
            else
                facePhotos[key] = t;
            this.NotifyFaceSubscribers(key, t);

            // Waits until isHandled is true before Unload(false), which frees the bundle but keeps
            // assets already loaded from it, such as the texture. It then disposes the WebItem.
            while (!ass.isHandled)
                yield return null;
            ass.assetBundle.Unload(false);
            ass.Dispose();

        }
        #endregion
        #region
        /// <summary>
        /// Calls a on each waiting subscriber, then removes the key. Each subscription therefore
        /// fires at most once, and a later update needs a new SubscribeFacePhoto. A callback must
        /// not subscribe to this key or unsubscribe anyone in this list, because that changes the
        /// list during the foreach.
        /// </summary>
        private void NotifyFaceSubscribers(FaceKey key, Texture2D photo)
        {
            DebugLog.Log("OnGetPhoto2");
            // Subscribers are notified whether or not a FacePhotoHandler is registered.
            {
                if (faceSubscribers.ContainsKey(key))
                {
                    List<IFacePhotoSubscriber> list = faceSubscribers[key];
                    foreach (IFacePhotoSubscriber subscriber in list)
                    {
                        DebugLog.Log("FireEvent");
                        subscriber.a(key.serverId, key.roleId, photo);
                    }
                    faceSubscribers.Remove(key);
                }
                else
                {
                    DebugLog.Log("No PhotoSubscriber, {0},{1}", key.serverId, key.roleId);
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// Removes every occurrence of the subscriber under all keys. Emptied lists stay in the
        /// dictionary and are reused by the next subscription to that key.
        /// </summary>
        public void UnsubscribeFacePhoto(IFacePhotoSubscriber subscriber)
        {
            foreach (var list in faceSubscribers.Values)
            {
                while (list.Remove(subscriber)) ;
            }
        }
        #endregion

        #region
        private void OnBoyPhotoLoaded(WebItem g)
        {
            boyTexture = g.texture;
            RaiseDefaultPhotoLoaded(Metadata.Gender.Male, boyTexture);
        }


        private void OnDefaultBoyPhotoLoaded(WebItem g)
        {
            boyPhotoTexture = g.texture;
            RaiseDefaultPhotoChanged(Metadata.Gender.Male, boyPhotoTexture);
        }


        private void OnDefaultGirlPhotoLoaded(WebItem g)
        {
            girlTexture = g.texture;
            // The girl texture is raised with the female gender value.
            RaiseDefaultPhotoChanged(Metadata.Gender.Female, girlTexture);
        }
        #endregion

        /// <summary>
        /// Wraps the line id so it can serve as a dictionary key; equality compares the id strings.
        /// </summary>
        public struct LineKey
        {
            public string lineId;
        }

        public enum PhotoSlot
        {
            Kind0 = 0,
            Kind1 = 1,
            Kind2 = 2,
            Kind3 = 3,
            Kind4 = 4,
            Kind5 = 5,
            Kind6 = 6,
        }

        /// <summary>
        /// Identifies one role's photo on one server at one size; all three fields take part in
        /// equality.
        /// </summary>
        public struct FaceKey
        {
            public int serverId;
            public long roleId;
            public bool small;
        }

        /// <summary>
        /// Implemented by objects waiting in faceSubscribers; NotifyFaceSubscribers calls a once
        /// per delivery.
        /// </summary>
        public interface IFacePhotoSubscriber
        {
            void a(int serverId, long roleId, Texture2D photo);
        }

        public delegate void LinePhotoHandler(string lineId, Texture2D photo);

        public delegate void DefaultPhotoHandler(Metadata.Gender gender, Texture photo);

        public delegate void FacePhotoHandler(int serverId, long roleId, Texture2D photo, bool small);

        public delegate void DefaultPhotoChangedHandler(Metadata.Gender gender, Texture photo);
    }
}
