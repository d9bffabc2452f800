// Stand-in for the registration window photo2kml.Form2 (outside code): registers nothing, it
// only says that this copy is not registered. The main window's menu 软件注册 opens it as Form2
// of the main window's namespace, so that name is the same window.
using System;
using System.Windows.Forms;

namespace photo2kml
{
    public class Form2 : Form
    {
        public Form2()
        {
            Label label1 = new Label();
            Button okButton = new Button();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(20, 20);
            label1.Text = "此副本未注册。";
            okButton.Location = new System.Drawing.Point(20, 50);
            okButton.Text = "确定";
            okButton.DialogResult = DialogResult.OK;
            this.Controls.Add(label1);
            this.Controls.Add(okButton);
            this.AcceptButton = okButton;
            this.ClientSize = new System.Drawing.Size(260, 90);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "软件注册";
        }
    }
}

namespace EXCEL转KML高级模式通用版本改版
{
    public class Form2 : photo2kml.Form2
    {
    }
}
