namespace KML处理专家
{
    /// <summary>
    /// KML窗口“关于我们”菜单打开的关于窗口（以对话框方式），内容同关于
    /// </summary>
    public class 关于2 : 关于
    {
    }
}
