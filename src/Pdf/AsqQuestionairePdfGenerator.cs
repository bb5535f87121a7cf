/*
 * Builds a questionnaire PDF at Outfile from two embedded templates. The first is a fixed cover
 * page, overlaid with a large month title, the child and parent detail tables and a page number.
 * It is followed by the profile's age-specific questionnaire from its third page on, each page
 * stamped with a banner and a page number. The Write methods draw at absolute coordinates in PDF
 * points, measured from the bottom-left corner, so they assume pages about as wide as the
 * templates. AsqProfile must be set before the parameterless Print is called.
 */
using System;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
using Point = System.Drawing.Point;

namespace GalvoZa.Xo.Components.ASQ.Pdf
{
    public class AsqQuestionairePdfGenerator : PdfGenerator
    {
        AsqProfile _asqProfile;

        public AsqQuestionairePdfGenerator()
        {
        }

        public AsqProfile AsqProfile
        {
            get { return _asqProfile; }
            set { _asqProfile = value; }
        }

        public override bool Print()
        {
            return Print(this.AsqProfile);
        }

        /// <summary>
        /// Returns true once every page is written. Any exception, such as a template resource that
        /// cannot be read, is written to standard error and gives false, possibly leaving a partial
        /// output file.
        /// </summary>
        protected virtual bool Print(AsqProfile aProfile)
        {
            Stream templateStream1 = null;
            Stream templateStream2 = null;
            Document document = null;

            try
            {
                PdfReader reader1 = null;
                PdfReader reader2 = null;

                templateStream1 = OpenPdfStream("Page 1 Questionnaire.pdf");
                // aProfile.Asq names the embedded resource for the questionnaire itself; its first
                // two pages are not copied.
                templateStream2 = OpenPdfStream(aProfile.Asq);

                reader1 = new PdfReader(templateStream1);
                reader2 = new PdfReader(templateStream2);

                // Build new document, page size taken from template
                document = new Document(reader1.GetPageSizeWithRotation(1));

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(Outfile, FileMode.Create));
                document.Open();

                // For example, a 6-page questionnaire gives a total of 5: the cover plus pages 3
                // to 6. These are numbered 1, then 2 to 5 by the loop.
                int numberOfPages = reader2.NumberOfPages + 1 - 2; // page 1 plus the pages of the second doc from page 3 on.
                PdfContentByte contentByte = writer.DirectContent;
                PdfImportedPage page = null;

                // Import page 1, page size taken from page 1 of template
                page = writer.GetImportedPage(reader1, 1);
                contentByte.AddTemplate(page, 0, 0);                                                                        // add page to output directbyte

                // The month title and page number are drawn directly on the page content. The two
                // tables go through Document.Add, so they flow from the top of the page using
                // their Offset spacing, with the child table first.
                WriteMonthTitle(contentByte, aProfile);
                WriteChildTable(document, aProfile);
                WriteParentTable(document, aProfile);
                WritePageNumber(contentByte, 1, numberOfPages);

                // Generate the follow up pages
                for (int page2 = 3; page2 <= reader2.NumberOfPages; page2++)
                {
                    // The page size is set before NewPage because it takes effect on the page that
                    // NewPage starts.
                    document.SetPageSize(reader2.GetPageSizeWithRotation(page2));                                           // possibly varies from page to page within document
                    document.NewPage();                                                                                     // add new page to document

                    WritePageBanner(contentByte, aProfile);

                    page = writer.GetImportedPage(reader2, page2);                                                          // get next page from template
                    contentByte.AddTemplate(page, 0, 0);                                                                    // add page to output directbyte

                    // page2 - 1 maps template page 3 to output page 2, matching the count worked
                    // out above.
                    WritePageNumber(contentByte, page2 - 1, numberOfPages);
                }
                return true;
            }
            catch (Exception exception)
            {
                System.Console.Error.WriteLine(exception.Message);
                System.Console.Error.WriteLine(exception.StackTrace);
                return false;
            }
            finally
            {
                // Runs on success and failure alike. The document is closed before the two
                // template streams are released.
                if (document != null) { document.Close(); }
                if (templateStream1 != null) { templateStream1.Close(); }
                if (templateStream2 != null) { templateStream2.Close(); }
            }
        }

        /// <summary>
        /// Paints a white 36-point square at x 288 to 324 near the bottom edge, covering any number
        /// already printed on the template there. It then centres "n of total" on x 306, the middle
        /// of that square and of a 612-point-wide page.
        /// </summary>
        public void WritePageNumber(PdfContentByte aContentBytes, int aNumber, int total)
        {
            aContentBytes.SetColorFill(BaseColor.White);
            aContentBytes.Rectangle(288, 3.6F, 36, 36);
            aContentBytes.Fill();

            BaseFont bf = BaseFont.CreateFont("Times-Bold", "Cp1252", false);             
            aContentBytes.BeginText();
            aContentBytes.SetFontAndSize(bf, 12);
            aContentBytes.SetGrayStroke(100);
            aContentBytes.SetColorFill(BaseColor.Black);
            aContentBytes.ShowTextAligned(PdfContentByte.ALIGN_CENTER, aNumber.ToString() + " of " + total.ToString(), 306, 18, 0.0f);
            aContentBytes.EndText();
        }

        public void WritePageBanner(PdfContentByte aContentBytes, AsqProfile aProfile)
        {
            // The date printed is the current system date in short format, not a date held by the
            // profile.
            string banner = "Child: " + aProfile.PatientName + "       Chart: " + aProfile.Chart + "       Date of test:  " + System.DateTime.Now.ToShortDateString();
            BaseFont bf = BaseFont.CreateFont("Times-BoldItalic", "Cp1252", false);
            aContentBytes.BeginText();
            aContentBytes.SetFontAndSize(bf, 10);
            // Centred horizontally at x 306; y 763 places the line near the top of the page.
            aContentBytes.ShowTextAligned(PdfContentByte.ALIGN_CENTER, banner, 306, 763, 0.0f);                                                    
            aContentBytes.EndText();
        }

        public void WriteMonthTitle(PdfContentByte aContentBytes, AsqProfile aProfile)
        {
            // For example, a Month value of 12 gives "12 Months", drawn in 48-point type.
            string title = aProfile.Month + " Months";
            BaseFont bf = BaseFont.CreateFont("Times-BoldItalic", "Cp1252", false);
            aContentBytes.BeginText();
            aContentBytes.SetFontAndSize(bf, 48);
            aContentBytes.ShowTextAligned(PdfContentByte.ALIGN_CENTER, title, 306, 630, 0.0f);        
            aContentBytes.EndText();
        }

        public void WriteParentTable(Document aDocument, AsqProfile aProfile)
        {
            // 5 columns by 8 rows. Only columns 1 and 2 and the first four rows are filled here.
            Table table = new Table(5, 8);
            // Widths are relative. The zero-width columns leave the space to the 144-unit label
            // column and the 272-unit value column.
            table.SetWidths(new int[] { 0, 144, 272, 0, 0});
            // 198 points, which is 18 less than the child table's 216-point offset.
            table.Offset = (72 * 3) - 18;
            table.BorderWidth = 0.0f;
            table.Cellpadding = 1f;
            table.Cellspacing = 1f;
            table.DefaultCellBorderWidth = 0.0f;
            table.DefaultCellBorderColor = BaseColor.White;

            BaseFont bfBig = BaseFont.CreateFont("Helvetica", "Cp1252", false);
            Font fBig = new Font(bfBig, 12, Font.NORMAL);
            Font fSmallBold = new Font(bfBig, 13, Font.BOLD);

            // In each Point the first value is the row and the second the column: labels sit in
            // column 1 and values in column 2 of the same row.
            table.AddCell(new Cell(new Chunk("Person filling out this Questionnaire:", fBig)), new Point(0, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Mom, fSmallBold)), new Point(0, 2));

            table.AddCell(new Cell(new Chunk("What is your relationship to the child:", fBig)), new Point(1, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Rel, fSmallBold)), new Point(1, 2));

            table.AddCell(new Cell(new Chunk("Home phone:", fBig)), new Point(2, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Phone, fSmallBold)), new Point(2, 2));

            table.AddCell(new Cell(new Chunk("Mailing Address:", fBig)), new Point(3, 1));
            // MailingAddress is called as a method here; the other fields are read as properties.
            table.AddCell(new Cell(new Chunk(aProfile.MailingAddress(), fSmallBold)), new Point(3, 2));

            aDocument.Add(table);
        }

        public void WriteChildTable(Document aDocument, AsqProfile aProfile)
        {
            Table table = new Table(5, 8);
            // Same layout as the parent table but with a 200-unit value column and a 72-unit last
            // column.
            table.SetWidths(new int[] { 0, 144, 200, 0, 72});
            // 216 points, three inches at 72 points per inch.
            table.Offset = 72 * 3;
            table.BorderWidth = 0.0f;
            table.Cellpadding = 1f;
            table.Cellspacing = 1f;
            table.DefaultCellBorderWidth = 0.0f;
            table.DefaultCellBorderColor = BaseColor.White;

            BaseFont bfBig = BaseFont.CreateFont("Helvetica", "Cp1252", false);
            Font fBig = new Font(bfBig, 12, Font.NORMAL);
            Font fSmallBold = new Font(bfBig, 13, Font.BOLD);

            table.AddCell(new Cell(new Chunk("Child's name:", fBig)), new Point(0, 1));
            table.AddCell(new Cell(new Chunk(aProfile.PatientName, fSmallBold)), new Point(0, 2));

            table.AddCell(new Cell(new Chunk("Chart number:", fBig)), new Point(1, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Chart, fSmallBold)), new Point(1, 2));
            
            table.AddCell(new Cell(new Chunk("Data of birth:", fBig)), new Point(2, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Dob, fSmallBold)), new Point(2, 2));
            
            table.AddCell(new Cell(new Chunk("Corrected DOB:", fBig)), new Point(3, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Cdob, fSmallBold)), new Point(3, 2));
            
            // Row 4 holds only a note under the corrected date, with no value cell.
            table.AddCell(new Cell(new Chunk("(If child was premature)", fBig)), new Point(4, 1));


            table.AddCell(new Cell(new Chunk("Date of test:", fBig)), new Point(5, 1));
            // As in the banner, the test date is the current system date at print time.
            table.AddCell(new Cell(new Chunk(System.DateTime.Now.ToShortDateString(), fSmallBold)), new Point(5, 2));

            table.AddCell(new Cell(new Chunk("Next valid test time:", fBig)), new Point(6, 1));
            table.AddCell(new Cell(new Chunk(aProfile.Next, fSmallBold)), new Point(6, 2));
            aDocument.Add(table);
        }
    }
}
