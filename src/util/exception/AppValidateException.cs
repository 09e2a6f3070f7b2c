using System;
using JalvaTor.Framework.exception;

namespace JalvaTor.Grain.util.exception
{
    /// <summary>
    /// A certificate that breaks a rule; Message is the text or key to show.
    /// </summary>
    public class AppValidateException : AppException
    {
        public AppValidateException(String message) : base(message)
        {
        }

        public AppValidateException(String message, Exception ex) : base(message, ex)
        {
        }
    }
}
