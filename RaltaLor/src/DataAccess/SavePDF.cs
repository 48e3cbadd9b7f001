/*
 * Writes a scan report as an A4 PDF file. The constructor picks a folder, builds a file name from
 * whichever name data is present plus a timestamp, then calls CreatePDF. CreatePDF adds the
 * sections in a fixed order: user comment, MRZ match note, MRZ table, images, validation, bar
 * codes, parsed bar-code data and stripe data. Each table comes from a private Add_ method. Once
 * content is on the page, most later sections start a new page. File and argument exceptions are
 * logged in the constructor, and a failure inside CreatePDF deletes the half-written file before
 * rethrowing.
 */
namespace RaltaLor.DataAccess
{
	using RaltaLor.Model;
	using iTextSharp.text;
	using iTextSharp.text.pdf;
	using NLog;
	using System;
	using System.Collections.Generic;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Text;
	using System.Windows.Media.Imaging;

	public sealed class SavePDF
	{
		private Font _titleFont = new Font(Font.HELVETICA, 16, Font.BOLD, BaseColor.Black);
		private Font _paragraphFont = new Font(Font.HELVETICA, 16, Font.NORMAL, BaseColor.Black);
		/// <summary>
		/// Background for each table's title cell and, in the bar-code table, its Type and Value
		/// headings.
		/// </summary>
		private BaseColor _blueBackgroundColour = new BaseColor(220, 232, 243);

		private static Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// All the work happens in the constructor. Only the file and argument exceptions caught
		/// below are logged; any other exception, such as an iText error rethrown by CreatePDF,
		/// reaches the caller.
		/// </summary>
		public SavePDF(BitmapImageData[] images, MsrRawData mrzRawData, MrzData mrzData, Boolean saveImages, string saveLocation, ValidationClass validationClass, int Mrz_v_DG1, List<BarCodeInfo> barCodes, List<BarCodeParserData> barCodeParserData, MsrRawData msrRawData, MsrData msrData, string userComment)
		{
			// Build "filename"
			StringBuilder strPath = new StringBuilder();

			// Any location that merely contains the text Default selects a fixed subfolder under
			// the user's Personal (My Documents) folder; otherwise the location is used as given.
			if (saveLocation.Contains("Default"))
			{
				strPath.Append(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal));

				strPath.Append("/My SydeVan Data/PDFs");
			}
			else
			{
				strPath.Append(saveLocation);
			}

			try
			{
				// Make sure "filename" has been created in "My Documents"
				if (!Directory.Exists(strPath.ToString()))
				{
					// CreateDirectory also creates every missing parent folder on the path.
					Directory.CreateDirectory(strPath.ToString());
				}

				strPath.Append("/");

				StringBuilder fileName = new StringBuilder();


				// The name source is chosen by priority: MRZ first, then the stripe card holder,
				// then parsed bar-code data. With none of them, the file name is the timestamp
				// alone. TrimEnd keeps trailing spaces out of the file name.
				if (mrzData != null)
				{
					if (mrzData.LastName != null)
					{
						fileName.Append(mrzData.LastName.TrimEnd());
						fileName.Append("_");
					}

					if(mrzData.FirstName != null)
					{
						fileName.Append(mrzData.FirstName.TrimEnd());
						fileName.Append("_");
					}
				}
				else if(msrData != null)
				{
					if(msrData.CardHolder != null)
					{
						String[] allNames = msrData.CardHolder.Split(' ', ',');
						string separatedName = "";
						foreach(string name in allNames)
						{
							// Each piece is put in front of the string built so far, so the order
							// is reversed. 'LAST,FIRST' gives 'FIRST_LAST_', while 'LAST, FIRST'
							// splits into LAST, an empty piece and FIRST and gives 'FIRST__LAST_'.
							separatedName = name + "_" + separatedName;
						}
						fileName.Append(separatedName);
					}
				}
				else if (barCodeParserData != null)
				{
					// now setup the file name using details from the card.
					string lastName = BarCodeParserClass.GetFamilyName(barCodeParserData);
					string name = BarCodeParserClass.GetName(barCodeParserData);
					// Only one of the two has to be present. Appending a null string adds nothing,
					// so a missing family name gives '_NAME_'.
					if (lastName != null || name != null)
					{
						fileName.Append(lastName);
						fileName.Append("_");
						fileName.Append(name);
						fileName.Append("_");
					}
				}

				// Adds a 17-digit timestamp from year down to milliseconds, so repeated scans of
				// the same person get different names, e.g. LAST_FIRST_ followed by the digits,
				// then .pdf.
				fileName.Append(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
				
				strPath.Append(fileName).Append(".pdf");

				CreatePDF(strPath.ToString(), images, mrzRawData, mrzData, saveImages, validationClass, Mrz_v_DG1, barCodes, barCodeParserData, msrRawData, msrData, userComment);
			}
			catch (DirectoryNotFoundException e)
			{
				// DirectoryNotFoundException and PathTooLongException derive from IOException, and
				// ArgumentNullException derives from ArgumentException. The derived catches must
				// therefore come first, because C# rejects a catch that an earlier one already
				// covers.
				logger.Warn("SavePDF DirectoryNotFoundException " + e.ToString());
			}
			catch (PathTooLongException e)
			{
				logger.Warn("SavePDF PathTooLongException " + e.ToString());
			}
			catch (IOException e)
			{
				logger.Warn("SavePDF IOException " + e.ToString());
			}
			catch (UnauthorizedAccessException e)
			{
				logger.Warn("SavePDF UnauthorizedAccessException " + e.ToString());
			}
			catch (ArgumentNullException e)
			{
				logger.Warn("SavePDF ArgumentNullException " + e.ToString());
			}
			catch (ArgumentException e)
			{
				logger.Warn("SavePDF ArgumentException " + e.ToString());
			}
		}

		/// <summary>
		/// Creates the PDF from the passed values and saves it to the filename.
		/// </summary>
		public void CreatePDF(string filename, BitmapImageData[] images, MsrRawData mrzRawData, MrzData mrzData, Boolean includeImages, 
			ValidationClass valclass, int Mrz_v_DG1, List<BarCodeInfo> barCodes, List<BarCodeParserData> barCodeParserData, 
			MsrRawData msrRawData, MsrData msrData, string userComment)
		{
			// FileMode.Create overwrites an existing file of the same name, and FileShare.None
			// stops anything else from opening the file while the report is written.
			using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				// Margins in points are left 10, right 10, top 80 and bottom 10. The wide top
				// margin leaves room for the logo that pdfPage draws at the start of every page.
				Document document = new Document(PageSize.A4, 10, 10, 80, 10);

				try
				{
					using (PdfWriter writer = PdfWriter.GetInstance(document, fs))
					{
						// The page event must be attached before Open so that the first page also
						// gets the header and footer.
						writer.PageEvent = new pdfPage();

						document.AddAuthor("SydeVan Interfacing Solutions");

						document.AddCreator("");

						document.AddKeywords("SydeVan Document Reader Software");

						document.AddSubject("Scanned details");

						document.AddTitle("PDF created by SydeVan Document Reader");

						document.Open();

						if (!String.IsNullOrEmpty(userComment))
						{
							document.Add(Add_UserComment_To_PDF(userComment));
						}
						// A note is printed only when the value is 0; any other value adds
						// nothing.
						if (Mrz_v_DG1 == 0)
						{
							document.Add(new Paragraph("DG1 and MRZ match"));
						}
						// addedItem records whether any content has been placed yet. Each later
						// section uses it to start a fresh page without leaving a blank first
						// page.
						bool addedItem = false;
						if (mrzData != null)
						{
							addedItem = true;
							document.Add(Add_Mrz_To_PDF(mrzRawData, mrzData));					
						}
						if (includeImages && images != null)
						{
							if (addedItem)
							{
								document.NewPage();
							}
							int lastImageheight = 0;
							foreach (var image in images)
							{
								if (image != null)
								{
									// An image whose decode failed is left out entirely, including
									// its heading.
									if (image.Type != BitmapImageData.BitmapType.BadDecode_Sec &&
										image.Type != BitmapImageData.BitmapType.BadDecode)
									{
										addedItem = true;
										// The WPF image is converted through System.Drawing into
										// BMP bytes because iText's Image.GetInstance takes
										// encoded image bytes.
										MemoryStream imageStream = new MemoryStream();
										using (System.Drawing.Bitmap bitmap = BitmapImage2Bitmap(image.Bitmap))
											bitmap.Save(imageStream, ImageFormat.Bmp);
										Image img = Image.GetInstance(imageStream.ToArray());

										img.ScalePercent(20f);
										img.Alignment = Element.ALIGN_CENTER;

										// The heading label is taken from the imageType array,
										// indexed by the numeric value of Type.
										Paragraph head = new Paragraph(image.imageType[(int)image.Type] + " Image");
										head.Alignment = Element.ALIGN_CENTER;
										head.Font = _titleFont;

										// Image heights add up until the total passes 3000, which
										// forces a new page; the counter then restarts at the
										// current image's height. With three images 1200 high, the
										// third brings the total to 3600, so it goes to a new page
										// and the counter becomes 1200.
										lastImageheight += (int)img.Height;

										if (lastImageheight > 3000)
										{
											document.NewPage();
											lastImageheight = (int)img.Height;
										}

										document.Add(head);
										document.Add(img);
										document.Add(new Paragraph("  "));
									}
								}
							}
							writer.Flush();
						}

						if (valclass != null && valclass.Count() > 0)
						{
							if (addedItem)
							{
								document.NewPage();
							}
							document.Add(Add_Validation_to_Pdf(valclass));
							addedItem = true;
						}
						if (barCodes != null && barCodes.Count > 0)
						{
							if (addedItem)
							{
								document.NewPage();
							}
							document.Add(Add_BarCodes_To_PDF(barCodes));
							addedItem = true;

						}
						if (barCodeParserData != null && barCodeParserData.Count > 0)
						{
							BarCodeParserData item = BarCodeParserClass.GetDocumentTypeItem(barCodeParserData);
							// The parsed table is added only when the document-type entry exists
							// and its value is non-empty.
							if (item != null && item.ParserValue != null && item.ParserValue.Length > 0)
							{
								if(addedItem)
								{
									document.NewPage();
								}
								document.Add(Add_BarCodeParserData_To_PDF(barCodeParserData));
								addedItem = true;
							}
						}

						if (msrRawData != null && msrData != null)
						{
							// Stripe data is added only when both the raw and the parsed data
							// exist. Unlike the other sections, it neither opens a new page nor
							// sets addedItem, so it follows on whatever page came last.
							document.Add(Add_Msr_To_PDF(msrRawData, msrData));
						}

						writer.Flush();
						document.Close();
					}
				}
				catch (System.Exception)
				{
					// A PDF that failed part way is no report: it is removed and the caller told.
					fs.Close();
					// The stream is closed first because, with FileShare.None, the open handle
					// would make the delete fail.
					File.Delete(filename);
					throw;
				}
			}
        }

		/// <summary>
		/// Encodes the WPF bitmap as BMP into memory, then decodes it with System.Drawing. A Bitmap
		/// read from a stream needs that stream to stay open, so it is copied into a new Bitmap
		/// that outlives both using blocks. The caller owns the copy and disposes it.
		/// </summary>
		private System.Drawing.Bitmap BitmapImage2Bitmap(BitmapImage bitmapImage)
		{
			using (MemoryStream outStream = new MemoryStream())
			{
				BmpBitmapEncoder enc = new BmpBitmapEncoder();
				enc.Frames.Add(BitmapFrame.Create(bitmapImage));
				enc.Save(outStream);
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream))
				{
					return new System.Drawing.Bitmap(bitmap);
				}
			}
		}

		#region AddClassesToPDF
		private PdfPTable Add_Validation_to_Pdf(ValidationClass validationClass)
        {
			PdfPTable table = new PdfPTable(2);
			// With no entries, the table is returned with two columns and no rows. CreatePDF calls
			// this only when Count is above zero.
			if (validationClass.Count() > 0)
			{
				table.TotalWidth = 400f;
				table.LockedWidth = true;
				table.SpacingBefore = 10f;
				table.SpacingAfter = 10f;
				// Column widths are relative: 1:3 of the locked 400-point width gives columns of
				// 100 and 300 points.
				float[] widths = new float[] { 1f, 3f };
				table.SetWidths(widths);
				table.HorizontalAlignment = Element.ALIGN_CENTER;

				PdfPCell cell = new PdfPCell(new Phrase("Validation Information", _paragraphFont));

				cell.BackgroundColor = _blueBackgroundColour;
				cell.Colspan = 2;
				cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
				table.AddCell(cell);

				foreach (var data in validationClass.Data)
				{
					table.AddCell(data.AuthField);
					table.AddCell(data.AuthValue);
				}
			}
			return new PdfPTable(table);
		}

		/// <summary>
		/// Builds a one-column, 400-point table with a shaded title row and the comment text in the
		/// row beneath it.
		/// </summary>
		private PdfPTable Add_UserComment_To_PDF(string userComment)
		{
			PdfPTable table = new PdfPTable(1);
			table.TotalWidth = 400f;
			table.LockedWidth = true;
			table.SpacingBefore = 10f;
			table.SpacingAfter = 10f;
			float[] widths = new float[] { 10f };
			table.SetWidths(widths);
			table.HorizontalAlignment = Element.ALIGN_CENTER;

			PdfPCell cell = new PdfPCell(new Phrase("User Comment", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.Colspan = 1;
			cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
			table.AddCell(cell);
			table.AddCell(userComment);

			return new PdfPTable(table);
		}


		/// <summary>
		/// Each row holds a label and then its value across 3:7 columns (120 and 280 of the 400
		/// points). The three raw lines come before the parsed fields.
		/// </summary>
		private PdfPTable Add_Mrz_To_PDF(MsrRawData mrzRawData, MrzData mrzData)
        {
			PdfPTable table = new PdfPTable(2);
            table.TotalWidth = 400f;
            table.LockedWidth = true;
            table.SpacingBefore = 10f;
            table.SpacingAfter = 10f;
            float[] widths = new float[] { 3f, 7f };
            table.SetWidths(widths);
            table.HorizontalAlignment = Element.ALIGN_CENTER;

			PdfPCell cell = new PdfPCell(new Phrase("Mrz Information", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.Colspan = 2;
			cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
			table.AddCell(cell);

			table.AddCell("Line One Data");
			table.AddCell(mrzRawData.LineOneData);
			table.AddCell("Line Two Data");
			table.AddCell(mrzRawData.LineTwoData);
			table.AddCell("Line Three Data");
			table.AddCell(mrzRawData.LineThreeData);

			table.AddCell("Type");
			table.AddCell(mrzData.Type);
			table.AddCell("Document Number");
			table.AddCell(mrzData.DocumentNumber);
			table.AddCell("Date of Birth");
			table.AddCell(mrzData.DateOfBirth);
			table.AddCell("Date of Expiry");
			table.AddCell(mrzData.DateOfExpiry);
			table.AddCell("Issuer");
			table.AddCell(mrzData.IssuingState);
			table.AddCell("Nationality");
			table.AddCell(mrzData.Nationality);
			table.AddCell("Last Names");
			table.AddCell(mrzData.LastName);
			table.AddCell("First Names");
			table.AddCell(mrzData.FirstName);
			table.AddCell("Discretionary 1");
			table.AddCell(mrzData.OptionalDataOne);
			table.AddCell("Discretionary 2");
			table.AddCell(mrzData.OptionalDataTwo);
			table.AddCell("Gender");
			table.AddCell(mrzData.Gender);

			return new PdfPTable(table);
        }

		private PdfPTable Add_BarCodes_To_PDF(List<BarCodeInfo> barCodes)
        {
			PdfPTable table = new PdfPTable(2);
			table.TotalWidth = 400f;
			table.LockedWidth = true;
			table.SpacingBefore = 10f;
			table.SpacingAfter = 10f;
			float[] widths = new float[] { 2f, 6f };
			table.SetWidths(widths);
			table.HorizontalAlignment = Element.ALIGN_CENTER;
			PdfPCell cell = new PdfPCell(new Paragraph("Bar Codes", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.Colspan = 2;
			cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
			table.AddCell(cell);

			cell = new PdfPCell(new Phrase("Type", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.HorizontalAlignment = 0;
			table.AddCell(cell);

			cell = new PdfPCell(new Phrase("Value", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.HorizontalAlignment = 0;
			table.AddCell(cell);

			// The list is read as a sequence. A DocType entry decides whether the BarCodeType and
			// BarCode entries after it are printed, and each printed type/value pair fills one
			// row. Under DocType 'Bar Code', a type QR followed by a value 123 adds the row QR |
			// 123. Under any other DocType those entries are skipped until the next DocType, and
			// entries with any other Name are ignored.
			Boolean isBarCode = false;
			foreach (BarCodeInfo item in barCodes)
			{
				switch (item.Name)
				{
					case "DocType":
						isBarCode = (item.Item == "Bar Code");// this is only a document type not bar code
						break;
					case "BarCodeType":
						if (!isBarCode) break;
						table.AddCell(item.Item);
						break;
					case "BarCode":
						if (isBarCode)
						{
							table.AddCell(item.Item);
						}
						break;
				}
			}

			return table;
		}

		private PdfPTable Add_BarCodeParserData_To_PDF(List<BarCodeParserData> barCodeParserData)
		{
			PdfPTable table = new PdfPTable(2);
			table.TotalWidth = 400f;
			table.LockedWidth = true;
			table.SpacingBefore = 10f;
			table.SpacingAfter = 10f;
			float[] widths = new float[] { 2f, 6f };
			table.SetWidths(widths);
			table.HorizontalAlignment = Element.ALIGN_CENTER;

			string header = "Document Bar Code Data";
			BarCodeParserData item = BarCodeParserClass.GetDocumentTypeItem(barCodeParserData);
			// For a document type of DL, the title changes and that entry is removed from the
			// caller's list. It is therefore not printed as a row and is still missing from the
			// list after this method returns.
			if(item != null && item.ParserValue == "DL")
			{
				header = "Driving Licence Information";

				// now remove this ite
				barCodeParserData.Remove(item);
			}
			PdfPCell cell = new PdfPCell(new Paragraph(header, _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.Colspan = 2;
			cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
			table.AddCell(cell);

			foreach(BarCodeParserData data in barCodeParserData)
			{
				table.AddCell(data.ParserField);
				table.AddCell(data.ParserValue);
			}

			return table;
		}

		/// <summary>
		/// Uses the same label/value layout as the MRZ table, with 2:6 columns giving 100 and 300
		/// points.
		/// </summary>
		private PdfPTable Add_Msr_To_PDF(MsrRawData msrRawData,MsrData msrData)
        {
			PdfPTable table = new PdfPTable(2);
			table.TotalWidth = 400f;
			table.LockedWidth = true;
			table.SpacingBefore = 10f;
			table.SpacingAfter = 10f;
			float[] widths = new float[] { 2f, 6f };
			table.SetWidths(widths);
			table.HorizontalAlignment = Element.ALIGN_CENTER;
			
			PdfPCell cell = new PdfPCell(new Phrase("Msr Information", _paragraphFont));
			cell.BackgroundColor = _blueBackgroundColour;
			cell.Colspan = 2;
			cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
			table.AddCell(cell);

			table.AddCell("Line One Data");
			table.AddCell(msrRawData.LineOneData);
			table.AddCell("Line Two Data");
			table.AddCell(msrRawData.LineTwoData);
			table.AddCell("Line Three Data");
			table.AddCell(msrRawData.LineThreeData);

			table.AddCell("Account Number");
			table.AddCell(msrData.AccountNumber);
			table.AddCell("Card Holder");
			table.AddCell(msrData.CardHolder);
			table.AddCell("Expiry Date");
			table.AddCell(msrData.ExpiryDate);
			table.AddCell("Service Code");
			table.AddCell(msrData.ServiceCode);
			table.AddCell("PVV");
			table.AddCell(msrData.PVV);
			table.AddCell("Discretionary Data");
			table.AddCell(msrData.DiscretionaryData);

			return new PdfPTable(table);
		}

		#endregion // AddClassesToPDF


	}
}
