using System;
using System.Linq;

namespace ぶちまける
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class ぶちまける : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerNonUserCode]
        public ぶちまける()
        {
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ぶちまける_DragEnter);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ぶちまける_FormClosed);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ぶちまける_DragDrop);
            this.Load += new System.EventHandler(this.ぶちまける_Load);
            undos = new System.Collections.Generic.List<System.Collections.Generic.List<Undo>>();
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ぶちまける));
            TextBox1 = new System.Windows.Forms.TextBox();
            Button1 = new System.Windows.Forms.Button();
            Label1 = new System.Windows.Forms.Label();
            TextBox2 = new System.Windows.Forms.TextBox();
            ComboBox1 = new System.Windows.Forms.ComboBox();
            CheckBox1 = new System.Windows.Forms.CheckBox();
            CheckBox2 = new System.Windows.Forms.CheckBox();
            Label2 = new System.Windows.Forms.Label();
            Button2 = new System.Windows.Forms.Button();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            Label3 = new System.Windows.Forms.Label();
            RadioButton1 = new System.Windows.Forms.RadioButton();
            RadioButton2 = new System.Windows.Forms.RadioButton();
            Label4 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // TextBox1
            // 
            TextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            TextBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            TextBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            TextBox1.Location = new System.Drawing.Point(62, 12);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new System.Drawing.Size(169, 19);
            TextBox1.TabIndex = 0;
            // 
            // Button1
            // 
            Button1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            Button1.Location = new System.Drawing.Point(237, 10);
            Button1.Name = "Button1";
            Button1.Size = new System.Drawing.Size(75, 23);
            Button1.TabIndex = 1;
            Button1.Text = "ぶちまける";
            Button1.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            Label1.AutoSize = true;
            Label1.Location = new System.Drawing.Point(12, 103);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(106, 12);
            Label1.TabIndex = 2;
            Label1.Text = "同名が存在する場合";
            // 
            // TextBox2
            // 
            TextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            TextBox2.Location = new System.Drawing.Point(124, 100);
            TextBox2.Name = "TextBox2";
            TextBox2.Size = new System.Drawing.Size(73, 19);
            TextBox2.TabIndex = 3;
            TextBox2.Text = "I";
            // 
            // ComboBox1
            // 
            ComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            ComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBox1.FormattingEnabled = true;
            ComboBox1.Items.AddRange(new object[] {
            "を後ろに付ける",
            "を前に付ける"});
            ComboBox1.Location = new System.Drawing.Point(203, 100);
            ComboBox1.Name = "ComboBox1";
            ComboBox1.Size = new System.Drawing.Size(109, 20);
            ComboBox1.TabIndex = 4;
            // 
            // CheckBox1
            // 
            CheckBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            CheckBox1.AutoSize = true;
            CheckBox1.Checked = true;
            CheckBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            CheckBox1.Location = new System.Drawing.Point(14, 122);
            CheckBox1.Name = "CheckBox1";
            CheckBox1.Size = new System.Drawing.Size(154, 16);
            CheckBox1.TabIndex = 5;
            CheckBox1.Text = "空になったディレクトリを削除";
            CheckBox1.UseVisualStyleBackColor = true;
            // 
            // CheckBox2
            // 
            CheckBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            CheckBox2.AutoSize = true;
            CheckBox2.Location = new System.Drawing.Point(169, 122);
            CheckBox2.Name = "CheckBox2";
            CheckBox2.Size = new System.Drawing.Size(143, 16);
            CheckBox2.TabIndex = 6;
            CheckBox2.Text = "すべての中身をぶちまける";
            CheckBox2.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            Label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            Label2.Location = new System.Drawing.Point(130, 34);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(65, 42);
            Label2.TabIndex = 7;
            Label2.Text = "Drop Here !";
            Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Button2
            // 
            Button2.AccessibleDescription = "";
            Button2.AccessibleName = "";
            Button2.Enabled = false;
            Button2.Location = new System.Drawing.Point(12, 10);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(44, 23);
            Button2.TabIndex = 8;
            Button2.Text = "戻す";
            Button2.UseVisualStyleBackColor = true;
            // 
            // Label3
            // 
            Label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            Label3.Location = new System.Drawing.Point(14, 79);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(298, 18);
            Label3.TabIndex = 9;
            Label3.Text = "Info";
            Label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RadioButton1
            // 
            RadioButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            RadioButton1.AutoSize = true;
            RadioButton1.Location = new System.Drawing.Point(230, 144);
            RadioButton1.Name = "RadioButton1";
            RadioButton1.Size = new System.Drawing.Size(37, 16);
            RadioButton1.TabIndex = 10;
            RadioButton1.TabStop = true;
            RadioButton1.Text = "On";
            RadioButton1.UseVisualStyleBackColor = true;
            // 
            // RadioButton2
            // 
            RadioButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            RadioButton2.AutoSize = true;
            RadioButton2.Location = new System.Drawing.Point(273, 144);
            RadioButton2.Name = "RadioButton2";
            RadioButton2.Size = new System.Drawing.Size(39, 16);
            RadioButton2.TabIndex = 11;
            RadioButton2.TabStop = true;
            RadioButton2.Text = "Off";
            RadioButton2.UseVisualStyleBackColor = true;
            // 
            // Label4
            // 
            Label4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            Label4.AutoSize = true;
            Label4.Location = new System.Drawing.Point(48, 146);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(176, 12);
            Label4.TabIndex = 12;
            Label4.Text = "右クリックに関連付け(終了時反映)：";
            // 
            // ぶちまける
            // 
            AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 174);
            this.Controls.Add(Label4);
            this.Controls.Add(RadioButton2);
            this.Controls.Add(RadioButton1);
            this.Controls.Add(Button2);
            this.Controls.Add(CheckBox2);
            this.Controls.Add(CheckBox1);
            this.Controls.Add(ComboBox1);
            this.Controls.Add(TextBox2);
            this.Controls.Add(Label1);
            this.Controls.Add(Button1);
            this.Controls.Add(TextBox1);
            this.Controls.Add(Label2);
            this.Controls.Add(Label3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(340, 185);
            this.Name = "ぶちまける";
            this.Text = "ぶちまける.exe ver1.00";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal virtual System.Windows.Forms.TextBox TextBox1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.Button Button1
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _Button1;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = new System.EventHandler(Button1_Click);
                if (_Button1 != null)
                {
                    _Button1.Click -= handler;
                }

                _Button1 = value;
                if (_Button1 != null)
                {
                    _Button1.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.Label Label1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.TextBox TextBox2 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.ComboBox ComboBox1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.CheckBox CheckBox1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.CheckBox CheckBox2 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.Label Label2 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.Button Button2
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _Button2;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = new System.EventHandler(Button2_Click);
                if (_Button2 != null)
                {
                    _Button2.Click -= handler;
                }

                _Button2 = value;
                if (_Button2 != null)
                {
                    _Button2.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolTip ToolTip1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.Label Label3 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.RadioButton RadioButton1 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.RadioButton RadioButton2 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }
        internal virtual System.Windows.Forms.Label Label4 { [System.Diagnostics.DebuggerNonUserCode] get; [System.Diagnostics.DebuggerNonUserCode] [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] set; }

        private void ぶちまける_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] array = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, true);
            foreach (string pass in array)
            {
                undos.Add(new System.Collections.Generic.List<Undo>());
                Enabled = false;
                Open(pass);
                Enabled = true;
            }
        }

        private void ぶちまける_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.All;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            if (System.IO.Directory.Exists(TextBox1.Text))
            {
                undos.Add(new System.Collections.Generic.List<Undo>());
                Enabled = false;
                Open(TextBox1.Text);
                Enabled = true;
            }
        }

        private void Open(string pass)
        {
            var dic = new System.IO.DirectoryInfo(pass);
            string affix = "";
            string req = TextBox2.Text.Replace("#DIR#", dic.Name);
            try
            {
                string fpath = dic.Parent.FullName;
                foreach (var ndic in dic.GetDirectories())
                {
                    if (CheckBox2.Checked)
                    {
                        Open(ndic.FullName);
                    }
                    else if (ComboBox1.SelectedIndex == 1)
                    {
                        while (req != "" && System.IO.Directory.Exists(fpath + @"\" + affix + ndic.Name))
                            affix += req;
                        var undo = new Undo();
                        undo.pass = ndic.FullName;
                        undo.newPass = fpath + @"\" + affix + ndic.Name;
                        undo.parent = dic.FullName;
                        undo.type = false;
                        System.IO.Directory.Move(ndic.FullName, fpath + @"\" + affix + ndic.Name);
                        undos.Last().Add(undo);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        while (req != "" && System.IO.Directory.Exists(fpath + @"\" + ndic.Name + affix))
                            affix += req;
                        var undo = new Undo();
                        undo.pass = ndic.FullName;
                        undo.newPass = fpath + @"\" + ndic.Name + affix;
                        undo.parent = dic.FullName;
                        undo.type = false;
                        System.IO.Directory.Move(ndic.FullName, fpath + @"\" + ndic.Name + affix);
                        undos.Last().Add(undo);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    affix = "";
                }

                foreach (var file in dic.GetFiles())
                {
                    if (ComboBox1.SelectedIndex == 1)
                    {
                        while (req != "" && System.IO.File.Exists(fpath + @"\" + affix + file.Name))
                            affix += req;
                        var undo = new Undo();
                        undo.pass = file.FullName;
                        undo.newPass = fpath + @"\" + affix + file.Name;
                        undo.parent = dic.FullName;
                        undo.type = true;
                        System.IO.File.Move(file.FullName, fpath + @"\" + affix + file.Name);
                        undos.Last().Add(undo);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
                    {
                        while (req != "" && System.IO.File.Exists(fpath + @"\" + System.IO.Path.GetFileNameWithoutExtension(file.Name) + affix + file.Extension))
                            affix += req;
                        var undo = new Undo();
                        undo.pass = file.FullName;
                        undo.newPass = fpath + @"\" + System.IO.Path.GetFileNameWithoutExtension(file.Name) + affix + file.Extension;
                        undo.parent = dic.FullName;
                        undo.type = true;
                        System.IO.File.Move(file.FullName, fpath + @"\" + System.IO.Path.GetFileNameWithoutExtension(file.Name) + affix + file.Extension);
                        undos.Last().Add(undo);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    affix = "";
                }

                if (CheckBox1.Checked)
                {
                    var undo = new Undo();
                    undo.pass = dic.FullName;
                    undo.newPass = "";
                    undo.parent = dic.Parent.FullName;
                    undo.type = false;
                    undos.Last().Add(undo);
                    System.IO.Directory.Delete(dic.FullName);
                }

                Label3.Text = dic.Name + "をぶちまけました。";
                ToolTip1.SetToolTip(Button2, undos.Last().Last().parent + "を復元。");
                Button2.Enabled = true;
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox(ex.Message);
            }
        }

        private void ぶちまける_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            string rname = "ぶちまける";
            try
            {
                if (RadioButton1.Checked)
                {
                    string value = "\"" + System.Windows.Forms.Application.ExecutablePath + "\" %1";
                    var reg = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"Directory\shell\" + rname + @"\command");
                    reg.SetValue("", value);
                    reg.Close();
                }
                else if (RadioButton2.Checked)
                {
                    Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"Directory\shell\" + rname, false);
                }
            }
            catch (Exception)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("レジストリ書き込みに失敗しました。" + "\r\n" + "管理者として実行してみてください。");
            }
        }

        private void ぶちまける_Load(object sender, System.EventArgs e)
        {
            ComboBox1.SelectedIndex = 1;
            foreach (string pass in System.Environment.GetCommandLineArgs().Skip(1))
            {
                if (System.IO.Directory.Exists(pass))
                {
                    Microsoft.VisualBasic.MsgBoxResult msgres = Microsoft.VisualBasic.Interaction.MsgBox(pass + "をぶちまけます。よろしいですか。", Microsoft.VisualBasic.MsgBoxStyle.YesNo);
                    if (msgres == Microsoft.VisualBasic.MsgBoxResult.Yes)
                    {
                        undos.Add(new System.Collections.Generic.List<Undo>());
                        Enabled = false;
                        Open(pass);
                        Enabled = true;
                    }
                }
            }
        }

        private void Button2_Click(object sender, System.EventArgs e)
        {
            if (undos.Count > 0)
            {
                Enabled = false;
                try
                {
                    while (undos.Last().Count != 0)
                    {
                        var undo = undos.Last().Last();
                        if (undo.type)
                        {
                            System.IO.File.Move(undo.newPass, undo.pass);
                        }
                        else
                        {
                            if (undo.newPass == "")
                            {
                                System.IO.Directory.CreateDirectory(undo.pass);
                            }
                            else
                            {
                                System.IO.Directory.Move(undo.newPass, undo.pass);
                            }
                        }

                        Label3.Text = new System.IO.DirectoryInfo(undo.pass).Name + "を復元。";
                        undo = null;
                        undos.Last().RemoveAt(undos.Last().Count - 1);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    undos.RemoveAt(undos.Count - 1);
                    if (undos.Count == 0)
                    {
                        Button2.Enabled = false;
                    }
                    else
                    {
                        ToolTip1.SetToolTip(Button2, undos.Last().Last().parent + "を復元。");
                    }
                }
                catch (Exception ex)
                {
                    Microsoft.VisualBasic.Interaction.MsgBox(ex.Message);
                }

                Enabled = true;
            }
        }

        private System.Windows.Forms.Button _Button1;
        private System.Windows.Forms.Button _Button2;
        private System.Collections.Generic.List<System.Collections.Generic.List<Undo>> undos;
    }
}
