/*
 * Checks the Bmt87x reader against files that BmtFile builds and writes to temporary paths. It
 * covers a full read of header values, optional-key flags, raw entries and the temperature grid;
 * files that must be refused; and the empty values expected after Dispose. Each test builds its
 * own file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Obbera.IRSoft.T87xBmt;
using Xunit;

namespace Obbera.Tests
{
    public class Bmt87xTests
    {
        [Fact]
        public void OpensAFileAndReadsItBack()
        {
            // Each pixel gets 10 × row + column + 0.5, so every value in the 4 × 3 grid is
            // distinct, and swapping width and height or reading column by column would fail the
            // comparison below.
            var file = BmtFile.Create(4, 3, (x, y) => 10 * y + x + 0.5f)
                .Set("DeviceName", Encoding.UTF8.GetBytes("T875 garage"))
                .Set("Humidity", 45f)
                .Set("RadIntensity", 3f)
                .Set("SuperResolution", new byte[] { 1 })
                .Set("SomethingNew", new byte[] { 7, 8, 9 });
            using (var bmt = new Bmt87x(file.Write()))
            {
                Assert.Equal(1700000000UL, bmt.FileDateTime);
                Assert.Equal(0x1234567890UL, bmt.DeviceSerialNumber);
                Assert.Equal(42UL, bmt.FileUuid);
                Assert.Equal(0.95f, bmt.Emissivity);
                Assert.True(bmt.hasHumidity);
                Assert.False(bmt.hasAmbientTemp);
                Assert.True(bmt.hasRadIntensity);
                Assert.True(bmt.hasSuperResolution);
                ushort width = 0, height = 0;
                bmt.PicSize(ref width, ref height);
                Assert.Equal(4, width);
                Assert.Equal(3, height);
                Assert.Equal("T875 garage", Encoding.UTF8.GetString(bmt.GetData("DeviceName")));
                Assert.Equal(new byte[] { 7, 8, 9 }, bmt.GetData("SomethingNew"));
                Assert.Null(bmt.GetData("AmbientTemperature"));
                // Rebuilds the row-major order BmtFile writes: i = 5 gives row 1, column 1, so
                // 11.5.
                var expected = Enumerable.Range(0, 12).Select(i => 10 * (i / 4) + i % 4 + 0.5f);
                Assert.Equal(expected, bmt.Temperatures);
            }
        }

        [Fact]
        public void SuperResolutionByteZeroIsNoSuperResolution()
        {
            // The flag follows the stored byte and not just whether the key is there: a single 0
            // byte must read as false.
            var file = BmtFile.Create(1, 1, (x, y) => 0).Set("SuperResolution", new byte[] { 0 });
            using (var bmt = new Bmt87x(file.Write()))
            {
                Assert.False(bmt.hasSuperResolution);
                Assert.False(bmt.hasHumidity);
            }
        }

        [Fact]
        public void RefusesWhatIsNotABmtFile()
        {
            Assert.Throws<FileNotFoundException>(() => new Bmt87x(Path.Combine(Path.GetTempPath(), "none.bmt")));
            byte[] good = BmtFile.Create(2, 2, (x, y) => 1).ToBytes();
            byte[] otherMagic = (byte[])good.Clone();
            // Index 3 is the last character of the "BMT1" magic, so the file now starts "BMT2".
            otherMagic[3] = (byte)'2';
            Assert.Throws<InvalidDataException>(() => new Bmt87x(BmtFile.WriteBytes(otherMagic)));
            // Dropping the last byte cuts short the final entry's value, and the reader must
            // refuse it rather than read part of it.
            Assert.Throws<InvalidDataException>(() => new Bmt87x(BmtFile.WriteBytes(good.Take(good.Length - 1).ToArray())));
            var noUuid = BmtFile.Create(2, 2, (x, y) => 1);
            noUuid.Entries.Remove("FileUuid");
            Assert.Throws<InvalidDataException>(() => new Bmt87x(noUuid.Write()));
            // A 2 × 2 grid needs 16 bytes of floats, so 12 bytes leaves it one pixel short.
            var shortTemperatures = BmtFile.Create(2, 2, (x, y) => 1).Set("Temperatures", new byte[12]);
            Assert.Throws<InvalidDataException>(() => new Bmt87x(shortTemperatures.Write()));
            // Humidity is expected as one 4-byte float, so 8 bytes is the wrong length.
            var longHumidity = BmtFile.Create(2, 2, (x, y) => 1).Set("Humidity", new byte[8]);
            Assert.Throws<InvalidDataException>(() => new Bmt87x(longHumidity.Write()));
        }

        [Fact]
        public void ReadsEmptyAfterDispose()
        {
            var bmt = new Bmt87x(BmtFile.Create(2, 2, (x, y) => 1).Set("Humidity", 50f).Write());
            // Disposing twice must not throw, and afterwards every reader gives zero, false or
            // null.
            bmt.Dispose();
            bmt.Dispose();
            Assert.Equal(0UL, bmt.FileDateTime);
            Assert.Equal(0UL, bmt.DeviceSerialNumber);
            Assert.Equal(0f, bmt.Emissivity);
            Assert.False(bmt.hasHumidity);
            Assert.Null(bmt.GetData("Width"));
            Assert.Null(bmt.Temperatures);
        }
    }
}
