/// <summary>
/// dotaClient.Update maps Began to fs_press, Ended or Canceled to fs_up, and every other phase to
/// fs_move.
/// </summary>
public enum fingerstate
{
    fs_up,
    fs_press,
    fs_move,
}
