/*
 * Produces a one-page PDF at Outfile from the first page of the profile's intervention form
 * template, taken from the assembly's embedded resources. That page is overlaid with the child,
 * chart and date banner inherited from the questionnaire generator. Print returns true on success;
 * any exception is written to standard error and gives false.
 */
using System;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace GalvoZa.Xo.Components.ASQ.Pdf
{
    public class AsqActivitiesPdfGenerator : AsqQuestionairePdfGenerator
    {
        public AsqActivitiesPdfGenerator()
        {
        }

        public override bool Print()
        {
            return Print(this.AsqProfile);
        }

        protected override bool Print(AsqProfile aProfile)
        {
            Stream templateStream = null;
            Document document = null;
            try
            {
                PdfReader reader = null;
                // InterventionFormFileName is used as the last part of an embedded resource name,
                // not as a path on disk.
                templateStream = OpenPdfStream(aProfile.InterventionFormFileName);
                reader = new PdfReader(templateStream);

                // Build new document, page size taken from template
                document = new Document(reader.GetPageSizeWithRotation(1));

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(Outfile, FileMode.Create));
                document.Open();

                PdfContentByte contentByte = writer.DirectContent;
                PdfImportedPage page = null;

                // Import page 1, page size taken from page 1 of template
                page = writer.GetImportedPage(reader, 1);
                contentByte.AddTemplate(page, 0, 0);                                                                        // add page to output directbyte

                WritePageBanner(contentByte, aProfile);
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
                // Runs on success and failure alike. The document is closed before its template
                // stream is released.
                if (document != null) { document.Close(); }
                if (templateStream != null) { templateStream.Close(); }
            }
        }
    }
}
