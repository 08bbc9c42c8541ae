/*
 * A radial-distortion failure that carries only its message.
 */
using System;

namespace Obbera.IRSoft.Image.RadialDistorsion
{
    public class RadialDistorsionException : Exception
    {
        public RadialDistorsionException(string message) : base(message)
        {
        }
    }
}
