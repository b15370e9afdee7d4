/*
 * A lazily created singleton whose connections live on clientTest. ask_speak_gate opens a new
 * connection to gate_svr as pc_world and sends the gate query, with the reply going to
 * clientTest.OnQuery. _clear_pomelo closes and clears pc_world and pc_union and resets talk_state.
 * dotaClient.on_pause calls _clear_pomelo on a pause and ask_speak_gate on a resume, if talk_state
 * was 2 before the pause.
 */
using pomeloUnityClient;
using SimpleJson;

/// <summary>
/// 聊天系统: asks the gate for a connector; clientTest holds the connections.
/// </summary>
public class speakSys
{
    private static speakSys _ins = null;
    public static speakSys Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new speakSys();
            }
            return _ins;
        }
    }

    /// <summary>
    /// The chat gate, "host:port".
    /// </summary>
    public string gate_svr = "127.0.0.1:3014";

    public void ask_speak_gate()
    {
        clientTest ct = clientTest.Ins;
        ct.pc_world = new PomeloClient(gate_svr);
        ct.pc_world.init();
        JsonObject msg = new JsonObject();
        msg["uid"] = "test_user";
        ct.pc_world.request("gate.gateHandler.queryEntry", msg, ct.OnQuery);
    }

    public void _clear_pomelo()
    {
        clientTest ct = clientTest.Ins;
        if (ct.pc_world != null)
        {
            ct.pc_world.disconnect();
            ct.pc_world = null;
        }
        if (ct.pc_union != null)
        {
            ct.pc_union.disconnect();
            ct.pc_union = null;
        }
        // talk_state is reset to 0 even when neither connection existed.
        ct.talk_state = 0;
    }
}
