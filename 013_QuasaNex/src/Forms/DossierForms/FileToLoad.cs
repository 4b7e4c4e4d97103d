/*
 * Describes one file chosen for loading, with display parts of its path, load flags and document
 * type codes, and raises PropertyChanged for bound views.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace QuasaNex.Forms.DossierForms
{
    public class FileToLoad : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills prop with the calling property's name, so setters call this
        /// without arguments.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        private string fullPath;

        /// <summary>
        /// Setting the path also derives DisplayFileName and DisplayFileDirectory, e.g.
        /// C:\Docs\act.pdf gives act.pdf and Docs; only FullPath itself is announced.
        /// </summary>
        public string FullPath 
        { 
            get => fullPath; 
            set 
            { 
                fullPath = value;
                FileInfo fi = new FileInfo(fullPath);
                DisplayFileName = fi.Name;
                DisplayFileDirectory = fi.Directory.Name;
                OnPropertyChanged();
            } 
        }
        public string LoadState { get; set; }
        public bool ToLoad { get; set; }

        /// <summary>
        /// Returns the extension without its dot, e.g. pdf, and empty when the path is blank or has
        /// no extension.
        /// </summary>
        public string FileExt
        {
            get
            {
                if (string.IsNullOrWhiteSpace(FullPath))
                    return string.Empty;

                var ext = Path.GetExtension(FullPath);
                
                if (string.IsNullOrWhiteSpace(ext))
                    return ext;
                else
                    return ext.TrimStart(new char[] {'.'});
            }
        }
        public byte ScanDocumentType { get; set; }
        public int DocumentType { get; set; }
        public bool IsMaster { get; set; }
        public string DisplayFileName { get; set; }
        public string DisplayFileDirectory { get; set; }

        private bool isRoot;
        public bool IsRoot
        {
            get => isRoot; set { isRoot = value; OnPropertyChanged(); }
        }
        public byte[] Bytes { get; set; }

        /// <summary>
        /// A read error is not rethrown: the file is marked not to load and LoadState carries the
        /// message, while Bytes keeps its earlier value.
        /// </summary>
        private void GetBytes()
        {
            try
            {
                Bytes = File.ReadAllBytes(FullPath);
            }
            catch (Exception e)
            {
                ToLoad = false;
                LoadState = $"Ошибка чтения файла ({e.Message})";
            }
        }
    }
}
