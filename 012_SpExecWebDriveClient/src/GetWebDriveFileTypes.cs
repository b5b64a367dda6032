/*
 * Combinable file kind flags, e.g. Xml | Audio gives 3.
 */
using System;

namespace SpExec.WebDrive.Client
{
    [Flags]
    public enum GetWebDriveFileTypes
    {
        Xml = 1,
        Audio = 2,
        Document = 4,
    }
}
