/*
 * Starts the main window once while a process named EXCEL runs, reading the registry start counter
 * first. The Shown handler checks the trial state, the single start message, the raised counter
 * and the menu bar, then opens the conversion window from 工具 and closes the main window, after
 * which that process must have ended.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;
using Microsoft.Win32;
using Xunit;

namespace ExcelToKml.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsInTrialStateAndOpensTheKmlWindow()
        {
            string excel = TestFiles.TempFile("start-", "EXCEL");
            // Copying sleep under the name EXCEL gives a process by that name that lives 60
            // seconds unless something ends it.
            File.Copy("/bin/sleep", excel);
            Process excelProcess = Process.Start(excel, "60");
            Ui.Run(() =>
            {
                const string counter = "HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen";
                // Registry.GetValue gives null when the key is missing and the default 0 when only
                // the value cs is missing; both cases feed the expected message and count below.
                object starts = Registry.GetValue(counter, "cs", 0);
                using (var boxes = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    form.Shown += delegate
                    {
                        // Form1_Load ran unregistered: the trial keeps the point job and locks the others.
                        Assert.False(Ui.Field<bool>(form, "isreg"));
                        Assert.True(Ui.Field<Button>(form, "button3").Enabled);
                        Assert.False(Ui.Field<Button>(form, "button4").Enabled);
                        Assert.False(Ui.Field<Button>(form, "button18").Enabled);
                        Assert.False(Ui.Field<Button>(form, "CreatModelButton").Enabled);
                        Assert.NotNull(form.NormalIcon.BackgroundImage.Tag);
                        // Each start is told and counted in the registry.
                        Assert.Equal(starts == null ? "欢迎使用本软件！" : "您已经使用了" + starts + "次！", boxes.Texts.Single());
                        // Worked case: with cs at 4 before the start, the box reads 您已经使用了4次！ and
                        // the value then holds 5.
                        Assert.Equal((int)(starts ?? 0) + 1, (int)Registry.GetValue(counter, "cs", 0));
                        Assert.Equal(new[] { "文件", "生成", "设置", "批量生成", "查看", "工具", "帮助" },
                            form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

                        ToolStripMenuItem tools = (ToolStripMenuItem)form.MainMenuStrip.Items[5];
                        tools.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "kml\\excel相互转换").PerformClick();
                        Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is KML处理专家.EXCEL和KML相互转换);
                        form.Close();
                    };
                    Application.Run(form);
                }
            });
            Assert.True(excelProcess.WaitForExit(3000), "Form1_FormClosed closes the EXCEL processes");
        }
    }
}
