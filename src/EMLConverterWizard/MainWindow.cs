/*
 * Part of the main form: it seeds the folder tree with a placeholder root, gathers the file paths
 * the user has checked in that tree, accepts a single dropped folder as the new source, and
 * prepares a timestamped scratch folder when the window first appears. The machineNode field is
 * built here and handed to AddRootNode on the UI thread; tempFolder is set on show, before the
 * tree fill starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;

using Aspose.Pdf;
using System.Reflection;
using Syncfusion.Licensing;

using Syncfusion.Pdf;


namespace EMLConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        void InitializeTree()
        {
            machineNode = new TreeNode(Environment.MachineName, 0, 0);
            TreeNode subNode;
            subNode = new TreeNode(pathTextBox.Text, 2, 2);
            subNode.Tag = pathTextBox.Text;
            subNode.Text = pathTextBox.Text;
            // The placeholder child is the only child until the tree is filled.
            subNode.Nodes.Add("Searching and collecting data...");
            machineNode.Nodes.Add(subNode);
            // Invoke runs AddRootNode on the form's UI thread and waits for it, so the fully built
            // machineNode is attached from there.
            this.Invoke(new System.Windows.Forms.MethodInvoker(AddRootNode));
        }
        /// <summary>
        /// Recursive walk: a checked node whose Tag path is not a directory adds that path. For
        /// example, a checked folder holding a checked file yields only the file. Nodes with a null
        /// Tag or a path that cannot be read throw inside the try and are skipped. A null
        /// collection gives an empty list.
        /// </summary>
        List<string> CollectCheckedFiles(TreeNodeCollection ctlnodes)
        {
            List<string> documents = new List<string>();
            if (ctlnodes != null)
            {
                foreach (TreeNode node in ctlnodes)
                {
                    if (node.Checked == true)
                    {
                        try
                        {
                            string path = node.Tag.ToString();
                            if (path != null)
                            {
                                FileAttributes attr = File.GetAttributes(path);
                                if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                                {
                                    documents.Add(path);
                                }
                            }
                        }
                        catch { }
                    }
                    // Children are searched even when their parent is unchecked, so checked files
                    // under an unchecked folder are still found.
                    documents.AddRange(CollectCheckedFiles(node.Nodes));
                }
            }
            return documents;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void OnLoad(object sender, EventArgs e)
        {
        }
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            string[] folders = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Exactly one dropped item is accepted; dropping two or more shows the error and
            // changes nothing.
            if (folders.Length != 1)
            {
                MessageBox.Show(this, Resources.Messages.error_only_one_folder);
            }
            else
            {
                PDFBuddyWizard.Properties.Settings.Default.last_used_directory = folders[0].Trim();
                // Mono's Binding does not follow the setting, so the source box reads it again;
                // its TextChanged makes the folder the source.
                pathTextBox.DataBindings["Text"].ReadValue();
                fileSelected = false;
            }
        }
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only file-drop data gets the Copy effect, so other drag data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        private void OnMainWindowShown(object sender, EventArgs e)
        {
            // Set temp folder for work to be done.
            tempFolder = System.IO.Path.GetTempPath();
            try
            {
                DateTime dt = DateTime.Now;
                // The format yields 14 digits: month, day, four-digit year and 24-hour time down
                // to the second.
                string ts = dt.ToString("MMddyyyyHHmmss");
                tempFolder = tempFolder + "\\" + "tempdata" + "\\" + ts;
                try
                {
                    if (!Directory.Exists(tempFolder))
                    {
                        Directory.CreateDirectory(tempFolder);
                    }
                    else
                    {
                        // A folder with the same timestamp is deleted and recreated so work starts
                        // empty; failures here are ignored and tempFolder keeps the built path.
                        Directory.Delete(tempFolder, true);
                        Directory.CreateDirectory(tempFolder);
                    }
                }
                catch { }
                // The trailing separator lets file names be appended directly.
                tempFolder = tempFolder + "\\";
            }
            catch { }
            StartTreeFill();
            RegisterLicenses();

        }
    }
}
