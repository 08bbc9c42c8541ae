using Obbera.IRSoft.Base;

namespace Obbera.IRSoft.Image
{
    public class SuperResolution
    {
        public enum CalculationResult
        {
            SUCCEEDED,
            FAILED_NOT_CALCULATED,
            FAILED_NO_DATA
        }
    }

    /// <summary>
    /// A request for the temperature at (X, Y); GetTemperatureAtPosition fills in the answer.
    /// </summary>
    public class TemperatureRequestArgs
    {
        public TemperatureRequestArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }

        public float Temperature { get; set; }

        public IRValError irValError { get; set; }
    }

    /// <summary>
    /// The order of the layers drawn over the thermal picture.
    /// </summary>
    public enum PictureSettings
    {
        TELogoOverIso
    }

    public enum Palette
    {
        Iron,
        Rainbow,
        Grey
    }
}
