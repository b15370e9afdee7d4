/// <summary>
/// 账号信息
/// </summary>
public class userInfo
{
    public enum accType
    {
        ct_unknow,
        ct_email,
        ct_guest,
    }

    /// <summary>
    /// ct_unknow is the value before any account type is set.
    /// </summary>
    public accType userAccType = accType.ct_unknow;
    public string email;
    public string password;
    public string strAccount;
}
