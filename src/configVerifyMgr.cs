/*
 * A lazily created singleton. init asks clientTest to read push_list.txt from the streaming
 * assets, and on_push_list replaces list_push with the file's lines. Until that callback runs,
 * list_push stays empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class configVerifyMgr
{
    private static configVerifyMgr _ins = null;
    public static configVerifyMgr Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new configVerifyMgr();
            }
            return _ins;
        }
    }

    /// <summary>
    /// 服务推送列表
    /// </summary>
    public List<string> list_push = new List<string>();

    public void init()
    {
        clientTest.Ins.ReadOneFile(Application.streamingAssetsPath + "/push_list.txt", on_push_list);
    }

    void on_push_list(string text)
    {
        // Empty entries are dropped, so "a\r\nb\r\n" gives ["a","b"].
        list_push = new List<string>(text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
    }
}
