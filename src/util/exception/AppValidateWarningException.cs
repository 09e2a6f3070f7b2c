/*
 * Defines an AppException subtype whose three constructors pass a message, an inner exception, or
 * both straight to the matching base constructor, adding no state of their own.
 */
using System;
using JalvaTor.Framework.exception;

namespace JalvaTor.Grain.util.exception
{
    public class AppValidateWarningException : AppException
    {
        public AppValidateWarningException(String message) : base(message)
        {
        }

        public AppValidateWarningException(String message, Exception ex) : base(message, ex)
        {
        }

        public AppValidateWarningException(Exception ex) : base(ex)
        {
        }
    }
}
