/*
 * Builds the source tree in treeView1 from either a mail folder or a set of chosen mail files.
 * FillTree adds a machine node and a source node. It then either walks the folder with FillNodes,
 * which recurses once per subfolder and labels folders with the number of files in their maildir
 * cur, new and tmp parts, or adds one node per chosen file that IsFormatSupported accepts. Nodes
 * are added only through AddNode, run on the UI thread via Invoke; the caller then reads the new
 * node from the shared addedNode field and usually stores a path in its Tag. The fields
 * splitImportByFolder, mboxBuildFullTree and stopMigration change how the tree is built, and
 * TreeFillCompleted ends a fill by expanding the tree and enabling the fill buttons.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Collections.Generic;
using System.Windows.Forms;


using Aspose.Email.Mapi;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

using ChilkatMsg = Chilkat.EmailBundle;
using OutlookMessageFormat = Aspose.Email.Outlook.MessageImporter.OutlookMessageFormat;
using OutlookDistributionList = Aspose.Email.Outlook.DistributionList;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;

using OutlookMessage = Aspose.Email.Outlook.MapiMessage;
using System.Windows.Forms.VisualStyles;
using LotusNotesNETCOM = Domino;

namespace EvolutionMailMigrator
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Walks the direct subfolders of strSourcePath and adds one tree node per mail folder
        /// under RootNode, recursing into each new node. Any exception is swallowed, so an
        /// unreadable folder is left out of the tree and the scan does not stop. Nodes are found
        /// again on Name, which holds the "name N items" label, so the "ALL" node and the parts of
        /// a hierarchical name are matched by prefix.
        /// </summary>
        private void FillNodes(string strSourcePath, TreeNode RootNode)
        {
            // An exception outside the per-folder try below, such as a null RootNode at the Level
            // test, ends the loop for every remaining subfolder, not just the current one.
            try
            {
                string dir = string.Empty;
                // Only direct subfolders are listed here; deeper ones are reached by the recursive
                // calls, and files lying directly in strSourcePath get no node of their own.
                string[] dirs = Directory.GetDirectories(strSourcePath, "*", SearchOption.TopDirectoryOnly);
                // Mono joins paths with '/': the code below reads them in the backslash form.
                dirs = Array.ConvertAll(dirs, p => p.Replace(Path.DirectorySeparatorChar, '\\'));
                foreach (string d in dirs)
                {
                    // dir starts as the subfolder path. The maildir-part branch points it at
                    // strSourcePath, but that branch always ends with continue, so later steps see
                    // the subfolder again.
                    dir = d;
                    string filename = string.Empty;
                    try
                    {
                        // filename is the last path segment, e.g. "C:\mail\Inbox" gives "Inbox"; a
                        // path without a backslash leaves it empty.
                        int ind = dir.LastIndexOf('\\');
                        if (ind != -1)
                        {
                            filename = dir.Substring(ind + 1);
                        }
                    }
                    catch
                    {
                    }

                    // allNodeLevel marks the level at which cur, new and tmp are taken as the
                    // maildir parts of strSourcePath and summed into an "ALL" node; at other
                    // levels those parts are hidden.
                    bool allNodeLevel = false;
                    // Levels follow FillTree: the machine node is 0 and the source node 1, so a
                    // call with Level 1 lists the top folders and a call with Level 2 lists the
                    // subfolders of one top folder.
                    if (splitImportByFolder == true)
                    {
                        // A "backup" folder that is the only subfolder of a top folder is walked
                        // through. Its children are added straight under RootNode, which keeps
                        // Level 2, so the rules for that level still hold inside it. Case is
                        // ignored, so "Backup" counts too.
                        if (RootNode.Level == 2 && string.Compare(filename, "backup", true) == 0)
                        {
                            if (dirs.Length == 1)
                            {
                                FillNodes(dir, RootNode);
                                continue;
                            }
                        }
                        // An "mbox" folder, at any level and in any case, is never shown itself.
                        // Its subfolders are added under RootNode, where the name match further
                        // down merges them with folders of the same label.
                        if (string.Compare(filename, "mbox", true) == 0)
                        {
                            FillNodes(dir, RootNode);
                            continue;
                        }

                        // With the split setting, only the subfolders of a top folder are read as
                        // its maildir parts; cur, new and tmp found deeper are skipped.
                        if (RootNode.Level == 2)
                            allNodeLevel = true;
                    }
                    else
                    {
                        // This is an exact ordinal string match. FillTree first passes
                        // textBox1.Text, so the top call is at this level only when that text
                        // equals strSourceDirectory; recursive calls pass subfolder paths.
                        if (strSourceDirectory == strSourcePath)
                        {
                            allNodeLevel = true;
                        }
                    }
                    if (allNodeLevel == true)
                    {
                        // The subfolder is a maildir part (cur, new or tmp), so strSourcePath
                        // itself holds mail. It is shown as one "ALL N items" node, and the loop
                        // moves on without recursing into the part. Only the folder's own name is
                        // tested, so a folder named e.g. "current" is listed as a folder.
                        if (filename == "cur" ||
                            filename == "new" ||
                            filename == "tmp")
                        {
                            // dir is pointed at the parent so the counts below read the parent's
                            // cur, new and tmp.
                            dir = strSourcePath;

                            // count mails in base folder
                            int count = 0;
                            // An exception while listing cur, new or tmp ends all counting and
                            // keeps the sum reached so far, while a failing subfolder in steps 4
                            // to 6 is only skipped.
                            try
                            {
                                List<string> items = new List<string>();
                                string[] subitems = Directory.GetFiles(strSourcePath, "*", SearchOption.TopDirectoryOnly);
                                // Steps 1 to 3 add the files directly in cur, new and tmp, and
                                // steps 4 to 6 add the files one folder deeper in each; step 0
                                // adds nothing. E.g. cur with 10 files and one subfolder of 2,
                                // plus new with 3, gives 15.
                                for (int cc = 0; cc < 7; cc++)
                                {
                                    if (cc == 0) { }
                                    else if (cc == 1)
                                    {
                                        if (Directory.Exists(dir + @"\cur"))
                                        {
                                            subitems = Directory.GetFiles(dir + @"\cur",
                                                "*", SearchOption.TopDirectoryOnly);
                                            count += subitems.Length;
                                        }
                                    }
                                    else if (cc == 2)
                                    {
                                        if (Directory.Exists(dir + @"\new"))
                                        {
                                            subitems = Directory.GetFiles(dir + @"\new",
                                                "*", SearchOption.TopDirectoryOnly);
                                            count += subitems.Length;
                                        }
                                    }
                                    else if (cc == 3)
                                    {
                                        if (Directory.Exists(dir + @"\tmp"))
                                        {
                                            subitems = Directory.GetFiles(dir + @"\tmp",
                                                "*", SearchOption.TopDirectoryOnly);
                                            count += subitems.Length;
                                        }
                                    }
                                    else if (cc == 4)
                                    {
                                        if (Directory.Exists(dir + @"\cur"))
                                        {
                                            foreach (var dir2 in Directory.GetDirectories(dir + @"\cur",
                                                "*", SearchOption.TopDirectoryOnly))
                                            {
                                                try
                                                {
                                                    subitems = Directory.GetFiles(dir2,
                                                        "*", SearchOption.TopDirectoryOnly);
                                                    count += subitems.Length;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (cc == 5)
                                    {
                                        if (Directory.Exists(dir + @"\new"))
                                        {
                                            foreach (var dir2 in Directory.GetDirectories(dir + @"\new",
                                                "*", SearchOption.TopDirectoryOnly))
                                            {
                                                try
                                                {
                                                    subitems = Directory.GetFiles(dir2,
                                                        "*", SearchOption.TopDirectoryOnly);
                                                    count += subitems.Length;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (cc == 6)
                                    {
                                        if (Directory.Exists(dir + @"\tmp"))
                                        {
                                            foreach (var dir2 in Directory.GetDirectories(dir + @"\tmp",
                                                "*", SearchOption.TopDirectoryOnly))
                                            {
                                                try
                                                {
                                                    subitems = Directory.GetFiles(dir2,
                                                        "*", SearchOption.TopDirectoryOnly);
                                                    count += subitems.Length;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                            dir = strSourcePath + @"\";
                            // The label has two spaces after "ALL", e.g. "ALL  15 items", and the
                            // search below relies on that.
                            string allName = "ALL " + " " + count + " items";

                            string searchAll = "ALL " + " ";
                            bool foundAll = false;
                            // The "ALL" node is matched by its name up to the count, because the
                            // count is part of the name. A folder's label has one space after the
                            // folder name, so a folder named e.g. "All Mail" is not taken. Since
                            // cur, new and tmp all land here, the first of them creates the node
                            // and the later ones only refresh its Tag. The count is not recomputed.
                            for (int kk = 0; kk < RootNode.Nodes.Count; kk++)
                            {
                                string key = RootNode.Nodes[kk].Name;
                                if (key.IndexOf(searchAll, 0, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    foundAll = true;
                                    RootNode.Nodes[kk].Tag = dir + @"\";
                                    break;
                                }
                            }

                            if (foundAll == false)
                            {
                                // Invoke runs AddNode on the UI thread and waits for it. The new node
                                // is then read back from this.addedNode, so that read must stay
                                // right after the call.
                                treeView1.Invoke(new Add(AddNode), RootNode, allName, 2, 2);
                                this.addedNode.Tag = dir + @"\";
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // Below the ALL level, maildir parts are neither listed nor walked; their
                        // mail is counted in the parent folder's label instead.
                        if (filename == "cur" ||
                        filename == "new" ||
                        filename == "tmp")
                        {
                            continue;
                        }
                    }

                    // stopMigration is checked only here and in the file scan below, so a stop
                    // takes effect between subfolders, and folders already added stay in the tree.
                    if (stopMigration)
                        break;

                    string fname = string.Empty;
                    int separator = dir.LastIndexOf('\\');
                    if (separator != -1)
                    {
                        fname = dir.Substring(separator + 1);
                    }

                    try
                    {
                        // Listing every file below dir with AllDirectories throws if any folder
                        // under it can't be read. The catch below then leaves this folder and all
                        // its subfolders out of the tree.
                        string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                        bool foundOne = false;
                        // The scan stops at the first file that IsFormatSupported accepts; a file
                        // that can't be read counts as unsupported.
                        for (int i = 0; i < files.Length; i++)
                        {
                            if (stopMigration)
                                break;
                            string f = files[i];
                            bool supported = false;
                            try
                            {
                                supported = IsFormatSupported(f);
                            }
                            catch
                            {
                            }
                            if (supported == true)
                            {
                                foundOne = true;
                                break;
                            }
                        }
                        // With the split setting, top folders (RootNode Level 1) run only step 0,
                        // which adds nothing. Their count stays 0, and further down their label is
                        // the bare name.
                        int loopCount = 7;
                        if (splitImportByFolder == true && RootNode.Level == 1)
                            loopCount = 1;
                        int count = 0;
                        try
                        {
                            // These are the same seven steps as the ALL count, now on dir's own
                            // cur, new and tmp, so a folder's label counts its own mail there and
                            // one folder deeper.
                            for (int cc = 0; cc < loopCount; cc++)
                            {
                                if (cc == 0) { }
                                else if (cc == 1)
                                {
                                    if (Directory.Exists(dir + @"\cur"))
                                    {
                                        files = Directory.GetFiles(dir + @"\cur",
                                            "*", SearchOption.TopDirectoryOnly);
                                        count += files.Length;
                                    }
                                }
                                else if (cc == 2)
                                {
                                    if (Directory.Exists(dir + @"\new"))
                                    {
                                        files = Directory.GetFiles(dir + @"\new",
                                            "*", SearchOption.TopDirectoryOnly);
                                        count += files.Length;
                                    }
                                }
                                else if (cc == 3)
                                {
                                    if (Directory.Exists(dir + @"\tmp"))
                                    {
                                        files = Directory.GetFiles(dir + @"\tmp",
                                            "*", SearchOption.TopDirectoryOnly);
                                        count += files.Length;
                                    }
                                }
                                else if (cc == 4)
                                {
                                    if (Directory.Exists(dir + @"\cur"))
                                    {
                                        foreach (var dir2 in Directory.GetDirectories(dir + @"\cur",
                                            "*", SearchOption.TopDirectoryOnly))
                                        {
                                            try
                                            {
                                                files = Directory.GetFiles(dir2,
                                                    "*", SearchOption.TopDirectoryOnly);
                                                count += files.Length;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                else if (cc == 5)
                                {
                                    if (Directory.Exists(dir + @"\new"))
                                    {
                                        foreach (var dir2 in Directory.GetDirectories(dir + @"\new",
                                            "*", SearchOption.TopDirectoryOnly))
                                        {
                                            try
                                            {
                                                files = Directory.GetFiles(dir2,
                                                    "*", SearchOption.TopDirectoryOnly);
                                                count += files.Length;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                else if (cc == 6)
                                {
                                    if (Directory.Exists(dir + @"\tmp"))
                                    {
                                        foreach (var dir2 in Directory.GetDirectories(dir + @"\tmp",
                                            "*", SearchOption.TopDirectoryOnly))
                                        {
                                            try
                                            {
                                                files = Directory.GetFiles(dir2,
                                                    "*", SearchOption.TopDirectoryOnly);
                                                count += files.Length;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // The label doubles as the node's Name, since AddNode uses the text as
                        // key; e.g. fname "Inbox" with count 42 gives "Inbox 42 items".
                        string folderName = fname + " " + count + " items";

                        if (splitImportByFolder == true && RootNode.Level == 1)
                            folderName = fname;
                        // Replace drops every dot, not just the first: ".Work.Projects 5 items"
                        // becomes "WorkProjects 5 items".
                        if (folderName.IndexOf('.') == 0)
                        {
                            // Evolution folder names that begin with '.' lose their dots
                            folderName = folderName.Replace(".", "");
                        }

                        TreeNode folderNode = null;
                        string fullname = folderName;
                        // Create hierarchical structure
                        int pos = fullname.IndexOf('\\');
                        if (pos != -1)
                        {
                            TreeNode node = RootNode;
                            while (pos != -1)
                            {
                                pos = fullname.IndexOf('\\');
                                if (pos != -1)
                                {
                                    string dirName = fullname.Substring(0, pos);
                                    fullname = fullname.Remove(0, pos + 1);

                                    bool foundPart = false;
                                    for (int kk = 0; kk < RootNode.Nodes.Count; kk++)
                                    {
                                        string key = RootNode.Nodes[kk].Name;
                                        if (key.IndexOf(dirName, 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            foundPart = true;
                                            node = RootNode.Nodes[kk];
                                            break;
                                        }
                                    }

                                    if (foundPart == false && node != RootNode)
                                    {
                                        for (int kk = 0; kk < node.Nodes.Count; kk++)
                                        {
                                            string key = node.Nodes[kk].Name;
                                            if (key.IndexOf(dirName, 0, StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                foundPart = true;
                                                node = node.Nodes[kk];
                                                break;
                                            }
                                        }
                                    }

                                    if (foundPart == false)
                                    {
                                        treeView1.Invoke(new Add(AddNode), node, dirName, 2, 2);
                                        TreeNode partNode = this.addedNode;
                                        // Part nodes get an empty Tag, as they are made from a
                                        // piece of the name rather than from a folder path.
                                        partNode.Tag = string.Empty;
                                        folderName = folderName.Replace(dirName + @"\", "");
                                        node = partNode;
                                    }
                                }
                                else
                                {
                                    if (RootNode.Nodes.ContainsKey(fullname) == false)
                                    {
                                        treeView1.Invoke(new Add(AddNode), node, fullname, 2, 2);
                                        folderNode = this.addedNode;
                                        folderNode.Tag = dir + @"\";
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A node with the same label, in any case, is reused, so folders of one
                            // name met again through an "mbox" folder merge into one node.
                            bool foundFolder = false;
                            for (int kk = 0; kk < RootNode.Nodes.Count; kk++)
                            {
                                string key = RootNode.Nodes[kk].Name;
                                if (string.Equals(key, folderName, StringComparison.OrdinalIgnoreCase))
                                {
                                    foundFolder = true;
                                    folderNode = RootNode.Nodes[kk];
                                    break;
                                }
                            }
                            if (foundFolder == false)
                            {
                                treeView1.Invoke(new Add(AddNode), RootNode, folderName, 2, 2);
                                folderNode = this.addedNode;
                                folderNode.Tag = dir + @"\";
                            }
                        }
                        // Recursion happens whether the node was new or reused. If folderNode was
                        // never set, the recursive call gets null, and the exception this raises is
                        // swallowed there.
                        FillNodes(dir, folderNode);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        #region FillTree
        /// <summary>
        /// Builds the tree by adding to the nodes already in treeView1; nothing here clears them.
        /// Every change goes through Invoke, so this can run on a worker thread. Any exception ends
        /// the fill silently, and TreeFillCompleted then does not run.
        /// </summary>
        public void FillTree()
        {
            try
            {
                TreeNode rootNode;

                // srcFileTree false means a scan of the source folder; true means the files chosen
                // in openMBOXFileDialog1.
                if (srcFileTree == false)
                {
                    treeView1.Invoke(new Add(AddNode), null, Environment.MachineName, 0, 0);
                    rootNode = this.addedNode;

                    string sourceLabel = string.Empty;

                    try
                    {
                        // The count in the source label covers only files directly in the folder
                        // whose first line IsFormatSupported accepts; e.g. three mbox files and a
                        // plain text file give strSourceDirectory + " 3 items".
                        string[] files = Directory.GetFiles(strSourceDirectory, "*", SearchOption.TopDirectoryOnly);
                        int cnt = 0;
                        for (int i = 0; i < files.Length; i++)
                        {
                            string file = files[i];
                            bool supported = false;
                            try
                            {
                                supported = IsFormatSupported(file);
                            }
                            catch
                            {
                            }
                            if (supported == true)
                            {
                                cnt++;
                            }
                        }

                        sourceLabel = strSourceDirectory + " " + cnt + " items";
                    }
                    catch
                    {
                        // If the folder can't be listed, the label is the bare path, and the scan
                        // below still runs.
                        sourceLabel = strSourceDirectory;
                    }

                    treeView1.Invoke(new Add(AddNode), rootNode, sourceLabel, 2, 2);

                    rootNode = this.addedNode;
                    rootNode.Tag = strSourceDirectory;

                    // FillNodes walks textBox1.Text, while the label and Tag use
                    // strSourceDirectory; the ALL-level test in FillNodes compares the two.
                    FillNodes(textBox1.Text, rootNode);
                    TreeFillCompleted();
                }
                else
                {
                    // In file mode the tree has two levels under the machine node: the folder of
                    // the first file, and one node per accepted file with image 23 and the file
                    // path in Tag.
                    string[] fileNames = openMBOXFileDialog1.FileNames;
                    // As in FillNodes, Mono's '/'-joined paths are read in the backslash form.
                    fileNames = Array.ConvertAll(fileNames, p => p.Replace(Path.DirectorySeparatorChar, '\\'));
                    int mcount = fileNames.Length;
                    if (fileNames.Length > 0)
                    {
                        // strSourceDirectory is overwritten with the first file's folder, and
                        // every accepted file is shown under that one node.
                        int ind = fileNames[0].LastIndexOf('\\');
                        if (ind != -1)
                        {
                            strSourceDirectory = fileNames[0].Substring(0, ind);

                            treeView1.Invoke(new Add(AddNode), null, Environment.MachineName, 0, 0);
                            TreeNode machineNode = this.addedNode;
                            treeView1.Invoke(new Add(AddNode), machineNode, strSourceDirectory, 2, 2);
                            rootNode = this.addedNode;
                            rootNode.Tag = strSourceDirectory;

                            // Files past the first 25 are left out only with mboxBuildFullTree;
                            // e.g. of 40 chosen files at most 25 get nodes, while without the
                            // setting all 40 are checked.
                            if (mboxBuildFullTree == true && mcount > 25)
                            {
                                mcount = 25; // build only upto 25 files
                            }

                            for (int kk = 0; kk < mcount; kk++)
                            {
                                string mbox = fileNames[kk];

                                string mboxName = string.Empty;
                                int ii = mbox.LastIndexOf('\\');
                                if (ii != -1)
                                {
                                    mboxName = mbox.Substring(ii + 1);
                                }
                                // The ".mbox" ending is stripped only from names longer than it,
                                // so a file named just ".mbox" keeps its name. The test is
                                // case-sensitive, so ".MBOX" stays, and Replace removes every
                                // ".mbox", so "Inbox.mbox" gives "Inbox" and "a.mbox.mbox" gives
                                // "a".
                                if (mboxName.Length > 5)
                                {
                                    string endstr = mboxName.Substring(mboxName.Length - 5, 5);
                                    if (endstr == ".mbox") mboxName = mboxName.Replace(".mbox", "");
                                }

                                bool supported = false;
                                try
                                {
                                    supported = IsFormatSupported(mbox);
                                }
                                catch
                                {
                                }
                                // Files that can't be read or whose first line fails the test get
                                // no node, but still count toward the 25.
                                if (supported == true)
                                {
                                    treeView1.Invoke(new Add(AddNode), rootNode, mboxName, 23, 23);
                                    this.addedNode.Tag = mbox;
                                }
                            }
                        }

                        // This runs even when the first path has no backslash and no node was
                        // added, and it sets the dialog's FileName to the path in its backslash
                        // form. TreeFillCompleted runs only when at least one file was chosen.
                        openMBOXFileDialog1.FileName = fileNames[0];
                        this.fileNameStarBook1 = openMBOXFileDialog1.FileName;
                        TreeFillCompleted();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// AddNode sets this on the UI thread and the worker reads it right after each Invoke
        /// returns; each call overwrites it, so it holds only the newest node.
        /// </summary>
        private TreeNode addedNode;
        internal string strSourceDirectory;
        private string fileNameStarBook1;
        /// <summary>
        /// srcFileTree picks the fill mode, and splitImportByFolder and mboxBuildFullTree change
        /// how the tree is built. stopMigration ends a folder scan early, but the file mode does
        /// not read it.
        /// </summary>
        internal bool srcFileTree, splitImportByFolder, mboxBuildFullTree, stopMigration;

        /// <summary>
        /// Add matches AddNode's signature, so it can be handed to Invoke with the four arguments
        /// in the same order.
        /// </summary>
        delegate void Add(TreeNode parent, string text, int imageIndex, int selectedImageIndex);

        /// <summary>
        /// Adds a node named and labelled text under parent, or at the top of the tree when parent
        /// is null, and leaves it in addedNode for the caller to read.
        /// </summary>
        private void AddNode(TreeNode parent, string text, int imageIndex, int selectedImageIndex)
        {
            // A null parent adds at the top of treeView1, as FillTree does for the machine node.
            TreeNodeCollection nodes = parent == null ? treeView1.Nodes : parent.Nodes;
            // The text is used as both key and label, so Name equals the visible text, count
            // included, and the Name lookups in FillNodes compare against it.
            this.addedNode = nodes.Add(text, text, imageIndex, selectedImageIndex);
        }

        /// <summary>
        /// Whether the file is mail that this program reads: its first line begins with "From "
        /// (an mbox) or is a header field (one message). Throws when the file can't be read.
        /// </summary>
        internal bool IsFormatSupported(string path)
        {
            string line;
            // Only the first line is read, and the reader is closed before the checks. A missing
            // or locked file throws here to the caller.
            using (StreamReader reader = new StreamReader(path))
            {
                line = reader.ReadLine();
            }
            // An empty file has no line and is rejected.
            if (line == null)
                return false;
            // The match is ordinal and case-sensitive, so a line beginning "from " is not taken as
            // an mbox start.
            if (line.StartsWith("From ", StringComparison.Ordinal))
                return true;
            // Otherwise the first line must look like "Name: value", with a non-empty name before
            // the first colon made only of printable ASCII and no space. E.g. "Subject: hi"
            // passes, "Hello world: x" fails on the space, and ": x" fails on the empty name.
            int colon = line.IndexOf(':');
            if (colon <= 0)
                return false;
            for (int i = 0; i < colon; i++)
            {
                if (line[i] <= ' ' || line[i] > '~')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Called on the worker thread when the tree is filled: on the UI thread it expands the
        /// tree and enables again the buttons that start a fill.
        /// </summary>
        private void TreeFillCompleted()
        {
            // Invoke waits until the UI thread has run the block, so the buttons are enabled by
            // the time this returns; ExpandAll opens every node at every level.
            treeView1.Invoke(new MethodInvoker(delegate
            {
                treeView1.ExpandAll();
                scanButton.Enabled = true;
                openMboxButton.Enabled = true;
            }));
        }
    }
}
