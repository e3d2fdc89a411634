/// <summary>
/// 资源路径
/// </summary>
public class ResPath
{
    /// <summary>
    /// 公共包资源前缀
    /// </summary>
    public static string Res_Common = "ui://Res_Common/";
}
