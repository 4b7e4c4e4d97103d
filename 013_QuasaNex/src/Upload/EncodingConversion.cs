using System;
using System.IO;
using System.Text;

// Scheme c# enconding
// https://learn.microsoft.com/en-us/dotnet/api/system.text.encoding?view=net-9.0
namespace QuasaNex.Upload
{
    /// <summary>
    /// Sample of converting text between the CP866 code page and UTF-8, both in memory and through
    /// files.
    /// </summary>
    public class EncodingConversion
    {
        public static void Conversion(string[] args)
        {
            // Укажите исходную и целевую кодировки
            Encoding sourceEncodingCP866 = Encoding.GetEncoding("CP866");
            // Encoding.UTF8 writes a byte order mark when used with File.WriteAllText, so the
            // output file starts with it.
            Encoding destinationEncodingUTF8 = Encoding.UTF8;

            // Текст в кодировке CP866
            string asciiText = "Пример текста";

            // Конвертация в байты
            byte[] cp866Bytes = sourceEncodingCP866.GetBytes(asciiText);

            // Конвертация в UTF-8
            byte[] utf8Bytes = Encoding.Convert(sourceEncodingCP866, destinationEncodingUTF8, cp866Bytes);

            // Если нужно превратить байты в строку в UTF-8
            string utf8Text = destinationEncodingUTF8.GetString(utf8Bytes);

            // Both strings print the same, because the conversion changes only the bytes, not the
            // characters.
            Console.WriteLine($"Original (CP866 representation): {asciiText}");
            Console.WriteLine($"Converted (UTF-8 representation): {utf8Text}");

            // Конвертация файла (если нужно)
            string inputFilePath = "input_cp866.txt";
            string outputFilePath = "output_utf8.txt";

            // Пример записи и чтения
            File.WriteAllText(inputFilePath, asciiText, sourceEncodingCP866); // Сохраняем в CP866
            // The file must be read back with the same encoding it was written in, or the Cyrillic
            // letters come out garbled.
            string textFromCP866 = File.ReadAllText(inputFilePath, sourceEncodingCP866); // Читаем CP866
            File.WriteAllText(outputFilePath, textFromCP866, destinationEncodingUTF8); // Сохраняем в UTF-8

            // Both file paths are relative, so the files land in the process's current directory.
            Console.WriteLine($"\nFile '{inputFilePath}' converted to '{outputFilePath}' with UTF-8 encoding.");
        }
    }
}
