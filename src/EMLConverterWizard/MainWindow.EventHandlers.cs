/*
 * Handles the main window's events for a folder-based conversion wizard: picking a source folder,
 * ticking folders in a tree that fills itself on demand, choosing or naming a timestamped output
 * folder, and starting or cancelling a background run. The source path moves from the folder
 * dialog or the path box into strSourceDirectory, which ReloadTree and the start handler read. The
 * start handler gathers ticked nodes into sourceFiles and hands them to a worker thread. The
 * status and progress helpers re-run themselves on the UI thread through Invoke, so the worker can
 * call them directly, and ResetControls returns the window to its idle state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using Syncfusion.Licensing;
using FolderSelect;
using System.Linq;
using Resources;

namespace EMLConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		private void OnDonateLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

		}

		private void OnSupportLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

		}

		private void OnContactLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

		}

		/// <summary>
		/// The dialog is owned by this window's handle, and only a confirmed choice changes
		/// anything: the path box and strSourceDirectory both get the folder, and fileSelected is
		/// cleared.
		/// </summary>
		private void OnBrowseSourceClicked(object sender, System.EventArgs e)
		{
			try
			{
				FolderSelectDialog fsd = new FolderSelectDialog();
				if (fsd.ShowDialog(this.Handle))
				{
					pathTextBox.Text = fsd.FileName;
					fileSelected = false;
					strSourceDirectory = fsd.FileName;
				}

			}
			catch (System.Exception)
			{
				// Any failure from the dialog hides the busy group box and leaves the earlier
				// source as it was.
				busyGroupBox.Visible = false;
			}


		}

		private void OnSourceSelectionChanged(object sender, System.EventArgs e)
		{
			// The box text is copied before ReloadTree runs, so a typed path rebuilds the tree the
			// same way a picked one does.
			strSourceDirectory = pathTextBox.Text;
			ReloadTree();
		}

		private void OnFolderNodeChecked(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The whole subtree is expanded first, which loads any child folders not yet read
			// before their tick state is set.
			e.Node.ExpandAll();

			if (e.Node.Nodes.Count > 0)
			{

				if (e.Node.Checked == true)
				{
					CheckChildNodes(e.Node);
				}
				else
				{
					UncheckChildNodes(e.Node);
				}
			}

		}
		/// <summary>
		/// Copies the parent's Checked value to each direct child, one level deep.
		/// </summary>
		private void CheckChildNodes(TreeNode treeNode)
		{

			foreach (TreeNode node in treeNode.Nodes)
			{
				node.Checked = treeNode.Checked;
			}
		}
		/// <summary>
		/// Has the same body as CheckChildNodes, so either one copies the parent's state, whichever
		/// branch calls it.
		/// </summary>
		private void UncheckChildNodes(TreeNode treeNode)
		{

			foreach (TreeNode node in treeNode.Nodes)
			{

				node.Checked = treeNode.Checked;
			}
		}
		/// <summary>
		/// Lazy loading: a node whose first child is a "..." node with no Tag has not been read
		/// yet, and on expansion that marker is replaced by the real subfolders.
		/// </summary>
		private void OnFolderNodeExpanded(object sender, TreeViewEventArgs e)
		{

			DirectoryInfo directoryInfo;

			try
			{
				if (e.Node.Text == StringTable.GetString(6499))
				{

					directoryInfo =
						new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
				}
				else directoryInfo = new DirectoryInfo(e.Node.Tag.ToString());

				if (e.Node.Nodes.Count > 0)
				{

					// Because loaded children carry a path in their Tag, this test is false on
					// later expansions, so a node is read from disk only once.
					if (e.Node.Nodes[0].Text == "..." && e.Node.Nodes[0].Tag == null)
					{
						e.Node.Nodes.Clear();

						//Get all the directories

						string[] dirs = Directory.GetDirectories(e.Node.Tag.ToString());

						foreach (string dir in dirs)
						{

							DirectoryInfo di = new DirectoryInfo(dir);

							// Subfolders use image 2 both normally and when selected; the Tag
							// keeps the full path that later expansions read.
							TreeNode folderNode = new TreeNode(di.Name, 2, 2);

							try
							{
								folderNode.Tag = dir;
								//this is used for folder path

								if (di.GetDirectories() != null)
								{
									folderNode.Nodes.Add(null, "...", 2, 2);
								}
							}
							catch (UnauthorizedAccessException)
							{

								// An unreadable folder gets no marker, so it cannot be expanded,
								// and it shows image 1 when selected.
								folderNode.ImageIndex = 2;
								folderNode.SelectedImageIndex = 1;

							}
							catch (Exception)
							{

							}
							finally
							{

								// Added in finally, so folders that failed to read still appear in
								// the tree.
								e.Node.Nodes.Add(folderNode);


							}
						}
					}
				}

			}
			catch (Exception)
			{

			}

			//Resize the treeview

			try
			{
				// The width starts at the current client width and only grows to the rightmost
				// child edge; with a width of 200 and child edges at 180 and 260, the tree becomes
				// 260 wide.
				int widest = folderTree.ClientSize.Width;

				if (e.Node.Nodes != null)
				{
					foreach (TreeNode tn in e.Node.Nodes)
						widest = Math.Max(widest, tn.Bounds.Right);
				}

				folderTree.ClientSize = new Size(widest, folderTree.ClientSize.Height);

			}
			catch
			{
			}
		}

		private void OnFolderTreeMouseUp(object sender, TreeViewEventArgs e)
		{

		}

		private void OnDrawFolderNode(object sender, DrawTreeNodeEventArgs e)
		{

			// Root nodes have their checkbox hidden every time they are drawn, and default drawing
			// handles the rest.
			if (e.Node.Level == 0)
			{
				e.Node.HideCheckBox();
			}
			e.DrawDefault = true;
		}

		private void OnFormShown(object sender, System.EventArgs e)
		{
		}

		private void OnFormActivated(object sender, System.EventArgs e)
		{
		}

		private void OnFormDeactivated(object sender, System.EventArgs e)
		{
		}

		private void OnFormResize(object sender, System.EventArgs e)
		{
		}

		private void OnMainWindowLoad(object sender, System.EventArgs e)
		{
		}

		private void OnMainWindowClosed(object sender, System.EventArgs e)
		{
		}

		private void OnTreePanelPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnFormEnter(object sender, System.EventArgs e)
		{
		}

		private void OnFormLeave(object sender, System.EventArgs e)
		{
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnGroupBoxEnter(object sender, System.EventArgs e)
		{
		}

		private void OnGroupBoxPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnStatusLabelPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnProgressBarPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnOutputTextChanged(object sender, System.EventArgs e)
		{
		}

		private void OnOutputTextBoxPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnFormClosing(object sender, CancelEventArgs e)
		{
		}

		private void OnConvertButtonEnabledChanged(object sender, System.EventArgs e)
		{
		}

		private void OnOutputButtonClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Starts a run on the ticked files, or on the source folder when none is ticked. A click
		/// during a run cancels it between files.
		/// </summary>
		private void OnStartButtonClick(object sender, System.EventArgs e)
		{
			// While the worker is alive, a click only raises cancelRequested; the worker has to
			// read it to stop.
			if (conversionThread != null && conversionThread.IsAlive)
			{
				cancelRequested = true;
				return;
			}
			// With nothing ticked, the source folder itself becomes the single input, but only if
			// it exists on disk.
			sourceFiles = CollectCheckedFiles(folderTree.Nodes);
			if (sourceFiles.Count == 0 && Directory.Exists(strSourceDirectory))
			{
				sourceFiles.Add(strSourceDirectory);
			}
			if (sourceFiles.Count == 0)
			{
				// Code -2 shows "Nothing To Work With" and hides the progress bar.
				UpdateStatusText(-2);
				return;
			}
			// An empty output box gets a default Desktop path before the run starts.
			if (outputTextBox.Text == "")
			{
				CreateDefaultOutputFolder();
			}
			// The output controls stay locked for the whole run; ResetControls unlocks them again.
			outputTextBox.Enabled = false;
			outputButton.Enabled = false;
			isRunning = true;
			// Cleared before the thread starts, so a cancel left over from an earlier run cannot
			// stop this one.
			cancelRequested = false;
			conversionThread = new System.Threading.Thread(ProcessSourceFiles);
			conversionThread.Start();
		}

		private void OnSourceLabelClick(object sender, System.EventArgs e)
		{
		}

		private void OnStatusLabelClick(object sender, System.EventArgs e)
		{
		}

		private void OnTreeViewPaint(object sender, PaintEventArgs e)
		{

		}

		private void OnTabChanged(object sender, System.EventArgs e)
		{
		}

		private void OnPanelResize(object sender, System.EventArgs e)
		{
		}

		private void OnPanelClick(object sender, System.EventArgs e)
		{
		}

		private void OnButtonEnter(object sender, System.EventArgs e)
		{
		}

		private void OnButtonLeave(object sender, System.EventArgs e)
		{
		}

		private void OnProgressBarValueChanged(object sender, System.EventArgs e)
		{
		}

		private void OnOptionsChanged(object sender, System.EventArgs e)
		{
		}

		private void OnHomepageLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(new ProcessStartInfo("https://author-blog.example"));
		}

		private void OnGithubLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(new ProcessStartInfo("http://www.vendor-site.example"));
		}

		private void OnSupportForumLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.vendor.example"));
		}

		private void OnAboutClicked(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Codes: -1 means directory not found, 0 means nothing to do, 1 or more sets the bar and
		/// names currentFileName with the count, and -2 leaves the label text as it was.
		/// </summary>
		private void UpdateProgress(int percentage)
		{
			try
			{
				if (statusPanel.InvokeRequired == false)
				{
					this.progressBar.Visible = true;
					this.statusLabel.Visible = true;

					if (percentage > 0)
					{
						// A value outside the bar's range throws, and the catch swallows it, but
						// the label block below still runs because it has its own try.
						this.progressBar.Value = percentage;

					}


				}
				else
				{

					MainWindow.ProgressUpdate d = new MainWindow.ProgressUpdate(UpdateProgress);
					object[] paramList = { percentage };
					// Invoke re-runs the whole method on the UI thread; the second block then
					// invokes again from the worker, so the UI body runs twice, setting the same
					// values each time.
					this.Invoke(d, paramList);

				}
			}
			catch { }

			try
			{
				if (statusLabel.InvokeRequired == true)
				{
					MainWindow.ProgressUpdate d = new MainWindow.ProgressUpdate(UpdateProgress);
					object[] paramList = { percentage };
					this.Invoke(d, paramList);
				}
				else
				{
					if (percentage == -1)
					{
						statusLabel.Visible = true;
						statusLabel.Text = "Directory Not Found";
					}
					else if (percentage == 0)
					{
						// no work to process
						statusLabel.Visible = true;
						statusLabel.Text = "Nothing to do";
					}
					else if (percentage == 1)
					{
						statusLabel.Visible = true;

						statusLabel.Text = currentFileName + " - " + percentage.ToString() + " pdf(s)  ";

					}

					else if (percentage != -2)
					{
						statusLabel.Visible = true;

						// For 42, the bar goes to 42 and the label reads currentFileName, " - 42",
						// then the table string.
						statusLabel.Text = currentFileName + " - " + percentage.ToString() + StringTable.GetString(6725);


					}
				}
			}
			catch { }

		}
		/// <summary>
		/// Codes: -1 and -2 hide the bar with a message, 0 means nothing to do, and 1 or more sets
		/// the bar; the second block turns the count into seconds text, so 5 gives table string
		/// 6980 followed by "5 seconds".
		/// </summary>
		private void UpdateStatusText(int percentage)
		{
			try
			{
				if (this.statusPanel.InvokeRequired == false)
				{
					if (percentage == -1)
					{
						this.statusLabel.Visible = true;
						this.statusLabel.Text = StringTable.GetString(6764);
						this.progressBar.Visible = false;
					}
					else if (percentage == -2)
					{
						this.statusLabel.Visible = true;
						this.statusLabel.Text = "Nothing To Work With";
						this.progressBar.Visible = false;
					}
					else
					{
						this.progressBar.Visible = true;
						this.statusLabel.Visible = true;

						if (percentage > 0)
						{
							this.progressBar.Value = percentage;
						}
					}
				}
				else
				{

					MainWindow.StatusUpdate d = new MainWindow.StatusUpdate(UpdateStatusText);
					object[] paramList = { percentage };
					this.Invoke(d, paramList);

				}
			}
			catch { }

			try
			{
				if (this.statusLabel.InvokeRequired == false)
				{

					if (percentage == -1)
					{

						// no work to process
						this.statusLabel.Visible = true;
						this.statusLabel.Text = StringTable.GetString(6764);
						this.progressBar.Visible = false;
					}
					else if (percentage == -2)
					{
						// no work to process
						this.statusLabel.Visible = true;
						this.statusLabel.Text = "Nothing To Work With";
						this.progressBar.Visible = false;
					}
					else if (percentage == 0)
					{
						// no work to process
						this.statusLabel.Visible = true;
						this.statusLabel.Text = "Nothing to do";
					}
					else if (percentage == 1)
					{
						this.statusLabel.Visible = true;
						// A value of 1 uses the singular word and a different table string.
						this.statusLabel.Text = StringTable.GetString(6918) + " second";
					}

					else if (percentage > 1)
					{
						this.statusLabel.Visible = true;
						this.statusLabel.Text = StringTable.GetString(6980) + percentage.ToString() + " seconds";

					}
				}
				else
				{
					MainWindow.StatusUpdate d = new MainWindow.StatusUpdate(UpdateStatusText);
					object[] paramList = { percentage };
					this.Invoke(d, paramList);
				}
			}
			catch { }
		}

		private void RegisterLicenses()
		{
			try
			{
				var ActSerialNumberAndPublicCertificateAsBase64 = "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
				// The Base64 text is decoded, then passed through UTF-8 as a string and back to
				// bytes; the stream gets the re-encoded bytes, which match the decoded ones when
				// they are valid UTF-8.
				byte[] base64EncodedBytes = Convert.FromBase64String(ActSerialNumberAndPublicCertificateAsBase64);
				string ActSerialNumberAndPublicCertificate = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
				byte[] asposedDecodeBytes = System.Text.Encoding.UTF8.GetBytes(ActSerialNumberAndPublicCertificate);
				MemoryStream AsposeDeodedStream = new MemoryStream(asposedDecodeBytes);
				Aspose.Pdf.License _license2 = new Aspose.Pdf.License();
				_license2.SetLicense(AsposeDeodedStream);
			}
			catch { }
			try
			{
				SyncfusionLicenseProvider.RegisterLicense("SYNCFUSION_LICENSE_KEY_PLACEHOLDER");
			}
			catch (System.Exception exSync)
			{

			}
		}

		/// <summary>
		/// Restores the idle layout and clears the output box, so the next run without a chosen
		/// folder gets a fresh timestamped default.
		/// </summary>
		private void ResetControls()
		{
			try
			{
				if (this.statusPanel.InvokeRequired == false)
				{
					this.convertButton.Enabled = true;
					this.progressBar.Visible = false;
					this.statusLabel.Visible = false;
					this.convertButton.Text = StringTable.GetString(468);
					this.isRunning = false;
					this.outputTextBox.Enabled = true;
					this.outputButton.Enabled = true;
					this.outputTextBox.Text = "";
				}
				else
				{
					MainWindow.ResetControlsHandler d = new MainWindow.ResetControlsHandler(ResetControls);
					// An empty argument array matches the handler, which takes no parameters.
					this.Invoke(d, new object[0]);
				}
			}
			catch { }
		}

		private void OnChooseOutputFolderClicked(object sender, EventArgs e)
		{

			if (this.outputFolderDialog.ShowDialog() == DialogResult.OK)
			{
				var outputDirectory = "";
				DateTime dt = System.DateTime.Now;
				string strDateTime = dt.ToString("yyyyMMddHHmmss");

				outputDirectory = outputFolderDialog.SelectedPath;
				// The chosen folder gets a "redacted-" subfolder named with a local timestamp down
				// to the second; outputSubfolderName keeps only that prefix.
				outputDirectory = outputDirectory + "\\redacted-" + strDateTime;
				try
				{
					// The subfolder is created at once; if it already exists because two picks
					// fell in the same second, CreateDirectory still succeeds.
					System.IO.Directory.CreateDirectory(outputDirectory);
					this.outputTextBox.Text = outputDirectory;
					this.outputSubfolderName = @"redacted-";
				}
				catch (System.Exception ex)
				{
					// A folder where the subfolder cannot be made is refused and the output stays as it was.
					MessageBox.Show(this, ex.Message);
				}
			}

		}
		/// <summary>
		/// Only sets the Desktop-based path and the prefix; this method creates no folder, and it
		/// returns true in every case.
		/// </summary>
		private bool CreateDefaultOutputFolder()
		{
			var outputDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			DateTime dt = System.DateTime.Now;
			string strDateTime = dt.ToString("yyyyMMddHHmmss");

			outputDirectory = outputDirectory + "\\redacted-" + strDateTime;
			this.outputTextBox.Text = outputDirectory;
			this.outputSubfolderName = @"redacted-";
			return true;
		}
	}


}
