using UnityEngine;
using System.Collections.Generic;

public class serverListMgr
{
    private static serverListMgr _ins = null;
    public static serverListMgr Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new serverListMgr();
            }
            return _ins;
        }
    }

    public List<serverInfo> list_server = new List<serverInfo>();

    /// <summary>
    /// The server whose id is kept in PlayerPrefs "server_id", or null.
    /// </summary>
    public serverInfo getCurServer()
    {
        int server_id = PlayerPrefs.GetInt("server_id");
        return list_server.Find(s => s.id == server_id);
    }
}
