/// <summary>
/// 礼包类型
/// </summary>
public enum LiBaoType { 
    /// <summary>
    /// The values are explicit, starting at 1, so no type equals 0.
    /// </summary>
    LIBAO1 = 1,
    LIBAO2 = 2,
}
