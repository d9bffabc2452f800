namespace KML处理专家
{
    /// <summary>
    /// 主窗口只创建它，不调用任何成员
    /// </summary>
    public class AutoSizeFormClass
    {
    }
}
