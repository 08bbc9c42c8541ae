/*
 * Temperature unit; ThermalImage's palette labels use it to choose between °C and a converted °F
 * value.
 */
namespace Obbera.Library.Measurement
{
    public enum Unit
    {
        Celsius,
        Fahrenheit
    }
}
