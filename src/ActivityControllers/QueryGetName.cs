/*
 * Looks up a player's name by role ID, or a role ID by name, through QueryBase. Each query sends a
 * request protocol that carries a ticket, and the server sends that ticket back in
 * client_userdata. The reply is turned into an entry that QueryBase caches under the key from
 * GetKey, and then the waiting task's callback runs. PlayerQueries holds one shared instance of
 * each query and exposes them through plain delegate callbacks.
 */
using UnityEngine;

using LANRAREL;
using LANRAREL.IO;


namespace ActivityControllers
{
    /// <summary>
    /// Result of a name-by-ID lookup, cached under Id.
    /// </summary>
    class PlayerNameEntry : QueryResult
    {
        public long Id;
        public string Name;
        public Metadata.Gender Gender;
    }
}


class QueryGetNameByID : QueryBase
{
    protected override object GetKey(ActivityControllers.QueryResult rd)
    {
        // The key is a boxed long, and GetData also boxes the id as a long, so dictionary lookups
        // match by value; a key boxed as an int would never match.
        return ((ActivityControllers.PlayerNameEntry)rd).Id;
    }

    protected override void _SendQueryProtocol(object roleid, int ticket)
    {
        // The ticket goes out in client_userdata, and the reply sends it back so _HandleProtocol
        // can tell which waiting task it answers.
        Gameplay.ProtocolSender.SendProtocol(new LANRAREL.GetPlayerNameByID()
        {
            roleid = Gameplay.LocalPlayer.GetInstance().GetId(),
            client_userdata = ticket,
            target_roleid = (long)roleid
        });
    }

    protected override Gameplay.HandleResult _HandleProtocol(LANRAREL.IO.Protocol protocol, out ActivityControllers.QueryResult rd, out int ticket)
    {
        var pro = protocol as GetPlayerNameByID_Re;
        // On a failed reply the ticket is 0, so the cancel that follows looks up ticket 0, not the
        // original request.
        if (pro.retcode != 0)
        {
            rd = null;
            ticket = 0;
            return Gameplay.HandleResult.Handled;
        }

        var p = new ActivityControllers.PlayerNameEntry();
        {
            p.Id = pro.target_roleid;
            p.Name = pro.target_rolename.getString();
            // The raw gender number is cast to the enum without a range check.
            p.Gender = (Metadata.Gender)pro.target_gender;
        }
        // With a real ticket, the entry is cached under p.Id before the callback runs; with ticket
        // -1, it is not cached.
        ticket = pro.client_userdata;
        rd = p;
        return Gameplay.HandleResult.Handled;
    }

    public int GetData(long id, System.Action<ActivityControllers.PlayerNameEntry> onGetData)
    {
        // OutOfDataTime stays 0 for this query, so a cached name only counts as a hit while
        // Time.time still equals its timestamp, that is, within the same frame.
        return GetData((object)id, rd => { onGetData((ActivityControllers.PlayerNameEntry)rd); });
    }
}

namespace ActivityControllers
{
    class PlayerIdEntry : QueryResult
    {
        public long Id;
        public string Name;
    }
}

/// <summary>
/// Looks up an ID by name; cache entries are keyed by the name string.
/// </summary>
class QueryGetIDByName : QueryBase
{
    protected override object GetKey(ActivityControllers.QueryResult rd)
    {
        // Names are matched with exact, case-sensitive string equality, so "Bob" and "bob" are
        // cached separately.
        return ((ActivityControllers.PlayerIdEntry)rd).Name;
    }

    protected override void _SendQueryProtocol(object rolename, int ticket)
    {
        Gameplay.ProtocolSender.SendProtocol(new LANRAREL.GetPlayerIDByName()
        {
            roleid = Gameplay.LocalPlayer.GetInstance().GetId(),
            client_userdata = ticket,
            target_rolename = new LANRAREL.Common.Octets((string)rolename),
        });
    }

    protected override Gameplay.HandleResult _HandleProtocol(LANRAREL.IO.Protocol protocol, out ActivityControllers.QueryResult rd, out int ticket)
    {
        var pro = protocol as GetPlayerIDByName_Re;
        if (pro.retcode != 0)
        {
            rd = null;
            ticket = 0;
            // A failed name lookup also shows the server error to the player.
            ListItems.SysMessageController.Popup(ActivityControllers.ErrorMessages.Instance().GetErrorMessage(pro.retcode), ListItems.PopupMessage.MessageBoxStyle.Default, true);
            return Gameplay.HandleResult.Handled;
        }

        var p = new ActivityControllers.PlayerIdEntry();
        {
            p.Id = pro.target_roleid;
            p.Name = pro.target_rolename.getString();
        }
        ticket = pro.client_userdata;
        rd = p;
        return Gameplay.HandleResult.Handled;
    }

    public int GetData(string name, System.Action<ActivityControllers.PlayerIdEntry> onGetData, App.Layout.QueryCancelCallback onCancelQuery = null)
    {
        // The optional cancel callback is kept with the task and runs when a reply fails or a
        // timeout discards the task.
        return GetData((object)name, rd =>
            {
                onGetData((ActivityControllers.PlayerIdEntry)rd);
            }, onCancelQuery);
    }
}

namespace ActivityControllers
{
    static class PlayerQueries
    {
        /// <summary>
        /// Each instance creates its own hidden persistent GameObject for timeout checks the first
        /// time PlayerQueries is touched.
        /// </summary>
        public static readonly QueryGetNameByID NameQuery = new QueryGetNameByID();
        public static readonly QueryGetIDByName IdQuery = new QueryGetIDByName();

        static PlayerQueries()
        {
            // Both lookups time out after 2 seconds instead of the 3-second default.
            NameQuery.WaitProtocolOutOfTime = 2.0f;
            IdQuery.WaitProtocolOutOfTime = 2.0f;
        }

        // input: player id
        // output: player name
        public delegate void NameCallback(long id, string name, Metadata.Gender gender);

        /// <summary>
        /// Returns -1 when the name came from the cache and onGetName has already run; otherwise
        /// returns the ticket of the pending request.
        /// </summary>
        public static int GetNameById(long num, NameCallback onGetName)
        {
            return NameQuery.GetData(num, rd =>
            {
                var d = rd;
                onGetName(d.Id, d.Name, d.Gender);
            });
        }

        // input: player name
        // output: player id
        public delegate void IdCallback(long id, string name);

        public static int GetIdByName(string name, IdCallback onGetID)
        {
            // No cancel callback is passed, so onGetID just never runs on failure or timeout.
            return IdQuery.GetData(name,
                rd => { var d = rd; onGetID(d.Id, d.Name); },
                null
                );

        }
    }
}
