/// <summary>
/// ds_normal is 0 and ds_debug is 1, in declaration order.
/// </summary>
public enum debugstate
{
    ds_normal,
    ds_debug,
}
