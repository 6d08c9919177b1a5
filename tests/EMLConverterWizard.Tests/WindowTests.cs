/*
 * Checks the window as a user meets it: each test shows a real MainWindow, drives one handler or
 * option, reads private fields through Wizard, and closes it only after any folder-tree fill has
 * ended.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EMLConverterWizard.Tests
{
	/// <summary>The window as Program.Main shows it.</summary>
	public class WindowTests
	{
		static MainWindow Show()
		{
			MainWindow window = new MainWindow();
			window.Show();
			// Pumps pending messages so the Shown handler has run before the test reads fields.
			Application.DoEvents();
			return window;
		}

		/// <summary>Lets a running tree fill end on this thread before the window goes.</summary>
		static void Close(MainWindow window)
		{
			System.ComponentModel.BackgroundWorker worker = Wizard.Get<System.ComponentModel.BackgroundWorker>(window, "fillTreeWorker");
			// The worker's completion is posted to this thread's message loop, so IsBusy only
			// clears while messages are pumped.
			while (worker.IsBusy)
				Application.DoEvents();
			window.Dispose();
		}

		[Fact]
		public void ShownPreparesAnEmptyWorkFolder()
		{
			MainWindow window = Show();
			string tempFolder = Wizard.Get<string>(window, "tempFolder");
			Assert.True(Directory.Exists(tempFolder));
			// The work folder exists and is empty right after showing.
			Assert.Empty(Directory.GetFiles(tempFolder));
			Close(window);
		}

		[Fact]
		public void DateAndPasswordOptionsShowTheirInputs()
		{
			MainWindow window = Show();
			Wizard.Get<RadioButton>(window, "dateRadioButton").Checked = true;
			Assert.True(Wizard.Get<DateTimePicker>(window, "datePicker").Visible);
			Assert.True(Wizard.Get<TextBox>(window, "urlTextBox").Visible);
			// Each option shows its own inputs and hides the other's.
			Assert.False(Wizard.Get<TextBox>(window, "userPasswordTextBox").Visible);

			Wizard.Get<RadioButton>(window, "passwordRadioButton").Checked = true;
			Assert.False(Wizard.Get<DateTimePicker>(window, "datePicker").Visible);
			Assert.True(Wizard.Get<TextBox>(window, "userPasswordTextBox").Visible);
			Assert.True(Wizard.Get<TextBox>(window, "ownerPasswordTextBox").Visible);
			Close(window);
		}

		[Fact]
		public void DroppedFolderBecomesTheSourceAndIsScanned()
		{
			MainWindow window = Show();
			string folder = Wizard.NewFolder();
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { folder });
			// Simulates dropping one folder, with copy both allowed and chosen.
			Wizard.Call(window, "OnDragDrop", window, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

			Assert.Equal(folder, Wizard.Get<TextBox>(window, "pathTextBox").Text);
			Assert.Equal(folder, Wizard.Get<string>(window, "strSourceDirectory"));
			// The visible busy group shows the dropped folder's scan has started.
			Assert.True(Wizard.Get<GroupBox>(window, "busyGroupBox").Visible);
			Wizard.Get<TextBox>(window, "pathTextBox").Text = "";
			Close(window);
		}

		[Fact]
		public void ConvertWithNothingToWorkWithStartsNoRun()
		{
			MainWindow window = Show();
			Wizard.Call(window, "OnStartButtonClick", window, EventArgs.Empty);
			Assert.Equal("Nothing To Work With", Wizard.Get<Label>(window, "statusLabel").Text);
			// With no source chosen the status is set and the thread field stays null.
			Assert.Null(Wizard.Get<System.Threading.Thread>(window, "conversionThread"));
			Close(window);
		}
	}
}
