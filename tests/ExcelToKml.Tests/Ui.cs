using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelToKml.Tests
{
    /// <summary>Runs test code on an STA thread and answers the message boxes it raises.</summary>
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
    }

    /// <summary>
    /// Closes every message box that opens while it lives, with the given answer, and keeps their texts.
    /// Under Mono a message box is a form listed in Application.OpenForms.
    /// </summary>
    public sealed class MessageBoxAnswerer : IDisposable
    {
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        public MessageBoxAnswerer()
        {
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.DialogResult = Answer;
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
