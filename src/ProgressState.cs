/// <summary>
/// 游戏进度，options per level
/// </summary>
public enum ProgressState
{
    /// <summary>
    /// Starts at 1, matching the 1/2/3 codes documented on LogGameAnalyticGameProgress.
    /// </summary>
    start = 1,
    complete = 2,
    fail = 3
}
