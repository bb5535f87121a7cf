/*
 * Base for the PDF writers. Each instance gets a random output path in the system temp folder and
 * a way to open PDF templates embedded in the assembly, and subclasses implement Print to fill
 * that file. ClearTempFiles removes leftover outputs from the temp folder by their shared suffix.
 */
using System;
using System.IO;
using System.Reflection;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace GalvoZa.Xo.Components.ASQ.Pdf
{
    public abstract class PdfGenerator
    {
        Document _document;
        string _sourceDirectory = ".";
        string _outfile;

        /// <summary>
        /// ClearTempFiles searches for the literal pattern "*.garralin.pdf", so this value and that
        /// pattern must change together.
        /// </summary>
        public static string TempFileExtension = ".garralin.pdf";
        
        public static void ClearTempFiles()
        {
            // Only the system temp folder is searched, matching where the constructor places
            // Outfile.
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), "*.garralin.pdf"))
            {
                try
                {
                   // A file that cannot be deleted, for example one still open in a viewer, is
                   // skipped silently and the loop continues.
                   File.Delete( file);
                }
                catch { }
            }
        }

        public PdfGenerator()
        {
            // A random name in the temp folder; no file is made until Print writes the output.
            Outfile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + TempFileExtension;
            // Builds ASQ under WCM under GARRALIN inside the common application data folder.
            // Templates are read through OpenPdfStream, not from this folder.
            SourceDirectory = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GARRALIN"), "WCM"), "ASQ");
        }

        public Document Document
        {
          get { return _document; }
          set { _document = value; }
        }

        public abstract bool Print();

        protected virtual Stream OpenPdfStream(string aTemplateName)
        {
            // Resource names are the namespace prefix followed by the template name, spaces
            // included. GetManifestResourceStream returns null when no resource has that exact
            // name.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("GalvoZa.Xo.Components.ASQ.Pdf.Templates." + aTemplateName);
        }

        protected string SourceDirectory
        {
            get { return _sourceDirectory; }
            set { _sourceDirectory = value; }
        }

        public string Outfile
        {
            get { return _outfile; }
            set { _outfile = value; }
        }
    }
}
