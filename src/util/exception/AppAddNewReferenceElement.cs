using  JalvaTor.Framework.exception;

namespace JalvaTor.Grain.util.exception
{
    /// <summary>
    /// Summary description for AppAddNewReferenceElement.
    /// </summary>
    internal class AppAddNewReferenceElement : AppException
    { 
        /// <summary>
        /// Carries only a message and adds no data to AppException. It is internal, so it is only
        /// thrown and caught inside this assembly.
        /// </summary>
        public AppAddNewReferenceElement(string message) : base(message)
		{
		}
    }
}
