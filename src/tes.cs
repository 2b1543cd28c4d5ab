/// <summary>
/// Play settings read by the trackable handlers and OnClick. Nothing here sets them: they keep their
/// defaults until the host's code does.
/// </summary>
public class tes
{
    public static int PlayerNum;
    public static bool IsLock;
}
