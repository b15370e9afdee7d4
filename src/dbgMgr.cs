/*
 * Detects a multi-finger swipe that shows or hides a registered debug UI object and appends
 * messages to its text list. Touch code reports each finger's state and position through
 * reportFingerInfo into a fixed list of finger records built in the lazy Ins getter. update checks
 * that all of them moved far enough and sets debugstate from the first finger's vertical
 * direction. setState and toggle show or hide dbgUI independently and do nothing until
 * registerDebugUI supplies an object.
 */
using UnityEngine;
using System.Collections.Generic;

public class dbgMgr
{
    private static dbgMgr _ins = null;
    public static dbgMgr Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new dbgMgr();
                // The list is filled once here, so its length is finger_max as it was on first
                // access.
                _ins.initFingers();
            }
            return _ins;
        }
    }

    public debugstate ds;
    GameObject dbgUI;
    public List<finger> list_fingers = new List<finger>();
    public int finger_max = 3;
    public float trigger_len = 10f;
    public bool isToggled = false;
    public void toggle()
    {
        isToggled = !isToggled;
        if (isToggled)
        {
            enableDebugState();
        }
        else
        {
            disableDebugState();
        }
    }

    public void initFingers()
    {
        for (int i = 0; i < finger_max; i++)
        {
            finger f = new finger();
            f.pos = i;
            list_fingers.Add(f);
        }
    }

    public void registerDebugUI(GameObject obj)
    {
        dbgUI = obj;
    }

    public void enableDebugState()
    {
        if (dbgUI != null)
        {
            dbgUI.SetActive(true);
        }
    }
    public void disableDebugState()
    {
        if (dbgUI != null)
        {
            dbgUI.SetActive(false);
        }
    }

    public void setState(debugstate s)
    {
        // Repeating the current state returns early, so the UI is not switched again on every
        // frame of a held swipe.
        if (this.ds == s)
        {
            return;
        }
        this.ds = s;
        if (this.ds == debugstate.ds_debug)
        {
            enableDebugState();
        }
        else if (this.ds == debugstate.ds_normal)
        {
            disableDebugState();
        }
    }

    public finger getFinger(int p)
    {
        // Only the upper bound is checked; p must be non-negative.
        if (p >= finger_max)
        {
            return null;
        }
        return list_fingers[p];
    }

    public void reportFingerInfo(int pos, fingerstate s, Vector2 position)
    {
        if (pos >= finger_max)
        {
            return;
        }
        finger f = getFinger(pos);
        f.setState(s, position);
    }

    /// <summary>
    /// With finger_max 3 and trigger_len 10, all three fingers must be in fs_move with at least 10
    /// units between downPos and movePos. One finger moved from (0,0) to (0,8) stops the check.
    /// </summary>
    public void update()
    {
        int i = 0;
        for (i = 0; i < finger_max; i++)
        {
            finger f = getFinger(i);
            if (f.state != fingerstate.fs_move)
            {
                return;
            }
            float d = Vector2.Distance(f.downPos, f.movePos);
            if (d < trigger_len)
            {
                return;
            }
        }
        // If finger 0 moved from y 0 to y 12, debug mode turns on; moving down or level turns
        // normal mode back on.
        finger f1 = getFinger(0);
        if (f1.movePos.y > f1.downPos.y)
        {
            setState(debugstate.ds_debug);
        }
        else
        {
            setState(debugstate.ds_normal);
        }
    }

    public void postDebugMsg(string msg)
    {
        if (dbgUI != null)
        {
            UITextList tl = dbgUI.GetComponentInChildren<UITextList>();
            if (tl != null)
            {
                tl.Add(msg);
            }
        }
    }
}


public class finger
{
    public int pos;
    public fingerstate state;
    public Vector2 downPos;
    public Vector2 upPos;
    public Vector2 movePos;

    /// <summary>
    /// The state is always stored, and only the position field that matches it is updated; any
    /// other state leaves all three positions unchanged.
    /// </summary>
    public void setState(fingerstate s, Vector2 pos)
    {
        this.state = s;
        if(state == fingerstate.fs_press)
        {
            this.downPos = pos;
        }
        else if(state == fingerstate.fs_up)
        {
            this.upPos = pos;
        }
        else  if(state == fingerstate.fs_move)
        {
            this.movePos = pos;
        }
    }
}
