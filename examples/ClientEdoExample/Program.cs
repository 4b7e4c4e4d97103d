// Example caller of ClientEdoCom (part 001): it plays the COM host, which would create the class by its ProgID
// "ClientEdoCom.ClientEdo" and call it through IClientEdo. A folder argument loads the Diadoc document folders
// under it (each with its DCinfo.b2l) into the archive database of App.config; a file argument prints its text.
using System;
using System.IO;
using ClientEdoCom;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("ClientEdoExample.exe <folder with Diadoc document folders> | <file to read>");
            return 1;
        }
        IClientEdo edo = new ClientEdo();
        if (Directory.Exists(args[0]))
            Console.WriteLine("Загружено документов: " + edo.LoadDocuments(args[0], true));
        else if (File.Exists(args[0]))
            Console.WriteLine(edo.ReadText(File.ReadAllBytes(args[0]), Path.GetExtension(args[0])));
        else
        {
            Console.WriteLine("Нет такой папки или файла: " + args[0]);
            return 1;
        }
        return 0;
    }
}
