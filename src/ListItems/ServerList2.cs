/*
 * Keeps one process-wide list of server addresses, each a zone with its sub-servers, which the
 * login dialogs read by index. The list is filled in one of two ways. BuildServerList clears it
 * and rebuilds it from the ServerListConfig metadata, keeping only the sub-server ids set up for
 * the current channel. DownloadServerList fetches an XML file whose parsed servers are appended by
 * the nested handler without clearing anything. BuildServerList also fills lookups keyed by
 * sub-server id. The query methods scan the list in order, so the first match wins.
 */
using System;
using System.IO;

using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using Mono.Xml;
using Metadata;
using App.Layout;

namespace ListItems
{
	public static class ServerList2
	{
		private static readonly string _fileName = "configs/serverlist.xml";
		
		/// <summary>
		/// Maps each sub-server id to its config. Only BuildServerList writes it, and it never
		/// clears it, so ids from earlier builds stay. A duplicate id in a later zone overwrites
		/// the earlier entry.
		/// </summary>
		private static Dictionary<int, Metadata.ServerListConfig.SubServerConfig> _subServerByID = new Dictionary<int, Metadata.ServerListConfig.SubServerConfig>();
		/// <summary>
		/// Maps each sub-server id to the zone config that contains it, with the same overwrite
		/// rule for duplicate ids.
		/// </summary>
		private static Dictionary<int, Metadata.ServerListConfig.ZoneConfig> _zoneBySubServerID = new Dictionary<int, Metadata.ServerListConfig.ZoneConfig>();
		
		/// <summary>
		/// GetServerAddresses returns this instance itself, so an index into it (such as a dialog's
		/// ServerIndex) holds only until the next rebuild or download.
		/// </summary>
		private static readonly List<ServerAddress> _serverList = new List<ServerAddress>();
		
		/// <summary>
		/// SmallXmlParser calls this handler as it streams the file. A server element starts a new
		/// ServerAddress and empties the sub-server buffer. Each subserver element appends to that
		/// buffer. The closing server tag copies the buffer into an array and appends the server to
		/// the shared list.
		/// </summary>
		private class ServerListParser : SmallXmlParser.IContentHandler
		{
			public ServerAddress currentServer;
			public List<ServerAddress.SubServer> currentSubServers = new List<ServerAddress.SubServer>();
			
			public void OnStartParsing(SmallXmlParser parser)
			{
			}
			
			public void OnEndParsing(SmallXmlParser parser)
			{
			}
			
			public void OnStartElement(string tagName, SmallXmlParser.IAttrList tagData)
			{
				string[] keys = tagData.GetNames();
				string[] values = tagData.GetValues();
				
				// Attributes are matched by exact name and unknown ones are ignored. A non-numeric
				// port or serverid makes int.Parse throw. OnDownload catches that, so servers
				// added before the bad element remain.
				if (tagName == "server")
				{
					currentServer = new ServerAddress ();
					for(int i=0;i<keys.Length;++i)
					{
						string key=keys[i];
						if(key=="name")
						{
							currentServer.serverName=values[i];
						}
						else if(key=="ip")
						{
							currentServer.hostName=values[i];								
						}
						else if(key=="port")
						{							
							currentServer.port=int.Parse(values[i]);								
						}
					}
					// The buffer is reused for every server element. Clearing it here also drops
					// any subserver elements that came before the first server.
					currentSubServers.Clear ();
				}//end of server
				else if (tagName == "subserver")
				{							
					ServerAddress.SubServer item;
					item= new ServerAddress.SubServer();
					for(int i=0;i<keys.Length;++i)
					{				
						string key=keys[i];
						if(key=="name")
						{
							item.name=values[i];
						}
						else if(key=="serverid")
						{
							item.serverid=int.Parse(values[i]);								
						}
					}//end of for
					currentSubServers.Add (item);
				}
			}//end of onStartElement
			
			public void OnEndElement(string tagName)
			{
				if (tagName == "server")
				{
					// ToArray copies the buffer, so the Clear for the next server does not change
					// the array stored here.
					currentServer.subServers=currentSubServers.ToArray ();
					ServerList2._serverList.Add (currentServer);
				}
			}
			
			public void OnChars(string text)
			{
			}
			
			public void OnIgnorableWhitespace(string text)
			{
			}
			
			public void OnProcessingInstruction(string name, string text)
			{
			}
		} //ServerListParser;
		
		/// <summary>
		/// Must be run as a coroutine. It passes OnDownload as the callback, waits until the
		/// download finishes, and then disposes the web item.
		/// </summary>
		public static IEnumerator DownloadServerList()
		{
			WebItem webItem = Game.TryDownload (_fileName,OnDownload);
			yield return webItem.WaitForDownload ();
			webItem.Dispose();
		}//DownloadServerList
		
		/// <summary>
		/// Runs in two passes: first it collects the sub-server ids allowed for the current
		/// channel, then it walks every zone and keeps only those ids.
		/// </summary>
		public static void BuildServerList()
		{
			Metadata.ServerListConfig slConfig = Metadata.Config.Item<Metadata.ServerListConfig> ();
			_serverList.Clear ();
			
			//buid targetServerIDs, a set to contain all serverIDs should show in the serverList
			List<int> targetServerIDs= new List<int>();
			//only the server lists configured for the current channel are used.
			for(int i=0;i<slConfig.server_list_config.Length;i++)
			{
				// Several config entries may share the channel name; their ids are merged without
				// duplicates. If no entry matches, the list stays empty, but the lookups below are
				// still filled.
				if(PatchConfig.ChannelName==slConfig.server_list_config[i].name)
				{
					for(int j=0;j<slConfig.server_list_config[i].serverids.Length;j++)
					{
						if(!targetServerIDs.Contains(slConfig.server_list_config[i].serverids[j]))
							targetServerIDs.Add(slConfig.server_list_config[i].serverids[j]);
					}
				}
			}
			
			for (int z = 0; z < slConfig.zones.Length; z++)
			{
				List<ServerAddress.SubServer> subServerList = new List<ServerAddress.SubServer>();
				for (int s = 0; s < slConfig.zones[z].subServers.Length; s++)
				{
					//the description in the serverlist file may be missing, so set defaults here.
					if (slConfig.zones[z].subServers[s].scale <= 0f)
					{
						// These defaults are written back into the shared config object, so later
						// readers of the same config see 22 and 32 rather than zero.
						slConfig.zones[z].subServers[s].scale = 22f; // metadata server 20 is font 20 , we find the best size is 22
					}
					if (slConfig.zones[z].subServers[s].fontSize <= 0)
					{
						slConfig.zones[z].subServers[s].fontSize = 32;
					}
					// The lookups record every sub-server, including ones the channel filter
					// leaves out of the visible list.
					_subServerByID[slConfig.zones[z].subServers[s].serverid] = slConfig.zones[z].subServers[s];
					_zoneBySubServerID[slConfig.zones[z].subServers[s].serverid] = slConfig.zones[z];
					
					if(targetServerIDs.Contains(slConfig.zones[z].subServers[s].serverid))
					{
						Metadata.ServerListConfig.SubServerConfig ssc=slConfig.zones[z].subServers[s];
						
						subServerList.Add(new Metadata.ServerAddress.SubServer()
						                  {
							name = ssc.name,
							serverid = ssc.serverid
						});
					}
				}
				// Zones with no allowed sub-server are skipped, so a list index can differ from
				// the zone index. For example, with zones A, B and C where only A and C pass the
				// filter, the list is [A, C] and C sits at index 1.
				if(subServerList.Count>0)
				{
					_serverList.Add(new ServerAddress()
					                {
						hostName = slConfig.zones[z].ip,
						port = slConfig.zones[z].port,
						serverName = slConfig.zones[z].name,
						subServers = subServerList.ToArray()
					});
				}
			}		
		}//BuildServerList
		
		/// <summary>
		/// Returns null for an id that no build has seen.
		/// </summary>
		public static Metadata.ServerListConfig.SubServerConfig GetSubServerConfig(int id)
		{
			if (_subServerByID.ContainsKey(id))
			{
				return _subServerByID[id];
			}
			
			return null;
		}
		
		/// <summary>
		/// The whole parse runs inside the try block. A failure is only logged, and servers already
		/// appended stay in the list.
		/// </summary>
		private static void OnDownload(WebItem www)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(www.bytes))
				{
					using(StreamReader reader = new StreamReader(stream))
					{
						SmallXmlParser parser = new SmallXmlParser();
						ServerListParser myData = new ServerListParser();
						parser.Parse(reader,myData);
					}
				}
			}
			catch (Exception e)
			{
				DebugLog.LogWarning("web= {0}, error = {1}", www , e);
			}
		}
		
		public static bool ContainsServerId(int subserverID)
		{
			foreach (ServerAddress server in GetServerAddresses())
			{
				foreach (ServerAddress.SubServer subserver in server.subServers)
				{
					if (subserver.serverid == subserverID)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns the first sub-server id of the first server whose subServers array is not empty,
		/// because foreach over an empty array simply moves on. Returns 0 when no server has any
		/// sub-server.
		/// </summary>
		public static int GetFirstServerId()
		{
			foreach (ServerAddress server in GetServerAddresses())
			{
				foreach (ServerAddress.SubServer subserver in server.subServers)
				{
					return subserver.serverid;
				}
			}
			return 0;
		}
		
		
		/// <summary>
		/// Returns the position in the shared list of the first server that holds the id, or -1 if
		/// none does.
		/// </summary>
		public static int GetServerIndex(int subserverID)
		{
			for(int i=0;i<GetServerAddresses().Count;++i)
			{
				ServerAddress server = GetServerAddresses()[i];
				foreach (ServerAddress.SubServer subserver in server.subServers)
				{
					if (subserver.serverid == subserverID)
					{
						return i;
					}
				}
			
			}
			return -1;
		}
		
		/// <summary>
		/// Returns the sub-server's own name, not the zone name, or an empty string when the id is
		/// not found.
		/// </summary>
		public static string GetServerName(int subserverID)
		{
			for(int i=0;i<GetServerAddresses().Count;++i)
			{	
				ServerAddress server = GetServerAddresses()[i];
				foreach (ServerAddress.SubServer subserver in server.subServers)
				{
					if (subserver.serverid == subserverID)
					{
						return subserver.name;
					}
				}
			}
            return string.Empty;
		}
		
		public static List<ServerAddress> GetServerAddresses()
		{
			return _serverList;
		}
	}//class ServerList2
}
