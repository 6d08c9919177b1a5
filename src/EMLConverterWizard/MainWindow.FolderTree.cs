/*
 * Builds the source tree for MainWindow and handles its launch, browse and option controls.
 * StartTreeFill clears the tree, shows the busy controls and starts fillTreeWorker. FillTree then
 * either scans pathTextBox's folder through ScanDirectory or lists the files picked in
 * sourceFileDialog. Nodes are created only in AddNode via folderTree.Invoke, and each caller reads
 * the new node from the shared lastAddedNode field right after that call. AskToContinue sets the
 * shared stopRequested flag, which ends the scan loops early, and RefreshTreeView clears it again.
 */
using Resources;
using EMLConverterWizard;
using FolderSelect;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EMLConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// WaitForExit blocks this UI-thread handler until the helper at the path from
		/// GetString(11104) quits, so the reload and the output-folder step run only afterwards and
		/// see whatever it changed. A missing file does nothing, and any exception, including a
		/// failed start, is swallowed and skips both steps.
		/// </summary>
		private void LaunchHelperClick(object sender, EventArgs e)
		{
			try
			{
				if (File.Exists(StringTable.GetString(11104)))
				{
					Process process = System.Diagnostics.Process.Start(StringTable.GetString(11104), launchArguments);
					process.WaitForExit();
					ReloadTree();
					CreateDefaultOutputFolder();
				}
			}
			catch
			{
			}
		}

		private void OpenHelpClick(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringTable.GetString(1184)));
		}

		private void OpenSampleClick(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringTable.GetString(11129)));
		}
		private void OpenWebsiteClick(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringTable.GetString(11248)));
		}

		/// <summary>
		/// Any result but Cancel sets fileSelected, so the next FillTree lists the chosen files
		/// instead of scanning a folder. This handler only puts the first file's folder into
		/// pathTextBox (C:\mail\a.eml gives C:\mail) and starts no fill.
		/// </summary>
		private void BrowseSourceClick(object sender, EventArgs e)
		{
			try
			{
				DialogResult s = sourceFileDialog.ShowDialog();

				if (s != DialogResult.Cancel)
				{
					fileSelected = true;
					string[] files = sourceFileDialog.FileNames;
					string firstFile = null;

					if (files.Length > 0)
					{
						int pos = files[0].LastIndexOf(Path.DirectorySeparatorChar);
						if (pos != -1)
						{
							firstFile = files[0].Substring(0, pos);
							pathTextBox.Text = firstFile;
						}
					}
				}
			}
			catch
			{
				busyGroupBox.Visible = false;
			}
		}

		/// <summary>
		/// Must run on the UI thread, hence every caller's folderTree.Invoke. In an empty tree the
		/// node goes to the top level and treeNodes is ignored, which is what lets callers pass
		/// null for the machine-name root; otherwise treeNodes must be non-null. The new node is
		/// stored in lastAddedNode for the caller.
		/// </summary>
		public void AddNode(TreeNode treeNodes, string strSource, int iImage, int yImage)
		{
			busyLabel.Text = strSource + StringTable.GetString(11367);

			if (folderTree.Nodes.Count == 0)
			{
				lastAddedNode = folderTree.Nodes.Add(strSource, strSource, iImage, yImage);
				folderTree.SelectedNode = folderTree.Nodes[0];
				folderTree.Focus();
			}
			else
			{
				lastAddedNode = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
			}
			folderTree.ExpandAll();
		}

		/// <summary>
		/// Adds one leaf per matching file directly in folderpath, tagged with its full path. It
		/// then adds one node per subdirectory holding a matching file at any depth and recurses
		/// into it; subdirectories with no match are left out. An unreadable subdirectory skips
		/// only its own branch, and a failed listing of folderpath ends this level. Every loop
		/// stops once stopRequested is set, keeping the nodes already added.
		/// </summary>
		void ScanDirectory(string folderpath, TreeNode root)
		{
			try
			{
				string subDirectory = string.Empty;
				string[] filePath = Directory.GetFiles(folderpath, StringTable.GetString(9707), SearchOption.TopDirectoryOnly);

				for (int i = 0; i < (filePath.Length) && !stopRequested; i++)
				{
					subDirectory = filePath[i];
					// Lower-casing the path means only a lower-case suffix in the table can match,
					// whatever the file's case on disk.
					if (subDirectory.ToLower().EndsWith(StringTable.GetString(9720)))
					{
						string strEachFile = string.Empty;
						int pos = subDirectory.LastIndexOf(Path.DirectorySeparatorChar);
						if (pos != -1)
						{
							strEachFile = subDirectory.Substring(pos + 1);
						}
						// Invoke waits for AddNode to finish, so lastAddedNode is the node just
						// added. Reading it later could pick up another node.
						folderTree.Invoke(new AddNodeHandler(AddNode), root, strEachFile, 23, 23);
						TreeNode n = lastAddedNode;
						n.Tag = subDirectory;
					}

				}//main for loop

				subDirectory = string.Empty;
				string[] recursDir = Directory.GetDirectories(folderpath, StringTable.GetString(11412), SearchOption.TopDirectoryOnly);
				for (int loop = 0; loop < recursDir.Length && !stopRequested; loop++)
				{
					subDirectory = recursDir[loop];
					{
						string strEachDirectory = string.Empty;
						int pos = subDirectory.LastIndexOf(Path.DirectorySeparatorChar);
						if (pos != -1)
						{
							strEachDirectory = subDirectory.Substring(pos + 1);
						}

						try
						{
							// AllDirectories lets a folder whose matches lie only in deeper
							// subfolders still get a node; the loop below stops at the first
							// match.
							string[] filesInsideRecurDir = Directory.GetFiles(subDirectory, StringTable.GetString(9707), SearchOption.AllDirectories);
							if (filesInsideRecurDir.Length > 0)
							{
								bool pdfExists = false;
								for (int i = 0; i < filesInsideRecurDir.Length && !stopRequested; i++)
								{
									string file = filesInsideRecurDir[i];
									if (file.ToLower().EndsWith(StringTable.GetString(9720)))
									{
										pdfExists = true;
										break;
									}
								}

								if (pdfExists)
								{
									folderTree.Invoke(new AddNodeHandler(AddNode), root, strEachDirectory, 2, 2);

									TreeNode mytemp = lastAddedNode;
									mytemp.Tag = subDirectory + StringTable.GetString(1331);
									ScanDirectory(subDirectory, mytemp);
								}//if eml exist lopp
							}//main if loop statement//
						}
						catch
						{

						}
					}
				}//recursive for loop search

			}
			catch 
			{   
			}
		}
		//end of scan directory method

		public void FillTree()
		{
			try
			{
				// Without a file selection the tree gets a machine-name root, a strSourceDirectory
				// node under it, and then a scan of pathTextBox.Text into that node. This relies
				// on StartTreeFill having cleared the tree, since AddNode puts the null-parented
				// root on top only when the tree is empty.
				if (!fileSelected)
				{
					folderTree.Invoke(new AddNodeHandler(AddNode), null, System.Environment.MachineName, 0, 0);
					TreeNode root = lastAddedNode;

					folderTree.Invoke(new AddNodeHandler(AddNode), root, strSourceDirectory, 2, 2);
					root = lastAddedNode;
					root.Tag = strSourceDirectory;
					ScanDirectory(pathTextBox.Text, root);
					RefreshTreeView();
				}
				else
				{
					string fileName = string.Empty;
					string[] selectedFiles = sourceFileDialog.FileNames;
					int fileCount = selectedFiles.Length;
					if (selectedFiles.Length > 0)
					{
						string sourceFolder = string.Empty;
						int pos = selectedFiles[0].LastIndexOf(Path.DirectorySeparatorChar);
						if (pos != -1)
						{
							sourceFolder = selectedFiles[0].Substring(0, pos + 1);
							strSourceDirectory = selectedFiles[0].Substring(0, pos);

							folderTree.Invoke(new AddNodeHandler(AddNode), null, System.Environment.MachineName, 0, 0);
							TreeNode root = lastAddedNode;

							folderTree.Invoke(new AddNodeHandler(AddNode), root, strSourceDirectory, 2, 2);
							root = lastAddedNode;
							root.Tag = strSourceDirectory;

							// With limitResults set, eight picked files give fileCount 5, while
							// three stay 3.
							if (limitResults && fileCount >= 5)
							{
								fileCount = 5;
							}

							for (int i = 0; i < fileCount; i++)
							{
								fileName = selectedFiles[i];
								string strFile = string.Empty;
								int pos1 = fileName.LastIndexOf(Path.DirectorySeparatorChar);
								if (pos1 != -1)
								{
									strFile = fileName.Substring(pos1 + 1);
								}

								// A label longer than five characters drops its last five when
								// they equal GetString(11419); a name with no separator gets an
								// empty label.
								if (strFile.Length > 5)
								{
									string right = strFile.Substring(strFile.Length - 5, 5);
									if (right == StringTable.GetString(11419))
										strFile = strFile.Substring(0, strFile.Length - 5);
								}
								folderTree.Invoke(new AddNodeHandler(AddNode), root, strFile, 23, 23);
								TreeNode mytemp = lastAddedNode;
								mytemp.Tag = fileName;
							}
						}
						sourceFileDialog.FileName = selectedFiles[0];
						selectedPath = sourceFileDialog.FileName;
						RefreshTreeView();
					}
				}
			}
			catch (System.Exception)
			{
				// A failed fill still ends the busy state.
				RefreshTreeView();
			}
		}

		/// <summary>
		/// Callable from any thread: off the UI thread it re-invokes itself through this.Invoke.
		/// Clearing stopRequested lets the next fill run after a stop. selectedPath becomes the
		/// first top-level node's FullPath, which for a root is just its text, such as the machine
		/// name. When the tree is empty it falls back to strSourceDirectory.
		/// </summary>
		void RefreshTreeView()
		{
			try
			{
				if (folderTree.InvokeRequired)
				{
					this.Invoke(new RefreshTreeViewHandler(RefreshTreeView));
				}
				else
				{
					stopButton.Visible = false;
					stopRequested = false;
					busyGroupBox.Visible = false;
					folderTree.Sort();
					if (folderTree.Nodes.Count > 0)
					{
						selectedPath = folderTree.Nodes[0].FullPath;
						folderTree.ExpandAll();
						folderTree.SelectedNode = folderTree.Nodes[0];
						folderTree.Focus();
					}
					else
					{
						selectedPath = strSourceDirectory;
						folderTree.ExpandAll();
						folderTree.Focus();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clears the tree and fills it from the source on the fill worker. Returns false, and
		/// scans nothing, when there is no source yet or a fill is still running.
		/// </summary>
		private bool StartTreeFill()
		{
			if (pathTextBox.Text.Length == 0 || fillTreeWorker.IsBusy)
			{
				return false;
			}
			// AddNode makes the first node of an empty tree the top-level root, so clearing must
			// come before the worker starts.
			folderTree.Nodes.Clear();
			busyGroupBox.Visible = true;
			stopButton.Visible = true;
			fillTreeWorker.RunWorkerAsync();
			return true;
		}

		/// <summary>
		/// The result is dropped, so a reload asked for during a fill or with an empty path does
		/// nothing.
		/// </summary>
		private void ReloadTree()
		{
			StartTreeFill();
		}

		public delegate void _FillTree();
		public delegate void AddNodeHandler(TreeNode treeNodes, string strSource, int iImage, int yImage);
		private delegate void RefreshTreeViewHandler();
		private delegate void UserKilledHandler();
		private delegate void StartConvertProcessHandler(int iScreenNo);
		private delegate void ResetControlsHandler();
		private delegate void StatusUpdate(int Total);
		private delegate void ProgressUpdate(int Total);

		public static class TopMostMessageBox
		{
			public static DialogResult Show(string message)
			{
				return Show(message, String.Empty, MessageBoxButtons.OK);
			}
			public static DialogResult Show(string message, string title)
			{
				return Show(message, title, MessageBoxButtons.OK);
			}
			public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
			{
				// A new owner form is made on every call; MessageBox.Show blocks until the box
				// closes, so the form is disposed only after the user answers.
				Form topmostForm = new Form();
				// Make it the smallest possible
				topmostForm.Size = new Size(1, 1);
				// Show it's location away from other forms
				topmostForm.StartPosition = FormStartPosition.Manual;
				Rectangle rect = SystemInformation.VirtualScreen;
				topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
				// Show the form
				topmostForm.Show();
				topmostForm.Focus();
				// Make it a topmost window so it will apear above
				// ContextMenu
				topmostForm.BringToFront();
				topmostForm.TopMost = true;

				// Show our messagebox
				DialogResult result = MessageBox.Show(topmostForm, message, title, buttons);

				// Clean it up.
				topmostForm.Dispose();
				return result;
			}
		}		

		/// <summary>
		/// Swallows whatever escapes FillTree, so nothing propagates out of this work method.
		/// </summary>
		private void OnFillTreeWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				FillTree();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Yes sets stopRequested, which ScanDirectory's loops check before each item. No clears
		/// it, cancelling an earlier Yes that the loops have not yet seen.
		/// </summary>
		private void AskToContinue(object sender, EventArgs e)
		{
			string message = StringTable.GetString(747);
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			DialogResult result = System.Windows.Forms.MessageBox.Show(message, messageBoxTitle, buttons, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
				stopRequested = true;
			else stopRequested = false;
		}

		private void NoOpHandler(object sender, EventArgs e)
		{
		}

		private void DateRadioChanged(object sender, EventArgs e)
		{
			if (dateRadioButton.Checked == true)
			{
				urlTextBox.Visible = true;
				dateLabel.Visible = true;
				datePicker.Visible = true;
			}
			else
			{
				urlTextBox.Visible = false;
				dateLabel.Visible = false;
				datePicker.Visible = false;
			}
		}

		private void PasswordRadioChanged(object sender, EventArgs e)
		{
			if (passwordRadioButton.Checked == true)
			{
				userPasswordLabel.Visible = true;
				userPasswordNoteLabel.Visible = true;
				userPasswordTextBox.Visible = true;
				userPasswordTextBox.Focus();
				ownerPasswordLabel.Visible = true;
				ownerPasswordNoteLabel.Visible = true;
				ownerPasswordTextBox.Visible = true;
			}
			else
			{
				userPasswordLabel.Visible = false;
				userPasswordNoteLabel.Visible = false;
				userPasswordTextBox.Visible = false;
				ownerPasswordLabel.Visible = false;
				ownerPasswordNoteLabel.Visible = false;
				ownerPasswordTextBox.Visible = false;
			}
		}

		/// <summary>
		/// Assumes an empty tree, so that machineNode sits at index 0, and assumes machineNode has
		/// a child; otherwise Nodes[0].Nodes[0] throws ArgumentOutOfRangeException.
		/// </summary>
		private void AddRootNode()
		{
			folderTree.Nodes.Add(machineNode);
			folderTree.Nodes[0].Expand();
			folderTree.Nodes[0].Nodes[0].Expand();
		}
	}
}
