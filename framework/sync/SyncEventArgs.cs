using System;
using System.IO;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.events
{
    /// <summary>
    /// Raised before a step sends its request.
    /// </summary>
    public delegate void BeforeStepExecuteEventHandler(object sender, ConnectionEventArgs e);

    /// <summary>
    /// Raised with the body of a step's answer.
    /// </summary>
    public delegate void AfterStepExecuteEventHandler(object sender, ContentEventArgs e);

    /// <summary>
    /// The address a step is about to call.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    /// <summary>
    /// The body of an answer of the central database.
    /// </summary>
    public class ContentEventArgs : EventArgs
    {
        public ContentEventArgs(Stream content)
        {
            Content = content;
        }

        public Stream Content { get; private set; }
    }

    /// <summary>
    /// A new version of the program received from the central database, and its file name.
    /// </summary>
    public class ProgramUpdateFileRecieveEventArgs : EventArgs
    {
        public ProgramUpdateFileRecieveEventArgs(string fileName, Stream content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; private set; }
        public Stream Content { get; private set; }
    }
}

namespace JalvaTor.Framework.events.InternetSyncEventArgs
{
    /// <summary>
    /// The central database's answer to hello: its messages and addresses.
    /// </summary>
    public class HelloResponseEventArgs : EventArgs
    {
        public HelloResponseEventArgs(HelloResponseInfo response)
        {
            Response = response;
        }

        public HelloResponseInfo Response { get; private set; }
    }
}
