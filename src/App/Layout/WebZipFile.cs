/*
 * Downloads a zip archive, either as a raw file or as the TextAsset main asset of an asset bundle,
 * and unpacks every entry into memory. It then hands a map from entry name to stream to the
 * caller's handler. Any exception thrown while reading or handling the archive inside the
 * completion callback is logged with the URL and not rethrown. Md5Verifier compares a local MD5
 * string with the one ResourceUpdater reports as remote, and passes the outcome and file name to
 * its callback.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Text;
namespace App.Layout
{
    public class ZipDownloader
    {
        /// <summary>
        /// Returns the WebItem from Game.TryDownload; the handler runs later, inside the completion
        /// callback, with the unpacked entries.
        /// </summary>
        public static WebItem TryDownloadZip(string fileName, Action<Dictionary<string, Stream>> handler)
        {
            string _key = fileName;
            Action<Dictionary<string, Stream>> _handler = handler;
            return Game.TryDownload(_key, delegate (WebItem web)
            {
                DebugLog.Log("WebZipFile:TryDownload() done---> fname={0}", new object[]
                {
                    _key
                });
                try
                {
                    ZipDownloader.ReadZip(web.bytes, _handler);
                }
                catch (Exception ex)
                {
                    DebugLog.LogError("url= {0}, error = {1}", new object[]
                    {
                        web.url,
                        ex
                    });
                }
            });
        }

        /// <summary>
        /// The bundle's main asset must be a TextAsset holding the zip bytes; otherwise an error is
        /// logged. The bundle is unloaded and the WebItem disposed only after a successful read.
        /// </summary>
        public static WebItem TryDownloadZipBundle(string fileName, Action<Dictionary<string, Stream>> handler)
        {
            string _key = fileName;
            Action<Dictionary<string, Stream>> _handler = handler;
            return Game.TryDownloadAssetBundle(_key, delegate (WebItem web)
            {
                DebugLog.Log("WebZipFile:TryDownloadAssetBundle() done---> fname={0}", new object[]
                {
                    _key
                });
                try
                {
                    TextAsset textAsset = web.assetBundle.mainAsset as TextAsset;
                    if (null == textAsset)
                    {
                        DebugLog.LogError("Invalid assetBundle, web={0}", new object[]
                        {
                            web
                        });
                    }
                    else
                    {
                        ZipDownloader.ReadZip(textAsset.bytes, _handler);
                        web.assetBundle.Unload(false);
                        web.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.LogError("url= {0}, error = {1}", new object[]
                    {
                        web.url,
                        ex
                    });
                }
            });
        }

        /// <summary>
        /// Sets SharpZipLib's global code page to UTF-8 so that entry names decode as UTF-8, which
        /// affects later zip reads as well. Each entry is copied in full into its own MemoryStream
        /// through one shared 4 KB buffer. A duplicate entry name makes Add throw. Each stream's
        /// position is at its end when handed over, so the handler must rewind a stream before
        /// reading it.
        /// </summary>
        private static void ReadZip(byte[] bytes, Action<Dictionary<string, Stream>> handler)
        {
            using (MemoryStream memoryStream = new MemoryStream(bytes))
            {
                ZipStrings.CodePage = Encoding.UTF8.CodePage;
                ZipFile zipFile = new ZipFile(memoryStream);
                Dictionary<string, Stream> dictionary = new Dictionary<string, Stream>((int)zipFile.Count);
                byte[] array = new byte[4096];
                foreach (ZipEntry zipEntry in zipFile)
                {
                    Stream inputStream = zipFile.GetInputStream(zipEntry.ZipFileIndex);
                    MemoryStream memoryStream2 = new MemoryStream();
                    StreamUtils.Copy(inputStream, memoryStream2, array);
                    dictionary.Add(zipEntry.Name, memoryStream2);
                }
                if (handler != null)
                {
                    handler.Invoke(dictionary);
                }
                // The dictionary is emptied once the handler returns, so the handler must keep the
                // streams it needs rather than the dictionary itself.
                dictionary.Clear();
            }
        }
    }
    public class Md5Verifier : ResourceTask
    {
        public Md5Verifier(string name, ResourceUpdater.FileDoneCallback onDone) : base(name, onDone)
        {
        }

        /// <summary>
        /// Verifies the task's own file and reports the result and the file name through onDone.
        /// </summary>
        public override void Run(string localMd5)
        {
            bool arg = this.VerifyFile(localMd5, this.fileName);
            this.onDone.Invoke(arg, this.fileName);
        }

        /// <summary>
        /// Compares the two strings by ordinal value, so hashes that differ only in letter case,
        /// such as "ABC" and "abc", count as a mismatch. On a mismatch it logs both values and
        /// returns false.
        /// </summary>
        public override bool VerifyFile(string localMd5, string name)
        {
            string text = ResourceUpdater.Instance().GetRemoteMd5(name);
            if (localMd5 != text)
            {
                Debug.Log("############" + name + " md5 is not match!!!!!!!!!!!1old md5 is :" + localMd5 + "new md5 is :" + text);
                return false;
            }
            return true;
        }
    }
}
