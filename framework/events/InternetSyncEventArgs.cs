using System;
using System.IO;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.events.InternetSyncEventArgs
{
    /// <summary>
    /// A reference file received from the central database, with its name and version.
    /// </summary>
    public class ReferenceFileRecieveEventArgs : EventArgs
    {
        public ReferenceFileRecieveEventArgs(FileVersion fileVersion, Stream content)
        {
            FileVersion = fileVersion;
            Content = content;
        }

        public FileVersion FileVersion { get; private set; }
        public Stream Content { get; private set; }
    }
}
