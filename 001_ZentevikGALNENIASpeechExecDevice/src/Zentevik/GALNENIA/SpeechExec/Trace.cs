/*
 * Static logging facade for this assembly: every method checks that the module logger exists and
 * that the matching level is on before writing. The logger is named after this assembly and
 * created once in the static constructor, which also builds a banner with the entry assembly's
 * name, version and the OS. The first Info, Error or Debug write prefixes that banner, guarded by
 * the shared StartupTimeLogFlag so it goes out once; warnings and usage entries never trigger it.
 */
#region Using directives

using System;
using System.Diagnostics;

using SER = Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using LOG = Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using SELogging = Zentevik.GALNENIA.SpeechExec.Internal.SELogging;

#endregion

namespace Zentevik.GALNENIA.SpeechExec
{
  internal class Trace
  {
    private static LOG.ILog ModuleLogger = null;

    /// <summary>
    /// Stays empty when there is no entry assembly or reading it fails, and the empty string is
    /// then what the banner write logs.
    /// </summary>
    private static string m_sStartupInfo;
    
    static Trace()
    {
      System.Reflection.Assembly thisAssembly = typeof(Trace).Assembly;

      System.Reflection.AssemblyName thisAssemblyName = thisAssembly.GetName();

      ModuleLogger = LOG.Logger.GetLogger(thisAssemblyName.Name);

      m_sStartupInfo = "" ;
      
      try
      {
        // GetEntryAssembly can return null, e.g. when the process was started from unmanaged code.
        System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
        
        if (entryAssembly != null)
        {
          System.Reflection.AssemblyName assemblyInfo = entryAssembly.GetName();
          
          m_sStartupInfo = "\n" +
            "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
            "Entry assembly: " + assemblyInfo.Name + "\n" +
            "File version  : " + assemblyInfo.Version.ToString() + "\n" +
            "OS            : " + Environment.OSVersion.ToString() + "\n" +
            "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
        }
      }
      catch
      {
        //ignore
      }
    }

    internal static void Log(string message)
    {
      // Info-level messages and the banner are written only when Info is enabled.
      if ((ModuleLogger != null) && ModuleLogger.IsInfoEnabled)
      {
        innerLogStartupInfo();
        innerLogInfo(message); 
      }
    }

    /// <summary>
    /// Sets the flag before writing, so a failed write is not retried; the banner is written at
    /// Fatal level.
    /// </summary>
    private static void innerLogStartupInfo()
    {
      if (SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
      {
        return;
      }

      SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
      
      if (ModuleLogger != null)
      {
        ModuleLogger.Fatal(m_sStartupInfo);
      }
    }

    private static void innerLogInfo(string message)
    {
      if (ModuleLogger != null)
      {
        ModuleLogger.Info(message);
      }
    }
      
    /// <summary>
    /// Usage entries depend on their own switch and never write the startup banner.
    /// </summary>
    internal static void LogUsage(string message)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsUsageLogEnabled)
      {
        ModuleLogger.UsageLog(message);
      }
    }

    /// <summary>
    /// False when there is no logger as well as when Info is off.
    /// </summary>
    internal static bool IsLogEnabled()
    {
      if ((ModuleLogger == null) || !ModuleLogger.IsInfoEnabled)
      {
        return false;
      }
      return true;
    }
    
    internal static void LogWarning(string message)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsWarnEnabled)
      {
        ModuleLogger.Warn(message);
      }
    }
    
    /// <summary>
    /// When there is no logger or Error is off, the static fallback receives the message and the
    /// exception text.
    /// </summary>
    internal static void LogError(string message, Exception exception)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
      {
        innerLogStartupInfo();

        ModuleLogger.Error(message);
        ModuleLogger.Error(SER.ExceptionManager.ExceptionString(exception)); 
      }
      else
      {
        LOG.Logger.LogError(message);
        LOG.Logger.LogError(exception);
      }
    }

    /// <summary>
    /// Same fallback as the overload with an exception: no logger or Error off sends the message to
    /// the static Logger.LogError.
    /// </summary>
    internal static void LogError(string message)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
      {
        innerLogStartupInfo();
        
        ModuleLogger.Error(message);
      }
      else
      {
        LOG.Logger.LogError(message);
      }
    }

    internal static bool IsLogErrorEnabled()
    {
      if ((ModuleLogger == null) ||
        !ModuleLogger.IsErrorEnabled)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Falls back to Logger.LogError with the exception itself rather than the formatted exception
    /// string.
    /// </summary>
    internal static void LogError(Exception ex)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsErrorEnabled)
      {
        innerLogStartupInfo();

        ModuleLogger.Error(SER.ExceptionManager.ExceptionString(ex));
      }
      else
      {
        LOG.Logger.LogError(ex);
      }
    }

    /// <summary>
    /// If string.Format fails, e.g. a {1} placeholder with one argument, the whole entry line is
    /// dropped rather than logged.
    /// </summary>
    internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
      {
        innerLogStartupInfo();

        try
        {
          ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat,
                                                                                 args) + ")");
        }
        catch
        {
          //ignore exception when output was inconvertible
        }
      }
    }

    internal static void LogEnter(string ClassName, string functionName)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
      {
        innerLogStartupInfo();

        ModuleLogger.Debug(ClassName + "." + functionName + "()");
      }
    }

    /// <summary>
    /// Writes the same Class.method(args) shape as LogEnter, so entry and return lines look alike.
    /// </summary>
    internal static void LogReturn(string ClassName, string functionName, string argumentFormat, params object[] args)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
      {
        innerLogStartupInfo();

        try
        {
          ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
        }
        catch
        {
          //ignore exception when output was inconvertible
        }
      }
    }

    /// <summary>
    /// Formats only when arguments are given, so a message containing braces, e.g. "set {x}", is
    /// logged literally when called without args; unlike LogEnter, a format error here reaches the
    /// caller.
    /// </summary>
    internal static void LogDebug(string format, params object[] args)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
      {
        innerLogStartupInfo();

        if (args.Length > 0)
        {
          ModuleLogger.Debug(string.Format(format, args));
        }
        else
        {
          ModuleLogger.Debug(format);  
        }
      }
    }

    /// <summary>
    /// Debug-level only, with no fallback when Debug is off.
    /// </summary>
    internal static void LogDebug(Exception ex)
    {
      if ((ModuleLogger != null) && ModuleLogger.IsDebugEnabled)
      {
        innerLogStartupInfo();

        ModuleLogger.Debug(SER.ExceptionManager.ExceptionString(ex));
      }
    }

    /// <summary>
    /// Bypasses the module logger and all its level checks.
    /// </summary>
    internal static void PublishException(Exception exception)
    {
      SER.ExceptionManager.Publish(exception);
    }
  }
}
