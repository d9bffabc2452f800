/*
 * Extracts a ZIP archive into a freshly emptied directory, skipping any entry whose resolved path
 * would land outside that directory, and removes blank and case-insensitive duplicate strings from
 * a list. unzip builds a normalized base path and passes it with each entry name to
 * IsEntryInsideDir before extracting. DedupStringList keeps the first-seen trimmed form of each
 * value, in order.
 */
namespace EXCEL转KML高级模式通用版本改版
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// 解压ZIP文件
        /// </summary>
        /// <param name="zipfilepath"></param>
        /// <param name="savedir"></param>
        public void unzip(string zipfilepath,string savedir)
        {
            //如果目录已经存在则删除
            if (Directory.Exists(savedir))
            {
                // An existing target directory is removed recursively, so everything previously in
                // it is lost before extraction starts.
                DirectoryInfo _zhiding_dir = new DirectoryInfo(savedir);
                _zhiding_dir.Delete(true);
            }
            // An empty savedir resolves to the current directory.
            string _baseDir = Path.GetFullPath(string.IsNullOrEmpty(savedir) ? "." : savedir);
            // The trailing separator keeps the prefix test from matching a sibling, e.g. base
            // "C:\out\" does not match "C:\out2\a.txt".
            if (!_baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                _baseDir += Path.DirectorySeparatorChar;
            }
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipfilepath))
            {
                foreach (Ionic.Zip.ZipEntry e in zip)
                {
                    //只解压位于目标目录内的条目
                    if (!IsEntryInsideDir(_baseDir, e.FileName))
                    {
                        continue;
                    }
                    // Entries are extracted relative to savedir, while the check above used the
                    // resolved _baseDir.
                    e.Extract(savedir);
                }
            }
        }

        private static bool IsEntryInsideDir(string baseDir, string entryName)
        {
            if (string.IsNullOrEmpty(entryName))
            {
                return false;
            }
            // GetFullPath collapses ".." segments, so "../x.txt" resolves above baseDir and fails
            // the test below.
            string _target = Path.GetFullPath(Path.Combine(baseDir, entryName.Replace('/', Path.DirectorySeparatorChar)));
            // The second clause accepts an entry that resolves to baseDir itself, such as "./".
            return _target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)
                || string.Equals(_target + Path.DirectorySeparatorChar, baseDir, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 对字符串数组中的所有唯一值大小写不敏感
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static ArrayList DedupStringList(ArrayList list)  
        {
            //如果为空则返回空数据
            if (list == null)
            {
                // A null input yields an empty list rather than null.
                return new ArrayList(0);
            }
            //定义输出结果
            ArrayList _arylist = new ArrayList();
            //保障值集合
            Dictionary<string, string> m_values = new Dictionary<string, string>();

            #region 小写化并分离出东西来
            //小写化所有数据
            foreach (string value_loopVariable in list)
            {
                string value = value_loopVariable;
                if (string.IsNullOrEmpty(value.Trim()))
                {
                    continue;
                }
                // Output holds the first-seen trimmed form of each value, in first-seen order,
                // e.g. " A ", "a", "B" gives "A", "B".
                string _loweredCaseValue = value.Trim().ToLower();
                // The dictionary serves only as a set of lowercased keys, and its values are
                // unused.
                if (!m_values.ContainsKey(_loweredCaseValue))
                {
                    m_values.Add(_loweredCaseValue, string.Empty);
                    _arylist.Add(value.Trim());
                }
            }
            // Shrinks capacity to the number of kept values.
            _arylist.TrimToSize ();
            return _arylist;
            #endregion
        }
    }
}
