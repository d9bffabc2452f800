namespace EXCEL转KML高级模式通用版本改版
{
    partial class Form1
    {

    }
}
