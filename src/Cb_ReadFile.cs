/// <summary>
/// Receives a file's whole text; configVerifyMgr.on_push_list has this shape.
/// </summary>
public delegate void Cb_ReadFile(string text);
