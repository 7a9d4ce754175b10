/// <summary>
/// Tags.
/// </summary>
public static class Tags
{
    /// <summary>
    /// Strings compared against GameObject tags in trigger checks.
    /// </summary>
    public const string holdAll = "HoldAll";
    public const string player = "Player";
    public const string room = "Room";
    public const string noteInspectObject = "NoteInspectObject";

    /// <summary>
    /// Layer indices; the tutorial swaps objects between defaultLayer and ioLayer.
    /// </summary>
    public const int defaultLayer = 0;
    public const int ioLayer = 8;
    public const int nrioLayer = 11;
}
