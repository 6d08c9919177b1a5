/*
 * Checks each processing option end to end: Wizard.Run ticks one radio button on a fresh
 * MainWindow, runs ProcessPdfFiles on one generated sample and returns the output folder, which
 * each test reopens with iTextSharp. The sample carries something for every option to remove or
 * report.
 */
using System;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace EMLConverterWizard.Tests
{
	/// <summary>Each operation, run by ProcessPdfFiles on one sample file under the trial.</summary>
	public class OperationTests
	{
		/// <summary>
		/// Opens the output under the input's file name; with no password it throws on an encrypted
		/// result, which the password test relies on.
		/// </summary>
		static PdfReader Output(string folder)
		{
			return new PdfReader(Path.Combine(folder, "sample.pdf"));
		}

		[Fact]
		public void RemoveBlankPagesDropsThePageThatDrawsNothing()
		{
			// The sample's second page is empty, so two pages become one.
			Assert.Equal(1, Output(Wizard.Run("blankPagesRadioButton")).NumberOfPages);
		}

		[Fact]
		public void RemoveJavaScriptDropsDocumentScriptsAndTheOpenAction()
		{
			PdfReader reader = Output(Wizard.Run("javaScriptRadioButton"));
			Assert.Null(reader.JavaScript);
			PdfDictionary open = reader.Catalog.GetAsDict(PdfName.Openaction);
			// The open action may be dropped whole or kept without its script entry; both pass.
			Assert.True(open == null || open.Get(PdfName.Js) == null);
		}

		[Fact]
		public void RemoveImagesClearsThePageImages()
		{
			PdfDictionary resources = Output(Wizard.Run("imagesRadioButton")).GetPageN(1).GetAsDict(PdfName.Resources);
			PdfDictionary xobjects = resources.GetAsDict(PdfName.Xobject);
			Assert.True(xobjects == null || xobjects.Size == 0);
		}

		[Fact]
		public void ListFontsWritesEachFontNameOnce()
		{
			string folder = Wizard.Run("fontsRadioButton");
			Assert.Equal(new[] { "Courier" }, File.ReadAllLines(Path.Combine(folder, "sample.fnt")));
		}

		[Fact]
		public void OptimiseDropsUnusedObjects()
		{
			string folder = Wizard.Run("optimizeRadioButton");
			// Searches the raw file text for the marker string the sample writes into an object
			// nothing references.
			Assert.DoesNotContain("unused-object", File.ReadAllText(Path.Combine(folder, "sample.pdf")));
		}

		[Fact]
		public void ExpiryDateSetsTheScriptWithDateAndUrlAsOpenAction()
		{
			string folder = Wizard.Run("dateRadioButton", window =>
			{
				Wizard.Get<DateTimePicker>(window, "datePicker").Value = new DateTime(2030, 3, 15);
				Wizard.Get<TextBox>(window, "urlTextBox").Text = "https://renew.test/";
			});
			string script = Output(folder).Catalog.GetAsDict(PdfName.Openaction).GetAsString(PdfName.Js).ToUnicodeString();
			Assert.Contains("global_nYear = 2030", script);
			// The month is expected zero-based, as JavaScript dates count them: March gives 2.
			Assert.Contains("global_nMonth = 2", script);
			Assert.Contains("app.launchURL(\"https://renew.test/\")", script);
			Assert.EndsWith("}\r\n\tnag();", script);
		}

		[Fact]
		public void FlattenLeavesNoFormFields()
		{
			Assert.Empty(Output(Wizard.Run("flattenRadioButton")).AcroFields.Fields);
		}

		[Fact]
		public void PasswordProtectionOpensOnlyWithTheUserPassword()
		{
			string folder = Wizard.Run("passwordRadioButton", window =>
			{
				// The window is never shown here, so its shown handler is called by hand;
				// WindowTests has that handler preparing the work folder.
				Wizard.Call(window, "OnMainWindowShown", window, EventArgs.Empty);
				Wizard.Get<TextBox>(window, "userPasswordTextBox").Text = "user";
				Wizard.Get<TextBox>(window, "ownerPasswordTextBox").Text = "owner";
			});
			Assert.Throws<BadPasswordException>(() => Output(folder));
			string path = Path.Combine(folder, "sample.pdf");
			Assert.Equal(2, new PdfReader(path, iTextSharp.text.DocWriter.GetIsoBytes("user")).NumberOfPages);
		}
	}
}
