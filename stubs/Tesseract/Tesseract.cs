// Stand-in for the Tesseract OCR .NET wrapper (namespace Tesseract), which no registry serves.
// Only the members TextReader calls; recognition hands on to Debian's `tesseract` command (tesseract-ocr).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Tesseract
{
    public enum EngineMode { TesseractOnly, LstmOnly, TesseractAndLstm, Default }

    /// <summary>An image file to recognize.</summary>
    public class Pix : IDisposable
    {
        public string Path { get; private set; }
        public static Pix LoadFromFile(string filename)
        {
            if (!File.Exists(filename)) throw new IOException("Failed to load image from file " + filename);
            return new Pix { Path = filename };
        }
        public void Dispose() { }
    }

    /// <summary>The engine: a model folder and language; the folder is used when it holds the model, else tesseract's own.</summary>
    public class TesseractEngine : IDisposable
    {
        readonly string args;
        public TesseractEngine(string datapath, string language, EngineMode engineMode)
        {
            args = " -l " + language;
            if (File.Exists(System.IO.Path.Combine(datapath ?? "", language + ".traineddata")))
                args += " --tessdata-dir \"" + System.IO.Path.GetFullPath(datapath) + "\"";
        }

        public Page Process(Pix image)
        {
            var psi = new ProcessStartInfo("tesseract", "\"" + image.Path + "\" stdout" + args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8, CreateNoWindow = true,
            };
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { };
                p.BeginErrorReadLine();
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("tesseract failed on " + image.Path);
                return new Page(text);
            }
        }
        public void Dispose() { }
    }

    /// <summary>The result of recognizing one image.</summary>
    public class Page : IDisposable
    {
        readonly string text;
        internal Page(string text) { this.text = text; }
        public string GetText() => text;
        public void Dispose() { }
    }
}
