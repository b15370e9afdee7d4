/*
 * Lazily created singleton holding three platform_ strings, which stay null until something
 * assigns them; init_device_info has an empty body.
 */
using UnityEngine;
public class clientDeviceInfo
{
    private static clientDeviceInfo _ins = null;
    public static clientDeviceInfo Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new clientDeviceInfo();
            }
            return _ins;
        }
    }

    public void init_device_info()
    {
    }

    public string platform_nickName;
    public string platform_email;
    public string platform_zhuce_time;

}
