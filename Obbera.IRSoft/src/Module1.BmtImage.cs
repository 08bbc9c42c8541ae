using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using obbera.exp;

internal partial class Module1
{
    /// <summary>
    /// The slot that holds the address of the micro prefix's symbol text.
    /// </summary>
    internal static unsafe void* microSymbol;

    /// <summary>
    /// A stored value (and a data storage alike) is one full-width pointer to a block from @new:
    /// the byte length, then the bytes. A null pointer is an empty value.
    /// </summary>
    private static unsafe byte* StoredBlock(DataStorage* value)
    {
        return *(byte**)value;
    }

    private static unsafe uint StoredLength(DataStorage* value)
    {
        byte* block = StoredBlock(value);
        return block == null ? 0u : *(uint*)block;
    }

    /// <summary>
    /// Copies the stored bytes of _Right into a block of self's own.
    /// </summary>
    internal static unsafe DataStorage* Initialize(DataStorage* self, DataStorage* _Right)
    {
        byte* block = null;
        if (StoredBlock(_Right) != null)
        {
            uint size = StoredLength(_Right) + 4;
            block = AllocateBytes(size, null);
            memmove(block, StoredBlock(_Right), size);
        }
        *(byte**)self = block;
        return self;
    }

    internal static unsafe void Assign(DataStorage* self, DataStorage* rvalue)
    {
        if (self != rvalue)
        {
            byte* old = StoredBlock(self);
            Initialize(self, rvalue);
            delete(old);
        }
    }

    /// <summary>
    /// Writes a 4-byte length in the given byte order.
    /// </summary>
    private static unsafe uint WriteLength(Endian endian, sbyte* pBuffer, uint length)
    {
        *(uint*)pBuffer = length;
        if (endian == Endian.Big)
        {
            ReverseRange(pBuffer, pBuffer + 4);
        }
        return 4;
    }

    /// <summary>
    /// The value's length, then its bytes, both in the given byte order. Returns the bytes written.
    /// </summary>
    internal static unsafe uint SerializeStorage(DataStorage* self, Endian endian, sbyte* pBuffer)
    {
        uint length = StoredLength(self);
        uint written = WriteLength(endian, pBuffer, length);
        if (length != 0)
        {
            memmove(pBuffer + written, StoredBlock(self) + 4, length);
            if (endian == Endian.Big)
            {
                ReverseRange(pBuffer + written, pBuffer + written + length);
            }
        }
        return written + length;
    }

    internal static unsafe uint StorageSize(DataStorage* self)
    {
        return StoredLength(self) + 4;
    }

    /// <summary>
    /// One string of a pair: its 4-byte length in the given byte order, then its bytes.
    /// </summary>
    internal static unsafe uint SerializeFirst(Endian endian, sbyte* pBuffer, std.@string* t)
    {
        uint length = Length(t);
        uint written = WriteLength(endian, pBuffer, length);
        MoveChars(pBuffer + written, StringText(t), length);
        return written + length;
    }

    internal static unsafe uint SerializeSecond(Endian endian, sbyte* pBuffer, std.@string* t)
    {
        return SerializeFirst(endian, pBuffer, t);
    }

    /// <summary>
    /// The variant's bytes, which must be exactly size long for the type asked for.
    /// </summary>
    private static unsafe byte* VariantBytes(StorageVariant* self, uint size)
    {
        DataStorage* value = (DataStorage*)((byte*)self + 4);
        if (StoredLength(value) != size)
        {
            throw new InvalidCastException("The stored value is " + StoredLength(value) + " bytes long, not " + size + ".");
        }
        return StoredBlock(value) + 4;
    }

    internal static unsafe bool ValueAsBool(StorageVariant* self)
    {
        return *VariantBytes(self, 1) != 0;
    }

    internal static unsafe sbyte ValueAsSByte(StorageVariant* self)
    {
        return *(sbyte*)VariantBytes(self, 1);
    }

    internal static unsafe byte ValueAsByte(StorageVariant* self)
    {
        return *VariantBytes(self, 1);
    }

    internal static unsafe short ValueAsInt16(StorageVariant* self)
    {
        return *(short*)VariantBytes(self, 2);
    }

    internal static unsafe ushort ValueAsUInt16(StorageVariant* self)
    {
        return *(ushort*)VariantBytes(self, 2);
    }

    internal static unsafe int ValueAsInt32(StorageVariant* self)
    {
        return *(int*)VariantBytes(self, 4);
    }

    internal static unsafe uint ValueAsUInt32(StorageVariant* self)
    {
        return *(uint*)VariantBytes(self, 4);
    }

    internal static unsafe long ValueAsInt64(StorageVariant* self)
    {
        return *(long*)VariantBytes(self, 8);
    }

    internal static unsafe ulong ValueAsUInt64(StorageVariant* self)
    {
        return *(ulong*)VariantBytes(self, 8);
    }

    internal static unsafe float ValueAsSingle(StorageVariant* self)
    {
        return *(float*)VariantBytes(self, 4);
    }

    internal static unsafe double ValueAsDouble(StorageVariant* self)
    {
        return *(double*)VariantBytes(self, 8);
    }

    /// <summary>
    /// Marks the float (the byte at +4) as holding a value.
    /// </summary>
    internal static unsafe void MarkValid(MarkedFloat* self)
    {
        *((byte*)self + 4) = 1;
    }

    /// <summary>
    /// A unit's teardown releases its symbol string at +8.
    /// </summary>
    internal static unsafe void Destroy(obbera.exp.quantity.TemperatureUnitBase* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    // The image read from a BMT file, one block from @new: FileDateTime at 0, DeviceSerialNumber at
    // 8, FileUuid at 16, Emissivity at 24, one byte each at 28 to 31 for humidity, ambient
    // temperature, radiation intensity and super resolution, width at 32, height at 34, and at 36
    // the storage: the file's entries (key length, key, value length, value) as a stored value.

    /// <summary>
    /// Reads a BMT file into a new image. A file that is not a BMT file throws
    /// InvalidDataException; a missing one, FileNotFoundException.
    /// </summary>
    internal static unsafe IrImage* LoadBmt(string fileName)
    {
        byte[] file = File.ReadAllBytes(fileName);
        if (file.Length < 8 || Encoding.ASCII.GetString(file, 0, 4) != "BMT1")
        {
            throw new InvalidDataException(fileName + " is not a BMT file.");
        }
        byte* image = AllocateBytes(44, null);
        byte* storage = AllocateBytes((uint)file.Length - 4, null);
        *(byte**)(image + 36) = storage;
        try
        {
            Marshal.Copy(file, 8, (IntPtr)(storage + 4), file.Length - 8);
            // The entries' length: as far as the count of entries reaches, each within the file.
            uint end = (uint)file.Length - 8;
            uint offset = 0;
            for (uint n = BitConverter.ToUInt32(file, 4); n > 0; n--)
            {
                for (int part = 0; part < 2; part++)
                {
                    if (end - offset < 4 || end - offset - 4 < *(uint*)(storage + 4 + offset))
                    {
                        throw new InvalidDataException(fileName + " ends inside an entry.");
                    }
                    offset += 4 + *(uint*)(storage + 4 + offset);
                }
            }
            *(uint*)storage = offset;
            DataStorage* entries = (DataStorage*)(image + 36);
            memmove(image, RequiredValue(entries, "FileDateTime", 8), 8);
            memmove(image + 8, RequiredValue(entries, "DeviceSerialNumber", 8), 8);
            memmove(image + 16, RequiredValue(entries, "FileUuid", 8), 8);
            memmove(image + 24, RequiredValue(entries, "Emissivity", 4), 4);
            RequiredValue(entries, "ReflectedTemperature", 4);
            ushort width = *(ushort*)RequiredValue(entries, "Width", 2);
            ushort height = *(ushort*)RequiredValue(entries, "Height", 2);
            *(ushort*)(image + 32) = width;
            *(ushort*)(image + 34) = height;
            RequiredValue(entries, "Temperatures", 4u * width * height);
            image[28] = (byte)(OptionalValue(entries, "Humidity", 4) != null ? 1 : 0);
            image[29] = (byte)(OptionalValue(entries, "AmbientTemperature", 4) != null ? 1 : 0);
            image[30] = (byte)(OptionalValue(entries, "RadIntensity", 4) != null ? 1 : 0);
            byte* superResolution = OptionalValue(entries, "SuperResolution", 1);
            image[31] = (byte)(superResolution != null && *superResolution != 0 ? 1 : 0);
            OptionalValue(entries, "FoV", 4);
            OptionalValue(entries, "MeasureRangeLow", 4);
            OptionalValue(entries, "MeasureRangeHigh", 4);
        }
        catch
        {
            DestroyAndFree((IrImage*)image, 1);
            throw;
        }
        return (IrImage*)image;
    }

    /// <summary>
    /// Walks the storage for the key: the value's address and its length in *valueLength, or null
    /// when the key is absent.
    /// </summary>
    internal static unsafe byte* FindStored(DataStorage* storage, sbyte* key, uint keyLength, uint* valueLength)
    {
        byte* entry = StoredBlock(storage) + 4;
        byte* end = entry + StoredLength(storage);
        while (entry < end)
        {
            uint length = *(uint*)entry;
            byte* value = entry + 8 + length;
            *valueLength = *(uint*)(value - 4);
            if (length == keyLength)
            {
                uint same = 0;
                while (same < length && (sbyte)entry[4 + same] == key[same])
                {
                    same++;
                }
                if (same == length)
                {
                    return value;
                }
            }
            entry = value + *valueLength;
        }
        return null;
    }

    /// <summary>
    /// The value of a key with a fixed length, or null when absent; a value of another length
    /// means the file is not a BMT file.
    /// </summary>
    private static unsafe byte* OptionalValue(DataStorage* storage, string key, uint length)
    {
        byte[] name = Encoding.ASCII.GetBytes(key);
        uint valueLength;
        byte* value;
        fixed (byte* text = name)
        {
            value = FindStored(storage, (sbyte*)text, (uint)name.Length, &valueLength);
        }
        if (value != null && valueLength != length)
        {
            throw new InvalidDataException(key + " is " + valueLength + " bytes long, not " + length + ".");
        }
        return value;
    }

    private static unsafe byte* RequiredValue(DataStorage* storage, string key, uint length)
    {
        byte* value = OptionalValue(storage, key, length);
        if (value == null)
        {
            throw new InvalidDataException("The file has no " + key + ".");
        }
        return value;
    }

    /// <summary>
    /// Looks strKey up in the storage and, when found, fills the vector with its value as shorts.
    /// </summary>
    internal static unsafe bool GetValue(DataStorage* self, std.@string* strKey, std.short_vector* value)
    {
        uint length;
        byte* found = FindStored(self, StringText(strKey), Length(strKey), &length);
        if (found != null)
        {
            AssignRange(value, new std.short_iterator { _Ptr = (uint)found }, new std.short_iterator { _Ptr = (uint)(found + length) });
        }
        return found != null;
    }

    /// <summary>
    /// Looks strKey up in the storage and, when found, fills the vector with its value's bytes.
    /// </summary>
    internal static unsafe bool GetValue(DataStorage* self, std.@string* strKey, std.byte_vector* value)
    {
        uint length;
        byte* found = FindStored(self, StringText(strKey), Length(strKey), &length);
        if (found != null)
        {
            AssignRange(value, new std.byte_iterator { _Ptr = (uint)found }, new std.byte_iterator { _Ptr = (uint)(found + length) });
        }
        return found != null;
    }

    /// <summary>
    /// The value's bytes for the key, read through GetValue into a byte vector, or null when absent.
    /// </summary>
    internal static unsafe byte[] GetStoredValue(Bmt* self, string key)
    {
        byte[] name = Encoding.ASCII.GetBytes(key);
        byte* keyBuffer = stackalloc byte[24];
        byte* vectorBuffer = stackalloc byte[12];
        std.@string* strKey = (std.@string*)keyBuffer;
        std.byte_vector* value = Initialize((std.byte_vector*)vectorBuffer);
        fixed (byte* text = name)
        {
            Initialize(strKey, (sbyte*)text, (uint)name.Length);
        }
        try
        {
            if (!GetValue(self, strKey, value))
            {
                return null;
            }
            byte[] result = new byte[Size(value)];
            if (result.Length != 0)
            {
                Marshal.Copy((IntPtr)(byte*)*(uint*)value, result, 0, result.Length);
            }
            return result;
        }
        finally
        {
            Destroy(value);
            Destroy(strKey);
        }
    }

    /// <summary>
    /// The image's destructor: frees its storage.
    /// </summary>
    internal static unsafe void Destroy(IrImage* self)
    {
        delete(*(byte**)((byte*)self + 36));
        *(byte**)((byte*)self + 36) = null;
    }

    internal static unsafe ulong GetFileDateTime(Bmt* self)
    {
        return *(ulong*)self;
    }

    internal static unsafe ulong GetDeviceSerialNumber(Bmt* self)
    {
        return *(ulong*)((byte*)self + 8);
    }

    internal static unsafe ulong GetFileUuid(Bmt* self)
    {
        return *(ulong*)((byte*)self + 16);
    }

    internal static unsafe float GetEmissivity(Bmt* self)
    {
        return *(float*)((byte*)self + 24);
    }

    internal static unsafe bool HasHumidity(Bmt* self)
    {
        return *((byte*)self + 28) != 0;
    }

    internal static unsafe bool HasAmbientTemp(Bmt* self)
    {
        return *((byte*)self + 29) != 0;
    }

    internal static unsafe bool HasRadIntensity(Bmt* self)
    {
        return *((byte*)self + 30) != 0;
    }

    internal static unsafe bool HasSuperResolution(Bmt* self)
    {
        return *((byte*)self + 31) != 0;
    }
}
