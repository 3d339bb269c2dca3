namespace EvolutionMailMigrator
{
    partial class MainWindow
    {
        internal System.Windows.Forms.TreeView treeView1;
        internal System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.OpenFileDialog openMBOXFileDialog1;
        internal System.Windows.Forms.Button scanButton;
        internal System.Windows.Forms.Button openMboxButton;
        internal System.Windows.Forms.Button stopButton;
        internal System.Windows.Forms.CheckBox splitByFolderCheckBox;
        internal System.Windows.Forms.CheckBox buildFullTreeCheckBox;
        internal System.Windows.Forms.NumericUpDown modeUpDown;
        internal System.Windows.Forms.Label modeLabel1;
        internal System.Windows.Forms.Label modeLabel2;
        internal System.Windows.Forms.Label modeLabel3;
        internal System.Windows.Forms.Label modeLabel4;
        internal System.Windows.Forms.Label modeLabel5;

        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.openMBOXFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.scanButton = new System.Windows.Forms.Button();
            this.openMboxButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.splitByFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.buildFullTreeCheckBox = new System.Windows.Forms.CheckBox();
            this.modeUpDown = new System.Windows.Forms.NumericUpDown();
            this.modeLabel1 = new System.Windows.Forms.Label();
            this.modeLabel2 = new System.Windows.Forms.Label();
            this.modeLabel3 = new System.Windows.Forms.Label();
            this.modeLabel4 = new System.Windows.Forms.Label();
            this.modeLabel5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Size = new System.Drawing.Size(360, 20);
            //
            // scanButton
            //
            this.scanButton.Location = new System.Drawing.Point(384, 10);
            this.scanButton.Size = new System.Drawing.Size(75, 23);
            this.scanButton.Text = "Scan";
            this.scanButton.Click += new System.EventHandler(this.scanButton_Click);
            //
            // openMboxButton
            //
            this.openMboxButton.Location = new System.Drawing.Point(465, 10);
            this.openMboxButton.Size = new System.Drawing.Size(75, 23);
            this.openMboxButton.Text = "mbox...";
            this.openMboxButton.Click += new System.EventHandler(this.openMboxButton_Click);
            //
            // stopButton
            //
            this.stopButton.Location = new System.Drawing.Point(546, 10);
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            //
            // splitByFolderCheckBox
            //
            this.splitByFolderCheckBox.Location = new System.Drawing.Point(12, 40);
            this.splitByFolderCheckBox.Size = new System.Drawing.Size(170, 24);
            this.splitByFolderCheckBox.Text = "Split by folder";
            this.splitByFolderCheckBox.CheckedChanged += new System.EventHandler(this.splitByFolderCheckBox_CheckedChanged);
            //
            // buildFullTreeCheckBox
            //
            this.buildFullTreeCheckBox.Location = new System.Drawing.Point(190, 40);
            this.buildFullTreeCheckBox.Size = new System.Drawing.Size(182, 24);
            this.buildFullTreeCheckBox.Text = "mbox: first 25 files";
            this.buildFullTreeCheckBox.CheckedChanged += new System.EventHandler(this.buildFullTreeCheckBox_CheckedChanged);
            //
            // treeView1
            //
            this.treeView1.Location = new System.Drawing.Point(12, 70);
            this.treeView1.Size = new System.Drawing.Size(360, 380);
            //
            // modeUpDown
            //
            this.modeUpDown.Location = new System.Drawing.Point(384, 70);
            this.modeUpDown.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.modeUpDown.Size = new System.Drawing.Size(60, 20);
            this.modeUpDown.ValueChanged += new System.EventHandler(this.modeUpDown_ValueChanged);
            //
            // modeLabel1 to modeLabel5
            //
            this.modeLabel1.Location = new System.Drawing.Point(384, 100);
            this.modeLabel1.Size = new System.Drawing.Size(240, 20);
            this.modeLabel2.Location = new System.Drawing.Point(384, 125);
            this.modeLabel2.Size = new System.Drawing.Size(240, 20);
            this.modeLabel3.Location = new System.Drawing.Point(384, 150);
            this.modeLabel3.Size = new System.Drawing.Size(240, 20);
            this.modeLabel4.Location = new System.Drawing.Point(384, 175);
            this.modeLabel4.Size = new System.Drawing.Size(240, 20);
            this.modeLabel5.Location = new System.Drawing.Point(384, 200);
            this.modeLabel5.Size = new System.Drawing.Size(240, 20);
            //
            // openMBOXFileDialog1
            //
            this.openMBOXFileDialog1.Multiselect = true;
            //
            // MainWindow
            //
            this.ClientSize = new System.Drawing.Size(640, 462);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.scanButton);
            this.Controls.Add(this.openMboxButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.splitByFolderCheckBox);
            this.Controls.Add(this.buildFullTreeCheckBox);
            this.Controls.Add(this.modeUpDown);
            this.Controls.Add(this.modeLabel1);
            this.Controls.Add(this.modeLabel2);
            this.Controls.Add(this.modeLabel3);
            this.Controls.Add(this.modeLabel4);
            this.Controls.Add(this.modeLabel5);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
