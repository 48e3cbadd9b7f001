namespace RaltaLor.DataAccess
{
	using iTextSharp.text;
	using iTextSharp.text.pdf;
	using System;
	using System.Drawing.Imaging;

	/// <summary>
	/// Page event handler that draws the logo header when each page starts and the
	/// date/page/caption footer when it ends.
	/// </summary>
	public class pdfPage : PdfPageEventHelper
	{

		#region Private Properties

		protected Font FooterFont
		{
			get
			{
				BaseColor textColor = new BaseColor(128, 128, 128);
				return FontFactory.GetFont("Arial", 9, Font.NORMAL, textColor);
			}
		}

		/// <summary>
		/// Captured once when the handler is created, so every page footer shows the same time.
		/// This can differ from the timestamp in the file name.
		/// </summary>
		private DateTime fileCreationDatetime = DateTime.Now;

		#endregion // Private Properties

		/// <summary>
		/// Adds the header.
		/// Called when start of a PDFPage event occurs
		/// </summary>
		/// <param name="writer">Contains the drawing instruction for "the page"</param>
		/// <param name="doc">Document containing all the information for "the page"</param>
		public override void OnStartPage(PdfWriter writer, Document doc)
		{
			PdfPTable table;
			Image actualImage;

			try
			{
				// The table spans the full page width, and x = 0 places it at the page edge, not
				// inside the 10-point side margins.
				table = new PdfPTable(1) { TotalWidth = doc.PageSize.Width };

				// Create an image instance from the logo resource
				System.IO.MemoryStream logoStream = new System.IO.MemoryStream();
				RaltaLor.Properties.Resources.SydeVan_Logo_CMYK_white_software_bckg.Save(logoStream, ImageFormat.Jpeg);
				actualImage = Image.GetInstance(logoStream.ToArray());

				// Scale image
				actualImage.ScalePercent(30f);

				PdfPCell pdfCell = new PdfPCell(actualImage) { HorizontalAlignment = 0, PaddingLeft = 30f, Border = 0 };

				table.AddCell(pdfCell);

				// Rows 0 to -1 writes all rows. The top edge sits 10 points below the page top,
				// inside the 80-point top margin.
				table.WriteSelectedRows(0, -1, 0, ((doc.PageSize.Height) - 10), writer.DirectContent);
			}
			catch (Exception)
			{ }
		}

		public override void OnEndPage(PdfWriter writer, Document doc)
		{
			try
			{
				PdfPTable pdfTable = new PdfPTable(3) { TotalWidth = doc.PageSize.Width, HorizontalAlignment = Element.ALIGN_CENTER };

				Phrase phrase = new Paragraph(fileCreationDatetime.ToString(), FooterFont);
				phrase.Add(new Chunk(Environment.NewLine));
				phrase.Add(new Chunk(""));

				PdfPCell cell = new PdfPCell(phrase);
				cell.Border = 0;
				cell.PaddingLeft = 10f;
				pdfTable.AddCell(cell);

				cell = new PdfPCell(new Paragraph(" Page " + doc.PageNumber, FooterFont));
				cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
				cell.Border = 0;
				pdfTable.AddCell(cell);

				cell = new PdfPCell(new Paragraph("Captured by SydeVan Document Reader", FooterFont));
				cell.HorizontalAlignment = 2; //0=Left, 1=Centre, 2=Right
				cell.Border = 0;
				cell.PaddingRight = 10f;
				pdfTable.AddCell(cell);

				// Write "pdfTable" to PdfWriter object "writer"
				pdfTable.WriteSelectedRows(0, -1, 0, doc.BottomMargin + 10, writer.DirectContent);
			}
			catch (Exception)
			{ }
		}
	}
}
