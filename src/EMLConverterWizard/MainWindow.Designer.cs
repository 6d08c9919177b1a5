using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace EMLConverterWizard
{
	public partial class MainWindow
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.ToolStripMenuItem helpMenu;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sampleMenuItem;
		private System.Windows.Forms.ToolStripMenuItem websiteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helperMenuItem;
		private System.Windows.Forms.Label sourceLabel;
		private System.Windows.Forms.TextBox pathTextBox;
		private System.Windows.Forms.Button browseFolderButton;
		private System.Windows.Forms.Button browseFilesButton;
		private System.Windows.Forms.OpenFileDialog sourceFileDialog;
		private System.Windows.Forms.TreeView folderTree;
		private System.Windows.Forms.GroupBox busyGroupBox;
		private System.Windows.Forms.Label busyLabel;
		private System.Windows.Forms.Button stopButton;
		private System.ComponentModel.BackgroundWorker fillTreeWorker;
		private System.Windows.Forms.Label outputLabel;
		private System.Windows.Forms.TextBox outputTextBox;
		private System.Windows.Forms.Button outputButton;
		private System.Windows.Forms.FolderBrowserDialog outputFolderDialog;
		private System.Windows.Forms.GroupBox optionsGroupBox;
		private System.Windows.Forms.RadioButton blankPagesRadioButton;
		private System.Windows.Forms.RadioButton javaScriptRadioButton;
		private System.Windows.Forms.RadioButton imagesRadioButton;
		private System.Windows.Forms.RadioButton fontsRadioButton;
		private System.Windows.Forms.RadioButton optimizeRadioButton;
		private System.Windows.Forms.RadioButton dateRadioButton;
		private System.Windows.Forms.RadioButton flattenRadioButton;
		private System.Windows.Forms.RadioButton passwordRadioButton;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.DateTimePicker datePicker;
		private System.Windows.Forms.TextBox urlTextBox;
		private System.Windows.Forms.Label userPasswordLabel;
		private System.Windows.Forms.TextBox userPasswordTextBox;
		private System.Windows.Forms.Label userPasswordNoteLabel;
		private System.Windows.Forms.Label ownerPasswordLabel;
		private System.Windows.Forms.TextBox ownerPasswordTextBox;
		private System.Windows.Forms.Label ownerPasswordNoteLabel;
		private System.Windows.Forms.Button convertButton;
		private System.Windows.Forms.Panel statusPanel;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.LinkLabel homepageLink;
		private System.Windows.Forms.LinkLabel githubLink;
		private System.Windows.Forms.LinkLabel supportForumLink;

		private string strSourceDirectory;
		private bool fileSelected;
		private List<string> sourceFiles = new List<string>();
		private List<string> failedFiles = new List<string>();
		private TreeNode lastAddedNode;
		private TreeNode machineNode;
		private bool stopRequested;
		private string tempFolder;
		private string selectedPath;
		private string currentFileName;
		private string outputSubfolderName;
		private string launchArguments;
		private string messageBoxTitle = "PDF Batch Wizard";
		private bool isRunning;
		private bool limitResults = true;
		// The conversion thread, the flag that cancels it between files, and the trial flag.
		private Thread conversionThread;
		private volatile bool cancelRequested;
		private bool c16b7f9570b72a25afe30c3ca285c980a = true;

		public MainWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sampleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.websiteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helperMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sourceLabel = new System.Windows.Forms.Label();
			this.pathTextBox = new System.Windows.Forms.TextBox();
			this.browseFolderButton = new System.Windows.Forms.Button();
			this.browseFilesButton = new System.Windows.Forms.Button();
			this.sourceFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.folderTree = new System.Windows.Forms.TreeView();
			this.busyGroupBox = new System.Windows.Forms.GroupBox();
			this.busyLabel = new System.Windows.Forms.Label();
			this.stopButton = new System.Windows.Forms.Button();
			this.fillTreeWorker = new System.ComponentModel.BackgroundWorker();
			this.outputLabel = new System.Windows.Forms.Label();
			this.outputTextBox = new System.Windows.Forms.TextBox();
			this.outputButton = new System.Windows.Forms.Button();
			this.outputFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.blankPagesRadioButton = new System.Windows.Forms.RadioButton();
			this.javaScriptRadioButton = new System.Windows.Forms.RadioButton();
			this.imagesRadioButton = new System.Windows.Forms.RadioButton();
			this.fontsRadioButton = new System.Windows.Forms.RadioButton();
			this.optimizeRadioButton = new System.Windows.Forms.RadioButton();
			this.dateRadioButton = new System.Windows.Forms.RadioButton();
			this.flattenRadioButton = new System.Windows.Forms.RadioButton();
			this.passwordRadioButton = new System.Windows.Forms.RadioButton();
			this.dateLabel = new System.Windows.Forms.Label();
			this.datePicker = new System.Windows.Forms.DateTimePicker();
			this.urlTextBox = new System.Windows.Forms.TextBox();
			this.userPasswordLabel = new System.Windows.Forms.Label();
			this.userPasswordTextBox = new System.Windows.Forms.TextBox();
			this.userPasswordNoteLabel = new System.Windows.Forms.Label();
			this.ownerPasswordLabel = new System.Windows.Forms.Label();
			this.ownerPasswordTextBox = new System.Windows.Forms.TextBox();
			this.ownerPasswordNoteLabel = new System.Windows.Forms.Label();
			this.convertButton = new System.Windows.Forms.Button();
			this.statusPanel = new System.Windows.Forms.Panel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.statusLabel = new System.Windows.Forms.Label();
			this.homepageLink = new System.Windows.Forms.LinkLabel();
			this.githubLink = new System.Windows.Forms.LinkLabel();
			this.supportForumLink = new System.Windows.Forms.LinkLabel();
			this.mainMenu.SuspendLayout();
			this.busyGroupBox.SuspendLayout();
			this.optionsGroupBox.SuspendLayout();
			this.statusPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// mainMenu
			//
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.helpMenu });
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(784, 24);
			//
			// helpMenu
			//
			this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.helpMenuItem, this.sampleMenuItem, this.websiteMenuItem, this.helperMenuItem });
			this.helpMenu.Name = "helpMenu";
			this.helpMenu.Text = "&Help";
			this.helpMenuItem.Name = "helpMenuItem";
			this.helpMenuItem.Text = "Help";
			this.helpMenuItem.Click += new System.EventHandler(this.OpenHelpClick);
			this.sampleMenuItem.Name = "sampleMenuItem";
			this.sampleMenuItem.Text = "Open sample";
			this.sampleMenuItem.Click += new System.EventHandler(this.OpenSampleClick);
			this.websiteMenuItem.Name = "websiteMenuItem";
			this.websiteMenuItem.Text = "Website";
			this.websiteMenuItem.Click += new System.EventHandler(this.OpenWebsiteClick);
			this.helperMenuItem.Name = "helperMenuItem";
			this.helperMenuItem.Text = "Launch helper";
			this.helperMenuItem.Click += new System.EventHandler(this.LaunchHelperClick);
			//
			// sourceLabel, pathTextBox, browseFolderButton, browseFilesButton, sourceFileDialog
			//
			this.sourceLabel.AutoSize = true;
			this.sourceLabel.Location = new System.Drawing.Point(12, 36);
			this.sourceLabel.Name = "sourceLabel";
			this.sourceLabel.Text = "Source:";
			this.pathTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::PDFBuddyWizard.Properties.Settings.Default, "last_used_directory", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.pathTextBox.Location = new System.Drawing.Point(70, 33);
			this.pathTextBox.Name = "pathTextBox";
			this.pathTextBox.Size = new System.Drawing.Size(520, 20);
			this.pathTextBox.Text = global::PDFBuddyWizard.Properties.Settings.Default.last_used_directory;
			this.pathTextBox.TextChanged += new System.EventHandler(this.OnSourceSelectionChanged);
			this.browseFolderButton.Location = new System.Drawing.Point(596, 31);
			this.browseFolderButton.Name = "browseFolderButton";
			this.browseFolderButton.Size = new System.Drawing.Size(85, 23);
			this.browseFolderButton.Text = "Folder...";
			this.browseFolderButton.Click += new System.EventHandler(this.OnBrowseSourceClicked);
			this.browseFilesButton.Location = new System.Drawing.Point(687, 31);
			this.browseFilesButton.Name = "browseFilesButton";
			this.browseFilesButton.Size = new System.Drawing.Size(85, 23);
			this.browseFilesButton.Text = "Files...";
			this.browseFilesButton.Click += new System.EventHandler(this.BrowseSourceClick);
			this.sourceFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
			this.sourceFileDialog.Multiselect = true;
			//
			// folderTree
			//
			this.folderTree.CheckBoxes = true;
			this.folderTree.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.folderTree.Location = new System.Drawing.Point(12, 64);
			this.folderTree.Name = "folderTree";
			this.folderTree.Size = new System.Drawing.Size(360, 400);
			this.folderTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnFolderNodeChecked);
			this.folderTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnFolderNodeExpanded);
			this.folderTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.OnDrawFolderNode);
			//
			// busyGroupBox
			//
			this.busyGroupBox.Controls.Add(this.busyLabel);
			this.busyGroupBox.Controls.Add(this.stopButton);
			this.busyGroupBox.Location = new System.Drawing.Point(42, 220);
			this.busyGroupBox.Name = "busyGroupBox";
			this.busyGroupBox.Size = new System.Drawing.Size(300, 80);
			this.busyGroupBox.Visible = false;
			this.busyLabel.Location = new System.Drawing.Point(10, 20);
			this.busyLabel.Name = "busyLabel";
			this.busyLabel.Size = new System.Drawing.Size(280, 20);
			this.stopButton.Location = new System.Drawing.Point(110, 46);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(80, 23);
			this.stopButton.Text = "Stop";
			this.stopButton.Click += new System.EventHandler(this.AskToContinue);
			this.fillTreeWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnFillTreeWork);
			//
			// outputLabel, outputTextBox, outputButton
			//
			this.outputLabel.AutoSize = true;
			this.outputLabel.Location = new System.Drawing.Point(384, 67);
			this.outputLabel.Name = "outputLabel";
			this.outputLabel.Text = "Output folder:";
			this.outputTextBox.Location = new System.Drawing.Point(384, 86);
			this.outputTextBox.Name = "outputTextBox";
			this.outputTextBox.Size = new System.Drawing.Size(348, 20);
			this.outputButton.Location = new System.Drawing.Point(738, 84);
			this.outputButton.Name = "outputButton";
			this.outputButton.Size = new System.Drawing.Size(34, 23);
			this.outputButton.Text = "...";
			this.outputButton.Click += new System.EventHandler(this.OnChooseOutputFolderClicked);
			//
			// optionsGroupBox and the operation radio buttons
			//
			this.optionsGroupBox.Controls.Add(this.blankPagesRadioButton);
			this.optionsGroupBox.Controls.Add(this.javaScriptRadioButton);
			this.optionsGroupBox.Controls.Add(this.imagesRadioButton);
			this.optionsGroupBox.Controls.Add(this.fontsRadioButton);
			this.optionsGroupBox.Controls.Add(this.optimizeRadioButton);
			this.optionsGroupBox.Controls.Add(this.dateRadioButton);
			this.optionsGroupBox.Controls.Add(this.flattenRadioButton);
			this.optionsGroupBox.Controls.Add(this.passwordRadioButton);
			this.optionsGroupBox.Controls.Add(this.dateLabel);
			this.optionsGroupBox.Controls.Add(this.datePicker);
			this.optionsGroupBox.Controls.Add(this.urlTextBox);
			this.optionsGroupBox.Controls.Add(this.userPasswordLabel);
			this.optionsGroupBox.Controls.Add(this.userPasswordTextBox);
			this.optionsGroupBox.Controls.Add(this.userPasswordNoteLabel);
			this.optionsGroupBox.Controls.Add(this.ownerPasswordLabel);
			this.optionsGroupBox.Controls.Add(this.ownerPasswordTextBox);
			this.optionsGroupBox.Controls.Add(this.ownerPasswordNoteLabel);
			this.optionsGroupBox.Location = new System.Drawing.Point(384, 116);
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.Size = new System.Drawing.Size(388, 300);
			this.optionsGroupBox.Text = "Operation";
			this.blankPagesRadioButton.AutoSize = true;
			this.blankPagesRadioButton.Checked = true;
			this.blankPagesRadioButton.Location = new System.Drawing.Point(12, 20);
			this.blankPagesRadioButton.Name = "blankPagesRadioButton";
			this.blankPagesRadioButton.Text = "Remove blank pages";
			this.javaScriptRadioButton.AutoSize = true;
			this.javaScriptRadioButton.Location = new System.Drawing.Point(12, 43);
			this.javaScriptRadioButton.Name = "javaScriptRadioButton";
			this.javaScriptRadioButton.Text = "Remove JavaScript";
			this.imagesRadioButton.AutoSize = true;
			this.imagesRadioButton.Location = new System.Drawing.Point(12, 66);
			this.imagesRadioButton.Name = "imagesRadioButton";
			this.imagesRadioButton.Text = "Remove images";
			this.fontsRadioButton.AutoSize = true;
			this.fontsRadioButton.Location = new System.Drawing.Point(12, 89);
			this.fontsRadioButton.Name = "fontsRadioButton";
			this.fontsRadioButton.Text = "List embedded fonts";
			this.optimizeRadioButton.AutoSize = true;
			this.optimizeRadioButton.Location = new System.Drawing.Point(12, 112);
			this.optimizeRadioButton.Name = "optimizeRadioButton";
			this.optimizeRadioButton.Text = "Optimise resources";
			this.dateRadioButton.AutoSize = true;
			this.dateRadioButton.Location = new System.Drawing.Point(12, 135);
			this.dateRadioButton.Name = "dateRadioButton";
			this.dateRadioButton.Text = "Add an expiry date";
			this.dateRadioButton.CheckedChanged += new System.EventHandler(this.DateRadioChanged);
			this.flattenRadioButton.AutoSize = true;
			this.flattenRadioButton.Location = new System.Drawing.Point(12, 158);
			this.flattenRadioButton.Name = "flattenRadioButton";
			this.flattenRadioButton.Text = "Flatten form fields";
			this.passwordRadioButton.AutoSize = true;
			this.passwordRadioButton.Location = new System.Drawing.Point(12, 181);
			this.passwordRadioButton.Name = "passwordRadioButton";
			this.passwordRadioButton.Text = "Protect with passwords";
			this.passwordRadioButton.CheckedChanged += new System.EventHandler(this.PasswordRadioChanged);
			//
			// expiry date inputs
			//
			this.dateLabel.AutoSize = true;
			this.dateLabel.Location = new System.Drawing.Point(12, 210);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Text = "Expires on, then opens this URL:";
			this.dateLabel.Visible = false;
			this.datePicker.Location = new System.Drawing.Point(12, 230);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(260, 20);
			this.datePicker.Visible = false;
			this.urlTextBox.Location = new System.Drawing.Point(12, 258);
			this.urlTextBox.Name = "urlTextBox";
			this.urlTextBox.Size = new System.Drawing.Size(360, 20);
			this.urlTextBox.Visible = false;
			//
			// password inputs
			//
			this.userPasswordLabel.AutoSize = true;
			this.userPasswordLabel.Location = new System.Drawing.Point(12, 213);
			this.userPasswordLabel.Name = "userPasswordLabel";
			this.userPasswordLabel.Text = "User password:";
			this.userPasswordLabel.Visible = false;
			this.userPasswordTextBox.Location = new System.Drawing.Point(120, 210);
			this.userPasswordTextBox.Name = "userPasswordTextBox";
			this.userPasswordTextBox.Size = new System.Drawing.Size(150, 20);
			this.userPasswordTextBox.Visible = false;
			this.userPasswordNoteLabel.AutoSize = true;
			this.userPasswordNoteLabel.Location = new System.Drawing.Point(276, 213);
			this.userPasswordNoteLabel.Name = "userPasswordNoteLabel";
			this.userPasswordNoteLabel.Text = "(to open)";
			this.userPasswordNoteLabel.Visible = false;
			this.ownerPasswordLabel.AutoSize = true;
			this.ownerPasswordLabel.Location = new System.Drawing.Point(12, 243);
			this.ownerPasswordLabel.Name = "ownerPasswordLabel";
			this.ownerPasswordLabel.Text = "Owner password:";
			this.ownerPasswordLabel.Visible = false;
			this.ownerPasswordTextBox.Location = new System.Drawing.Point(120, 240);
			this.ownerPasswordTextBox.Name = "ownerPasswordTextBox";
			this.ownerPasswordTextBox.Size = new System.Drawing.Size(150, 20);
			this.ownerPasswordTextBox.Visible = false;
			this.ownerPasswordNoteLabel.AutoSize = true;
			this.ownerPasswordNoteLabel.Location = new System.Drawing.Point(276, 243);
			this.ownerPasswordNoteLabel.Name = "ownerPasswordNoteLabel";
			this.ownerPasswordNoteLabel.Text = "(to change)";
			this.ownerPasswordNoteLabel.Visible = false;
			//
			// convertButton
			//
			this.convertButton.Location = new System.Drawing.Point(672, 426);
			this.convertButton.Name = "convertButton";
			this.convertButton.Size = new System.Drawing.Size(100, 30);
			this.convertButton.Text = "Convert";
			this.convertButton.Click += new System.EventHandler(this.OnStartButtonClick);
			//
			// statusPanel
			//
			this.statusPanel.Controls.Add(this.progressBar);
			this.statusPanel.Controls.Add(this.statusLabel);
			this.statusPanel.Location = new System.Drawing.Point(12, 474);
			this.statusPanel.Name = "statusPanel";
			this.statusPanel.Size = new System.Drawing.Size(760, 46);
			this.progressBar.Location = new System.Drawing.Point(0, 0);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(760, 18);
			this.progressBar.Visible = false;
			this.statusLabel.Location = new System.Drawing.Point(0, 24);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(760, 18);
			this.statusLabel.Visible = false;
			//
			// links
			//
			this.homepageLink.AutoSize = true;
			this.homepageLink.Location = new System.Drawing.Point(12, 530);
			this.homepageLink.Name = "homepageLink";
			this.homepageLink.Text = "Homepage";
			this.homepageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHomepageLinkClicked);
			this.githubLink.AutoSize = true;
			this.githubLink.Location = new System.Drawing.Point(120, 530);
			this.githubLink.Name = "githubLink";
			this.githubLink.Text = "GitHub";
			this.githubLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnGithubLinkClicked);
			this.supportForumLink.AutoSize = true;
			this.supportForumLink.Location = new System.Drawing.Point(220, 530);
			this.supportForumLink.Name = "supportForumLink";
			this.supportForumLink.Text = "Support forum";
			this.supportForumLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSupportForumLinkClicked);
			//
			// MainWindow
			//
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(784, 556);
			this.Controls.Add(this.busyGroupBox);
			this.Controls.Add(this.folderTree);
			this.Controls.Add(this.sourceLabel);
			this.Controls.Add(this.pathTextBox);
			this.Controls.Add(this.browseFolderButton);
			this.Controls.Add(this.browseFilesButton);
			this.Controls.Add(this.outputLabel);
			this.Controls.Add(this.outputTextBox);
			this.Controls.Add(this.outputButton);
			this.Controls.Add(this.optionsGroupBox);
			this.Controls.Add(this.convertButton);
			this.Controls.Add(this.statusPanel);
			this.Controls.Add(this.homepageLink);
			this.Controls.Add(this.githubLink);
			this.Controls.Add(this.supportForumLink);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Name = "MainWindow";
			this.Text = messageBoxTitle;
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.Shown += new System.EventHandler(this.OnMainWindowShown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_Closing);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.busyGroupBox.ResumeLayout(false);
			this.optionsGroupBox.ResumeLayout(false);
			this.optionsGroupBox.PerformLayout();
			this.statusPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
