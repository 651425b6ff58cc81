// Plain stand-in for the host workstation framework: commands and core services.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Micaps.Core
{
    /// <summary>
    /// A command the workstation runs, from a menu or on start.
    /// </summary>
    public abstract class AbstractCommand
    {
        public abstract void Execute(object arg);

        public virtual bool CanExecute(object arg)
        {
            return true;
        }
    }

    /// <summary>
    /// A command behind a menu item.
    /// </summary>
    public abstract class AbstractMenuCommand : AbstractCommand
    {
    }

    /// <summary>
    /// Messages to the user.
    /// </summary>
    public static class MessageService
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// The workstation's log.
    /// </summary>
    public static class LoggingService
    {
        public static void Debug(object message)
        {
            Trace.WriteLine(message, "Debug");
        }
    }

    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class FileUtility
    {
        /// <summary>
        /// The folder the workstation runs from.
        /// </summary>
        public static string ApplicationRootPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string[] GetSubDirectories(string path, bool recursive)
        {
            return Directory.GetDirectories(path, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
    }

    /// <summary>
    /// Replaces ${res:...} tags with resource strings. The stand-in has no resources, so text
    /// comes back as given.
    /// </summary>
    public static class StringParser
    {
        public static string Parse(string text)
        {
            return text;
        }
    }

    /// <summary>
    /// Named settings, saved as key=value lines.
    /// </summary>
    public class Properties : Dictionary<string, string>
    {
        public void Save(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (KeyValuePair<string, string> pair in this)
                {
                    writer.WriteLine(pair.Key + "=" + pair.Value);
                }
            }
        }
    }
}
