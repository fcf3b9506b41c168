/*
 * Builds the application's folder layout and wraps basic text-file operations. Install-folder
 * paths come from the executing assembly. Per-user paths sit under the user's Documents folder as
 * a folder named after the application, with templates, customizing and log subfolders.
 * CopyFilesToDocumentPath joins the two: it lists matching files in the install folder with
 * GetDirectoryContent and copies each into the documents folder, logging every copy through LogX.
 * The reading, appending and saving helpers and the wildcard expansion work on full paths.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// FileX
    /// </summary>
    public class FileX
    {

        //================================================================================
        // ApplicationPath 
        //================================================================================

        /// <summary>
        /// GetApplicationPath
        /// </summary>
        public static string GetApplicationPath()
        {
            // CodeBase is a URI, so the directory part of it still carries a file: prefix; the
            // Replace on the next line removes the file:\ form of that prefix to leave a plain
            // directory path.
            string str = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            return str.Replace("file:\\","".Replace("file:/",""));
        }

        /// <summary>
        /// GetApplicationFileDate
        /// </summary>
        public static DateTime GetApplicationFileDate()
        {
            // Uses Location, a plain file path, and returns the assembly file's last write time in
            // local time.
            return new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime;
        }

        /// <summary>
        /// GetUserDocumentsPath
        /// </summary>
        public static string GetUserDocumentsPath()
        {
            // SpecialFolder.Personal resolves to the user's Documents folder on Windows.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// GetApplicationDocumentPath
        /// </summary>
        public static string GetApplicationDocumentPath(string appName)
        {
            // Joins with a literal backslash, so appName must be a bare folder name; the
            // templates, customizing and log paths below all extend this result.
            return GetUserDocumentsPath() + "\\" + appName;
        }

        /// <summary>
        /// GetApplicationTemplatePath
        /// </summary>
        public static string GetApplicationTemplatePath(string appName)
        {
            return GetApplicationDocumentPath(appName) + "\\templates";
        }

        /// <summary>
        /// GetApplicationCustomizingPath
        /// </summary>
        public static string GetApplicationCustomizingPath(string appName)
        {
            return GetApplicationDocumentPath(appName) + "\\customizing";
        }

        /// <summary>
        /// GetApplicationLogPath
        /// </summary>
        public static string GetApplicationLogPath(string appName)
        {
            return GetApplicationDocumentPath(appName) + "\\log";
        }


        /// <summary>
        /// GetApplicationDisclaimerPath
        /// </summary>
        public static string GetApplicationDisclaimerPath()
        {
            // Disclaimer files are looked up under the install folder, not under the per-user
            // documents folder.
            return GetApplicationPath() + "\\" + App.ApplicationDisclaimerFolderName;
        }

        /// <summary>
        /// CopyFilesToDocumentPath
        /// </summary>
        public static void CopyFilesToDocumentPath(string srcFolderToBeCopied, 
            string dstSubFolderPath, string searchPattern, 
            bool isReadOnly, bool isOverwrite)
        {
            // Any failure, from a missing source folder to a locked target, is logged and ends the
            // loop early; files copied before it stay in place, and the caller gets no signal.
            try
            {
                // Source Folders
                string appName = App.ApplicationName;
                string docPath = FileX.GetApplicationDocumentPath(appName);
                string appPath = FileX.GetApplicationPath();
                // An empty srcFolderToBeCopied copies from the install folder itself; otherwise it
                // copies from that subfolder beneath it.
                string appSrcPath = appPath + (string.IsNullOrEmpty(srcFolderToBeCopied) ? "" : "\\" + srcFolderToBeCopied);
                string[] srcFiles = FileX.GetDirectoryContent(appSrcPath,searchPattern);

                // Destinstion Folders
                foreach (string srcFile in srcFiles)
                {
                    // Example: source C:\App\templates\a.xml with dstSubFolderPath "templates"
                    // goes to Documents\appName\templates\a.xml. No target folder is created here,
                    // so the document folder and the subfolder must already exist.
                    string dstFile = docPath + "\\" + (string.IsNullOrEmpty(dstSubFolderPath) ? "" : dstSubFolderPath + "\\") + (new FileInfo(srcFile)).Name;

                    LogX.Log("copy file '" + srcFile + "' to '" + dstFile + "'");
                    // With isOverwrite false an existing target throws IOException. A target
                    // already marked read-only is made writable first so an overwrite can
                    // replace it.
                    if (isOverwrite && File.Exists(dstFile))
                    {
                        File.SetAttributes(dstFile, File.GetAttributes(dstFile) & ~FileAttributes.ReadOnly);
                    }
                    File.Copy(srcFile, dstFile, isOverwrite);
                    if (isReadOnly)
                    {
                        // Replaces all attributes with ReadOnly alone rather than adding the flag,
                        // so a later overwrite depends on the clearing step above.
                        File.SetAttributes(dstFile, FileAttributes.ReadOnly);
                    }
                }
            }
            catch (Exception e)
            {
                LogX.LogError(e);
            }
        }


        //================================================================================
        // file io 
        //================================================================================

        /// <summary>
        /// ReadFile
        /// </summary>
        public static string ReadFile(string strFilePath)
        {
            // Lines are joined with \n whatever their original line endings, and a \n follows the
            // last line too; an empty file yields "".
            string strContent = "";

            StreamReader fileIn = File.OpenText(strFilePath);
            string lineIn = null;
            while ((lineIn = fileIn.ReadLine()) != null)
            {
                strContent = strContent + lineIn + "\n";
            }
            fileIn.Close();

            return strContent;
        }

        /// <summary>
        /// AppendFile
        /// </summary>
        public static void AppendFile(string strFilePath, string[] strLines)
        {
            FileInfo f = new FileInfo(strFilePath);
            // Appends when the file exists and creates it otherwise; both writers use UTF-8, and
            // WriteLine ends every entry with the platform line break.
            StreamWriter sw = f.Exists ? f.AppendText() : f.CreateText();
            foreach (string line in strLines)
            {
                sw.WriteLine(line);
            }
            sw.Close();
        }

        /// <summary>
        /// SaveFile
        /// </summary>
        public static void SaveFile(string strFilePath, string strContent)
        {
            FileInfo f = new FileInfo(strFilePath);
            // CreateText truncates an existing file and writes the content as UTF-8.
            StreamWriter sw = f.CreateText();
            sw.Write(strContent);
            sw.Close();
        }

        /// <summary>
        /// SaveFileAscii
        /// </summary>
        public static void SaveFileAscii(string strFilePath, string strContent)
        {
            // FileMode.Create creates or truncates the file; ASCII encoding writes a question mark
            // for every character above 127.
            StreamWriter sw = new StreamWriter(new FileStream(strFilePath, FileMode.Create), System.Text.Encoding.ASCII);
            sw.Write(strContent);
            sw.Close();
        }

        /// <summary>
        /// File Exists
        /// </summary>
        public static bool Exists(string strFileName)
        {
            // FileInfo.Exists is false for a directory, even when one exists at that path.
            FileInfo f = new FileInfo(strFileName);
            return f.Exists;
        }

        /// <summary>
        /// ExpandFiles
        /// </summary>
        public static string[] ExpandFiles(string[] strFileNames)
        {
            // Results are concatenated in input order; overlapping patterns give duplicate
            // entries.
            List<string> result = new List<string>();
            foreach(string strFileName in strFileNames)
            {
                result.AddRange(ExpandFile(strFileName));
            }
            return result.ToArray();
        }

        /// <summary>
        /// ExpandFile
        /// </summary>
        public static string[] ExpandFile(string strFileName)
        {
            List<string> result = new List<string>();
            // Splits at the last backslash: C:\data\*.txt gives the folder C:\data\ and the
            // pattern *.txt. A name without a backslash gives an empty folder, which DirectoryInfo
            // rejects with an exception.
            int nIndex = strFileName.LastIndexOf('\\') + 1;
            string strPath = strFileName.Substring(0, nIndex);
            string strPattern = strFileName.Substring(nIndex, strFileName.Length - nIndex);

            DirectoryInfo d = new DirectoryInfo(strPath);
            FileSystemInfo[] files = d.GetFileSystemInfos(strPattern);
            foreach(FileSystemInfo file in files)
            {
                // A matching directory contributes its own files one level deep, without its
                // subfolders; a matching file is added as its full path.
                if(file is DirectoryInfo)
                {
                    result.AddRange(GetDirectoryContent(file.FullName));
                }
                else if(file is FileInfo)
                {
                    result.Add(file.FullName);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// GetDirectoryContent
        /// </summary>
        public static string[] GetDirectoryContent(string strDirectoryName)
        {
            // Passing null lets the overload below fall back to *.*.
            return GetDirectoryContent(strDirectoryName, null);
        }

        /// <summary>
        /// GetDirectoryContent
        /// </summary>
        public static string[] GetDirectoryContent(string strDirectoryName, string searchPattern)
        {
            List<string> result = new List<string>();

            DirectoryInfo d = new DirectoryInfo(strDirectoryName);
            // Only files are collected, not subdirectories, and they come in whatever order the
            // file system returns them.
            FileSystemInfo[] files = d.GetFileSystemInfos(string.IsNullOrEmpty(searchPattern) ? "*.*" : searchPattern);
            foreach (FileSystemInfo file in files)
            {
                if (file is FileInfo)
                {
                    result.Add(file.FullName);
                }
            }
            return result.ToArray();
        }

    }
}
