/*
 * Exception carrying an ErrorCode next to its message, so callers can branch on Error instead of
 * parsing text.
 */
using System;

namespace EPassportAPI
{
    public class EPassportAPIException : Exception
    {
        private ErrorCode code;

        public EPassportAPIException(ErrorCode error, String message)
            : base(message)
        {
            code = error;
        }

        public ErrorCode Error
        {
            get { return code; }
        }
    }
}
