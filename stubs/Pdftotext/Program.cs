// Stand-in for xpdf's command-line pdftotext.exe, which TextReader.B2Xpdf starts from the program's folder:
// `pdftotext.exe [-enc UTF-8] [options] in.pdf out.txt`. Text extraction hands on to PdfPig; pages end with a form feed.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

static class Program
{
    static int Main(string[] args)
    {
        var files = args.Where((a, i) => !a.StartsWith("-") && (i == 0 || args[i - 1] != "-enc")).ToArray();
        if (files.Length == 0) { Console.Error.WriteLine("Usage: pdftotext [-enc UTF-8] <PDF-file> [<text-file>]"); return 99; }
        try
        {
            var text = new StringBuilder();
            using (var pdf = PdfDocument.Open(files[0]))
                foreach (var page in pdf.GetPages())
                    text.Append(ContentOrderTextExtractor.GetText(page)).Append('\f');
            string outFile = files.Length > 1 ? files[1] : Path.ChangeExtension(files[0], ".txt");
            File.WriteAllText(outFile, text.ToString(), new UTF8Encoding(false));
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }
}
