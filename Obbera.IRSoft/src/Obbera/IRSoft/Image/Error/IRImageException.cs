/*
 * An image-library failure tagged with an IRImageError kind; ThermalImage throws it with
 * FileError, ParameterError and OutOfRangeError.
 */
using System;

namespace Obbera.IRSoft.Image.Error
{
    public enum IRImageError
    {
        FileError,
        ParameterError,
        OutOfRangeError,
        SupResolError
    }

    public class IRImageException : Exception
    {
        public IRImageException(IRImageError error, string message) : base(message)
        {
            IRImageError = error;
        }

        public IRImageError IRImageError { get; }
    }
}
