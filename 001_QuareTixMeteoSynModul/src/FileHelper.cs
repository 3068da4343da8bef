using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuareTix.MeteoSynModul.Properties;
namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Summary description for FileHelper.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Returns a list with all FILES in search directory with search pattern
        /// 
        /// The FULL filename is returned
        /// </summary>
        public static List<string> GetFilesRecursive(string searchPath, string searchPattern)
        {
            // DirectoryInfo does not touch the disk here, so a missing or bad path only fails
            // inside the try below.
            var di = new DirectoryInfo(searchPath);

            List<string> result = new List<string>();

            try
            {
                // AllDirectories walks every subfolder, so one unreadable folder anywhere aborts
                // the whole walk.
                foreach (var fi in di.GetFiles(searchPattern, SearchOption.AllDirectories))
                {
                    result.Add(fi.FullName);
                }
            }
            catch (Exception)
            {
                // On any failure the list stays empty and the resource text goes out as a notice.
                DomainEvents.Raise(new Notice { Message = Resources.FileHelper_GetFilesRecursive_Path_not_Found });
            }

            return result;
        }

        /// <summary>
        /// Returns a list with all FILES in search directory with search pattern
        /// 
        /// The FULL filename is returned
        /// </summary>
        public static List<string> GetFiles(string searchPath, string searchPattern)
        {
            var di = new DirectoryInfo(searchPath);

            List<string> result = new List<string>();

            try
            {
                // Same recursive walk as GetFilesRecursive, including subfolders despite the
                // shorter name.
                foreach (var fi in di.GetFiles(searchPattern, SearchOption.AllDirectories))
                {
                    result.Add(fi.FullName);
                }
            }
            catch (Exception)
            {
                // Unlike GetFilesRecursive, this notice is a fixed English text and not the
                // localized resource; the list stays empty.
                DomainEvents.Raise(new Notice { Message = "Path not Found" });
            }

            return result;
        }

        /// <summary>
        /// Reads a Textfile and writes it to a string
        /// </summary>
        public static string ReadFile(string path)
        {
            // FileAccess.Read with the default share mode lets other readers open the file but
            // fails if another process holds it open for writing.
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (StreamReader sr = new StreamReader(file))
            {
                string result = sr.ReadToEnd();
                sr.Close();

                return result;
            }
        }

        public static string RemoveDiacritics(string input)
        {
            // The explicit replacements must run before FormD decomposition; otherwise umlauts
            // would lose their dots and become plain vowels, giving "a" instead of "ae".
            input = input.Replace("/", "_");
            input = input.Replace("ß", "ss");
            input = input.Replace("ä", "ae");
            input = input.Replace("Ä", "Ae");
            input = input.Replace("ö", "oe");
            input = input.Replace("Ö", "Oe");
            input = input.Replace("ü", "ue");
            input = input.Replace("Ü", "Ue");
            input = input.Replace("’", "_");
            input = input.Replace("ì", "i");

            // FormD splits accented letters into a base letter plus combining marks, which the
            // loop then drops, so "é" becomes "e".
            String normalizedString = input.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                Char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }

            // Recomposing with FormC keeps any remaining combined characters in their
            // single-code-point form.
            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }

        public static void OpenInExplorerAndSelect(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // The /select switch makes Explorer open the parent folder with the file
                // highlighted; the quotes keep paths with spaces as one argument.
                string root = @"/select, ";
                // Nothing happens for folders or missing files, only for an existing file.
                if (File.Exists(path))
                {
                    root += String.Format("\"{0}\"", path);//file
                    Process.Start("explorer.exe", root);
                }
            }
        }

        public static string GetLegalizedFileName(string illegal)
        {
            // Both character sets are joined; duplicates are harmless inside a regex character
            // class.
            string invalid = new string(Path.GetInvalidFileNameChars()) +
                             new string(Path.GetInvalidPathChars());

            // Regex.Escape keeps characters like backslash or brackets in the set from breaking
            // the character class.
            var r = new System.Text.RegularExpressions.Regex(
                string.Format("[{0}]", Regex.Escape(invalid)));
            string cleaned = r.Replace(illegal, ""); // "An_invalid_filename.jpg"
            // Spaces are replaced after the invalid characters are removed, so "My file?.txt"
            // becomes "My_file.txt".
            cleaned = cleaned.Replace(" ", "_");

            return cleaned;
        }
    }
}
