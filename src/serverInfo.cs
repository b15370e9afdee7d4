/// <summary>
/// An entry of serverListMgr.list_server; getCurServer matches its id against the saved server_id.
/// </summary>
public class serverInfo
{
    public int id;
    public string name;
}
