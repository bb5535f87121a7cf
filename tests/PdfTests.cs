/*
 * Builds an ASQ profile from a temporary copy of the sample data, passes it to a PDF generator and
 * reads the output back with iTextSharp to check page count and page text. xUnit makes a new class
 * instance for each test, so each test gets its own data copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using GalvoZa.Xo.Components.ASQ;
using GalvoZa.Xo.Components.ASQ.Pdf;
using iTextSharp.text.pdf;
using Xunit;

namespace Asq.Tests
{
    public class PdfTests
    {
        private readonly string data = Helpers.CopyOfSampleData();

        private static string PageText(PdfReader aReader, int aPage)
        {
            // Decodes the page's raw content stream, not extracted text, so strings keep PDF
            // literal syntax; that is why the checks below look for "(12 Months)" with
            // parentheses.
            return Encoding.GetEncoding(1252).GetString(aReader.GetPageContent(aPage));
        }

        [Fact]
        public void QuestionnaireIsTheCoverPlusTemplatePagesThreeToEight()
        {
            AsqQuestionairePdfGenerator generator = new AsqQuestionairePdfGenerator();
            generator.AsqProfile = Helpers.ProfileOf(this.data, "3", new DateTime(2026, 12, 14));
            Assert.True(generator.Print());

            PdfReader reader = new PdfReader(generator.Outfile);
            // Seven pages are the cover plus template pages three to eight: 1 + 6 = 7.
            Assert.Equal(7, reader.NumberOfPages);
            string cover = PageText(reader, 1);
            Assert.Contains("(12 Months)", cover);
            Assert.Contains("(Cara Preterm)", cover);
            Assert.Contains("(100203)", cover);
            Assert.Contains("(Tom Preterm)", cover);
            Assert.Contains("(1 of 7)", cover);
            Assert.Contains("Child: Cara Preterm       Chart: 100203", PageText(reader, 7));
            Assert.Contains("(7 of 7)", PageText(reader, 7));
        }

        [Fact]
        public void ActivitiesIsOneBanneredPage()
        {
            AsqActivitiesPdfGenerator generator = new AsqActivitiesPdfGenerator();
            generator.AsqProfile = Helpers.ProfileOf(this.data, "1", new DateTime(2026, 12, 14));
            // The intervention form file name is loaded before Print is called.
            generator.AsqProfile.LoadInterventionFormFileName();
            Assert.True(generator.Print());

            PdfReader reader = new PdfReader(generator.Outfile);
            Assert.Equal(1, reader.NumberOfPages);
            Assert.Contains("Child: Ann Example       Chart: 100201", PageText(reader, 1));
        }

        [Fact]
        public void MakingAGeneratorLeavesNoFileInTemp()
        {
            // The data copy in the field initializer is made before this snapshot, so only files
            // created by the constructor show up as new.
            string[] before = Directory.GetFiles(Path.GetTempPath());
            new AsqQuestionairePdfGenerator();
            Assert.Empty(Directory.GetFiles(Path.GetTempPath()).Except(before));
        }

        [Fact]
        public void MissingTemplateGivesFalse()
        {
            AsqQuestionairePdfGenerator generator = new AsqQuestionairePdfGenerator();
            generator.AsqProfile = Helpers.ProfileOf(this.data, "4", new DateTime(2026, 12, 14));
            // Print reports this case by returning false; an exception would fail the test.
            Assert.False(generator.Print());
        }
    }
}
