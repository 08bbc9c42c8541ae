/*
 * Exceptions raised by the image API, all derived from IRApiException so that a caller can catch
 * any of them with one handler. Image and temperature failures also carry their cause as an
 * IRImageError or an IRValError, which the constructor sets once and a get-only property exposes.
 * Stitching and radial-distortion failures carry only their message.
 */
using System;
using Obbera.IRSoft.Base;
using Obbera.IRSoft.Image.Error;

namespace Obbera.IRSoft.API.Image
{
    /// <summary>
    /// A failure of the image API; its message names the API member and the cause.
    /// </summary>
    public class IRApiException : Exception
    {
        public IRApiException(string message) : base(message)
        {
        }
    }

    public class IRApiImageException : IRApiException
    {
        public IRApiImageException(IRImageError error, string message) : base(message)
        {
            IRImageError = error;
        }

        public IRImageError IRImageError { get; }
    }

    public class IRApiStitchingException : IRApiException
    {
        public IRApiStitchingException(string message) : base(message)
        {
        }
    }

    public class IRApiRadialDistortionException : IRApiException
    {
        public IRApiRadialDistortionException(string message) : base(message)
        {
        }
    }

    public class IRApiTemperatureException : IRApiException
    {
        public IRApiTemperatureException(IRValError error, string message) : base(message)
        {
            IRValError = error;
        }

        public IRValError IRValError { get; }
    }
}
