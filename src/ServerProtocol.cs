/// <summary>
/// Event names sent with CommonFunction.SendUserJsonToServer.
/// </summary>
public static class ServerProtocol
{
    public const string Gt_EndPlay = "gt_end_play";
}
