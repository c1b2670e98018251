using System;
using System.Runtime.Serialization;

namespace JalviTix.Business.SDK.IXMException
{
    /// <summary>
    /// An class is used to handle SDK Exceptions here this class inherit base build in Exception class
    /// </summary>
    public class IXMSDKException : Exception
    {
        /// <summary>
        /// With no code supplied, ErrorCode is 0, which is the same value the handler treats as "no
        /// error".
        /// </summary>
        public IXMSDKException()
        {
            ErrorCode = 0;
        }

        public IXMSDKException(string message) : base(message)
        {
            ErrorCode = 0;
        }

        public IXMSDKException(string message, Exception innerException) : base(message, innerException)
        {
            ErrorCode = 0;
        }

        /// <summary>
        /// This is the only constructor that stores a device code, and it is the one the handler
        /// uses for every mapped and unknown code.
        /// </summary>
        public IXMSDKException(string message, int code) : base(message)
        {
            ErrorCode = code;
        }

        protected IXMSDKException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ErrorCode = 0;
        }

        /// <summary>
        /// ErrorCode is publicly settable, so code that receives the exception can change it after
        /// construction.
        /// </summary>
        public int ErrorCode { get; set; }
    }
}
