/*
 * Loads a thermal image from a BMT file, recomputes its temperatures whenever the emissivity or
 * reflected temperature changes, and draws them as palette pictures with optional limit and
 * isotherm marks. Open copies everything it needs from the file into fields, disposes the file,
 * and resets emissivity, reflected temperature, scale, limits, isotherm and palette. Until Open
 * has succeeded once, every public member throws through EnsureOpen. Recalculate is the only
 * source of the working temperatures and their minimum and maximum. PixelColor turns one
 * temperature into a colour using the current scale, marks and palette; DrawPicture applies it to
 * every pixel, and ToBitmap packs the result into a GDI+ bitmap that both picture methods use.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;
using Obbera.IRSoft.Base;
using Obbera.IRSoft.Image.Error;
using Obbera.IRSoft.T87xBmt;
using Obbera.IRSoft.T87xCommunication;
using Obbera.Library.Measurement;

namespace Obbera.IRSoft.Image
{
    /// <summary>
    /// A thermal image read from a BMT file: its temperatures, recomputed for the emissivity and
    /// reflected temperature in force, and pictures of them in a colour palette.
    /// </summary>
    public class ThermalImage
    {
        /// <summary>
        /// Offset between °C and K. Temperatures are stored in °C, but the radiance sums in
        /// Recalculate are done in kelvin.
        /// </summary>
        private const double Kelvin = 273.15;

        /// <summary>
        /// These colours and the palette stops are 0xRRGGBB values without alpha; ToBitmap adds
        /// full opacity when it builds the bitmap.
        /// </summary>
        private const uint AboveLimitColor = 0xFF00FF;

        private const uint BelowLimitColor = 0x00FFFF;

        private const uint IsothermColor = 0x00FF00;

        /// <summary>
        /// Each palette's colour stops, from the coldest to the hottest.
        /// </summary>
        private static readonly uint[][] PaletteStops =
        {
            new uint[] { 0x000000, 0x20008C, 0xB4005A, 0xFF8000, 0xFFFF00, 0xFFFFFF },
            new uint[] { 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF0000 },
            new uint[] { 0x000000, 0xFFFFFF },
        };

        private readonly bool m_SuperResolution;

        /// <summary>
        /// Temperatures as stored in the file, in row-major order with Width values per row. They
        /// are kept so that Recalculate always starts from them rather than from already-corrected
        /// values.
        /// </summary>
        private float[] m_TemperaturesFile;

        /// <summary>
        /// Temperatures for the emissivity and reflected temperature in force. This stays null
        /// until Open succeeds, and that is what EnsureOpen tests.
        /// </summary>
        private float[] m_Temperatures;

        /// <summary>
        /// The file's emissivity and reflected temperature (the next field) stay fixed after Open;
        /// Recalculate needs them to turn each stored temperature back into radiance.
        /// </summary>
        private float m_FileEmissivity;

        private float m_FileReflectedTemperature;

        /// <summary>
        /// The emissivity and reflected temperature in force. Open sets them to the file's values,
        /// and the setters change them and rerun Recalculate.
        /// </summary>
        private double m_Emissivity;

        private double m_ReflectedTemperature;

        private double m_Humidity;

        private int m_Width;

        private int m_Height;

        private string m_DeviceName;

        private uint m_Serial;

        private DateTime m_CreationTime;

        private int m_FoV;

        /// <summary>
        /// True only when the file holds both MeasureRangeLow and MeasureRangeHigh. Otherwise both
        /// bounds read 0 and GetTemperatureAtPosition ignores them.
        /// </summary>
        private bool m_HasMeasureRangeData;

        private float m_MeasureRangeLow;

        private float m_MeasureRangeHigh;

        /// <summary>
        /// The encoded bytes of the visual picture, or null; RealImage decodes them anew on each
        /// get.
        /// </summary>
        private byte[] m_VisualImage;

        private SuperResolution.CalculationResult m_SuperResolutionResult;

        /// <summary>
        /// NaN when Recalculate found no finite temperature at all.
        /// </summary>
        private float m_MinTemperature;

        private float m_MaxTemperature;

        /// <summary>
        /// Open sets both scale ends from MinTemperature and MaxTemperature, so they are equal when
        /// every pixel has the same temperature. The setters keep the minimum strictly below the
        /// maximum.
        /// </summary>
        private float m_MinScale;

        private float m_MaxScale;

        private float m_LowerLimit;

        private float m_UpperLimit;

        private float m_LowerIso;

        private float m_UpperIso;

        private bool m_UseLimits;

        private bool m_UseIso;

        private Palette m_Palette;

        /// <param name="superResolution">whether Open asks for the super-resolution image</param>
        public ThermalImage(bool superResolution)
        {
            m_SuperResolution = superResolution;
        }

        /// <summary>
        /// Reads the file. A missing file, or one that is not a BMT file, throws FileError and
        /// leaves the image as it was.
        /// </summary>
        public void Open(string path)
        {
            Bmt87x bmt;
            // Only IO and format failures become FileError; any other exception from Bmt87x passes
            // through unchanged.
            try
            {
                bmt = new Bmt87x(path);
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException)
            {
                throw new IRImageException(IRImageError.FileError, ex.Message);
            }
            // The file object is disposed once all values have been copied out, so nothing below
            // keeps it open.
            using (bmt)
            {
                ushort width = 0, height = 0;
                // PicSize fills in the size through its ref arguments as ushort values, which are
                // widened to int for the index arithmetic.
                bmt.PicSize(ref width, ref height);
                m_Width = width;
                m_Height = height;
                // Recalculate never changes this array.
                m_TemperaturesFile = bmt.Temperatures;
                m_FileEmissivity = bmt.Emissivity;
                m_FileReflectedTemperature = BitConverter.ToSingle(bmt.GetData("ReflectedTemperature"), 0);
                byte[] name = bmt.GetData("DeviceName");
                // A missing DeviceName entry gives an empty name rather than null.
                m_DeviceName = name == null ? "" : Encoding.UTF8.GetString(name);
                m_Serial = (uint)bmt.DeviceSerialNumber;
                // FileDateTime is taken as seconds since the Unix epoch, which gives a UTC time.
                m_CreationTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(bmt.FileDateTime);
                byte[] fov = bmt.GetData("FoV");
                // A missing FoV or Humidity entry reads as 0. Otherwise each is read as a 4-byte
                // value from the start of its entry.
                m_FoV = fov == null ? 0 : BitConverter.ToInt32(fov, 0);
                byte[] humidity = bmt.GetData("Humidity");
                m_Humidity = humidity == null ? 0 : BitConverter.ToSingle(humidity, 0);
                byte[] rangeLow = bmt.GetData("MeasureRangeLow");
                byte[] rangeHigh = bmt.GetData("MeasureRangeHigh");
                // The range counts only when both bounds are present. If either is missing, both
                // read 0 and are not used.
                m_HasMeasureRangeData = rangeLow != null && rangeHigh != null;
                m_MeasureRangeLow = m_HasMeasureRangeData ? BitConverter.ToSingle(rangeLow, 0) : 0;
                m_MeasureRangeHigh = m_HasMeasureRangeData ? BitConverter.ToSingle(rangeHigh, 0) : 0;
                m_VisualImage = bmt.GetData("VisualImage");
                // When super-resolution was not asked for, the result says so even if the file
                // holds such data; otherwise it reports whether the file has that data.
                if (!m_SuperResolution)
                {
                    m_SuperResolutionResult = SuperResolution.CalculationResult.FAILED_NOT_CALCULATED;
                }
                else
                {
                    m_SuperResolutionResult = bmt.hasSuperResolution ? SuperResolution.CalculationResult.SUCCEEDED : SuperResolution.CalculationResult.FAILED_NO_DATA;
                }
            }
            // These must be set before Recalculate, which reads them. If Module1.pow(x, 4) gives x
            // to the fourth power, the file's own values reproduce the stored temperatures
            // exactly.
            m_Emissivity = m_FileEmissivity;
            m_ReflectedTemperature = m_FileReflectedTemperature;
            Recalculate();
            // Scale, limits and isotherm all start at the image's full temperature span, which
            // drops every earlier setting. This step needs the MinTemperature and MaxTemperature
            // that Recalculate has just found.
            m_MinScale = m_LowerLimit = m_LowerIso = m_MinTemperature;
            m_MaxScale = m_UpperLimit = m_UpperIso = m_MaxTemperature;
            m_UseLimits = false;
            m_UseIso = false;
            m_Palette = Palette.Iron;
        }

        /// <summary>
        /// The temperatures for the emissivity and reflected temperature in force, from the radiance
        /// each stored temperature stands for. NaN where no temperature gives that radiance.
        /// </summary>
        private void Recalculate()
        {
            // Each stored temperature T (in kelvin) becomes the radiance the camera saw: e0·pow(T,
            // 4) plus the file's reflected term (1 − e0)·pow(Tr, 4). The reflected term for the
            // new settings is then removed, the rest is divided by the new emissivity, and the
            // fourth root gives the new temperature.
            double e0 = m_FileEmissivity;
            double reflectedFile = (1 - e0) * Module1.pow(m_FileReflectedTemperature + Kelvin, 4);
            double reflected = (1 - m_Emissivity) * Module1.pow(m_ReflectedTemperature + Kelvin, 4);
            var temperatures = new float[m_TemperaturesFile.Length];
            float min = float.NaN, max = float.NaN;
            for (int i = 0; i < temperatures.Length; i++)
            {
                // Worked example, taking pow(x, 4) as x⁴: with e0 = 1, a stored 26.85 °C (300 K)
                // has radiance 8.1e9. Setting emissivity 0.5 and reflected temperature −273.15 °C
                // makes the reflected term 0, so emitted = 1.62e10, whose fourth root is about
                // 356.8 K, or 83.6 °C.
                double radiance = e0 * Module1.pow(m_TemperaturesFile[i] + Kelvin, 4) + reflectedFile;
                // The Emissivity setter keeps this divisor at 0.01 or more.
                double emitted = (radiance - reflected) / m_Emissivity;
                // A remainder of zero or less means the reflected part alone reaches what was
                // measured, so no temperature fits and the pixel becomes NaN rather than −273.15
                // or a NaN from Math.Pow.
                float t = emitted > 0 ? (float)(Math.Pow(emitted, 0.25) - Kelvin) : float.NaN;
                temperatures[i] = t;
                if (!float.IsNaN(t))
                {
                    // NaN pixels are skipped and the first finite value seeds both min and max, so
                    // both stay NaN when no pixel is finite.
                    min = float.IsNaN(min) || t < min ? t : min;
                    max = float.IsNaN(max) || t > max ? t : max;
                }
            }
            // The array is assigned only after the loop has finished, so readers never see a
            // half-updated one.
            m_Temperatures = temperatures;
            m_MinTemperature = min;
            m_MaxTemperature = max;
        }

        /// <summary>
        /// Every public member calls this first.
        /// </summary>
        private void EnsureOpen()
        {
            if (m_Temperatures == null)
            {
                throw new InvalidOperationException("No thermal image is open.");
            }
        }

        private static IRImageException OutOfRange(string what)
        {
            return new IRImageException(IRImageError.OutOfRangeError, what + " is out of range.");
        }

        public SuperResolution.CalculationResult SuperResolutionCalculationResult
        {
            get { EnsureOpen(); return m_SuperResolutionResult; }
        }

        public int Width
        {
            get { EnsureOpen(); return m_Width; }
        }

        public int Height
        {
            get { EnsureOpen(); return m_Height; }
        }

        public string DeviceName
        {
            get { EnsureOpen(); return m_DeviceName; }
        }

        /// <summary>
        /// The low 32 bits of the device's serial number.
        /// </summary>
        public uint Serial
        {
            get { EnsureOpen(); return m_Serial; }
        }

        public DateTime CreationTime
        {
            get { EnsureOpen(); return m_CreationTime; }
        }

        public int FoV
        {
            get { EnsureOpen(); return m_FoV; }
        }

        public bool HasMeasureRangeData
        {
            get { EnsureOpen(); return m_HasMeasureRangeData; }
        }

        public float MeasureRangeLow
        {
            get { EnsureOpen(); return m_MeasureRangeLow; }
        }

        public float MeasureRangeHigh
        {
            get { EnsureOpen(); return m_MeasureRangeHigh; }
        }

        /// <summary>
        /// 0.01 to 1.0; the temperatures follow it.
        /// </summary>
        public double Emissivity
        {
            get { EnsureOpen(); return m_Emissivity; }
            set
            {
                EnsureOpen();
                // The test is written as a negated range check so that NaN, which fails every
                // comparison, is rejected too. A valid value reruns Recalculate over every pixel.
                if (!(value >= 0.01 && value <= 1.0))
                {
                    throw OutOfRange("Emissivity");
                }
                m_Emissivity = value;
                Recalculate();
            }
        }

        /// <summary>
        /// In °C, from -273.15 up; the temperatures follow it.
        /// </summary>
        public double ReflectedTemperature
        {
            get { EnsureOpen(); return m_ReflectedTemperature; }
            set
            {
                EnsureOpen();
                // NaN fails this test and is rejected; the lowest accepted value corresponds to 0
                // K.
                if (!(value >= -Kelvin))
                {
                    throw OutOfRange("Reflected temperature");
                }
                m_ReflectedTemperature = value;
                Recalculate();
            }
        }

        /// <summary>
        /// Relative humidity in %, 0 to 100.
        /// </summary>
        public double Humidity
        {
            get { EnsureOpen(); return m_Humidity; }
            set
            {
                EnsureOpen();
                if (!(value >= 0 && value <= 100))
                {
                    throw OutOfRange("Humidity");
                }
                // Humidity is only stored. Recalculate does not use it, so the temperatures do not
                // change.
                m_Humidity = value;
            }
        }

        public float MinTemperature
        {
            get { EnsureOpen(); return m_MinTemperature; }
        }

        public float MaxTemperature
        {
            get { EnsureOpen(); return m_MaxTemperature; }
        }

        /// <summary>
        /// The temperature drawn in the palette's coldest colour; it stays below MaxScaleTemperature.
        /// </summary>
        public float MinScaleTemperature
        {
            get { EnsureOpen(); return m_MinScale; }
            set
            {
                EnsureOpen();
                // This is checked only against the current maximum, so raising the whole scale
                // needs the maximum set first. To go from 20..40 to 50..60, set the maximum to 60
                // and then the minimum to 50; the other order throws. NaN is rejected.
                if (!(value < m_MaxScale))
                {
                    throw new IRImageException(IRImageError.ParameterError, "The scale's minimum must lie below its maximum.");
                }
                m_MinScale = value;
            }
        }

        /// <summary>
        /// The temperature drawn in the palette's hottest colour; it stays above MinScaleTemperature.
        /// </summary>
        public float MaxScaleTemperature
        {
            get { EnsureOpen(); return m_MaxScale; }
            set
            {
                EnsureOpen();
                // The mirror rule applies here: lowering the whole scale below the current minimum
                // needs MinScaleTemperature set first.
                if (!(value > m_MinScale))
                {
                    throw new IRImageException(IRImageError.ParameterError, "The scale's maximum must lie above its minimum.");
                }
                m_MaxScale = value;
            }
        }

        public float LowerLimitTemperature
        {
            get { EnsureOpen(); return m_LowerLimit; }
            // No check is made against the upper limit or the scale; PixelColor compares each
            // pixel with each limit separately.
            set { EnsureOpen(); m_LowerLimit = value; }
        }

        public float UpperLimitTemperature
        {
            get { EnsureOpen(); return m_UpperLimit; }
            set { EnsureOpen(); m_UpperLimit = value; }
        }

        public float LowerIsoTemperature
        {
            get { EnsureOpen(); return m_LowerIso; }
            // No check is made; when the lower isotherm bound lies above the upper one, no pixel
            // falls within the isotherm.
            set { EnsureOpen(); m_LowerIso = value; }
        }

        public float UpperIsoTemperature
        {
            get { EnsureOpen(); return m_UpperIso; }
            set { EnsureOpen(); m_UpperIso = value; }
        }

        /// <summary>
        /// Whether pictures mark what lies above the upper and below the lower limit.
        /// </summary>
        public bool UseLimits
        {
            get { EnsureOpen(); return m_UseLimits; }
            // The change takes effect at the next picture, because no picture is cached.
            set { EnsureOpen(); m_UseLimits = value; }
        }

        /// <summary>
        /// Whether pictures mark what lies within the isotherm.
        /// </summary>
        public bool UseIso
        {
            get { EnsureOpen(); return m_UseIso; }
            set { EnsureOpen(); m_UseIso = value; }
        }

        public Palette Palette
        {
            get { EnsureOpen(); return m_Palette; }
            set
            {
                EnsureOpen();
                // This rejects numbers that name no Palette member, such as an integer cast to
                // Palette, before PaletteColor uses the number as an index into PaletteStops.
                if (!Enum.IsDefined(typeof(Palette), value))
                {
                    throw new IRImageException(IRImageError.ParameterError, "Unknown palette " + value + ".");
                }
                m_Palette = value;
            }
        }

        /// <summary>
        /// False when (X, Y) lies outside the image; otherwise fills in the temperature and whether
        /// it lies within the measurement range.
        /// </summary>
        public bool GetTemperatureAtPosition(TemperatureRequestArgs args)
        {
            EnsureOpen();
            // Pixels are in row-major order, so the index is Y·Width + X. For example, in an image
            // 160 pixels wide, (10, 2) reads element 330.
            if (args.X < 0 || args.Y < 0 || args.X >= m_Width || args.Y >= m_Height)
            {
                return false;
            }
            float t = m_Temperatures[args.Y * m_Width + args.X];
            args.Temperature = t;
            // A NaN pixel is reported as UnderRange, with Temperature set to NaN. The measurement
            // range is checked only when the file had both bounds, so without them every finite
            // value gives NoError.
            if (float.IsNaN(t) || (m_HasMeasureRangeData && t < m_MeasureRangeLow))
            {
                args.irValError = IRValError.UnderRange;
            }
            else if (m_HasMeasureRangeData && t > m_MeasureRangeHigh)
            {
                args.irValError = IRValError.OverRange;
            }
            else
            {
                args.irValError = IRValError.NoError;
            }
            return true;
        }

        /// <summary>
        /// The palette's colour at f, 0 (coldest) to 1 (hottest), between its two nearest stops.
        /// </summary>
        private uint PaletteColor(float f)
        {
            // The palette's number is the row index, so the rows of PaletteStops must stay in the
            // order of Palette's values.
            uint[] stops = PaletteStops[(int)m_Palette];
            float position = f * (stops.Length - 1);
            // Min keeps f = 1 inside the last segment. With six stops, position is 5 and below
            // becomes 4, so stops[6] is never read. For example, f = 0.5 gives position 2.5, which
            // lies between stops 2 and 3 with fraction 0.5. Callers pass values from 0 to 1.
            int below = Math.Min((int)position, stops.Length - 2);
            // Blend receives the upper stop first, then the lower stop, then the fraction past the
            // lower stop.
            return Module1.Blend(stops[below + 1], stops[below], position - below);
        }

        private uint PixelColor(float t, bool overlays)
        {
            // The order sets precedence: the isotherm colour wins over the limit colours, and the
            // upper limit is tested before the lower. A NaN temperature fails every comparison
            // here, so it is never marked.
            if (overlays && m_UseIso && t >= m_LowerIso && t <= m_UpperIso)
            {
                return IsothermColor;
            }
            if (overlays && m_UseLimits && t > m_UpperLimit)
            {
                return AboveLimitColor;
            }
            if (overlays && m_UseLimits && t < m_LowerLimit)
            {
                return BelowLimitColor;
            }
            // This gives the position on the scale; for example, a scale of 20 to 40 and t = 30
            // gives 0.5. Values outside the scale are clamped to the end colours. NaN, from a NaN
            // pixel or from 0/0 when both scale ends equal t, falls back to the coldest colour.
            float f = (t - m_MinScale) / (m_MaxScale - m_MinScale);
            return PaletteColor(float.IsNaN(f) ? 0 : Math.Max(0, Math.Min(1, f)));
        }

        /// <summary>
        /// The picture's pixels, width pixels a row, into an opaque bitmap.
        /// </summary>
        private static Bitmap ToBitmap(int width, int height, uint[] pixels)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var argb = new int[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                // The OR sets the alpha byte so every pixel is opaque; unchecked turns values
                // above int.MaxValue into negative ints without an overflow check.
                argb[i] = unchecked((int)(0xFF000000 | pixels[i]));
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                // Rows are copied one at a time because the locked buffer's Stride, counted in
                // bytes, may be wider than width × 4. Each row starts at Scan0 + y·Stride.
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(argb, y * width, data.Scan0 + y * data.Stride, width);
                }
            }
            finally
            {
                // UnlockBits runs in finally, so the bitmap is not left locked if a copy throws.
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws the picture into pixels (a row of stride pixels) from its top left corner.
        /// </summary>
        private void DrawPicture(uint[] pixels, int stride, bool overlays)
        {
            // Only the first m_Width entries of each stride-wide row are written, so anything to
            // their right in a wider buffer stays as it was. The buffer needs at least (m_Height −
            // 1)·stride + m_Width entries.
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    pixels[y * stride + x] = PixelColor(m_Temperatures[y * m_Width + x], overlays);
                }
            }
        }

        /// <summary>
        /// The picture with the limit and isotherm marks in force. The logo layer is art that this
        /// library does not have, so nothing is drawn for it.
        /// </summary>
        public Bitmap GetThermalImage(PictureSettings settings)
        {
            EnsureOpen();
            // The buffer is exactly the size of the image, so the stride equals the width.
            var pixels = new uint[m_Width * m_Height];
            DrawPicture(pixels, m_Width, true);
            return ToBitmap(m_Width, m_Height, pixels);
        }

        /// <summary>
        /// One decimal place is used. Fahrenheit is converted from the stored °C; for example, 25
        /// °C becomes 77.0 followed by T87xGateway.Unit_F.
        /// </summary>
        private static string FormatTemperature(float celsius, Unit unit)
        {
            return unit == Unit.Fahrenheit
                ? (celsius * 9 / 5 + 32).ToString("0.0") + T87xGateway.Unit_F
                : celsius.ToString("0.0") + T87xGateway.Unit_C;
        }

        /// <summary>
        /// The picture (with the marks only when overlays is set) and, to its right, the palette
        /// from the scale's maximum at the top to its minimum at the bottom, both written beside it.
        /// </summary>
        public Bitmap GetThermalImageWithPalette(bool overlays, Unit unit)
        {
            EnsureOpen();
            // From left to right: the picture, a 4-pixel gap, a 12-pixel bar, another gap, then
            // the labels. For example, a picture 160 pixels wide puts the bar at x = 164 to 175
            // and the labels at x = 180.
            const int gap = 4, barWidth = 12;
            string maxText = FormatTemperature(m_MaxScale, unit);
            string minText = FormatTemperature(m_MinScale, unit);
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var scratch = new Bitmap(1, 1))
            using (var measure = Graphics.FromImage(scratch))
            {
                // MeasureString needs a Graphics, so the text is measured on a 1×1 scratch bitmap;
                // the wider of the two labels sets the column width.
                int textWidth = (int)Math.Ceiling(Math.Max(measure.MeasureString(maxText, font).Width, measure.MeasureString(minText, font).Width));
                int barX = m_Width + gap;
                int width = barX + barWidth + gap + textWidth;
                // The picture is at least two text lines tall so that the top and bottom labels
                // cannot overlap. This also keeps height − 1 above 0 for the bar's division.
                int height = Math.Max(m_Height, 2 * font.Height);
                var pixels = new uint[width * height];
                for (int i = 0; i < pixels.Length; i++)
                {
                    // The white background shows behind the labels and below the picture when the
                    // labels make the result taller.
                    pixels[i] = 0xFFFFFF;
                }
                DrawPicture(pixels, width, overlays);
                for (int y = 0; y < height; y++)
                {
                    // The top row gets f = 1 (the hottest colour) and the bottom row gets f = 0.
                    // For example, with a height of 240, row 120 gets about 0.498.
                    uint color = PaletteColor(1 - (float)y / (height - 1));
                    for (int x = barX; x < barX + barWidth; x++)
                    {
                        pixels[y * width + x] = color;
                    }
                }
                // The labels are drawn with GDI+ onto the finished bitmap, because the pixel
                // buffer holds only colours.
                Bitmap bitmap = ToBitmap(width, height, pixels);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    int textX = barX + barWidth + gap;
                    graphics.DrawString(maxText, font, Brushes.Black, textX, 0);
                    graphics.DrawString(minText, font, Brushes.Black, textX, height - font.Height);
                }
                // The font, scratch bitmap and measuring Graphics are disposed on return; the
                // returned bitmap belongs to the caller.
                return bitmap;
            }
        }

        /// <summary>
        /// The visual picture stored with the thermal one, or null when the file has none.
        /// </summary>
        public BitmapImage RealImage
        {
            get
            {
                EnsureOpen();
                if (m_VisualImage == null)
                {
                    return null;
                }
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, so the image no longer needs the
                // MemoryStream after that.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new MemoryStream(m_VisualImage);
                image.EndInit();
                // Freezing lets the image be used from threads other than the one that created it.
                // A new image is decoded on every get.
                image.Freeze();
                return image;
            }
        }
    }
}
