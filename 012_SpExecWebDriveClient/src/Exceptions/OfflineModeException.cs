/*
 * Signals offline mode, and carries no message.
 */
using System;

namespace SpExec.WebDrive.Client.Exceptions
{
    public class OfflineModeException : Exception
    {
        public OfflineModeException()
            : base()
        {
        }
    }
}
