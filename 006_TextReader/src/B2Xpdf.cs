/*
 * Extracts text from a PDF by running the external pdftotext.exe with UTF-8 output encoding,
 * waiting for it to exit, then reading and deleting the text file it wrote. PdfImageText passes
 * either the original file with ".txt" appended or a temporary copy. A missing input or output
 * gives an empty string, and a process that cannot start surfaces as a Win32Exception carrying the
 * paths and arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace TextReader
{
    public class B2Xpdf
    {
        /// <summary>
        /// Извлечение текста из PDF-файла
        /// </summary>
        /// <param name="inFile">PDF-файл</param>
        /// <param name="outFile">Файл для вывода текста</param>
        /// <param name="args">пдфтотекст.эхе параметры</param>
        /// <returns>Текст</returns>
        /// <remarks>
        /// используемые параметры：-enc UTF-8
        /// </remarks>
        public static string ExtractTextFromFile(string inFile, string outFile, string args = null)
        {
            if (!File.Exists(inFile))
            {
                return string.Empty;
            }
            string workingDirectory = AppDomain.CurrentDomain.BaseDirectory;    //pdftotext.exe所在的目录
            // Both paths are quoted so spaces in them survive. With args null this yields -enc
            // UTF-8, two spaces, then "in.pdf" "in.pdf.txt".
            string arguments = "-enc UTF-8 " + args + " \"" + inFile + "\" \"" + outFile + "\"";
            try
            {
                Process pProcess = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "pdftotext.exe",         //调用命令
                        Arguments = arguments,              //参数
                        UseShellExecute = false,            //是否使用操作系统shell启动
                        WorkingDirectory = workingDirectory,//启动进程的目录  
                        RedirectStandardOutput = true,      //重定向输出
                        CreateNoWindow = true,              //不显示命令行窗口
                    },
                };

                pProcess.Start();                   //开始进程                       
                pProcess.WaitForExit();             //等待进程完成

                // If pdftotext exits without writing output, the result is empty text rather than
                // an error.
                if (!File.Exists(outFile))
                {
                    return string.Empty;
                }

                var str = File.ReadAllText(outFile);
                // The output file is removed once it is read, so the caller only has to clean up
                // its own input copy.
                File.Delete(outFile);
                return str;
            }
            catch (Win32Exception ex)
            {
                // Rethrowing with the file, arguments and working directory makes a missing or
                // unlaunchable pdftotext.exe diagnosable from the log. Other exception types pass
                // through unchanged.
                throw new Win32Exception(string.Format("Message: {0}. InnerException: {1}. Filename: {2}; Arguments: {3}; WorkingDirectory: {4};",
                    ex.Message, ex.InnerException, inFile, arguments, workingDirectory));
            }
        }
    }
}
