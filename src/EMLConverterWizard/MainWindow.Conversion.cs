/*
 * Runs one chosen PDF operation over a list of source files and rebuilds their folder layout under
 * the output folder. ProcessSourceFiles walks sourceFiles, works out a source root, creates
 * matching output subfolders, and passes each entry to ProcessPdfFiles along with a counter for
 * that folder. ProcessPdfFiles expands a folder entry into its top-level PDFs and asks for a
 * password when a file needs one. It then applies whichever radio button is checked: remove blank
 * pages, strip JavaScript, clear images, list fonts, optimize, add a date-triggered open action,
 * flatten form fields, or otherwise set passwords. Both methods share cancelRequested, failedFiles
 * and the flag c16b7f9570b72a25afe30c3ca285c980a, which adds a watermark pass and limits how many
 * files each folder contributes.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace EMLConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Processes the given PDF file, or each PDF file of the given folder, with the selected option
		/// </summary>
		public void ProcessPdfFiles(int num,int iSavingType, string folderPath,string strTreePath, string strCurrentFolder)
		{
			// Any failure before the per-file loop, such as reading attributes or listing the
			// folder, drops to the outer catch and records strTreePath in failedFiles.
			try
			{
				string strDirectoryPath = strTreePath;
				FileAttributes Attributes = File.GetAttributes(strDirectoryPath); 
				bool bDirectory = false;
				// bDirectory ends up true only when the Directory bit is missing, so it marks a
				// single file. A folder leaves it false and takes the listing branch.
				if((Attributes & FileAttributes.Directory) != FileAttributes.Directory)
				{
					bDirectory = (Attributes != FileAttributes.Directory);
				}				
				string[] strFiles;
				if(!bDirectory)
				{
					// Only PDFs directly inside the folder are taken. num restarts at 0 so the
					// limit below counts from the first file of this folder.
					strFiles = Directory.GetFiles(strDirectoryPath, @"*.pdf", SearchOption.TopDirectoryOnly);
					num =0;
				}
				else
				{
					strFiles= new string[1];
					strFiles[0]=strTreePath;
				}
				for (int i = 0; i < strFiles.Length; i++)
				{
					// Each file has its own try, so a failure on one file is recorded and the loop
					// continues with the next.
					try{
					strTreePath	= strFiles[i];					
					// Here check for the filtering...
					if (strTreePath.ToLower().EndsWith(".pdf"))
					{
						if(cancelRequested)
						{
							break;
						}
						// Trace with the flag set and num starting at 0: the first file passes
						// with num 0 and the second with num 1, then the third sees num 2 and
						// stops the loop. A single-file entry arriving with a counter of 2 or more
						// is skipped entirely.
						if(c16b7f9570b72a25afe30c3ca285c980a && num > 1)
						{
							break;
						}
						// Progress is reported with the count before it is incremented.
						UpdateProgress(num);
						// to increment count...
						num ++;
						string strPdfShortName = string.Empty;
						int iFindchar = strTreePath.LastIndexOf(Path.DirectorySeparatorChar);
						if(iFindchar != -1) 
						{
							strPdfShortName = strTreePath.Substring(iFindchar + 1);
						}
						// The output keeps the source file name inside folderPath, joined with a
						// hard-coded backslash.
						string strPdfOutputPath = folderPath + "\\" + strPdfShortName;
						// Options here 					

						if(blankPagesRadioButton.Checked)
						{
							bool bSaved = false;
							bool begSaved = false;							
							// Each option first binds a PdfFileInfo to learn whether an open
							// password is set. If one is, a modal dialog asks for it, and the
							// document is opened with that password and decrypted before any
							// change.
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;

								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}
							// Now parse through the pages and remove the blank pages
							for(int page =1;page <= docSource.Pages.Count;page ++)
							{
								// A page counts as blank under IsBlank with a 0.01 threshold.
								bSaved = docSource.Pages[page].IsBlank(0.01);
								if(bSaved)
								{
									try
									{
										// A blank-looking page that carries images is kept. If
										// reading its resources throws, the empty catch leaves the
										// blank verdict unchanged.
										if (!(docSource.Pages[page].Resources == null) && docSource.Pages[page].Resources.Images.Count > 0)
										{
											bSaved = false;
										}
									}
									catch
									{
									}
								}
								// After a deletion, page-- makes the loop revisit the same index.
								// For example, deleting page 3 sets page to 2, and the increment
								// brings it back to 3, which now holds the former page 4.
								if(bSaved) 
								{
									begSaved = true;
									// 1. Delete that page
									docSource.Pages.Delete(page);
									// 2. Decrement the page index since there are less pages now...
									page--;
								}								
							}	
							// When no page was removed, no output file is written. The watermark
							// pass further down then finds nothing to stamp, and the file is not
							// listed as failed.
							if(begSaved)
							{
								docSource.Save(strPdfOutputPath);
							}
						}
						else if (javaScriptRadioButton.Checked)
						{
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;

								//decrypt here and save the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
								// The stripper works on file paths, so an encrypted source is
								// first saved decrypted as TempPdf.pdf in the output folder and
								// stripped from there.
								string strFileName = folderPath + "\\" + "TempPdf" + ".pdf";
								docSource.Save(strFileName);
								strTreePath = strFileName;
							}
							// Remove Javascript - create new PdfJavaScriptStripper object
							Aspose.Pdf.Facades.PdfJavaScriptStripper stripper = new Aspose.Pdf.Facades.PdfJavaScriptStripper();
							// Remove Javascript from the input PDF and save in the output PDF file
							stripper.Strip(strTreePath, strPdfOutputPath);
							// The facade is still bound to the original file, so this repeats the
							// password test and deletes the decrypted temporary copy.
							if(pdfInfoFacade.HasOpenPassword)
							{
								// Now remove the file ...
								File.Delete(strTreePath);
							}
						}
						else if (imagesRadioButton.Checked)
						{
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;

								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}
							// Clear the page images
							for(int page =1;page <= docSource.Pages.Count;page ++)
							{
								// Every image in a page's resources is cleared, not just some of
								// them.
								if(docSource.Pages[page].Resources.Images.Count > 0)
									docSource.Pages[page].Resources.Images.Clear();
							}

							docSource.Save(strPdfOutputPath);
							docSource.Dispose();
						}
						else if(fontsRadioButton.Checked)
						{
							// Only a lowercase ".pdf" is removed, so "A.PDF" yields "A.PDF.fnt".
							// The shortened name is also what the password dialog shows for this
							// option.
							strPdfShortName = strPdfShortName.Replace(".pdf","");
							string strFileName = folderPath + "\\" + strPdfShortName + ".fnt";
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;
				
								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}
							Aspose.Pdf.Text.Font[] fontsPdfDoc = docSource.FontUtilities.GetAllFonts();
							FileStream fOut = null;
							FileInfo tmpFI = new FileInfo (strFileName) ;
							StreamWriter outStream = null;
							// Create truncates any existing .fnt file of the same name. This
							// option writes no PDF at strPdfOutputPath.
							fOut = tmpFI.Create();
							outStream = new StreamWriter (fOut);
							// Font names are kept once each, in first-seen order. A font whose
							// name lookup throws is skipped by the empty catch.
							System.Collections.Generic.List<string> lstFonts = new System.Collections.Generic.List<string>();
							foreach(Aspose.Pdf.Text.Font fdx in fontsPdfDoc)
							{
								try
								{
									if(!lstFonts.Contains(fdx.FontName))
										lstFonts.Add(fdx.FontName);
								}
								catch{}
							}
							// Each distinct font name goes on its own line of the .fnt file.
							for(int fonti = 0 ; fonti< lstFonts.Count;fonti++)
							{
								outStream.WriteLine(lstFonts[fonti]);
							}
							// Closing the writer flushes the buffered names and closes the
							// underlying file stream.
							outStream.Close();
						}
						else if (optimizeRadioButton.Checked)
						{
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;				
								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}

							// OptimizeResources runs on the whole document before it is saved
							// under the source file name.
							docSource.OptimizeResources();
							docSource.Save(strPdfOutputPath);
						}
						else if(dateRadioButton.Checked)
						{
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;	
								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}
							DateTime finDateTime = datePicker.Value;
							string strJSToSend = string.Empty ;																												
							// The month is reduced by one because JavaScript Date months count
							// from 0; a picked month of 3 is written as 2.
							strJSToSend = "var global_nYear = " + finDateTime.Year.ToString() + ";" + "\r\n\t";
							strJSToSend +=   "var global_nMonth = " + (finDateTime.Month - 1).ToString() + ";" + "\r\n\t";
							strJSToSend +=   "var global_nDay =	" + finDateTime.Day.ToString() + ";" + "\r\n\t";
							// When the document is opened on or after the picked day, the script
							// shows an alert, opens the address typed in urlTextBox and closes the
							// document.
							strJSToSend +=   @"function nag() {var aDate = new Date();var bDate = new Date(global_nYear,global_nMonth,global_nDay);if(aDate >= bDate) { " +
								"app.alert(\"<<Your message here>>\");" + "\r\n\r\n\t\t" +
								"app.launchURL(\"" + urlTextBox.Text + "\");" +
								"this.closeDoc();" + "\t" + "}";
							strJSToSend +=	"\t" + "}" + "\r\n\t" + "nag();";
							Aspose.Pdf.Annotations.JavascriptAction jsActn = new Aspose.Pdf.Annotations.JavascriptAction(strJSToSend);
							// Setting OpenAction makes the script run each time the saved file is
							// opened.
							docSource.OpenAction = jsActn;
							docSource.Save(strPdfOutputPath);
						}
						else if(flattenRadioButton.Checked)
						{
							Aspose.Pdf.Facades.PdfFileInfo pdfInfoFacade = new Aspose.Pdf.Facades.PdfFileInfo() ;
							pdfInfoFacade.BindPdf(strTreePath);
							Aspose.Pdf.Document docSource = null;
							if(pdfInfoFacade.HasOpenPassword)
							{
								textPdfPasswordCaption txtPassCap=new textPdfPasswordCaption();
								txtPassCap.strFileName = strPdfShortName;
								txtPassCap.strFilePath = strTreePath;
								txtPassCap.ShowDialog();
								string strPassword = txtPassCap.strCurrentPassword;				
								//decrypt here the source doc
								docSource = new Aspose.Pdf.Document(strTreePath, strPassword);
								docSource.Decrypt();
							}
							else
							{
								docSource = new Aspose.Pdf.Document(strTreePath);
							}
							// Flatten only if any fields are found...
							if(docSource.Form.Fields.Length > 0)
							{
								foreach(Aspose.Pdf.Forms.Field fld in docSource.Form.Fields)
								{
									fld.Flatten();
								}
							}
							docSource.Save(strPdfOutputPath);
						}
						else
						{
							if (c16b7f9570b72a25afe30c3ca285c980a) 
							{
								// tempFolder and the short name are joined directly, with no
								// separator added. The copy overwrites any earlier one.
								string strPath2use = tempFolder + strPdfShortName;
								File.Copy(strTreePath,strPath2use,true);
								if(c16b7f9570b72a25afe30c3ca285c980a && File.Exists(strPath2use))
								{
									// TempPdf.pdf in the output folder is the same scratch name
									// used by the JavaScript option and by the final watermark
									// pass.
									string strTempPath = folderPath + "\\" + "TempPdf" + ".pdf";
									iTextSharp.text.pdf.PdfReader	r = null;
									FileStream						fs = null;//Abre stream del que escibir el NEWPDF
									iTextSharp.text.pdf.PdfStamper	stamp = null;
									r = new iTextSharp.text.pdf.PdfReader(strPath2use);
									fs = new FileStream(strTempPath, System.IO.FileMode.Create);
									try{
									stamp = new iTextSharp.text.pdf.PdfStamper(r, fs);
									iTextSharp.text.pdf.PdfWriter writer = stamp.Writer;

									//------------------------------------SETS THE WATERMARK
									for(int page=1; page<=r.NumberOfPages; page++)
									{
										// GetPageSizeWithRotation returns the size as displayed,
										// so the centre point stays correct on rotated pages.
										iTextSharp.text.Rectangle pageRect = r.GetPageSizeWithRotation(page);
										// Under content is drawn beneath the existing page
										// content. The text is Helvetica at 20 points with 0.4
										// fill opacity, centred on the page and turned 45 degrees.
										iTextSharp.text.pdf.PdfContentByte cb = stamp.GetUnderContent(page);
										cb.SetFontAndSize(iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, "Cp1250" ,false),20);
										iTextSharp.text.pdf.PdfGState state = new iTextSharp.text.pdf.PdfGState();
										state.FillOpacity = 0.4f;
										cb.SetGState(state);
										cb.SetColorFill(iTextSharp.text.BaseColor.Blue);
										cb.BeginText();
										cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, "PDFBuddy by Sample Vendor Ltd", pageRect.Width/2, pageRect.Height/2, 45);
										cb.EndText();
									}
									stamp.Close(); r.Close();
									}finally{ fs.Close(); }
									if(c16b7f9570b72a25afe30c3ca285c980a)
									{
										// Delete the temporary file created now ..
										if(File.Exists(strTempPath))
										{
											// The stamped file replaces the temporary copy.
											// strTreePath is then pointed at that copy, so the
											// password step below loads the watermarked version.
											if(File.Exists(strPath2use)) File.Delete(strPath2use);
											File.Copy(strTempPath,strPath2use);
											File.Delete(strTempPath);
											strTreePath = strPath2use;
										}
									}
								}
							}
							
							// This is the fallback when no other option is checked: the document
							// is reopened with Syncfusion, and the user and owner passwords are
							// taken from the text boxes.
							Syncfusion.Pdf.Parsing.PdfLoadedDocument ld = new Syncfusion.Pdf.Parsing.PdfLoadedDocument(strTreePath);
							// Then using this loaded document, set the security options
							ld.Security.UserPassword = userPasswordTextBox.Text;
							ld.Security.OwnerPassword = ownerPasswordTextBox.Text;
							// also enable or disable permission flags:
							ld.Security.Permissions = Syncfusion.Pdf.Security.PdfPermissionsFlags.Default;
							// now save only the ld loaded here...
							ld.Save(strPdfOutputPath);
							// Close(true) releases the loaded document once it has been saved.
							ld.Close(true);
						}

						// With the flag set, this pass stamps whichever output PDF the chosen
						// option produced, using the same watermark settings as above. It goes
						// through TempPdf.pdf and then overwrites the output.
						if(c16b7f9570b72a25afe30c3ca285c980a && File.Exists(strPdfOutputPath))
						{
							string strTempPath = folderPath + "\\" + "TempPdf" + ".pdf";
							iTextSharp.text.pdf.PdfReader	r = null;
							FileStream						fs = null;//Abre stream del que escibir el NEWPDF
							iTextSharp.text.pdf.PdfStamper	stamp = null;
							r = new iTextSharp.text.pdf.PdfReader(strPdfOutputPath);
							fs = new FileStream(strTempPath, System.IO.FileMode.Create);
							try{
							stamp = new iTextSharp.text.pdf.PdfStamper(r, fs);
							iTextSharp.text.pdf.PdfWriter writer = stamp.Writer;

							//------------------------------------SETS THE WATERMARK
							for(int page=1; page<=r.NumberOfPages; page++)
							{
								iTextSharp.text.Rectangle pageRect = r.GetPageSizeWithRotation(page);
								iTextSharp.text.pdf.PdfContentByte cb = stamp.GetUnderContent(page);
								cb.SetFontAndSize(iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, "Cp1250" ,false), 20);
								iTextSharp.text.pdf.PdfGState state = new iTextSharp.text.pdf.PdfGState();
								state.FillOpacity = 0.4f;
								cb.SetGState(state);
								cb.SetColorFill(iTextSharp.text.BaseColor.Blue);
								cb.BeginText();
								cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, 
									"PDFBuddy by Sample Vendor Ltd", pageRect.Width/2f, pageRect.Height/2f, 45f);
								cb.EndText();
							}
							stamp.Close(); r.Close();
							}finally{ fs.Close(); }
							if(c16b7f9570b72a25afe30c3ca285c980a)
							{
								// Delete the temporary file created now ..
								if(File.Exists(strTempPath))
								{
									// The output is deleted before the copy because File.Copy
									// without overwrite would fail on an existing target.
									if(File.Exists(strPdfOutputPath)) File.Delete(strPdfOutputPath);
									File.Copy(strTempPath,strPdfOutputPath);
									File.Delete(strTempPath);
								}
							}
						}
					}
					}catch(System.Exception excep)
					{
						// A file that is left with no output is named in the message at the end of the run.
						if(!File.Exists(folderPath + "\\" + Path.GetFileName(strFiles[i]))) failedFiles.Add(strFiles[i] + " - " + excep.Message);
					}
				}
			}
			catch(System.Exception excep)
			{
				// strTreePath here may already point at the last file the loop reached rather than
				// the entry that was passed in.
				failedFiles.Add(strTreePath + " - " + excep.Message);
			}
		}
		/// <summary>
		/// For creating multiple threads...
		/// </summary>
		private void ProcessSourceFiles()
		{
			try
			{
				// Pdf File types
				int SourceCounter = strSourceDirectory.Length;
				// SourceCounter is the length of the source root prefix. It is used to cut each
				// file path down to its part relative to that root.
				string prevfolder = string.Empty;
				int int_local_folder_counter=0;
				// failedFiles is emptied first, so the closing message lists only failures from
				// this run.
				failedFiles.Clear();
				for(int i=0;i<sourceFiles.Count;i++)
				{
					// Any checks...
					try
					{
						if(cancelRequested)
						{
							break;
						}
						try
						{
							// With no selected path, the root is taken from the first separator at
							// or after index 3, which skips a drive prefix. For example,
							// "C:\Docs\a.pdf" gives "C:\Docs".
							if(selectedPath  == string.Empty)
							{
								int intOrgPos = sourceFiles[i].IndexOf(Path.DirectorySeparatorChar,3);
								if(intOrgPos != -1)
								{
									string strNew = sourceFiles[i].Substring(0,intOrgPos);
									strSourceDirectory = strNew;
									SourceCounter = strSourceDirectory.Length;
								}
								else
								{
									// A path with no further separator falls back to its first
									// three characters, such as "C:\".
									strSourceDirectory = sourceFiles[i].Substring(0,3);
									SourceCounter = strSourceDirectory.Length;
								}
							}
						}
						catch
						{}
						string strContainerName = string.Empty;
						int intfind = sourceFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
						if(intfind != -1)
						{
							strContainerName = sourceFiles[i].Substring(intfind + 1);
							// currentFileName gets the file's directory, kept to its last 40
							// characters. A 50-character directory loses its first 10 characters
							// and gains a "..." prefix, giving 43 characters.
							currentFileName = sourceFiles[i].Substring(0,intfind);
							string strTempGlobal = currentFileName;
							if(strTempGlobal.Length > 40)
							{
								strTempGlobal = strTempGlobal.Remove(0,strTempGlobal.Length - 40);
								strTempGlobal = "..." + strTempGlobal;
							}
							currentFileName = strTempGlobal;
							intfind = strContainerName.LastIndexOf('.');
							if(intfind != -1) strContainerName = strContainerName.Substring(0,intfind);
						}
						// Now Create the directory to receive the files at this location...
						string strFolderName = string.Empty;
						string strTailFolderName = string.Empty;
						intfind = strSourceDirectory.LastIndexOf(Path.DirectorySeparatorChar);
						if(intfind != -1)
						{
							// Output goes into a subfolder named after the last segment of the
							// root: root "C:\Docs" with output "D:\Out" gives "D:\Out\Docs". A
							// failure while creating it is swallowed.
							strTailFolderName = strSourceDirectory.Substring(intfind + 1);
							strFolderName = strTailFolderName;
							try
							{
								// Here we explicitly specify the filename...
								strFolderName = outputTextBox.Text + @"\" + strFolderName;
								if(!Directory.Exists(strFolderName)) Directory.CreateDirectory(strFolderName);
							}
							catch{}
				
						}
						else
						{
							// A root with no separator sends files straight into the output
							// folder.
							strFolderName = outputTextBox.Text;
						}												
						if(strSourceDirectory != sourceFiles[i]) 
						{												
							// The path relative to the root is walked one segment at a time, and
							// each missing folder is created. For example, "C:\Docs\sub\x.pdf"
							// under root "C:\Docs" leaves strFile "sub\x.pdf", creates
							// "D:\Out\Docs\sub", and stops at "x.pdf".
							string strFile = sourceFiles[i].Substring(SourceCounter + 1);
							intfind = strSourceDirectory.LastIndexOf(Path.DirectorySeparatorChar);
							if(intfind != -1)
							{
							
								while((intfind = strFile.IndexOf(Path.DirectorySeparatorChar)) != -1)
								{
									string strReqFolder = strFile.Substring(0,intfind);
									if(!Directory.Exists(strFolderName + @"\" + strReqFolder))
									{
										strFolderName = strFolderName + @"\" + strReqFolder;
										Directory.CreateDirectory(strFolderName);
									}
									else strFolderName = strFolderName + @"\" + strReqFolder;
									strFile = strFile.Remove(0,intfind + 1);
								}
							}
						}
						// GET THE Previous Folder count...
						string strPrevFoldName = string.Empty;
						int itmpPos = sourceFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
						if(itmpPos != -1)
						{
							strPrevFoldName = sourceFiles[i].Substring(0,itmpPos);
							// The counter climbs while consecutive entries share a parent folder
							// and restarts at 1 when the folder changes. The first entry counts as
							// 1 because prevfolder starts empty.
							if(strPrevFoldName == prevfolder || prevfolder.Length == 0)
							{
								int_local_folder_counter++;
							}
							else
							{
								int_local_folder_counter = 1;
							}
							prevfolder = strPrevFoldName;
						}
						else
						{
							// An entry with no separator uses its list index as the counter.
							int_local_folder_counter = i;
						}
						// The counter is passed in as num, but for a folder entry
						// ProcessPdfFiles resets it to 0.
						ProcessPdfFiles(int_local_folder_counter,6,strFolderName,sourceFiles[i],"");
					}
					catch{}// To paas through some of them with files of different format...
				}
				// The message is "cancelled", a list of failed files, or "all added". Each version
				// ends with the trimmed output path.
				string strDisplayUser = string.Empty;
				if(cancelRequested) strDisplayUser = "Process was Cancelled... ";			
				else if(failedFiles.Count > 0) strDisplayUser = "These files could not be processed:" + "\r\n" + string.Join("\r\n", failedFiles.ToArray()) + "\r\n" + "The other files were added to folder named ";
				else strDisplayUser = "All Files Added to folder named ";

				strDisplayUser += "\r\n" + outputTextBox.Text.Trim();
				string strOutputPath = outputTextBox.Text;
				// ResetControls runs before the message box, so the controls are restored while
				// the message is still shown.
				ResetControls();
				EMLConverterWizard.MainWindow.TopMostMessageBox.Show(strDisplayUser, messageBoxTitle);
				if(c16b7f9570b72a25afe30c3ca285c980a)
				{
					string strTempDispalyCount =  "Do you want to generate a 'Totals File' ?";
					DialogResult dlgResTotFile= EMLConverterWizard.MainWindow.TopMostMessageBox.Show(strTempDispalyCount , messageBoxTitle);
				}
				// Opens the Directory...
				if (Directory.Exists(strOutputPath)) 
				{									
					// The path is wrapped in quotes so Explorer opens folders whose names contain
					// spaces.
					Process.Start(@"Explorer.exe",  "\"" + strOutputPath + "\"");
				}
			}
			catch(Exception excep)
			{
				// Any error that escapes the loop is shown in a plain message box, and the summary
				// and Explorer steps are skipped.
				System.Windows.Forms.MessageBox.Show(excep.Message);
			}			
		}
		/// <summary>
		/// Returns everything before the last directory separator, or the whole string if there is
		/// none; "C:\a\b.pdf" gives "C:\a".
		/// </summary>
		private string FindFileDir(string strFullName)
		{
			string strReturn;
			int iPos = strFullName.LastIndexOf(Path.DirectorySeparatorChar);
			if(iPos != -1)
			{
				strReturn = strFullName.Substring(0,iPos);
			}
			else
			{
				strReturn = strFullName;
			}
			return strReturn;
		}
		/// <summary>
		/// Closing is blocked while conversionThread is alive. Otherwise the user confirms, and Yes
		/// ends the whole process at once instead of letting the form close normally.
		/// </summary>
		private void MainWindow_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				try
				{
					// This first check is for the cancel process by the user.							
					if(conversionThread != null)
					{
						if(conversionThread.IsAlive)
						{
							// The worker thread is suspended while the warning is shown and
							// resumed afterwards, then the close is cancelled.
							if(conversionThread != null) conversionThread.Suspend();
							string strLeftToDo1 = "Please cancel the program first , if you want to exit the application.";
							MessageBoxButtons		buttonsx=System.Windows.Forms.MessageBoxButtons.OK;
							System.Windows.Forms.MessageBox.Show(strLeftToDo1, messageBoxTitle, buttonsx,
								System.Windows.Forms.MessageBoxIcon.Warning);
							if(conversionThread != null) conversionThread.Resume();
							e.Cancel = true;
							return;
						}
					}
				}
				catch{}
				string strLeftToDo = "Are you sure you want to exit PDFBuddy?";
				MessageBoxButtons	buttons=System.Windows.Forms.MessageBoxButtons.YesNo;
				DialogResult result = System.Windows.Forms.MessageBox.Show(strLeftToDo, messageBoxTitle, buttons,
					System.Windows.Forms.MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					// Kill ends the process immediately, so no further closing or cleanup code
					// runs.
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
				else
				{
					e.Cancel = true;
				}
			}
			catch{}
		}
		private void label10_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnAdvOptions_Click(object sender, System.EventArgs e)
		{
			
		}

		private void pdfState_ListEmbeddedFonts_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}
	}
}
