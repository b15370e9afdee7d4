/// <summary>
/// ut_tb is the TB platform.
/// </summary>
public enum users_type
{
    ut_bx,
    ut_tb,
}

public class platformSys
{
    private static platformSys _ins = null;
    public static platformSys Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new platformSys();
            }
            return _ins;
        }
    }

    /// <summary>
    /// This is ut_bx unless Program.Main finds "tb" among its args; is_develop follows "dev" the
    /// same way.
    /// </summary>
    public users_type cur_users = users_type.ut_bx;
    public bool is_develop = false;
}
