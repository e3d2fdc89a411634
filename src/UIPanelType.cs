/// <summary>
/// 面板类型
/// </summary>
public enum UIPanelType
{
    /// <summary>
    /// These values key UIManager.UIPanelDict, which ToOtherPanel reads.
    /// </summary>
    OneTimePanel,
    MainPanel,
    SetPanel,
    ShopPanel,
    UpnumPanel,
    GameLink,
    GameFirePanel,
    GameFuHuoPanel,
    GameOverPanel,
}
