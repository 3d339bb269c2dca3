namespace EvolutionMailMigrator
{
    partial class MainWindow
    {
        internal System.Windows.Forms.TreeView treeView1;
        internal System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.OpenFileDialog openMBOXFileDialog1;

        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.openMBOXFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Size = new System.Drawing.Size(360, 20);
            //
            // treeView1
            //
            this.treeView1.Location = new System.Drawing.Point(12, 70);
            this.treeView1.Size = new System.Drawing.Size(360, 380);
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
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
