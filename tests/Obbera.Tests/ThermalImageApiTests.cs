/*
 * Tests ThermalImageApi on BMT files that BmtFile builds in memory, writes to bytes and hands to
 * Open. The tests cover opening and rejecting files, reading header values, emissivity and
 * reflected-temperature correction of pixel temperatures, range and parameter checks on every
 * setter, and the colours of the rendered bitmaps. Within one open instance the settings persist
 * across calls, so later assertions depend on earlier assignments. A rejected setter always leaves
 * the earlier value in place, and the tests check that after each failure.
 */
using System;
using System.Drawing;
using System.Text;
using Obbera.IRSoft.API.Image;
using Obbera.IRSoft.Base;
using Obbera.IRSoft.Image;
using Obbera.IRSoft.Image.Error;
using Obbera.Library.Measurement;
using Xunit;

namespace Obbera.Tests
{
    public class ThermalImageApiTests
    {
        /// <summary>
        /// These are opaque black and white as the signed ints that Color.ToArgb returns, which is
        /// why unchecked is needed for values above int.MaxValue.
        /// </summary>
        private const int Black = unchecked((int)0xFF000000);
        private const int White = unchecked((int)0xFFFFFFFF);

        /// <summary>
        /// 4 × 3 pixels at 10·x + y °C (0 to 32), measurement range -20 to 30 °C.
        /// </summary>
        private static BmtFile Gradient()
        {
            // The pixels run from 0 at (0,0) to 32 at (3,2), and (2,1) holds 21. Because the range
            // tops out at 30, the pixels (3,1)=31 and (3,2)=32 lie above it. Serial, creation
            // time, emissivity and reflected temperature are not set here, so ReadsTheFilesValues
            // checks the values the file carries without them.
            return BmtFile.Create(4, 3, (x, y) => 10 * x + y)
                .Set("DeviceName", Encoding.UTF8.GetBytes("T875"))
                .Set("FoV", BitConverter.GetBytes(25))
                .Set("MeasureRangeLow", -20f)
                .Set("MeasureRangeHigh", 30f);
        }

        private static ThermalImageApi Open(BmtFile file)
        {
            var api = new ThermalImageApi();
            // The api is returned still open, and callers wrap it in using.
            api.Open(file.Write());
            return api;
        }

        [Fact]
        public void OpensAFileAndRefusesOthers()
        {
            var api = new ThermalImageApi();
            // Until a file has been opened, property reads throw IRApiException.
            Assert.Throws<IRApiException>(() => api.Width);
            var missing = Assert.Throws<IRApiImageException>(() => api.Open("/nonexistent/none.bmt"));
            Assert.Equal(IRImageError.FileError, missing.IRImageError);
            // Bytes that are not a BMT fail with the same FileError as a missing path.
            var notBmt = Assert.Throws<IRApiImageException>(() => api.Open(BmtFile.WriteBytes(Encoding.ASCII.GetBytes("PNG and more"))));
            Assert.Equal(IRImageError.FileError, notBmt.IRImageError);
            // After two failed opens, the same instance still opens a valid file.
            api.Open(Gradient().Write());
            Assert.Equal(4, api.Width);
        }

        [Fact]
        public void ReadsTheFilesValues()
        {
            using (var api = Open(Gradient()))
            {
                Assert.Equal(4, api.Width);
                Assert.Equal(3, api.Height);
                Assert.Equal("T875", api.DeviceName);
                Assert.Equal(0x34567890u, api.SerialNumber);
                Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc), api.CreationDateTime);
                Assert.Equal(25, api.FoV);
                Assert.Equal(0.95, api.Emissivity, 6);
                Assert.Equal(20.0, api.ReflectedTemperature, 6);
                Assert.Equal(0.0, api.Humidity);
            }
        }

        [Fact]
        public void GivesTheMeasurementRangeWhereTheFileHasOne()
        {
            // low and high start at values the file does not contain, which shows that the call
            // overwrote them.
            float low = 1, high = 2;
            using (var api = Open(Gradient()))
            {
                api.GetMeasurementRange(ref low, ref high);
            }
            Assert.Equal(-20f, low);
            Assert.Equal(30f, high);
            // A file without the MeasureRange fields makes the call throw NotImplementedException,
            // not one of the IRApi exceptions.
            using (var api = Open(BmtFile.Create(1, 1, (x, y) => 0)))
            {
                Assert.Throws<NotImplementedException>(() => api.GetMeasurementRange(ref low, ref high));
            }
        }

        [Fact]
        public void EmissivityAndReflectedTemperatureChangeTheTemperatures()
        {
            using (var api = Open(BmtFile.Create(4, 3, (x, y) => 10 * x + y)))
            {
                // Under the defaults of 0.95 emissivity and 20 °C reflected, the reading equals
                // the stored 21.
                Assert.Equal(21f, api.GetTemperature(2, 1), 4);
                api.Emissivity = 0.5;
                api.ReflectedTemperature = -10;
                const double K = 273.15;
                // This treats the stored 21 °C as the result under the defaults. It rebuilds the
                // radiance in kelvin as 0.95·T⁴ + 0.05·Tr⁴, removes the 0.5·(263.15 K)⁴ reflected
                // share and solves T⁴ with emissivity 0.5.
                double radiance = 0.95 * Math.Pow(21 + K, 4) + 0.05 * Math.Pow(20 + K, 4);
                double expected = Math.Pow((radiance - 0.5 * Math.Pow(-10 + K, 4)) / 0.5, 0.25) - K;
                Assert.Equal(expected, api.GetTemperature(2, 1), 3);
                api.Emissivity = 0.95;
                api.ReflectedTemperature = 20;
                // Restoring the defaults gives back the stored value, so the correction depends
                // only on the current settings.
                Assert.Equal(21f, api.GetTemperature(2, 1), 4);
                // An emissivity above 1, a reflected temperature below absolute zero (-273.15 °C)
                // and a humidity above 100 are each refused with OutOfRangeError.
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.Emissivity = 1.01).IRImageError);
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.ReflectedTemperature = -274).IRImageError);
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.Humidity = 101).IRImageError);
                Assert.Equal(0.95, api.Emissivity, 6);
                Assert.Equal(20.0, api.ReflectedTemperature, 6);
            }
        }

        [Fact]
        public void GetTemperatureRefusesPositionsOutsideAndFlaggedReadings()
        {
            using (var api = Open(Gradient()))
            {
                Assert.Equal(12f, api.GetTemperature(1, 2), 4);
                // The valid x values are 0 to 3, so x=4 is one past the width, and a negative y is
                // refused the same way.
                Assert.Equal(IRImageError.ParameterError, Assert.Throws<IRApiImageException>(() => api.GetTemperature(4, 0)).IRImageError);
                Assert.Equal(IRImageError.ParameterError, Assert.Throws<IRApiImageException>(() => api.GetTemperature(0, -1)).IRImageError);
                // The pixel (3,1) holds 31, which is above the file's 30 °C high limit, so it
                // raises IRApiTemperatureException with OverRange.
                Assert.Equal(IRValError.OverRange, Assert.Throws<IRApiTemperatureException>(() => api.GetTemperature(3, 1)).IRValError);
                api.Emissivity = 0.01;
                api.ReflectedTemperature = 100;
                Assert.Equal(IRValError.UnderRange, Assert.Throws<IRApiTemperatureException>(() => api.GetTemperature(0, 0)).IRValError);
            }
        }

        [Fact]
        public void ScaleStartsAtTheImagesRangeAndKeepsMinBelowMax()
        {
            using (var api = Open(Gradient()))
            {
                // The scale starts at the image's own extremes (0 and 32), not at the file's -20
                // to 30 range.
                Assert.Equal(0f, api.MinScaleTemperature, 4);
                Assert.Equal(32f, api.MaxScaleTemperature, 4);
                api.MinScaleTemperature = 5;
                api.MaxScaleTemperature = 25;
                // A minimum equal to the maximum is refused, so the minimum must stay strictly
                // below it. A maximum below the minimum is refused as well.
                Assert.Equal(IRImageError.ParameterError, Assert.Throws<IRApiImageException>(() => api.MinScaleTemperature = 25).IRImageError);
                Assert.Equal(IRImageError.ParameterError, Assert.Throws<IRApiImageException>(() => api.MaxScaleTemperature = 4).IRImageError);
                Assert.Equal(5f, api.MinScaleTemperature);
                Assert.Equal(25f, api.MaxScaleTemperature);
            }
        }

        [Fact]
        public void LimitsAndIsothermStayWithinTheImagesTemperatures()
        {
            using (var api = Open(Gradient()))
            {
                float max = api.MaxScaleTemperature, min = api.MinScaleTemperature;
                // Limits and isotherm are off until they are enabled.
                Assert.False(api.UseLimits);
                Assert.False(api.UseIsotherm);
                api.UpperLimitTemperature = max;
                api.LowerLimitTemperature = min;
                api.UpperIsoTemperature = max;
                api.LowerIsoTemperature = min;
                api.UpperLimitTemperature = 20;
                api.LowerIsoTemperature = 10;
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.UpperLimitTemperature = max + 1).IRImageError);
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.LowerLimitTemperature = min - 1).IRImageError);
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.UpperIsoTemperature = max + 1).IRImageError);
                Assert.Equal(IRImageError.OutOfRangeError, Assert.Throws<IRApiImageException>(() => api.LowerIsoTemperature = min - 1).IRImageError);
                // Each bound is stored on its own, so setting the upper limit does not move the
                // lower one.
                Assert.Equal(20f, api.UpperLimitTemperature);
                Assert.Equal(min, api.LowerLimitTemperature);
                Assert.Equal(max, api.UpperIsoTemperature);
                Assert.Equal(10f, api.LowerIsoTemperature);
            }
        }

        [Fact]
        public void PaletteTakesOnlyItsOwnValues()
        {
            using (var api = Open(Gradient()))
            {
                Assert.Equal(Palette.Iron, api.Palette);
                api.Palette = Palette.Grey;
                Assert.Equal(Palette.Grey, api.Palette);
                // A cast value outside the enum's members is refused, and the palette stays Grey.
                Assert.Equal(IRImageError.ParameterError, Assert.Throws<IRApiImageException>(() => api.Palette = (Palette)7).IRImageError);
                Assert.Equal(Palette.Grey, api.Palette);
            }
        }

        [Fact]
        public void ThermalImageColoursFollowTheTemperatures()
        {
            using (var api = Open(Gradient()))
            {
                api.Palette = Palette.Grey;
                using (Bitmap plain = api.GetThermalImage(Unit.Celsius))
                {
                    Assert.Equal(new Size(4, 3), plain.Size);
                    Assert.Equal(Black, plain.GetPixel(0, 0).ToArgb());
                    Assert.Equal(White, plain.GetPixel(3, 2).ToArgb());
                    // Grey maps 0 to black and 32 to white, so the pixel (1,2)=12 gives 12/32·255
                    // = 95.6, stored as 95.
                    Assert.Equal(Color.FromArgb(95, 95, 95).ToArgb(), plain.GetPixel(1, 2).ToArgb());
                }
                api.UseLimits = true;
                api.UpperLimitTemperature = 25;
                api.LowerLimitTemperature = 5;
                api.UseIsotherm = true;
                api.LowerIsoTemperature = 11;
                api.UpperIsoTemperature = 12;
                using (Bitmap marked = api.GetThermalImage(Unit.Celsius))
                {
                    // The pixel (3,0)=30 lies above the upper limit of 25 and takes the ARGB
                    // FF00FF colour.
                    Assert.Equal(unchecked((int)0xFFFF00FF), marked.GetPixel(3, 0).ToArgb());
                    // The pixel (0,2)=2 lies below the lower limit of 5 and takes 00FFFF.
                    Assert.Equal(unchecked((int)0xFF00FFFF), marked.GetPixel(0, 2).ToArgb());
                    // The pixel (1,1)=11 lies inside the 11 to 12 isotherm and takes 00FF00.
                    Assert.Equal(unchecked((int)0xFF00FF00), marked.GetPixel(1, 1).ToArgb());
                    // The pixel (2,0)=20 is unmarked and still maps on the 0 to 32 scale
                    // (20/32·255 = 159.4 → 159), so the limits do not rescale the grey.
                    Assert.Equal(Color.FromArgb(159, 159, 159).ToArgb(), marked.GetPixel(2, 0).ToArgb());
                }
            }
        }

        [Fact]
        public void ThermalImageWithPaletteShowsThePictureAndTheScale()
        {
            using (var api = Open(Gradient()))
            {
                api.UseLimits = true;
                api.UpperLimitTemperature = 1;
                using (Bitmap plain = api.GetThermalImage(Unit.Celsius))
                using (Bitmap withPalette = api.GetThermalImageWithPalette(Unit.Fahrenheit))
                {
                    // The palette version adds room to the right of the picture, and the picture
                    // keeps its pixel positions in the top-left.
                    Assert.True(withPalette.Width > plain.Width);
                    Assert.True(withPalette.Height >= plain.Height);
                    Assert.Equal(Black, withPalette.GetPixel(0, 0).ToArgb());
                    Assert.Equal(White, withPalette.GetPixel(3, 2).ToArgb());
                    // Six pixels right of the picture is a column of the scale, white at the top
                    // and black at the bottom row.
                    Assert.Equal(White, withPalette.GetPixel(plain.Width + 6, 0).ToArgb());
                    Assert.Equal(Black, withPalette.GetPixel(plain.Width + 6, withPalette.Height - 1).ToArgb());
                }
            }
        }
    }
}
