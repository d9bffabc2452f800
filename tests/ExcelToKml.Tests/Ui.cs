using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelToKml.Tests
{
    /// <summary>Runs test code on an STA thread; answers its dialogs; opens tables and menus of the main window.</summary>
    public static class Ui
    {
        /// <summary>
        /// The program reads its data files (图标, model, 原始数据.mdb) from Application.StartupPath, which in a
        /// test is the test runner's folder: they are copied there from the test output once.
        /// </summary>
        static void InstallProgramFiles()
        {
            string from = AppDomain.CurrentDomain.BaseDirectory, to = Application.StartupPath;
            if (System.IO.Path.GetFullPath(from).TrimEnd('/') == System.IO.Path.GetFullPath(to).TrimEnd('/')) return;
            foreach (string file in System.IO.Directory.GetFiles(from, "*", System.IO.SearchOption.AllDirectories))
            {
                string rel = file.Substring(from.TrimEnd('/').Length + 1);
                if (!(rel.StartsWith("图标") || rel.StartsWith("model") || rel == "原始数据.mdb")) continue;
                string target = System.IO.Path.Combine(to, rel);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                System.IO.File.Copy(file, target, true);
            }
        }

        public static void Run(Action body)
        {
            InstallProgramFiles();
            Exception error = null;
            var t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw new Exception("UI thread failed", error);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == name && m.GetParameters().Length == args.Length)
                    return m.Invoke(o, args);
            throw new MissingMethodException(name);
        }

        /// <summary>Runs click with the next showing of the dialog answered (see DialogAnswerer); gives back how many showings were answered.</summary>
        public static int Answer(CommonDialog dialog, object answer, Action click)
        {
            using (var answerer = new DialogAnswerer(dialog, answer))
            {
                click();
                return answerer.Answered;
            }
        }

        /// <summary>Calls a handler of the form (sender null) with its save dialog saveFileDialog1 answered by path.</summary>
        public static void CallSaving(Form form, string handler, string path)
        {
            Answer(Field<SaveFileDialog>(form, "saveFileDialog1"), path, () => Call(form, handler, null, EventArgs.Empty));
        }

        /// <summary>Opens a table as 打开XLS (button2_Click) does, its file dialog answered with the path.</summary>
        public static void OpenTable(Form1 form, string table)
        {
            Answer(Field<OpenFileDialog>(form, "openFileDialog1"), table, () => form.button2_Click(form.button2, EventArgs.Empty));
        }

        /// <summary>
        /// Loads an .xls into the main window as button2_Click does once openXlsUseNPOI's dialog has given
        /// the path: textBox4 shows it, NPOIExcelHelper.Import reads it, an empty row is added, the table is
        /// bound and initializeSettingFromDataGridView run.
        /// </summary>
        public static void LoadTable(Form1 form, string xls)
        {
            Field<TextBox>(form, "textBox4").Text = xls;
            DataTable table = 读取EXCEL.NPOIExcelHelper.Import(xls);
            table.Rows.Add(table.NewRow());
            form.dataGridView1.DataSource = table;
            form.initializeSettingFromDataGridView(form.dataGridView1);
        }

        /// <summary>An item of a top-level menu of the form's menu strip, both found by their text.</summary>
        public static ToolStripItem Menu(Form form, string top, string item)
        {
            var menu = (ToolStripMenuItem)form.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == top);
            return menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item);
        }

        /// <summary>Selects an icon in the open icon picker 图标配制.</summary>
        public static void PickIcon(string icon)
        {
            var picker = Application.OpenForms.OfType<KMLPOINTDIALOG.图标配制>().Single();
            picker.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => i.Text == icon).Selected = true;
        }
    }

    /// <summary>
    /// Answers the next showing of a dialog as a user does: a file dialog with the path typed and Open/Save
    /// pressed (null: Cancel), a folder dialog with the path and OK, a colour dialog with the Color and OK.
    /// Under Mono a dialog shows a form held in its field "form".
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        /// <summary>How many showings were answered: 0 or 1.</summary>
        public int Answered { get; private set; }

        public DialogAnswerer(CommonDialog dialog, object answer)
        {
            timer.Tick += delegate
            {
                var form = (Form)typeof(CommonDialog).GetField("form", Private).GetValue(dialog);
                if (form == null || !form.Visible) return;
                timer.Stop();
                Answered++;
                Press(dialog, answer);
            };
            timer.Start();
        }

        /// <summary>Answers the dialog, which shows now.</summary>
        internal static void Press(CommonDialog dialog, object answer)
        {
            if (dialog is FileDialog)
            {
                if (answer != null) Member<ComboBox>(dialog, typeof(FileDialog), "fileNameComboBox").Text = (string)answer;
                Member<Button>(dialog, typeof(FileDialog), answer == null ? "cancelButton" : "openSaveButton").PerformClick();
            }
            else if (dialog is ColorDialog colour)
            {
                colour.Color = (Color)answer;
                Member<Button>(dialog, typeof(ColorDialog), "okButton").PerformClick();
            }
            else
            {
                ((FolderBrowserDialog)dialog).SelectedPath = (string)answer;
                Member<Button>(dialog, typeof(FolderBrowserDialog), "okButton").PerformClick();
            }
        }

        static T Member<T>(CommonDialog dialog, Type type, string field)
        {
            return (T)type.GetField(field, Private).GetValue(dialog);
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }

    /// <summary>
    /// Closes every message box that opens while it lives, with the given answer, and keeps their texts;
    /// closes the About window 关于 too, keeping its texts. The answers are taken in order: a DialogResult
    /// answers the next message box with a choice, a path the next file or folder dialog (null cancels it).
    /// Under Mono a message box or a dialog is a form listed in Application.OpenForms.
    /// </summary>
    public sealed class MessageBoxAnswerer : IDisposable
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        public MessageBoxAnswerer(params object[] answers)
        {
            var left = new Queue<object>(answers);
            timer.Tick += delegate
            {
                answered.RemoveWhere(f => !f.Visible);
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (!f.Visible || answered.Contains(f)) continue;
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Texts.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
                        bool choice = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", Private).GetValue(f) != MessageBoxButtons.OK;
                        f.DialogResult = choice && left.Count > 0 ? (DialogResult)left.Dequeue() : Answer;
                    }
                    else if (f.GetType().Name == "DialogForm" && left.Count > 0)
                    {
                        DialogAnswerer.Press((CommonDialog)f.GetType().GetField("owner", Private).GetValue(f), left.Dequeue());
                    }
                    else if (f is KML处理专家.关于)
                    {
                        Texts.Add(f.Text + "\n" + string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.Close();
                    }
                    else continue;
                    answered.Add(f);
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }

    static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
