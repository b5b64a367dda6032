using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Path, file and name helpers of the log tool. Paths use backslashes as on Windows; a forward
    /// slash is accepted as separator as well, so the tool also works with Unix paths under Mono.
    /// </summary>
    internal static class Helper
    {
        private static readonly char[] Separators = new char[] { '\\', '/' };

        /// <summary>
        /// Returns the path with a trailing backslash; a path that already ends in a separator, and
        /// an empty one, are returned unchanged.
        /// </summary>
        internal static string AddMissingBackslash(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.EndsWith("\\") || sPath.EndsWith("/"))
            {
                return sPath;
            }
            return sPath + "\\";
        }

        /// <summary>
        /// The folder part of a path (everything before the last separator); "" when there is none.
        /// </summary>
        internal static string GetDirectoryName(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return "";
            }
            int iPos = sPath.LastIndexOfAny(Separators);
            return iPos < 0 ? "" : sPath.Substring(0, iPos);
        }

        /// <summary>
        /// The file part of a path (everything after the last separator); "" for null or a folder.
        /// </summary>
        internal static string GetFileName(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return "";
            }
            return sPath.Substring(sPath.LastIndexOfAny(Separators) + 1);
        }

        /// <summary>
        /// Whether the file exists; false for null, empty or malformed paths.
        /// </summary>
        internal static bool FileExists(string sPath)
        {
            return !string.IsNullOrEmpty(sPath) && File.Exists(sPath);
        }

        /// <summary>
        /// Whether the folder exists; false for null, empty or malformed paths.
        /// </summary>
        internal static bool DirectoryExists(string sPath)
        {
            return !string.IsNullOrEmpty(sPath) && Directory.Exists(sPath);
        }

        /// <summary>
        /// Whether the text is a usable absolute file path: rooted, free of invalid characters, not
        /// ending in a separator and with a file name free of invalid characters.
        /// </summary>
        internal static bool IsValidPath(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.Trim().Length == 0 || sPath.EndsWith("\\") || sPath.EndsWith("/"))
            {
                return false;
            }
            try
            {
                if (sPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0 ||
                    GetFileName(sPath).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
                    !(Path.IsPathRooted(sPath) || sPath.StartsWith("\\")))
                {
                    return false;
                }
                Path.GetFullPath(sPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The folder of the SpeechExec application data (%SPEXECAPPDATA%): the user's application
        /// data folder plus "Zentevik Speech" and "SpeechExec", without trailing separator.
        /// </summary>
        internal static string SpeechExecAppDataFolder
        {
            get
            {
                string sAppData = SysInfo.I.ApplicationFolder;
                if (string.IsNullOrEmpty(sAppData))
                {
                    sAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                }
                return Path.Combine(Path.Combine(sAppData.TrimEnd(Separators), "Zentevik Speech"), "SpeechExec");
            }
        }

        /// <summary>
        /// The variable with its percent signs, e.g. "%TEMP%".
        /// </summary>
        internal static string GetPathVariableWithPercentSigns(enPathVariable pathVariable)
        {
            return "%" + pathVariable.ToString() + "%";
        }

        /// <summary>
        /// The variable named by the text (without percent signs, any case, surrounding spaces
        /// ignored). Unknown text gives a value outside the enum, which matches no variable.
        /// </summary>
        internal static enPathVariable GetPathVariableEnumFromString(string sVariable)
        {
            string s = sVariable == null ? "" : sVariable.Trim();
            foreach (enPathVariable v in Enum.GetValues(typeof(enPathVariable)))
            {
                if (string.Equals(v.ToString(), s, StringComparison.OrdinalIgnoreCase))
                {
                    return v;
                }
            }
            return (enPathVariable)(-1);
        }

        /// <summary>
        /// The application type named by the text (any case, surrounding spaces ignored).
        /// </summary>
        /// <exception cref="ArgumentException">the text names no application type.</exception>
        internal static SEApplicationType GetAppTypeFromString(string sAppType)
        {
            string s = sAppType == null ? "" : sAppType.Trim();
            foreach (SEApplicationType t in Enum.GetValues(typeof(SEApplicationType)))
            {
                if (string.Equals(t.ToString(), s, StringComparison.OrdinalIgnoreCase))
                {
                    return t;
                }
            }
            throw new ArgumentException("Unknown application type: " + sAppType, "sAppType");
        }

        /// <summary>
        /// Replaces %SPEXECAPPDATA%, %TEMP% (both folders without trailing separator) and
        /// %EXEFILENAME% (the application type name) in any case. On Unix the backslashes become
        /// slashes.
        /// </summary>
        internal static string ResolvePath(string sPath, SEApplicationType appType)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return "";
            }
            string sResult = ReplaceVariable(sPath, enPathVariable.SPEXECAPPDATA, SpeechExecAppDataFolder.TrimEnd(Separators));
            sResult = ReplaceVariable(sResult, enPathVariable.TEMP, Path.GetTempPath().TrimEnd(Separators));
            sResult = ReplaceVariable(sResult, enPathVariable.EXEFILENAME, appType.ToString());
            if (Path.DirectorySeparatorChar == '/')
            {
                sResult = sResult.Replace('\\', '/');
            }
            return sResult;
        }

        private static string ReplaceVariable(string sText, enPathVariable variable, string sValue)
        {
            string sVar = GetPathVariableWithPercentSigns(variable);
            int iPos;
            while ((iPos = sText.IndexOf(sVar, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                sText = sText.Substring(0, iPos) + sValue + sText.Substring(iPos + sVar.Length);
            }
            return sText;
        }

        /// <summary>
        /// Clears the read-only attribute of an existing file.
        /// </summary>
        /// <returns>true if the file exists.</returns>
        internal static bool ClearReadOnlyFileAttribute(string sPath)
        {
            if (!FileExists(sPath))
            {
                return false;
            }
            FileAttributes attr = File.GetAttributes(sPath);
            if ((attr & FileAttributes.ReadOnly) != 0)
            {
                File.SetAttributes(sPath, attr & ~FileAttributes.ReadOnly);
            }
            return true;
        }

        /// <summary>
        /// Writes the existing files of the list into a new zip archive, each under its file name.
        /// </summary>
        internal static void ZipFiles(StringCollection files, string sZipPath)
        {
            using (ZipArchive zip = ZipFile.Open(sZipPath, ZipArchiveMode.Create))
            {
                if (files == null)
                {
                    return;
                }
                foreach (string sFile in files)
                {
                    if (FileExists(sFile))
                    {
                        zip.CreateEntryFromFile(sFile, GetFileName(sFile));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the application's XML configuration files (user, system default and dictation
        /// properties) that exist into the folder.
        /// </summary>
        /// <param name="sysInfo">system information (the files' locations are already in the application info).</param>
        /// <param name="appInfo">the application.</param>
        /// <param name="sDestDir">target folder.</param>
        internal static void CopyFiles(SysInfo sysInfo, ApplicationInfo appInfo, string sDestDir)
        {
            if (appInfo == null)
            {
                return;
            }
            foreach (string sFile in new string[] { appInfo.UserCfgFile, appInfo.SysDefaultFile, appInfo.DictConfigFile })
            {
                if (FileExists(sFile))
                {
                    File.Copy(sFile, Path.Combine(sDestDir, GetFileName(sFile)), true);
                }
            }
        }
    }
}
