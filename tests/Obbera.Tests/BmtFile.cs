/*
 * Builds BMT test files: Create fills every key the reader requires, Set adds or overrides
 * entries, and ToBytes serialises them for Write or WriteBytes to store under a fresh temporary
 * path. Tests corrupt a file by editing Entries before writing, or by altering the ToBytes output
 * and passing it to WriteBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obbera.Tests
{
    /// <summary>
    /// Writes BMT files for the tests: "BMT1", the entry count, then each key and value with its
    /// 4-byte length.
    /// </summary>
    internal class BmtFile
    {
        /// <summary>
        /// Maps each key to its raw value; setting a key again replaces the old value, which is how
        /// tests override Create's defaults.
        /// </summary>
        public readonly Dictionary<string, byte[]> Entries = new Dictionary<string, byte[]>();

        /// <summary>
        /// A file with every required key: width × height temperatures from temperature(x, y).
        /// </summary>
        public static BmtFile Create(ushort width, ushort height, Func<int, int, float> temperature)
        {
            var file = new BmtFile();
            file.Set("FileDateTime", BitConverter.GetBytes(1700000000UL));
            file.Set("DeviceSerialNumber", BitConverter.GetBytes(0x1234567890UL));
            file.Set("FileUuid", BitConverter.GetBytes(42UL));
            file.Set("Emissivity", 0.95f);
            file.Set("ReflectedTemperature", 20f);
            file.Set("Width", BitConverter.GetBytes(width));
            file.Set("Height", BitConverter.GetBytes(height));
            // Four bytes per float, so a 4 × 3 grid needs 48 bytes.
            var temperatures = new byte[4 * width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Row-major offset: with width 4, pixel x = 1, y = 2 starts at 4 × (2 × 4 + 1)
                    // = 36.
                    BitConverter.GetBytes(temperature(x, y)).CopyTo(temperatures, 4 * (y * width + x));
                }
            }
            file.Set("Temperatures", temperatures);
            return file;
        }

        public BmtFile Set(string key, byte[] value)
        {
            Entries[key] = value;
            return this;
        }

        public BmtFile Set(string key, float value)
        {
            return Set(key, BitConverter.GetBytes(value));
        }

        public byte[] ToBytes()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes("BMT1"));
            // BinaryWriter writes the uint counts as 4-byte little-endian values and writes byte
            // arrays with no length prefix, so each length is written explicitly before its bytes.
            writer.Write((uint)Entries.Count);
            foreach (var entry in Entries)
            {
                writer.Write((uint)entry.Key.Length);
                writer.Write(Encoding.ASCII.GetBytes(entry.Key));
                writer.Write((uint)entry.Value.Length);
                writer.Write(entry.Value);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Writes the file under a new temporary name and returns the name.
        /// </summary>
        public string Write()
        {
            return WriteBytes(ToBytes());
        }

        public static string WriteBytes(byte[] bytes)
        {
            // A new GUID on each call gives every file its own name.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmt");
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
