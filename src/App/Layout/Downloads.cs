/*
 * Downloads patch files and assets for the game, and manages an optional client certificate for
 * HTTPS requests. CertificateLoader loads a certificate file from streaming assets and keeps it in
 * static state that its request methods read, so a load must finish before a request uses the
 * certificate. ResourceUpdater compares a remote "name,md5" manifest with a local copy, queues
 * changed or corrupt files, downloads them one at a time and writes them under the resource root.
 * The three queue classes run WebItem downloads in coroutines started on demand; two of them retry
 * failed items with a growing delay.
 */
namespace App.Layout
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Net.Security;
	using System.Security.Cryptography.X509Certificates;
	using UnityEngine;

	/// <summary>
	/// Static helpers that share two fields, the loaded certificate and the flag saying whether it
	/// loaded.
	/// </summary>
	public class CertificateLoader
	{
		/// <summary>
		/// Kept alive after loading because RequestWithClientCert and RequestWithLoadedCert build
		/// the certificate from its bytes on each call.
		/// </summary>
		private static WWW clientCertWww;

		/// <summary>
		/// True only after a certificate file finished loading without error; RequestWithClientCert
		/// attaches a certificate only when it is set.
		/// </summary>
		private static bool needClientCert = false;

		private static void LogCertificateDownloaded(WWW www)
		{
			Debug.Log("DowloadCert Over:" + www.bytes.Length);
		}

		/// <summary>
		/// Installs the validation callback and clears the flag without touching any loaded
		/// certificate, so later requests go out without one.
		/// </summary>
		public static void ResetCertificateValidation()
		{
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
			needClientCert = false;
			Debug.Log("NeedClientCert:" + needClientCert);
		}

		/// <summary>
		/// Coroutine that loads the certificate from GetClientCertPath into clientCertWww; callers
		/// must let it finish before relying on needClientCert.
		/// </summary>
		public static IEnumerator DownloadClientCertificate()
		{
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
			needClientCert = false;
			string fileName = GetClientCertPath();
			clientCertWww = new WWW(fileName);
			if (clientCertWww == null)
			{
				yield break;
			}
			// Stops waiting as soon as the load either completes or reports an error, so a failed
			// read does not hang the coroutine.
			while (!clientCertWww.isDone && string.IsNullOrEmpty(clientCertWww.error))
			{
				yield return null;
			}
			Debug.Log("web:" + (clientCertWww.error == null ? "no error" : clientCertWww.error));
			// The flag is set only on a clean load, so a missing file leaves requests going out
			// without a certificate.
			if (clientCertWww.error == null)
			{
				needClientCert = true;
				LogCertificateDownloaded(clientCertWww);
			}
			Debug.Log("NeedClientCert:" + needClientCert);
		}

		/// <summary>
		/// Installed as the ServicePointManager callback, so it decides for HttpWebRequest
		/// connections across the process, not only those made here. A chain with no policy errors
		/// is accepted at once.
		/// </summary>
		protected static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			Debug.Log("Certificate:" + certificate.GetName());
			if (errors == SslPolicyErrors.None)
			{
				return true;
			}
			foreach (X509ChainStatus status in chain.ChainStatus)
			{
				if (string.Equals(status.Status.ToString(), "NotTimeValid", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			Debug.Log("CheckValidationResult = false:" + errors);
			return false;
		}

		/// <summary>
		/// Disposes the loaded file only when the flag says a load succeeded.
		/// </summary>
		public static void DisposeClientCertificate()
		{
			if (needClientCert && clientCertWww != null)
			{
				clientCertWww.Dispose();
			}
		}

		/// <summary>
		/// Sends a GET and returns the response, attaching the certificate when one was loaded. Any
		/// failure is rethrown as a plain Exception carrying only the message, so a caller's catch
		/// for WebException does not match it.
		/// </summary>
		public static HttpWebResponse RequestWithClientCert(string url)
		{
			HttpWebResponse response = null;
			try
			{
				HttpWebRequest request = null;
				if (needClientCert)
				{
					// A new X509Certificate is built from the bytes on each call.
					X509Certificate certificate = new X509Certificate(clientCertWww.bytes);
					request = (HttpWebRequest) WebRequest.Create(url);
					request.ClientCertificates.Add(certificate);
				}
				else
				{
					request = (HttpWebRequest) WebRequest.Create(url);
				}
				// A null proxy makes the request connect directly, bypassing any system proxy.
				request.Proxy = null;
				response = (HttpWebResponse) request.GetResponse();
			}
			catch (Exception exception)
			{
				Debug.LogError(exception.StackTrace.ToString());
				throw new Exception(exception.Message);
			}
			return response;
		}

		/// <summary>
		/// Resolves to a file under Application.streamingAssetsPath.
		/// </summary>
		public static string GetClientCertPath()
		{
			string path = "/certificate/clientcerty.crt";
			path = Application.streamingAssetsPath + path;
			return path;
		}

		/// <summary>
		/// Reinstalls the validation callback before each request, so it applies even if other code
		/// replaced it.
		/// </summary>
		public static HttpWebResponse RequestWithoutClientCert(string url)
		{
			HttpWebResponse response = null;
			try
			{
				ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
				request.Proxy = null;
				response = (HttpWebResponse) request.GetResponse();
			}
			catch (Exception exception)
			{
				Debug.LogError(exception.StackTrace.ToString());
				throw new Exception(exception.Message);
			}
			return response;
		}

		/// <summary>
		/// Always attaches the certificate and reads clientCertWww without checking it, so
		/// DownloadClientCertificate must have completed first.
		/// </summary>
		public static HttpWebResponse RequestWithLoadedCert(string url)
		{
			HttpWebResponse response = null;
			try
			{
				ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				X509Certificate certificate = new X509Certificate(clientCertWww.bytes);
				HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
				request.ClientCertificates.Add(certificate);
				request.Proxy = null;
				response = (HttpWebResponse) request.GetResponse();
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message);
			}
			return response;
		}

		/// <summary>
		/// Like DownloadClientCertificate, but the WWW is disposed when the block ends, so only the
		/// flag survives and no bytes are kept.
		/// </summary>
		private static IEnumerator CheckClientCertificate()
		{
			needClientCert = false;
			string fileName = GetClientCertPath();
			using (WWW web = new WWW(fileName))
			{
				while (!web.isDone && string.IsNullOrEmpty(web.error))
				{
					yield return null;
				}
				Debug.Log("web:" + (web.error == null ? "noerror" : web.error));
				if (web.error == null)
				{
					needClientCert = true;
				}
			}
			Debug.Log("NeedClientCert:" + needClientCert + " " + fileName);
		}

		/// <summary>
		/// Makes one request to a fixed test address and logs the content length. Errors are logged
		/// rather than thrown, and the finally block closes the stream and response on every path.
		/// </summary>
		public static void TestConnection(bool useClientCert)
		{
			string url = "https://203.0.113.10/https.test";
			byte[] buffer = new byte[PatchConfig.ChunkSize];
			int connectionLimit = ServicePointManager.DefaultConnectionLimit;
			ServicePointManager.DefaultConnectionLimit = 20;
			HttpWebResponse response = null;
			Stream stream = null;
			Game.StartCoroutine(CheckClientCertificate());
			try
			{
				if (useClientCert && !needClientCert)
				{
					response = RequestWithLoadedCert(url);
				}
				else
				{
					response = RequestWithoutClientCert(url);
				}
				long contentLength = response.ContentLength;
				stream = response.GetResponseStream();
				if (contentLength == 0L)
				{
					Debug.Log("The file is null");
					return;
				}
				Debug.Log("^-^:" + contentLength);
				return;
			}
			catch (WebException webException)
			{
				Debug.LogError("WebException : " + webException.StackTrace.ToString());
				return;
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
				return;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
				if (response != null)
				{
					response.Close();
				}
			}
		}
	}

	/// <summary>
	/// Patch updater used through the shared Instance. FetchManifest must run first to fill both
	/// tables and the queue; UpdateAssets then commits the manifest, checks files on disk and
	/// downloads.
	/// </summary>
	public class ResourceUpdater
	{
		private BundleDownloadItem currentItem;

		private bool hasUpdates;

		/// <summary>
		/// Items waiting to download; ProcessDownloadQueue takes them from the end, so the most
		/// recently added starts first.
		/// </summary>
		private List<BundleDownloadItem> downloadQueue = new List<BundleDownloadItem>();

		/// <summary>
		/// Maps a file name relative to the resource root to its MD5 text, as read from the local
		/// manifest file.
		/// </summary>
		private Dictionary<string, string> localMd5Table = new Dictionary<string, string>();

		/// <summary>
		/// Same shape, filled from the downloaded patch manifest.
		/// </summary>
		private Dictionary<string, string> remoteMd5Table = new Dictionary<string, string>();

		private static ResourceUpdater instance = new ResourceUpdater();

		/// <summary>
		/// Sum of byte lengths written by SaveDownloadedFile; never reset in this class.
		/// </summary>
		private long downloadedSize;

		public delegate void FileDoneCallback(bool ok, string fileName);

		/// <summary>
		/// Waits only for the manifest request to finish, then parses it, loads the local table and
		/// queues each remote entry whose MD5 differs or is missing locally.
		/// </summary>
		public IEnumerator FetchManifest()
		{
			Prepare();
			yield return null;
			string path = PatchConfig.AndroidPatchMd5Path;
			WWW www = new WWW(path);
			while (!www.isDone)
			{
				yield return null;
			}
			ParseRemoteManifest(www);
			LoadLocalManifest();
			QueueChangedFiles();
		}

		/// <summary>
		/// Handles one item at a time, looping until the queue is empty and no item is in flight.
		/// </summary>
		public IEnumerator ProcessDownloadQueue()
		{
			while (downloadQueue.Count > 0 || currentItem != null)
			{
				if (currentItem == null && downloadQueue.Count > 0)
				{
					int lastIndex = downloadQueue.Count - 1;
					currentItem = downloadQueue[lastIndex];
					currentItem.Www = new WWW(currentItem.SourceFileName);
					downloadQueue.RemoveAt(lastIndex);
				}
				// Yielding the WWW lets the coroutine resume once that download ends.
				yield return currentItem.Www;
				if (currentItem != null)
				{
					// A finished item with no error is written to disk; one with an error, or one
					// whose data loaded as no asset bundle, is logged and dropped without a retry.
					if (currentItem.IsFinished() && string.IsNullOrEmpty(currentItem.Www.error))
					{
						SaveDownloadedFile(currentItem);
						currentItem = null;
					}
					else if (!string.IsNullOrEmpty(currentItem.Www.error) || currentItem.HasFailed())
					{
						Debug.LogError("Invalid item=" + currentItem.SourceFileName);
						currentItem = null;
					}
				}
			}
		}

		/// <summary>
		/// Makes the remote manifest the local one and saves it, then rechecks every listed file on
		/// disk and downloads the queue.
		/// </summary>
		public IEnumerator UpdateAssets()
		{
			yield return null;
			localMd5Table.Clear();
			// Swapping the two dictionaries avoids copying; afterwards the remote table is the
			// cleared one, so GetRemoteMd5 returns null until the next FetchManifest.
			Dictionary<string, string> temp = localMd5Table;
			localMd5Table = remoteMd5Table;
			remoteMd5Table = temp;
			SaveLocalManifest();
			hasUpdates = false;
			// Rereads the manifest just saved and queues every file whose MD5 on disk differs from
			// it.
			VerifyLocalFiles();
			if (downloadQueue.Count > 0)
			{
				yield return ProcessDownloadQueue();
			}
			Debug.Log("Down Load Complete!!!!!");
		}

		private void Prepare()
		{
		}

		private static void EnsureDirectory(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		/// <summary>
		/// Resolves both paths to full form, then checks the prefix. The trailing "/" stops a
		/// sibling like "res2/x" from matching root "res"; a key such as "../x" resolves outside
		/// root "res" and fails.
		/// </summary>
		private static bool IsInsideFolder(string root, string path)
		{
			string baseFull = Path.GetFullPath(root + "/");
			string full = Path.GetFullPath(path);
			return full.StartsWith(baseFull, StringComparison.Ordinal);
		}

		/// <summary>
		/// True for ".unity3d" files except two fixed names; for example "ui/Main.unity3d" is true
		/// and "x/Touch.unity3d" is false.
		/// </summary>
		private bool IsBundleFile(string path)
		{
			if (!path.EndsWith(".unity3d"))
			{
				return false;
			}
			string fileName = Path.GetFileName(path);
			if (fileName == "Touch.unity3d" || fileName == "WebPlayer.unity3d")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Creates the target folder if needed and overwrites any existing file with the downloaded
		/// bytes.
		/// </summary>
		private void SaveDownloadedFile(BundleDownloadItem item)
		{
			string directory = Path.GetDirectoryName(item.DestFileName);
			EnsureDirectory(directory);
			FileStream stream = new FileStream(item.DestFileName, FileMode.Create, FileAccess.Write);
			stream.Write(item.Www.bytes, 0, item.Www.bytes.Length);
			stream.Close();
			downloadedSize += item.Www.bytes.Length;
			Debug.Log("download " + item.SourceFileName + "done!!!!!!!");
		}

		/// <summary>
		/// Parses "name,md5" lines; a line splitting into anything but exactly two parts is
		/// skipped, and a repeated name keeps its last value. On an exception the entries parsed so
		/// far are kept.
		/// </summary>
		private void ParseRemoteManifest(WWW www)
		{
			remoteMd5Table.Clear();
			try
			{
				using (MemoryStream memory = new MemoryStream(www.bytes))
				{
					StreamReader reader = new StreamReader(memory);
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						string[] parts = line.Split(new char[1]
						{
							','
						});
						if (parts.Length == 2)
						{
							remoteMd5Table[parts[0]] = parts[1];
						}
					}
				}
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
			}
		}

		/// <summary>
		/// Also ensures the manifest's folder exists so SaveLocalManifest can later create the
		/// file. A missing file leaves the table empty, which queues every remote entry.
		/// </summary>
		private void LoadLocalManifest()
		{
			string path = PatchConfig.LocalResourceMd5Path;
			string directory = Path.GetDirectoryName(path);
			EnsureDirectory(directory);
			localMd5Table.Clear();
			if (File.Exists(path))
			{
				try
				{
					string[] lines = File.ReadAllLines(path);
					foreach (string line in lines)
					{
						string[] parts = line.Split(new char[1]
						{
							','
						});
						if (parts.Length == 2)
						{
							localMd5Table[parts[0]] = parts[1];
						}
					}
				}
				catch (Exception exception)
				{
					Debug.LogError(exception);
				}
			}
		}

		private void QueueChangedFiles()
		{
			foreach (string key in remoteMd5Table.Keys)
			{
				// Skips a file only when the local table has it with the same MD5 text.
				if (localMd5Table.ContainsKey(key) && localMd5Table.Get(key) == remoteMd5Table.Get(key))
				{
					continue;
				}
				string source = PatchConfig.AndroidPatchRoot + "/" + key;
				string destination = PatchConfig.AndroidResourceRoot + "/" + key;
				// Keys that resolve outside the resource root are logged and never downloaded or
				// written.
				if (!IsInsideFolder(PatchConfig.AndroidResourceRoot, destination))
				{
					Debug.LogError("Invalid file name in manifest: " + key);
					continue;
				}
				BundleDownloadItem item = new BundleDownloadItem
				{
					SourceFileName = source,
					DestFileName = destination
				};
				downloadQueue.Add(item);
				hasUpdates = true;
			}
		}

		/// <summary>
		/// Rewrites the whole file in the same "name,md5" format the loaders read, one entry per
		/// line.
		/// </summary>
		private void SaveLocalManifest()
		{
			string path = PatchConfig.LocalResourceMd5Path;
			try
			{
				using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create)))
				{
					foreach (KeyValuePair<string, string> entry in localMd5Table)
					{
						writer.Write(entry.Key);
						writer.Write(',');
						writer.Write(entry.Value);
						writer.Write('\n');
					}
				}
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
			}
		}

		/// <summary>
		/// Hashes each listed file on disk and queues a download for every file whose hash differs
		/// from the table.
		/// </summary>
		private void VerifyLocalFiles()
		{
			LoadLocalManifest();
			foreach (string key in localMd5Table.Keys)
			{
				string localPath = PatchConfig.AndroidResourceRoot + "/" + key;
				if (!IsInsideFolder(PatchConfig.AndroidResourceRoot, localPath))
				{
					Debug.LogError("Invalid file name in manifest: " + key);
					continue;
				}
				Debug.Log(localPath);
				string tableMd5 = localMd5Table.Get(key);
				Debug.Log(" the table md5 is :" + tableMd5);
				// The hash returned for a file is compared as text with the manifest value.
				string computedMd5 = Md5Util.GetFileMd5(localPath);
				Debug.Log(" the computed md5 is :" + computedMd5);
				if (tableMd5 == computedMd5)
				{
					Debug.Log("the file " + key + " is match.....");
					continue;
				}
				Debug.Log("the file " + key + " is mismatch!!!!!!!!!!!!!!!");
				string source = PatchConfig.AndroidPatchRoot + "/" + key;
				string destination = PatchConfig.AndroidResourceRoot + "/" + key;
				BundleDownloadItem item = new BundleDownloadItem
				{
					SourceFileName = source,
					DestFileName = destination
				};
				downloadQueue.Add(item);
			}
		}

		/// <summary>
		/// The MD5 the patch manifest gives for a file, or null for a file it does not list.
		/// </summary>
		public string GetRemoteMd5(string name)
		{
			string md5;
			remoteMd5Table.TryGetValue(name, out md5);
			return md5;
		}

		/// <summary>
		/// Bytes of the patch files saved so far. The manifest holds no sizes, so the total known
		/// is what has been downloaded.
		/// </summary>
		public long DownloadedSize()
		{
			return downloadedSize;
		}

		public long TotalSize()
		{
			return downloadedSize;
		}

		/// <summary>
		/// The field is initialized at class load, so the null branch only matters if it is ever
		/// cleared.
		/// </summary>
		public static ResourceUpdater Instance()
		{
			if (instance == null)
			{
				instance = new ResourceUpdater();
			}
			return instance;
		}
	}

	/// <summary>
	/// Runs queued WebItems first in, first out, on up to two coroutines.
	/// </summary>
	public class SerialDownloadQueue : DownloadQueueBase
	{
		private const int MaxCoroutines = 2;

		private int runningCoroutines;

		private Queue<WebItem> pendingItems = new Queue<WebItem>();

		/// <summary>
		/// One slot per coroutine, indexed by the order in which the coroutine started, holding the
		/// item it is waiting on.
		/// </summary>
		private WebItem[] activeItems = new WebItem[MaxCoroutines];

		public void Enqueue(WebItem item, QueuePriority priority)
		{
			if (item == null)
			{
				return;
			}
			pendingItems.Enqueue(item);
			// Enqueue starts a new coroutine only while fewer than the maximum run; otherwise a
			// running one picks the item up.
			if (runningCoroutines < MaxCoroutines)
			{
				Game.StartCoroutine(RunDownloads());
			}
		}

		/// <summary>
		/// Active items first, then pending ones in queue order.
		/// </summary>
		public List<WebItem> GetAllItems()
		{
			List<WebItem> items = new List<WebItem>();
			WebItem[] array = activeItems;
                foreach (WebItem active in array)
			{
				if (active != null)
				{
					items.Add(active);
				}
			}
                foreach (WebItem pending in pendingItems)
			{
				items.Add(pending);
			}
			return items;
		}

		/// <summary>
		/// Drains the shared queue until it is empty, then decrements the running count.
		/// </summary>
		private IEnumerator RunDownloads()
		{
			// The count before incrementing becomes this coroutine's slot in activeItems.
			int idxCoroutine = runningCoroutines;
			runningCoroutines++;
			while (pendingItems.Count > 0)
			{
				WebItem item = pendingItems.Dequeue();
				if (!item.isCancelDownload)
				{
					WWW web = item.CheckCreateWWW();
					activeItems[idxCoroutine] = item;
					if (!item.isDone)
					{
						// Waits on the WWW only when the item is not already done.
						yield return web;
					}
					// The slot is cleared before Handle runs, so GetAllItems no longer reports the
					// item.
					activeItems[idxCoroutine] = null;
					item.Handle();
				}
			}
			runningCoroutines--;
		}
	}

	/// <summary>
	/// Like SerialDownloadQueue but with one coroutine, and failed items are retried after a delay.
	/// </summary>
	public class RetryDownloadQueue : DownloadQueueBase
	{
		private const int MaxCoroutines = 1;

		private int runningCoroutines;

		private Queue<WebItem> pendingItems = new Queue<WebItem>();

		private WebItem[] activeItems = new WebItem[MaxCoroutines];

		public void Enqueue(WebItem item, QueuePriority priority)
		{
			if (item == null)
			{
				return;
			}
			pendingItems.Enqueue(item);
			if (runningCoroutines < MaxCoroutines)
			{
				Game.StartCoroutine(RunDownloads());
			}
		}

		public List<WebItem> GetAllItems()
		{
			List<WebItem> items = new List<WebItem>();
			WebItem[] array = activeItems;
                foreach (WebItem active in array)
			{
				if (active != null)
				{
					items.Add(active);
				}
			}
                foreach (WebItem pending in pendingItems)
			{
				items.Add(pending);
			}
			return items;
		}

		private IEnumerator RunDownloads()
		{
			int idxCoroutine = runningCoroutines;
			runningCoroutines++;
			while (pendingItems.Count > 0)
			{
				WebItem item = pendingItems.Dequeue();
				if (!item.isCancelDownload)
				{
					WWW web = item.CheckCreateWWW();
					activeItems[idxCoroutine] = item;
					// Polls each frame until the item finishes or reports an error.
					while (!item.isDone && string.IsNullOrEmpty(item.error))
					{
						yield return null;
					}
					activeItems[idxCoroutine] = null;
					// Items without error are handled; failures below the retry limit are retried
					// later, and the rest are marked cancelled and logged.
					if (item.noerror)
					{
						item.Handle();
					}
					else if (item.retryNumber < PatchConfig.MaxRetryCount)
					{
						Game.StartCoroutine(RetryAfterDelay(item));
					}
					else
					{
						item.isCancelDownload = true;
						DebugLog.LogFormat("====<> Failed download, item={0}, exceed maxRetryNumber={1}", item, PatchConfig.MaxRetryCount);
					}
				}
			}
			runningCoroutines--;
		}

		/// <summary>
		/// The retry runs in its own coroutine so the download loop moves on during the wait.
		/// </summary>
		private IEnumerator RetryAfterDelay(WebItem item)
		{
			yield return new WaitForSeconds(item.penaltyTime);
			// Each retry waits penaltyTime, then grows it to twice plus one, capped at 31.8
			// seconds: from 0 the waits are 0, 1, 3, 7, 15, 31, then 31.8.
			item.penaltyTime = Math.Min(31.8f, item.penaltyTime * 2f + 1f);
			item.Retry();
			Enqueue(item, QueuePriority.Normal);
		}
	}

	public class DownloadRequest
	{
		public string Key;

		public QueuePriority Priority;

		public bool IsEnabled;

		public object Tag;

		public bool IsRunning;
	}

	/// <summary>
	/// A patch file transfer: where to fetch from, where to write and the WWW that carries it.
	/// </summary>
	public class BundleDownloadItem
	{
		public WWW Www;

		public string SourceFileName;

		public string DestFileName;

		public IEnumerator WaitUntilDone()
		{
			while (!IsFinished())
			{
				yield return null;
			}
		}

		public bool IsFinished()
		{
			return Www != null && Www.isDone;
		}

		public bool HasFailed()
		{
			// True for a finished transfer whose data did not load as an asset bundle.
			return Www != null && Www.isDone && null == Www.assetBundle;
		}

		public override string ToString()
		{
			return string.Format("srcFileName={0}, dstFileName={1}", SourceFileName, DestFileName);
		}
	}

	/// <summary>
	/// Serves a foreground queue and a background queue on up to two coroutines, giving foreground
	/// two turns in every three.
	/// </summary>
	public class PriorityDownloadQueue : DownloadQueueBase
	{
		private const int MaxCoroutines = 2;

		private int runningCoroutines;

		private int nextQueueIndex;

		private Queue<WebItem> foregroundQueue = new Queue<WebItem>();

		private Queue<WebItem> backgroundQueue = new Queue<WebItem>();

		private WebItem[] activeItems = new WebItem[MaxCoroutines];

		public void Enqueue(WebItem item, QueuePriority priority)
		{
			if (item == null)
			{
				return;
			}
			// Anything not marked Background goes to the foreground queue.
			Queue<WebItem> queue = ((priority == QueuePriority.Background) ? backgroundQueue : foregroundQueue);
			EnqueueTo(item, queue);
		}

		private void EnqueueTo(WebItem item, Queue<WebItem> queue)
		{
			DebugLog.Assert(!(null == item));
			queue.Enqueue(item);
			if (runningCoroutines < MaxCoroutines)
			{
				Game.StartCoroutine(RunDownloads());
			}
		}

		public List<WebItem> GetAllItems()
		{
			List<WebItem> items = new List<WebItem>();
			WebItem[] array = activeItems;
                foreach (WebItem active in array)
			{
				if (active != null)
				{
					items.Add(active);
				}
			}
                foreach (WebItem foreground in foregroundQueue)
			{
				items.Add(foreground);
			}
                foreach (WebItem background in backgroundQueue)
			{
				items.Add(background);
			}
			return items;
		}

		/// <summary>
		/// Tries at most three turns, returning the first item found, or null when the queues
		/// checked are empty.
		/// </summary>
		private WebItem DequeueNext(out Queue<WebItem> sourceQueue)
		{
			for (int attempt = 0; attempt < 3; attempt++)
			{
				nextQueueIndex = (nextQueueIndex + 1) % 3;
				// The index cycles 1, 2, 0: bit test of 4 gives foreground for 0 and 1 and
				// background for 2, so each cycle has two foreground turns and one background.
				Queue<WebItem> queue = (((4 >> nextQueueIndex) & 1) == 0) ? foregroundQueue : backgroundQueue;
				// With background downloads off, every turn uses the foreground queue, so
				// background items wait until it is turned back on and a later Enqueue starts a
				// coroutine.
				if (!Game.IsBackgroundDownloadEnabled)
				{
					queue = foregroundQueue;
				}
				if (queue.Count > 0)
				{
					sourceQueue = queue;
					return queue.Dequeue();
				}
			}
			sourceQueue = null;
			return null;
		}

		private IEnumerator RunDownloads()
		{
			int idxCoroutine = runningCoroutines;
			runningCoroutines++;
			while (true)
			{
				Queue<WebItem> retryQueue;
				WebItem item = DequeueNext(out retryQueue);
				// The coroutine ends when nothing is available, freeing room for Enqueue to start
				// a new one.
				if (item == null)
				{
					break;
				}
				if (!item.isCancelDownload)
				{
					item.CheckCreateWWW();
					activeItems[idxCoroutine] = item;
					while (!item.isDone && string.IsNullOrEmpty(item.error))
					{
						yield return null;
					}
					activeItems[idxCoroutine] = null;
					if (item.noerror)
					{
						item.Handle();
					}
					else if (item.retryNumber < PatchConfig.MaxRetryCount)
					{
						Game.StartCoroutine(RetryAfterDelay(item, retryQueue));
					}
					else
					{
						item.isCancelDownload = true;
						DebugLog.LogFormat("====<> Failed download, item={0}, exceed maxRetryNumber={1}", item, PatchConfig.MaxRetryCount);
					}
				}
			}
			runningCoroutines--;
		}

		/// <summary>
		/// After the delay the item goes back to the queue it came from, keeping its priority.
		/// </summary>
		private IEnumerator RetryAfterDelay(WebItem item, Queue<WebItem> retryQueue)
		{
			yield return new WaitForSeconds(item.penaltyTime);
			item.penaltyTime = Math.Min(31.8f, item.penaltyTime * 2f + 1f);
			item.Retry();
			EnqueueTo(item, retryQueue);
		}
	}
}
