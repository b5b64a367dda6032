/*
 * Gathers diagnostic text about the machine and the installed speech software, then saves it to
 * one text file. The constructor works out the shared components folder and opens the vendor
 * registry key under local machine. WriteDiagnosticsFile appends sections in a fixed order to one
 * string field: system and environment details, registry values, versions of the listed system
 * files, and versions of DLLs and EXEs under the shared folders. WriteFile then saves that field.
 * The field is only ever appended to, so a second call on the same instance writes the earlier
 * text again ahead of the new text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace SpeechExecLogTool.DataHandling
{
    class DiagnosticsWriter
    {
        private SysInfo m_sys;
        private Microsoft.Win32.RegistryKey m_regkeySpeech;
        /// <summary>
        /// Null when the vendor key does not exist; WriteDiagnosticsFile uses that to choose
        /// between the registry section and the "not installed" message.
        /// </summary>
        private string[] m_subKeys;
        /// <summary>
        /// Names looked up in the system directory, each reported with version, creation time and
        /// size, or with the error raised while reading it.
        /// </summary>
        private string[] m_system32Files= {   "SpeechExecLic.dll", 
                                              "SpeechExecSpcapi.dll",
                                              "mcipspct.dll",
                                              "mcipspwa.dll",
                                              "galnenia0210c.dll",
                                              "galnenia6164c.dll",
                                              "galnenia6170c.dll",
                                              "galnenia6174c.dll",
                                              "pspapdrv.dll",
                                              "pspddi.dll",
                                              "pspdss.dll",
                                              "pspfidrv.dll",
                                              "psplog.dll",
                                              "Pspmp3.dll",
                                              "pspsbext.dll",
                                              "pspusbct.dll",
                                              "GalneniaVecComm.dll",
                                              "pspwave.dll",
                                              "Pspwma.dll",
                                              "smcplx.dll",
                                              "pspcontr.exe",
                                              "galnenia6164a.exe",
                                              "pspusbcf.exe"};
                
        /// <summary>
        /// Built by plain concatenation, so it forms a valid path only if CommonFilesDir already
        /// ends with a separator.
        /// </summary>
        private string m_commonFilesSpeechExecDir="";

        /// <summary>
        /// Report buffer that every section-writing method appends to.
        /// </summary>
        private string m_diagnosticsString="";

        internal DiagnosticsWriter(SysInfo sys)
        {
            m_sys = sys;
            m_commonFilesSpeechExecDir = m_sys.CommonFilesDir + @"Zentevik Speech Shared\";

            try
            {
                m_regkeySpeech = Microsoft.Win32.Registry.LocalMachine;
                // OpenSubKey returns null for a missing key, which leaves m_subKeys null on the
                // next line.
                m_regkeySpeech = m_regkeySpeech.OpenSubKey(@"SOFTWARE\Zentevik Speech\");
                m_subKeys = m_regkeySpeech != null ? m_regkeySpeech.GetSubKeyNames() : null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        ///<summary>
        ///This function gets the diagnostic information and writes into file.
        ///</summary>
        internal void WriteDiagnosticsFile(string outputPath, string appDir)
        {
            try
            {
                string systemdir = m_sys.SystemDir;

                m_diagnosticsString += ("[SystemInformation]\r\n\r\n");
                m_diagnosticsString +=  "Application Directory: \t" + appDir + "\r\n";
                m_diagnosticsString +=  "CommonFiles Directory: \t" + m_sys.CommonFilesDir + "\r\n";
                m_diagnosticsString +=  "System Directory: \t" + m_sys.SystemDir + "\r\n";
                m_diagnosticsString +=  "CPU: \t" + m_sys.CPU + "\r\n";
                m_diagnosticsString +=  "OSVersion: \t" + m_sys.OSVersion + "\r\n";
                m_diagnosticsString +=  "OSVersionNumber: \t" + m_sys.OSVersionNumber + "\r\n";

                // Environment variables follow the system lines directly, with no section header
                // of their own.
                systemInformation();
                if(m_subKeys!=null) {
                    m_diagnosticsString += ("\r\n\r\n[RegistryKeys]\r\n\r\n");
                    iterateRegistry(m_subKeys, m_regkeySpeech);
                } else {
                    m_diagnosticsString += "No ZentevikSpeech software installed.";
                }
                m_diagnosticsString += ("\r\n\r\n[System32]\r\n\r\n");
                string sPath;
                FileVersionInfo versionInfo;
                FileInfo fi;
                foreach (string system32file in m_system32Files) {
                  
                    sPath = Path.Combine(systemdir, system32file);
                    try
                    {
                        // Opening the file throws for a missing or unreadable file, so the catch
                        // records the exception message in place of the version line.
                        File.OpenRead(sPath).Close();
                        versionInfo = FileVersionInfo.GetVersionInfo(sPath);
                        fi = new FileInfo(sPath);
                        m_diagnosticsString += sPath + ":\t " + versionInfo.FileVersion + "\r\n\tCreation time:\t " + fi.CreationTime + "\r\n\tSize:\t " + fi.Length + "\r\n";
                    }catch(Exception e){
                        m_diagnosticsString += sPath + ":\t " + e.Message + "\r\n";
                    }
                }
                m_diagnosticsString += ("\r\n\r\n[InstallDir]\r\n\r\n");
                // iterateFolder lists only files inside subfolders of the given path, so files
                // lying directly in Components are not reported.
                iterateFolder(m_sys.CommonFilesDir + @"Zentevik Speech Shared\Components", "*.dll");
                iterateFolder(m_sys.CommonFilesDir + @"Zentevik Speech Shared\Components", "*.exe");
                m_diagnosticsString += ("\r\n\r\n[CommonFilesDir]\r\n\r\n");
                // The same subfolder-only rule applies here, to the shared folder itself.
                iterateFolder(m_commonFilesSpeechExecDir, "*.dll");
                iterateFolder(m_commonFilesSpeechExecDir, "*.exe");
                // write information to file
                WriteFile(outputPath);
           }

           catch(Exception ex)
           {
                  throw ex;
           }
        }

        /// <summary>
        /// Walks keys depth first, so a child key's values are written before its parent's values.
        /// Each line reads "full key name: value name: data". Any exception inside one key is
        /// swallowed, which drops that key's remaining values but lets its siblings continue. The
        /// finally block closes every opened subkey.
        /// </summary>
        private void iterateRegistry(string[] regKeys, Microsoft.Win32.RegistryKey reg) {
           Microsoft.Win32.RegistryKey subKey;
           string[] subKeys;
           string[] values;
           foreach (string key in regKeys) {
              subKey = null;
              try {
                  subKey = reg.OpenSubKey(key);
                  subKeys = subKey.GetSubKeyNames();
                  iterateRegistry(subKeys, subKey);
                  values = subKey.GetValueNames();
                  foreach(string val in values) {
                     m_diagnosticsString += subKey.Name + ": " + val + ": " + subKey.GetValue(val) + "\r\n";
                  }
              } catch { }
              finally {
                  if (subKey != null) {
                      subKey.Close();
                  }
              }
           }
        }

        /// <summary>
        /// Writes the buffer to SpeechExecSystemInfo.txt in the output folder; this StreamWriter
        /// constructor replaces any existing file of that name.
        /// </summary>
        private void WriteFile(string sOutputPath)
        {
            sOutputPath = Helper.AddMissingBackslash(sOutputPath);

            StreamWriter file = null;
            try
            {
                file = new StreamWriter(Path.Combine(sOutputPath, "SpeechExecSystemInfo.txt"));
                file.Write(m_diagnosticsString);
            }
            finally
            {
                // file stays null if the constructor threw; that exception still propagates after
                // this block.
                if (file != null)
                {
                    // close the stream
                    file.Flush();
                    file.Close();
                }
            }
        }

        /// <summary>
        /// Writes each environment variable as "name:\t\t value", in the order the returned
        /// dictionary enumerates them, which is not sorted.
        /// </summary>
        internal void systemInformation()
        {
            IDictionaryEnumerator myEnumerator = Environment.GetEnvironmentVariables().GetEnumerator();

            while (myEnumerator.MoveNext())
            {
                try
                {
                    m_diagnosticsString += myEnumerator.Key + ":\t\t " + myEnumerator.Value + "\r\n";
                }
                catch { }
            }
        }

        /// <summary>
        /// A missing path returns without output. Exceptions from GetDirectories or GetFiles are
        /// not caught here, so they propagate through WriteDiagnosticsFile and no file is written.
        /// </summary>
        internal void iterateFolder(string sPath, string sMask) {
            FileVersionInfo versionInfo=null;
            if (!System.IO.Directory.Exists(sPath)) {
                return;
            }
            string[] subFolders = System.IO.Directory.GetDirectories(sPath);
                
            foreach (string subfolder in subFolders) {
                    
                   // Deeper folders are handled before this subfolder's own files, so the output
                   // lists the deepest files first.
                   iterateFolder(subfolder, sMask);
                   string[] files = System.IO.Directory.GetFiles(subfolder, sMask);
                    foreach(string file in files) {
                       try {
                          // A file without a version resource gets an empty version after the tab;
                          // only an exception produces "n.a.".
                          versionInfo = FileVersionInfo.GetVersionInfo(file); 
                          m_diagnosticsString += versionInfo.FileName + ":\t " + versionInfo.FileVersion + "\r\n";
                       }catch{
                          m_diagnosticsString += file + ":\t\t n.a.\r\n";
                       }
                    }
            }
        }
       
    }
}
