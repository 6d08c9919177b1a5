using System;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace EMLConverterWizard.Tests
{
	/// <summary>Each operation, run by ReadFolderStructure on one sample file under the trial.</summary>
	public class OperationTests
	{
		static PdfReader Output(string folder)
		{
			return new PdfReader(Path.Combine(folder, "sample.pdf"));
		}

		[Fact]
		public void RemoveBlankPagesDropsThePageThatDrawsNothing()
		{
			Assert.Equal(1, Output(Wizard.Run("ce34d53d23259a4c6267ed5a5094948ed")).NumberOfPages);
		}

		[Fact]
		public void RemoveJavaScriptDropsDocumentScriptsAndTheOpenAction()
		{
			PdfReader reader = Output(Wizard.Run("ca1597efddaaab553a3df92baf11aca70"));
			Assert.Null(reader.JavaScript);
			PdfDictionary open = reader.Catalog.GetAsDict(PdfName.Openaction);
			Assert.True(open == null || open.Get(PdfName.Js) == null);
		}

		[Fact]
		public void RemoveImagesClearsThePageImages()
		{
			PdfDictionary resources = Output(Wizard.Run("c46e4107339d2a3ece7a2f2a0936f894d")).GetPageN(1).GetAsDict(PdfName.Resources);
			PdfDictionary xobjects = resources.GetAsDict(PdfName.Xobject);
			Assert.True(xobjects == null || xobjects.Size == 0);
		}

		[Fact]
		public void ListFontsWritesEachFontNameOnce()
		{
			string folder = Wizard.Run("c06e49c87282f8ace94b20e5795bee7a4");
			Assert.Equal(new[] { "Courier" }, File.ReadAllLines(Path.Combine(folder, "sample.fnt")));
		}

		[Fact]
		public void OptimiseDropsUnusedObjects()
		{
			string folder = Wizard.Run("c668710b9f2d176af59111f70f6f54d5c");
			Assert.DoesNotContain("unused-object", File.ReadAllText(Path.Combine(folder, "sample.pdf")));
		}

		[Fact]
		public void ExpiryDateSetsTheScriptWithDateAndUrlAsOpenAction()
		{
			string folder = Wizard.Run("dateRadioButton", window =>
			{
				Wizard.Get<DateTimePicker>(window, "datePicker").Value = new DateTime(2030, 3, 15);
				Wizard.Get<TextBox>(window, "dateTextBox").Text = "https://renew.test/";
			});
			string script = Output(folder).Catalog.GetAsDict(PdfName.Openaction).GetAsString(PdfName.Js).ToUnicodeString();
			Assert.Contains("global_nYear = 2030", script);
			Assert.Contains("global_nMonth = 2", script);
			Assert.Contains("app.launchURL(\"https://renew.test/\")", script);
			Assert.EndsWith("}\r\n\tnag();", script);
		}

		[Fact]
		public void FlattenLeavesNoFormFields()
		{
			Assert.Empty(Output(Wizard.Run("c3fd85eee85c558c67c7858df975451f0")).AcroFields.Fields);
		}

		[Fact]
		public void PasswordProtectionOpensOnlyWithTheUserPassword()
		{
			string folder = Wizard.Run("fieldRadioButton", window =>
			{
				Wizard.Call(window, "OnFormShown2", window, EventArgs.Empty);
				Wizard.Get<TextBox>(window, "nameTextBox").Text = "user";
				Wizard.Get<TextBox>(window, "prefixTextBox").Text = "owner";
			});
			Assert.Throws<BadPasswordException>(() => Output(folder));
			string path = Path.Combine(folder, "sample.pdf");
			Assert.Equal(2, new PdfReader(path, iTextSharp.text.DocWriter.GetIsoBytes("user")).NumberOfPages);
		}
	}
}
