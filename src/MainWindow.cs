/*
 * A form that picks a mode, fills a tree from a folder or from chosen mbox files on a background
 * thread, and sets flags for stopping and two import options. modeUpDown_ValueChanged copies the
 * mode into a field, then LoadModeTexts reads that field to choose the label texts. StartFill
 * writes the shared fields strSourceDirectory, srcFileTree and stopMigration before it starts
 * FillTree.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NReco.PdfGenerator;

namespace EvolutionMailMigrator
{
    public partial class MainWindow : Form
	{
		/// <summary>
		/// Holds modeUpDown.Value as an int. It is written in modeUpDown_ValueChanged and read by
		/// LoadModeTexts.
		/// </summary>
		private int c9573d08d341b6c588a26d04b21fd1052;

		public MainWindow()
		{
			InitializeComponent();
			// Runs once after InitializeComponent so the labels show the texts for the starting
			// mode rather than the designer's text.
			modeUpDown_ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the texts of the mode chosen in modeUpDown. A text that the mode leaves unchanged
		/// keeps what the label showed.
		/// </summary>
		private void modeUpDown_ValueChanged(object sender, EventArgs e)
		{
			// The cast drops the fraction, so 2.7 becomes 2. This must come before LoadModeTexts,
			// which reads the field.
			c9573d08d341b6c588a26d04b21fd1052 = (int)modeUpDown.Value;
			// The current texts go in by ref, so any text the mode does not set comes back as it
			// was.
			string text1 = modeLabel1.Text, text2 = modeLabel2.Text, text3 = modeLabel3.Text, text4 = modeLabel4.Text, text5 = modeLabel5.Text;
			LoadModeTexts(ref text1, ref text2, ref text3, ref text4, ref text5);
			modeLabel1.Text = text1;
			modeLabel2.Text = text2;
			modeLabel3.Text = text3;
			modeLabel4.Text = text4;
			modeLabel5.Text = text5;
		}

		private void scanButton_Click(object sender, EventArgs e)
		{
			StartFill(false);
		}

		private void openMboxButton_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog leaves the tree and the buttons untouched.
			if (openMBOXFileDialog1.ShowDialog() == DialogResult.OK)
			{
				StartFill(true);
			}
		}

		/// <summary>
		/// Starts FillTree on a background thread, from the folder in textBox1 or from the chosen
		/// mbox files. TreeFillCompleted enables the two buttons again.
		/// </summary>
		internal void StartFill(bool fromMboxFiles)
		{
			// These fields are set before the thread starts so FillTree sees them. Resetting
			// stopMigration keeps an earlier stop from ending the new run.
			strSourceDirectory = textBox1.Text;
			srcFileTree = fromMboxFiles;
			stopMigration = false;
			treeView1.Nodes.Clear();
			// With both buttons disabled, a second fill cannot start while one is running.
			scanButton.Enabled = false;
			openMboxButton.Enabled = false;
			new Thread(FillTree) { IsBackground = true }.Start();
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			// This only sets the flag and does not wait for the fill to end.
			stopMigration = true;
		}

		private void splitByFolderCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			splitImportByFolder = splitByFolderCheckBox.Checked;
		}

		private void buildFullTreeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			mboxBuildFullTree = buildFullTreeCheckBox.Checked;
		}

		private void LoadModeTexts(ref string text1, ref string text2, ref string text3, ref string text4, ref string text5)
		{
			// Only mode 0 sets text5. Modes 1 to 6 set four texts, and any other value sets none.
			// For example, going from 0 to 3 leaves modeLabel5 showing the mode 0 text.
			if (c9573d08d341b6c588a26d04b21fd1052 != 0)
			{
				if (c9573d08d341b6c588a26d04b21fd1052 == 1)
				{
					text1 = StringTable.Get(29407);
					text2 = StringTable.Get(29444);
					text3 = StringTable.Get(29481);
					text4 = StringTable.Get(29508);
				}
				else if (c9573d08d341b6c588a26d04b21fd1052 == 2)
				{
					text1 = StringTable.Get(29529);
					text2 = StringTable.Get(29564);
					text3 = StringTable.Get(29587);
					text4 = StringTable.Get(29610);
				}
				else if (c9573d08d341b6c588a26d04b21fd1052 == 3)
				{
					text1 = StringTable.Get(29627);
					text2 = StringTable.Get(29668);
					text3 = StringTable.Get(29705);
					text4 = StringTable.Get(29740);
				}
				else if (c9573d08d341b6c588a26d04b21fd1052 == 4)
				{
					text1 = StringTable.Get(29757);
					text2 = StringTable.Get(29780);
					text3 = StringTable.Get(29793);
					text4 = StringTable.Get(29806);
				}
				else if (c9573d08d341b6c588a26d04b21fd1052 == 5)
				{
					text1 = StringTable.Get(29819);
					text2 = StringTable.Get(29856);
					text3 = StringTable.Get(29871);
					text4 = StringTable.Get(29884);
				}
				else if (c9573d08d341b6c588a26d04b21fd1052 == 6)
				{
					text1 = StringTable.Get(29895);
					text2 = StringTable.Get(29910);
					text3 = StringTable.Get(29941);
					text4 = StringTable.Get(29972);
				}
			}
			else
			{
				text1 = StringTable.Get(29278);
				text2 = StringTable.Get(29313);
				text3 = StringTable.Get(29334);
				text4 = StringTable.Get(29357);
				text5 = StringTable.Get(29376);
			}
		}
	}
}
