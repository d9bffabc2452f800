using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;

namespace KMLPOINTDIALOG
{
    /// <summary>
    /// Icon picker over Application.StartupPath/图标/: each sub-folder is a set of icons. The main
    /// window sets formatest (to change its normal icon) or formatest1 (its highlight icon) and
    /// disables that button; choosing an icon puts it on the button, with the icon's full path in
    /// the image's Tag, and closing the window enables the button again.
    /// </summary>
    public class 图标配制 : Form
    {
        public Form1 formatest;
        public Form1 formatest1;

        private ComboBox setComboBox;
        private ListView iconListView;
        private ImageList iconImageList;

        public 图标配制()
        {
            this.setComboBox = new ComboBox();
            this.iconListView = new ListView();
            this.iconImageList = new ImageList();

            this.setComboBox.Dock = DockStyle.Top;
            this.setComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.setComboBox.SelectedIndexChanged += new EventHandler(this.setComboBox_SelectedIndexChanged);

            this.iconImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.iconImageList.ImageSize = new Size(32, 32);

            this.iconListView.Dock = DockStyle.Fill;
            this.iconListView.LargeImageList = this.iconImageList;
            this.iconListView.MultiSelect = false;
            this.iconListView.SelectedIndexChanged += new EventHandler(this.iconListView_SelectedIndexChanged);

            this.Controls.Add(this.iconListView);
            this.Controls.Add(this.setComboBox);
            this.ClientSize = new Size(420, 360);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.图标配制_FormClosed);

            string[] sets = Directory.GetDirectories(Path.Combine(Application.StartupPath, "图标"));
            Array.Sort(sets, StringComparer.Ordinal);
            foreach (string set in sets)
            {
                this.setComboBox.Items.Add(Path.GetFileName(set));
            }
            if (this.setComboBox.Items.Count > 0)
            {
                this.setComboBox.SelectedIndex = 0;
            }
        }

        // Shows the icons of the chosen set.
        private void setComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.iconListView.Items.Clear();
            this.iconImageList.Images.Clear();
            string folder = Path.Combine(Application.StartupPath, "图标", this.setComboBox.Text);
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext != ".png" && ext != ".jpg" && ext != ".jpeg" && ext != ".gif" && ext != ".bmp")
                {
                    continue;
                }
                // A scaled copy, so that the file is not held open by the list.
                using (Image image = Image.FromFile(file))
                {
                    this.iconImageList.Images.Add(new Bitmap(image, this.iconImageList.ImageSize));
                }
                ListViewItem item = new ListViewItem(Path.GetFileName(file), this.iconImageList.Images.Count - 1);
                item.Tag = Path.Combine(Application.StartupPath, "图标", this.setComboBox.Text, Path.GetFileName(file));
                this.iconListView.Items.Add(item);
            }
        }

        // The chosen icon goes onto the owner's button, and the window closes.
        private void iconListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.iconListView.SelectedItems.Count == 0)
            {
                return;
            }
            string path = (string)this.iconListView.SelectedItems[0].Tag;
            if (this.formatest != null)
            {
                this.formatest.NormalIcon.BackgroundImage = Image.FromFile(path);
                this.formatest.NormalIcon.BackgroundImage.Tag = path;
            }
            if (this.formatest1 != null)
            {
                this.formatest1.HiglightIcon.BackgroundImage = Image.FromFile(path);
                this.formatest1.HiglightIcon.BackgroundImage.Tag = path;
            }
            this.Close();
        }

        private void 图标配制_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.formatest != null)
            {
                this.formatest.NormalIcon.Enabled = true;
            }
            if (this.formatest1 != null)
            {
                this.formatest1.HiglightIcon.Enabled = true;
            }
        }
    }
}
