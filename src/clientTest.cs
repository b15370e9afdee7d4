/*
 * Entry-point behaviour that boots dotaClient and runs its per-frame Update and pause handling,
 * plus test hooks for a Pomelo chat connection and debug keys. Start publishes Ins, hands the
 * autoCloseUI reference to dotaClient before starting it, makes sure an lgPushNotice component
 * exists and then initialises configVerifyMgr. The OnQuery callbacks reconnect pc_world to the
 * host and port that a query returned and send an enter request; the enter callbacks then
 * subscribe to chat routes. ReadOneFile loads a path through a WWW coroutine and passes the text
 * to a callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pomeloUnityClient;
using SimpleJson;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
#region clientTest
public class clientTest : MonoBehaviour
{
    public autoCloseUI autoCloseUICS;
    /// <summary>
    /// 0 at start, 1 once a query answers with code 200, 2 once the enter request answers.
    /// </summary>
    public int talk_state = 0;//聊天连接状态
    public PomeloClient pc_world;
    public PomeloClient pc_union;
    public string talk_svr;
    lgPushNotice pushnotice;
    public int g_count = 1;
    /// <summary>
    /// Incremented by the N key.
    /// </summary>
    public int g_callid = 1;
	
    //-------login--------------
    public static string USER_NAME = "userName";




    void Start()
    {

        Ins = this;
        // Assigned before dotaClient.Ins.Start so that the start-up code can already use it.
        dotaClient.Ins.autoCloseUICS = autoCloseUICS;
        dotaClient.Ins.Start();

        //开始

        pushnotice = this.gameObject.GetComponent<lgPushNotice>();
        if (pushnotice == null)
        {
            pushnotice=this.gameObject.AddComponent<lgPushNotice>();
        }
        //--------服务推送加载列表------
        configVerifyMgr.Ins.init();
        //--------------------
    }



    public void OnQuery(JsonObject result)
    {

        if (Convert.ToInt32(result["code"]) == 200)
        {
            Debug.LogError("OnQuery"+result);
            talk_state = 1;
            // The previous pc_world is disconnected and replaced, so one world connection is live
            // at a time.
            pc_world.disconnect();
            string host = (string)result["host"];
            int port = Convert.ToInt32(result["port"]);
            // Host and port are joined with a colon, for example host h and port 3010 give
            // "h:3010", which is also kept in talk_svr.
            string url = host + ":" + port.ToString();
            talk_svr = url;
            pc_world = new PomeloClient(url);
            pc_world.init();

            //Connector requests

            JsonObject msg = new JsonObject();
            msg["username"] = "test_user";
            msg["rid"] = "world";
            // The response goes to OnEnter_world, which subscribes to world chat; OnQuery_C
            // differs only in routing it to OnEnter_C and logging failures.
            pc_world.request("connector.entryHandler.enter", msg, OnEnter_world);
        }
    }

    public void OnQuery_C(JsonObject result)
    {

        if (Convert.ToInt32(result["code"]) == 200)
        {
            Debug.LogError("OnQuery"+result);
            talk_state = 1;
            pc_world.disconnect();
            string host = (string)result["host"];
            int port = Convert.ToInt32(result["port"]);
            string url = host + ":" + port.ToString();
            talk_svr = url;
            pc_world = new PomeloClient(url);
            pc_world.init();

            //Connector requests

            JsonObject msg = new JsonObject();
            msg["username"] = "test_user";
            msg["rid"] = "world";
            pc_world.request("connector.entryHandler.enter", msg, OnEnter_C);
        }
        else
        {
            Debug.LogError("OnQuery_C" + result);
        }
    }

    public void OnEnter_C(JsonObject result)
    {
        Debug.LogError("OnEnter_C" + result);
        talk_state = 2;
        System.Console.WriteLine("on login " + result.ToString());
        // Subscribes only after the enter response, on the connection that OnQuery_C created.
        pc_world.On("OnChat", OnChat);
    }

    public void OnChat(JsonObject result)
    {
        Debug.LogError("OnChat: " + result);

    }


    public void OnEnter_world(JsonObject result)
    {
        Debug.LogError("OnEnter_world" + result);
        talk_state = 2;
        System.Console.WriteLine("on login " + result.ToString());


        pc_world.On("OnChat_world", OnChat_world);

    }
    public void OnEnter_union(JsonObject result)
    {
        Debug.LogError("OnEnter_union" + result);
        pc_union.On("OnChat_union", OnChat_union);

    }

    public void OnChat_world(JsonObject result)
    {
        Debug.LogError("OnChat_world: " + result);

    }
    public void OnChat_union(JsonObject result)
    {
        Debug.LogError("OnChat_union: " + result);
    }

    public void onDisconnect(JsonObject result)
    {
        System.Console.WriteLine("on sockect disconnected!");
    }

    public static clientTest Ins;

    // Update is called once per frame
    void Update()
    {
        // Runs before the key checks, so the early return on X never skips the client update.
        dotaClient.Ins.Update();

        //----------
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // F1 wipes all saved prefs but keeps server_id, which is read first and written back;
            // if server_id was never saved, GetInt gives 0 and 0 is stored.
            int server_id =PlayerPrefs.GetInt("server_id");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("server_id",server_id);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            // Encrypts and decrypts a fixed test string and logs the result, as a round-trip check
            // of stringEncodeMgr.
            string str = "sdfsjdofjsaoidfjasdfsqweqweqweqweqweqweqweqweqweqweqweqweqweqweqweqweqwe23e42343464754786jtherhgdfasassadqwqwqw:qwe231212?///asdasdasdasdasdasdasdas";
            string enc_str = stringEncodeMgr.Ins.Encrypt(str);
            string dec_str = stringEncodeMgr.Ins.Decrypt(enc_str);

            Debug.LogError(dec_str);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {

			   
        }
        if (Input.GetKeyDown(KeyCode.A))
        {

        }
        if (Input.GetKeyDown(KeyCode.B))
        {

        }
        if (Input.GetKeyDown(KeyCode.N))
        {

        }
        if (Input.GetKeyDown(KeyCode.M))
        {

        }
        if (Input.GetKeyDown(KeyCode.C))
        {

        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            speakSys.Ins.ask_speak_gate();
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            speakSys.Ins._clear_pomelo();
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            g_count += 1;
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            // Pressing X skips the Escape/Home exit check for that frame.
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            SDK.TBu9TSDKExitGame();
        }
    }

    /// <summary>
    /// 强制退出
    /// </summary>
    public void Quit_game(bool isQuit)
    {
        if (isQuit)
        {
            // The quit flag is set on dotaClient before Application.Quit, and only when isQuit is
            // true.
            if (dotaClient.Ins != null)
            {
                dotaClient.Ins.is_quitGame = true;
            }
            Application.Quit();
        }
    }

    void OnDestroy()
    {
  
    }

    void OnApplicationPause(bool pauseStatus)
    {
        dotaClient.Ins.on_pause(pauseStatus);
    }

    public Cb_ReadFile cb_readfile;
    /// <summary>
    /// 读取单个文件内容
    /// </summary>
    public void ReadOneFile(string path,Cb_ReadFile cbresult)
    {
        // The callback is kept in cb_readfile, and the coroutine overload, which takes the same
        // arguments in the other order, gets its own copy.
        cb_readfile = cbresult;
        StartCoroutine(ReadOneFile(cbresult, path));
    }

    IEnumerator ReadOneFile(Cb_ReadFile cb_readfile, string path)
    {
        WWW wwwfile = new WWW(path);
        // Waits until the download finishes; the text is passed on even if the request failed, and
        // the WWW is disposed afterwards.
        yield return wwwfile;
        if (cb_readfile != null)
        {
            cb_readfile(wwwfile.text);
        }
        wwwfile.Dispose();
    }
}
#endregion
