using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// An error of the program; Message is a resource key, or a text shown as it is.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message) : base(message) { }

        public AppException(string message, Exception inner) : base(message, inner) { }

        public AppException(Exception inner) : base(inner.Message, inner) { }
    }

    /// <summary>
    /// A file or message that could not be read or failed its schema.
    /// </summary>
    public class AppParseException : AppException
    {
        public AppParseException(string message) : base(message) { }

        public AppParseException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// A refused login.
    /// </summary>
    public class AppLoginException : AppException
    {
        public AppLoginException(string message) : base(message) { }
    }

    /// <summary>
    /// XML that could not be built.
    /// </summary>
    public class AppXMLBuiderException : AppException
    {
        public AppXMLBuiderException(string message, Exception inner) : base(message, inner) { }
    }
}
