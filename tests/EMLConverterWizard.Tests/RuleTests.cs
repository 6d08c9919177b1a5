/*
 * Checks the rules around every run: the trial limit and watermark, read-only and single-file
 * input, failure reporting, cancel, and the prompt for encrypted input. Each test calls
 * ProcessPdfFiles by reflection on a window that is never shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace EMLConverterWizard.Tests
{
	/// <summary>The rules that every run rests on: the trial, cancel and encrypted inputs.</summary>
	public class RuleTests
	{
		[Fact]
		public void TrialLetsTheFirstTwoFilesOfAFolderThroughEachWatermarked()
		{
			string source = Wizard.NewFolder();
			string output = Wizard.NewFolder();
			foreach (string name in new[] { "a.pdf", "b.pdf", "c.pdf" })
				Wizard.MakeSample(source, name);
			// Here the source argument is a folder; the other tests pass one file's path.
			Wizard.Call(new MainWindow(), "ProcessPdfFiles", 0, 6, output, source, "");

			string[] written = Directory.GetFiles(output);
			Assert.Equal(2, written.Length);
			foreach (string path in written)
			{
				PdfDictionary fonts = new PdfReader(path).GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
				// The sample uses only Courier, so a Helvetica font on page 1 can only come from
				// the trial watermark.
				Assert.Contains(fonts.Keys, key => PdfName.Helvetica.Equals(fonts.GetAsDict(key).Get(PdfName.Basefont)));
			}
		}

		[Fact]
		public void ATickedReadOnlyFileIsProcessedAlone()
		{
			string output = Wizard.NewFolder();
			string path = Wizard.MakeSample(Wizard.NewFolder(), "a.pdf");
			File.SetAttributes(path, FileAttributes.ReadOnly);
			Wizard.Call(new MainWindow(), "ProcessPdfFiles", 0, 6, output, path, "");
			Assert.True(File.Exists(Path.Combine(output, "a.pdf")));
		}

		[Fact]
		public void OnlyAFileLeftWithNoOutputIsReportedAsNotProcessed()
		{
			string source = Wizard.NewFolder();
			string output = Wizard.NewFolder();
			Wizard.MakeSample(source, "a.pdf");
			File.WriteAllText(Path.Combine(source, "b.pdf"), "not a pdf");
			MainWindow window = new MainWindow();
			Wizard.Call(window, "OnMainWindowShown", window, EventArgs.Empty);
			Wizard.Get<RadioButton>(window, "passwordRadioButton").Checked = true;
			Wizard.Get<TextBox>(window, "userPasswordTextBox").Text = "user";
			Wizard.Call(window, "ProcessPdfFiles", 0, 6, output, source, "");

			Assert.True(File.Exists(Path.Combine(output, "a.pdf")));
			List<string> failed = Wizard.Get<List<string>>(window, "failedFiles");
			Assert.Single(failed);
			// The one entry is the failed file's full path followed by a separator; the valid
			// a.pdf is not listed.
			Assert.StartsWith(Path.Combine(source, "b.pdf") + " - ", failed[0]);
		}

		[Fact]
		public void CancelStopsBeforeTheNextFile()
		{
			string source = Wizard.NewFolder();
			string output = Wizard.NewFolder();
			MainWindow window = new MainWindow();
			// The flag is set before the call and no output appears even for the single file, so
			// it is checked before a file is started.
			Wizard.Set(window, "cancelRequested", true);
			Wizard.Call(window, "ProcessPdfFiles", 0, 6, output, Wizard.MakeSample(source, "a.pdf"), "");
			Assert.Empty(Directory.GetFiles(output));
		}

		[Fact]
		public void EncryptedInputIsProcessedWithThePasswordTheUserGives()
		{
			string source = Wizard.NewFolder();
			string output = Wizard.NewFolder();
			string path = Path.Combine(source, "locked.pdf");
			using (FileStream stream = new FileStream(path, FileMode.Create))
				PdfEncryptor.Encrypt(new PdfReader(Wizard.MakeSample(source, "plain.pdf")), stream, true, "secret", "owner", 0);
			MainWindow window = new MainWindow();
			// The run gets its own thread because it waits on the password prompt, which this
			// thread must answer.
			Thread run = new Thread(() => Wizard.Call(window, "ProcessPdfFiles", 0, 6, output, path, ""));
			run.Start();

			textPdfPasswordCaption prompt = null;
			// Polls the open forms every 50 ms, up to 200 times, so about 10 seconds, for the
			// prompt to appear.
			for (int i = 0; i < 200 && prompt == null; i++)
			{
				Thread.Sleep(50);
				foreach (Form form in Application.OpenForms)
					prompt = prompt ?? form as textPdfPasswordCaption;
			}
			Assert.NotNull(prompt);
			prompt.Invoke(new MethodInvoker(() =>
			{
				// Runs on the prompt's own thread; the text box and button are found by their
				// position in Controls, so reordering the prompt's controls breaks this.
				prompt.Controls[1].Text = "secret";
				((Button)prompt.Controls[2]).PerformClick();
			}));
			Assert.True(run.Join(20000));

			PdfReader reader = new PdfReader(Path.Combine(output, "locked.pdf"));
			Assert.False(reader.IsEncrypted());
			Assert.Equal(1, reader.NumberOfPages);
		}
	}
}
