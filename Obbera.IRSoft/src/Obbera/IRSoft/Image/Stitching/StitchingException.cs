/*
 * A stitching failure that carries only its message.
 */
using System;

namespace Obbera.IRSoft.Image.Stitching
{
    public class StitchingException : Exception
    {
        public StitchingException(string message) : base(message)
        {
        }
    }
}
