using System;
using System.Collections;
using System.Collections.Generic;
using Activities;
using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using LANRAREL;
using ListItems;
using UnityEngine;

/// <summary>
/// The boot script the first scene holds: it loads the metadata, sets up the platform and the
/// controllers, opens the login world, and each frame ticks the network links and the dance
/// round. It also keeps the session values the game reads through Game.Instance, runs
/// coroutines for code that is no MonoBehaviour, and queues the downloads of the resources.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance { get; private set; }

	/// <summary>Progress of the loading screen, 0 to 1.</summary>
	public static float CurProgress;

	/// <summary>Whether downloads queued as Background may run; the dance turns them off.</summary>
	public static bool IsBackgroundDownloadEnabled = true;

	/// <summary>Scene that holds the star effects of a dance round.</summary>
	public static string StarResource = "StarResource";

	private static string webRoot;
	private static readonly PriorityDownloadQueue downloads = new PriorityDownloadQueue();
	private static readonly List<WebItem> finalizedItems = new List<WebItem>();

	public NetworkState NetworkState { get; set; }
	public ClientMode2 ClientMode;
	public HallKind HallType;
	public HallKind RoomListHallType;
	public ItemInventory Inventory;
	public int CurServerId;
	public string CurServerName;
	public int CurLineId;
	public sbyte BlKickUser;
	public int LoginTimeServer;
	public int LoginTimeClient;
	public int TimeBias;
	public int TimeBiasLimit;
	public bool IsShowUI = true;
	public bool IsShownGreenGamesHint;
	public Metadata.Language language;
	public List<GameObject> UIPrefabs_Data = new List<GameObject>();

	/// <summary>Scenes of the waiting room and the dance room.</summary>
	public string waitRoom = "WaitRoom";
	public string playRoom = "PlayRoom";

	/// <summary>Assets the boot object holds; blank placeholders here.</summary>
	public Font FontUnicode;
	public Material fontMaterial;
	public Material TranparentMaterial;
	public PhysicMaterial noBounceMaterial;
	public GameObject footShadow;

	/// <summary>The server's clock in seconds: its last time answer plus the game time since.</summary>
	public int CurrentTimeServer
	{
		get { return LoginTimeServer + (int)Time.time - LoginTimeClient + TimeBias; }
	}

	/// <summary>The local player's buffs as the last buff notify listed them.</summary>
	public IEnumerable<LANRAREL.Rpcdata.Buff> GetAllBuff()
	{
		foreach (List<LANRAREL.Rpcdata.Buff> buffs in NoteStore.GetInstance().buffsByType.Values)
		{
			foreach (LANRAREL.Rpcdata.Buff buff in buffs)
			{
				yield return buff;
			}
		}
	}

	/// <summary>Extra share of game coins the local player's VIP level gives (0.5 is half more).</summary>
	public float GetGameCoinBonus()
	{
		return CurrentVip().money_ratio;
	}

	/// <summary>Extra share of experience the local player's VIP level gives.</summary>
	public float GetExpBonus()
	{
		return CurrentVip().exp_ratio;
	}

	private static Metadata.VIPProp CurrentVip()
	{
		return Metadata.Config.Item<Metadata.VIPConfig>().vips[LocalPlayer.GetInstance().VipLevel()];
	}

	/// <summary>Root the resources shipped with the game are read from, as a URL ending in '/'.</summary>
	public static string WebRoot
	{
		get { return webRoot ?? "file://" + PatchConfig.StreamingResourceRoot + "/"; }
		set { webRoot = value; }
	}

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<AudioSource>();
		fontMaterial = new Material(Shader.Find("GUI/Text Shader"));
		TranparentMaterial = new Material(Shader.Find("Transparent/Diffuse"));
		noBounceMaterial = new PhysicMaterial();
		footShadow = new GameObject("footShadow");
		footShadow.transform.parent = transform;
		footShadow.SetActive(false);
		ApiManager.Init();
		PlatformObject.Initialize();
	}

	private IEnumerator Start()
	{
		yield return StartCoroutine(Metadata.Config.Download());
		yield return StartCoroutine(Metadata.Template.Download());
		PlayerIdMapper.LoadConfig();
		HostPlayerData.Initialize();
		StageManager.Initialize();
		DemoBabyManager.CreateDemoPlayers();
		ActivityManager.EnsureInstance();
		ItemDisplayCache.Clear();
		SystemSettings.Load();
		PatchConfig.UseAppReview = false;
		ServerList2.BuildServerList();
		// The resources the login and the game need: the dance charts go to the dance director.
		DownloadPrefetch.PrefetchLoginRequired();
		DownloadPrefetch.PrefetchGameRequired();
		LoginWorldState.Enter(true);
	}

	private void Update()
	{
		NetworkSession.Instance().Tick();
		NetworkManager.Instance().Tick();
		DanceDirector.GetInstance().UpdateDance();
		lock (finalizedItems)
		{
			foreach (WebItem item in finalizedItems)
			{
				item.Dispose();
			}
			finalizedItems.Clear();
		}
	}

	/// <summary>
	/// Logs in as the login screen and the auto-login ask: keeps the account for the challenge
	/// answer and connects the game link to the server.
	/// </summary>
	public void Login(string userName, string password, string hostName, int port)
	{
		Debug.Log("Game.Login: " + userName + " at " + hostName + ":" + port);
		NetworkSession.Instance().Account(userName);
		NetworkSession.Instance().Token(password);
		NetworkSession.Instance().Connect(hostName, port);
	}

	/// <summary>Forgets the values of the account that was logged in.</summary>
	public static void Reset()
	{
		Instance.CurServerId = 0;
		Instance.CurServerName = null;
		Instance.CurLineId = 0;
		Instance.BlKickUser = 0;
		Instance.LoginTimeServer = 0;
		Instance.LoginTimeClient = 0;
		Instance.TimeBias = 0;
	}

	/// <summary>Runs a coroutine on the boot object, for code that is no MonoBehaviour.</summary>
	public static new Coroutine StartCoroutine(IEnumerator routine)
	{
		return ((MonoBehaviour)Instance).StartCoroutine(routine);
	}

	/// <summary>Runs a coroutine that ends when the world it started in is left.</summary>
	public static Coroutine StartCoroutineInWorld(IEnumerator routine)
	{
		return StartCoroutine(InWorld(routine, WorldBase.Current()));
	}

	private static IEnumerator InWorld(IEnumerator routine, WorldBase world)
	{
		while (WorldBase.Current() == world && routine.MoveNext())
		{
			yield return routine.Current;
		}
	}

	/// <summary>Runs a coroutine and stops it once the given seconds have passed.</summary>
	public static Coroutine StartCoroutineTimeout(IEnumerator routine, float seconds)
	{
		return StartCoroutine(Until(routine, Time.time + seconds));
	}

	private static IEnumerator Until(IEnumerator routine, float endTime)
	{
		while (Time.time < endTime && routine.MoveNext())
		{
			yield return routine.Current;
		}
	}

	public static WebItem TryDownload(string fileName, Action<WebItem> handler, QueuePriority priority = QueuePriority.Normal)
	{
		return Enqueue(new WebItemWWW(fileName, handler), priority);
	}

	public static WebItem TryDownloadAssetBundle(string fileName, Action<WebItem> handler = null, QueuePriority priority = QueuePriority.Normal)
	{
		return Enqueue(new WebItemAssetBundle(fileName, handler), priority);
	}

	/// <summary>
	/// Downloads a sound and hands its clip on, with whether it came after the frame it was asked
	/// in (a round that already plays then starts it at the played time).
	/// </summary>
	public static void TryDownloadMusic(string fileName, Action<AudioClip, bool> handler)
	{
		int frame = Time.frameCount;
		TryDownload(fileName, web => handler(web.GetAudioClip(false, true), Time.frameCount != frame));
	}

	private static WebItem Enqueue(WebItem item, QueuePriority priority)
	{
		downloads.Enqueue(item, priority);
		return item;
	}

	/// <summary>Queues again an item whose download went wrong.</summary>
	public static void Reconnect(WebItem item)
	{
		item.Retry();
		downloads.Enqueue(item, QueuePriority.Normal);
	}

	/// <summary>Waits until every queued download is done.</summary>
	public static Coroutine WaitForDownload()
	{
		return StartCoroutine(WaitForDownloads());
	}

	private static IEnumerator WaitForDownloads()
	{
		while (downloads.GetAllItems().Count > 0)
		{
			yield return null;
		}
	}

	/// <summary>URL of a resource as patched into the writable folder.</summary>
	public static string MakeUrl(string fileName, bool isFnameMD5 = false)
	{
		return "file://" + PatchConfig.ResourceRoot + "/" + ResourceName(fileName, isFnameMD5);
	}

	/// <summary>URL of a resource as shipped with the game.</summary>
	public static string MakeBackupUrl(string fileName, bool isFnameMD5)
	{
		return WebRoot + ResourceName(fileName, isFnameMD5);
	}

	private static string ResourceName(string fileName, bool isFnameMD5)
	{
		return isFnameMD5 ? ResourceMd5Table.GetVersionedPath(fileName) : fileName;
	}

	/// <summary>
	/// Called by a web item's finalizer, on the collector's thread: the item is disposed on the
	/// next frame.
	/// </summary>
	public static void FinalizeObject(WebItem item)
	{
		lock (finalizedItems)
		{
			finalizedItems.Add(item);
		}
	}

	public static void CollectGarbage()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
