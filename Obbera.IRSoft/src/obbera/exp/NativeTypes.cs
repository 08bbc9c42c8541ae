// The native part's own types. Module1 reaches their fields through byte offsets, so they carry
// none here.
namespace obbera.exp
{
    /// <summary>
    /// Byte order of a serialised value.
    /// </summary>
    public enum Endian
    {
        Little,
        Big
    }

    public struct Bmt { }

    /// <summary>
    /// The image read from a BMT file; the same block as Bmt.
    /// </summary>
    public struct IrImage { }

    public struct DataStorageBase { }

    public struct MarkedFloat { }

    public struct Variant { }

    public struct DataStorage { }

    public struct lq { }

    public struct VariantMapIterator { }

    public struct lt { }

    public struct StorageVariant { }

    public struct mq { }

    public struct ms { }
}

namespace obbera.exp.quantity
{
    public struct TemperatureUnitBase { }
}

namespace obbera.exp.quantity.prefix
{
    public struct None { }

    public struct Milli { }

    public struct Micro { }

    public struct Kilo { }

    public struct Hecto { }

    public struct Mega { }
}

namespace obbera.exp.quantity.unit
{
    public struct ei { }

    public struct ej { }

    public struct ek { }

    public struct el { }

    public struct em { }

    public struct en { }

    public struct eo { }

    public struct ev { }

    public struct ey { }

    public struct fc { }

    public struct ff { }

    public struct fi { }
}
