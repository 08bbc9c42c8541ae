/*
 * Prints the values of a thermal image file, saves its palette picture as a PNG and, given a third
 * argument, connects to a camera by serial number and prints its settings. The image object is
 * opened once and then only read; each reading that can fail has its own try, so one missing value
 * does not stop the rest. The exit code is 2 for too few arguments, 1 when the file cannot be
 * opened and 0 otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Obbera.IRSoft.API.Image;
using Obbera.IRSoft.T87xCommunication;
using Obbera.Library.Measurement;

/// <summary>
/// IrInfo FILE.bmt OUT.png [CAMERA-SERIAL]: prints a thermal image's values, writes its picture
/// with the palette to OUT.png and, given a camera's serial number, prints that camera's settings.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: IrInfo FILE.bmt OUT.png [CAMERA-SERIAL]");
            return 2;
        }
        using (var image = new ThermalImageApi())
        {
            try
            {
                image.Open(args[0]);
            }
            catch (IRApiException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine("device:                " + image.DeviceName + ", serial number " + image.SerialNumber);
            Console.WriteLine("taken:                 " + image.CreationDateTime.ToString("yyyy-MM-dd HH:mm:ss") + " UTC");
            Console.WriteLine("size:                  " + image.Width + " x " + image.Height);
            Console.WriteLine("emissivity:            " + image.Emissivity.ToString("0.00"));
            Console.WriteLine("reflected temperature: " + image.ReflectedTemperature.ToString("0.0") + " " + T87xGateway.Unit_C);
            // GetMeasurementRange takes both by ref, so they need values before the call.
            float low = 0, high = 0;
            try
            {
                // A file without a range throws NotImplementedException, which is printed as none
                // instead of ending the program.
                image.GetMeasurementRange(ref low, ref high);
                Console.WriteLine("measurement range:     " + low.ToString("0.0") + " to " + high.ToString("0.0") + " " + T87xGateway.Unit_C);
            }
            catch (NotImplementedException)
            {
                Console.WriteLine("measurement range:     none");
            }
            try
            {
                // Integer division picks the centre: a 320 x 240 image is read at (160, 120). A
                // reading outside the range throws IRApiTemperatureException, and its error is
                // printed in place of a number.
                Console.WriteLine("centre temperature:    " + image.GetTemperature(image.Width / 2, image.Height / 2).ToString("0.0") + " " + T87xGateway.Unit_C);
            }
            catch (IRApiTemperatureException ex)
            {
                Console.WriteLine("centre temperature:    " + ex.IRValError);
            }
            using (Bitmap picture = image.GetThermalImageWithPalette(Unit.Celsius))
            {
                // Save writes PNG whatever extension args[1] has.
                picture.Save(args[1], ImageFormat.Png);
            }
            Console.WriteLine("picture:               " + args[1]);
        }
        // The image is disposed before the camera part starts, so the two are never open together.
        if (args.Length > 2)
        {
            // A serial number that is not a plain unsigned decimal makes ulong.Parse throw
            // FormatException here.
            using (var camera = new T87xGateway(ulong.Parse(args[2])))
            {
                Console.WriteLine("camera connected:      " + camera.IsConnected + ", serial number " + camera.SerialNumber);
                Console.WriteLine("camera emissivity:     " + camera.Emissivity.ToString("0.00") + " (user defined " + camera.EmissivityUserDefined.ToString("0.00") + ")");
                Console.WriteLine("camera range:          " + camera.CurrentMeasurementRange);
                // The camera's clock value is taken as seconds since the Unix epoch and shown in
                // UTC.
                Console.WriteLine("camera clock:          " + DateTimeOffset.FromUnixTimeSeconds((long)camera.TimeAndDateUnix).ToString("yyyy-MM-dd HH:mm:ss") + " UTC");
                Console.WriteLine("camera backlight:      " + camera.BackLightIntensity);
                Console.WriteLine("camera auto-off:       " + camera.DeviceShutdownTime + " min");
            }
        }
        return 0;
    }
}
