/*
 * Low-level helpers that work on native objects through raw pointers and fixed byte offsets. They
 * cover character and string traits, strings, vectors and buffers, error codes, image matrices,
 * stream buffers, reference-counted handles and a colour blend. Initialize methods write an
 * object's fields in place and return self, Destroy methods release what the object owns, and
 * Assign methods copy fields word by word. The string helpers share one layout: text or a text
 * pointer at offset 0, length at +16 and capacity at +20. The constructors zero length and
 * capacity before calling Tidy, so Tidy always starts from a known empty state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using cv;

partial class Module1
{
    static WTS_FLAGS CombineFlags(WTS_FLAGS left, WTS_FLAGS right)
    {
        // The flags are combined through uint so the bitwise OR works on the raw bits; for example
        // 1 combined with 4 gives 5.
        return (WTS_FLAGS)((uint)left | (uint)right);
    }

    static double hypot(double x, double y)
    {
        return _hypot(x, y);
    }

    internal static double pow(double _X, int _Y)
    {
        return PowInt(_X, _Y);
    }

    [SpecialName]
    static unsafe std.exception_ptr* Assign(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        // The copy goes through __ExceptionPtrCopy, and self is returned so assignments can be
        // chained.
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        // _N counts two-byte chars, so the shift turns it into a byte count for memmove; 5 chars
        // become 10 bytes.
        return (char*)memmove(_S1, _S2, _N << 1);
    }

    static unsafe void* @new(uint size, void* _Where)
    {
        // This is placement allocation: no memory is reserved and the caller's address comes back
        // unchanged.
        return _Where;
    }

    /// <summary>
    /// This does nothing, which matches placement allocation: the storage belongs to whoever
    /// supplied it.
    /// </summary>
    static unsafe void delete(void* ptr, void* place)
    {
    }

    static unsafe char* MoveChars(char* _First1, char* _First2, uint _Count)
    {
        // A zero count returns at once without calling memmove.
        if (_Count == 0)
        {
            return _First1;
        }
        else
        {
            return (char*)memmove(_First1, _First2, _Count << 1);
        }
    }

    /// <summary>
    /// Exactly one 16-bit unit is copied.
    /// </summary>
    static unsafe void AssignChar(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// Bytes are compared as unsigned values, so 0x80 ranks above 0x7F, and the result is -1, 0 or
    /// 1. Example with count 2, "ab" against "ac": the first bytes match, so the loop steps once,
    /// finds 'b' below 'c' and returns -1.
    /// </summary>
    static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        if (_Count == 0)
        {
            return 0;
        }
        uint nElems = _Count;
        sbyte* _Ptr2 = _First2;
        int _Ans = 0;
        byte _Left = *(byte*)_First1;
        byte _Right = *(byte*)_First2;
        if (_Left < _Right)
        {
            _Ans = -1;
        }
        else if (_Right < _Left)
        {
            _Ans = 1;
        }
        else
        {
            // Only _Ptr2 moves. The first buffer is reached by adding this fixed distance, so one
            // pointer walks both ranges.
            int _Ptrdiff = (int)((nint)_First1 - (nint)_First2);
            while (true)
            {
                // nElems falls to 1 after the last pair has been compared, and that ends the loop
                // with _Ans still 0 when every byte matched.
                if (nElems == 1)
                {
                    break;
                }
                --nElems;
                ++_Ptr2;
                _Left = *(byte*)(_Ptr2 + _Ptrdiff);
                _Right = *(byte*)_Ptr2;
                if (_Left < _Right)
                {
                    _Ans = -1;
                    break;
                }
                else if (_Right < _Left)
                {
                    _Ans = 1;
                    break;
                }
            }
        }
        return _Ans;
    }

    /// <summary>
    /// The length excludes the terminating zero; an empty text gives 0 without entering the loop.
    /// </summary>
    static unsafe uint TextLength(sbyte* _First)
    {
        sbyte* _Next = null;
        if (*_First == 0)
        {
            return 0;
        }
        for (_Next = _First; *_Next != 0; ++_Next)
        {}
        return (uint)(_Next - _First);
    }

    /// <summary>
    /// Unlike the wide version, _Count here is already a byte count.
    /// </summary>
    static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        if (_Count == 0)
        {
            return _First1;
        }
        else
        {
            return (sbyte*)memmove(_First1, _First2, _Count);
        }
    }

    static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool CharsEqual(sbyte* _Left, sbyte* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Only the low 8 bits of the int are kept; 0x141 becomes 0x41.
    /// </summary>
    static unsafe sbyte ToChar(int* _Meta)
    {
        return (sbyte)*_Meta;
    }

    static unsafe int ToInt(sbyte* _Ch)
    {
        // Going through byte maps every char to 0..255, so no char value can equal the -1 that Eof
        // returns.
        return (byte)*_Ch;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool IntsEqual(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// -1 is the only input changed, and it becomes 0, so the result never equals Eof.
    /// </summary>
    static unsafe int NotEof(int* _Meta)
    {
        int _C = *_Meta;
        if (_C == -1)
            return 0;
        else
            return _C;
    }

    static int Eof()
    {
        return -1;
    }

    static unsafe void Adopt(std._Iterator_base0* self, void* unused)
    {
    }

    /// <summary>
    /// With a null parent, self is left untouched; otherwise the first int of the parent is copied
    /// into self.
    /// </summary>
    static unsafe void Adopt(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)self = *(int*)_Parent;
        }
    }

    [SpecialName]
    static unsafe std.dj* Assign(std.dj* self, std.dj* other)
    {
        // Nothing is copied; the assignment only returns self.
        return self;
    }

    static unsafe void SetCount(uint* _Counter, uint _Value)
    {
        *(int*)_Counter = (int)_Value;
    }

    static unsafe void Destroy(std.runtime_error* self)
    {
        Destroy((std.exception*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool AreEqual(std.error_category* self, std.error_category* _Right)
    {
        // Categories match only when they are the same object, compared by address.
        return self == _Right;
    }

    static unsafe int Value(std.error_code* self)
    {
        return *(int*)self;
    }

    /// <summary>
    /// An error_code holds its int value at offset 0 and a category pointer at +4; error_condition
    /// uses the same layout.
    /// </summary>
    static unsafe std.error_category* Category(std.error_code* self)
    {
        return *(std.error_category**)((byte*)self + 4);
    }

    static unsafe std.error_condition* Initialize(std.error_condition* self, int _Val, std.error_category* _Cat)
    {
        *(int*)self = _Val;
        *(std.error_category**)((byte*)self + 4) = _Cat;
        return self;
    }

    static unsafe int Value(std.error_condition* self)
    {
        return *(int*)self;
    }

    static unsafe std.error_category* Category(std.error_condition* self)
    {
        return *(std.error_category**)((byte*)self + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool AreEqual(std.error_condition* self, std.error_condition* _Right)
    {
        // Two conditions are equal only when both the category pointer and the value match.
        return *(int**)((byte*)self + 4) == *(int**)((byte*)_Right + 4) && *(int*)self == *(int*)_Right;
    }

    /// <summary>
    /// The value passed in is kept, and this category becomes the condition's category.
    /// </summary>
    static unsafe std.error_condition* DefaultErrorCondition(std.error_category* self, std.error_condition* result, int _Errval)
    {
        *(int*)result = _Errval;
        *(std.error_category**)((byte*)result + 4) = self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool Equivalent(std.error_category* self, std.error_code* _Code, int _Errval)
    {
        // True only when the code belongs to this category and its value equals _Errval.
        return self == *(std.error_category**)((byte*)_Code + 4) && *(int*)_Code == _Errval;
    }

    static unsafe void Destroy(std._System_error* self)
    {
        Destroy((std.exception*)self);
    }

    static unsafe void Destroy(std.system_error* self)
    {
        Destroy((std.exception*)self);
    }

    static unsafe void Destroy(std.ios_base.failure* self)
    {
        Destroy((std.exception*)self);
    }

    static unsafe void* GetDeleter(std._Ref_count_base* self, type_info* typeInfo)
    {
        // No deleter is ever reported; the result is null for every typeInfo.
        return null;
    }

    static unsafe void PlacementDelete(void* ptr, void* place)
    {
    }

    static unsafe uint WideBufferSize(sbyte* _str, uint _count)
    {
        // The count has to fit the int parameter of MultiByteToWideChar.
        if (_count > unchecked((uint)int.MaxValue))
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // Passing a null destination with length 0 asks only for the number of wide chars the text
        // needs, written with code page 3.
        uint result = (uint)MultiByteToWideChar(3, 0, _str, (int)_count, null, 0);
        // A zero result is a failure only when there was input; an empty text legitimately needs
        // 0.
        if (result == 0 && _count != 0)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // One extra slot is added for the terminator, so a count of 0 returns 1.
        return result + 1;
    }

    static unsafe void ConvertToWide(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        if (_size > unchecked((uint)int.MaxValue) || _count > unchecked((uint)int.MaxValue))
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // At most _size chars are written, and destElements receives how many were produced.
        uint destElements = (uint)MultiByteToWideChar(3, 0, _src, (int)_count, _dest, (int)_size);
        // The converted text must leave room for the terminator, so destElements has to stay below
        // _size. Zero chars is accepted only when _size is 1, the case of an empty source
        // converted into a one-slot buffer.
        if (destElements >= _size || (destElements == 0 && _size != 1))
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        else
        {
            _dest[destElements] = '\0';
        }
    }

    static unsafe std._Ignore* Initialize(std._Ignore* self)
    {
        return self;
    }

    [SpecialName]
    static unsafe std.dx* Assign(std.dx* self, std.dx* other)
    {
        // Like the other empty assignments, nothing is copied and self is returned.
        return self;
    }

    /// <summary>
    /// The scale factor 0.000001 goes at offset 0. The symbol string at +8 is built from the text
    /// that microSymbol points to.
    /// </summary>
    static unsafe obbera.exp.quantity.prefix.Micro* Initialize(obbera.exp.quantity.prefix.Micro* self)
    {
        *(double*)self = 0.000001;
        // The pointer stored at microSymbol is read and handed to the string constructor that
        // takes zero-terminated text.
        Initialize((std.@string*)((byte*)self + 8), *(sbyte**)microSymbol);
        return self;
    }

    [SpecialName]
    static unsafe ee* Assign(ee* self, ee* other)
    {
        *(double*)self = *(double*)other;
        *(double*)((byte*)self + 8) = *(double*)((byte*)other + 8);
        *(double*)((byte*)self + 16) = *(double*)((byte*)other + 16);
        *(double*)((byte*)self + 24) = *(double*)((byte*)other + 24);
        return self;
    }

    [SpecialName]
    static unsafe FileNode* Assign(FileNode* self, FileNode* node)
    {
        *(int*)self = *(int*)node;
        *(int*)((byte*)self + 4) = *(int*)((byte*)node + 4);
        return self;
    }

    /// <summary>
    /// The flag word gets a fixed constant whose low 12 bits are zero, so Type returns 0 right after
    /// this. The size and data fields from offsets 4 to 36 are zeroed.
    /// </summary>
    static unsafe void InitializeEmpty(Mat* self)
    {
        *(int*)self = 1124007936;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 32) = 0;
        *(int*)((byte*)self + 28) = 0;
        *(int*)((byte*)self + 24) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 0;
        *(int*)((byte*)self + 36) = 0;
    }

    /// <summary>
    /// After Release, the size buffer at +44 is freed only when it does not point at the inline storage
    /// at +48.
    /// </summary>
    static unsafe void Destroy(Mat* self)
    {
        Release(self);
        // The pointer is read as a 32-bit value and compared with the address of the inline area.
        uint _P = (uint)*(int*)((byte*)self + 44);
        if (_P != (uint)((byte*)self + 48))
        {
            Free(_P);
        }
    }

    static unsafe int Type(Mat* self)
    {
        // The low 12 bits of the flag word hold the type code, and 4095 masks exactly those bits.
        return *(int*)self & 4095;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool IsEmpty(Mat* self)
    {
        // Counts as empty when the word at +16 is zero or Total reports 0.
        return *(int*)((byte*)self + 16) == 0 || Total(self) == 0;
    }

    /// <summary>
    /// Only the pointer to an int array is stored; MSize does not own that array.
    /// </summary>
    static unsafe cv.Mat.MSize* Initialize(cv.Mat.MSize* self, int* _p)
    {
        *(void**)self = _p;
        return self;
    }

    static unsafe int* At(cv.Mat.MSize* self, int i)
    {
        // The result points at element i of the stored array, so i must lie inside that array.
        return *(int**)self + i;
    }

    static unsafe uint* At(cv.Mat.MStep* self, int i)
    {
        // The same indexing as MSize, but over uint steps.
        return *(uint**)self + i;
    }

    static unsafe uint* ConstAt(cv.Mat.MStep* self, int i)
    {
        return *(uint**)self + i;
    }

    [SpecialName]
    static unsafe cv.MatConstIterator* Assign(MatConstIterator* self, MatConstIterator* it)
    {
        *(int*)self = *(int*)it;
        *(int*)((byte*)self + 4) = *(int*)((byte*)it + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)it + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)it + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)it + 16);
        return self;
    }

    /// <summary>
    /// Self takes the same pointer at +4 as m. When that pointer is non-null, AtomicAdd is called with it
    /// and 1.
    /// </summary>
    [SpecialName]
    static unsafe SparseMat* Assign(SparseMat* self, SparseMat* m)
    {
        *(int*)self = *(int*)m;
        int _Ptr = *(int*)((byte*)m + 4);
        *(int*)((byte*)self + 4) = _Ptr;
        if (_Ptr != 0)
        {
            AtomicAdd(_Ptr, 1);
        }
        return self;
    }

    static unsafe void AddReference(SparseMat* self)
    {
        // This adds one reference through the pointer at +4, and an empty matrix with a null
        // pointer is left as it is.
        uint _Ptr = (uint)*(int*)((byte*)self + 4);
        if (_Ptr != 0)
        {
            AtomicAdd(_Ptr, 1);
        }
    }

    [SpecialName]
    static unsafe cv.SparseMatConstIterator* Assign(SparseMatConstIterator* self, SparseMatConstIterator* it)
    {
        *(int*)self = *(int*)it;
        *(int*)((byte*)self + 4) = *(int*)((byte*)it + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)it + 8);
        return self;
    }

    [SpecialName]
    static unsafe cv.SparseMatIterator* Assign(SparseMatIterator* self, SparseMatIterator* it)
    {
        *(int*)self = *(int*)it;
        *(int*)((byte*)self + 4) = *(int*)((byte*)it + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)it + 8);
        return self;
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.ei* self)
    {
        // Each of these Destroy overloads reinterprets the pointer as TemperatureUnitBase and
        // destroys it through that base.
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.ej* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.ek* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.el* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.em* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.en* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(obbera.exp.quantity.unit.eo* self)
    {
        Destroy((obbera.exp.quantity.TemperatureUnitBase*)self);
    }

    static unsafe void Destroy(cv.Mat1f* self)
    {
        // The same steps as Destroy(Mat*): release the data, then free the size buffer at +44
        // unless it points at the inline storage at +48.
        Release((cv.Mat*)self);
        uint _P = (uint)*(int*)((byte*)self + 44);
        if (_P != (uint)((byte*)self + 48))
        {
            Free(_P);
        }
    }

    /// <summary>
    /// Bit 0 of flags asks for the memory to be freed after Destroy. The returned pointer is the
    /// original address either way.
    /// </summary>
    internal static unsafe void* DestroyAndFree(obbera.exp.IrImage* self, uint flags)
    {
        Destroy(self);
        if ((flags & 1) != 0)
        {
            delete(self);
        }
        return (void*)self;
    }

    /// <summary>
    /// Each colour channel is interpolated as a + (b - a) * fb, so fb 0 gives ca and fb 1 gives cb.
    /// Example: red 100 in ca and 200 in cb with fb 0.25 gives 100 * 0.25 + 100 = 125. The top byte
    /// is never carried over, so the result's high 8 bits are always 0.
    /// </summary>
    internal static uint Blend(uint cb, uint ca, float fb)
    {
        byte redA = (byte)(ca >> 16);
        byte greenA = (byte)(ca >> 8);
        byte blueA = (byte)ca;
        // The difference of two bytes is an int and may be negative. For fb outside 0..1 the sum
        // can leave 0..255, and then only its low 8 bits are kept.
        uint red = (uint)((double)(float)((byte)(cb >> 16) - redA) * fb + redA) & 255;
        uint green = (uint)((double)(float)((byte)(cb >> 8) - greenA) * fb + greenA) & 255;
        uint blue = (uint)((double)(float)((byte)cb - blueA) * fb + blueA) & 255;
        return ((red << 8) | green) << 8 | blue;
    }

    static unsafe void Destroy(_InitializedFloatMap* self)
    {
        // The same release-then-free steps as Destroy(Mat*), applied through a Mat pointer.
        Release((cv.Mat*)self);
        uint _P = (uint)*(int*)((byte*)self + 44);
        if (_P != (uint)((byte*)self + 48))
        {
            Free(_P);
        }
    }

    static unsafe void Destroy(cv.fl* self)
    {
        // The same release-then-free steps, applied to this type through a Mat pointer.
        Release((cv.Mat*)self);
        uint _P = (uint)*(int*)((byte*)self + 44);
        if (_P != (uint)((byte*)self + 48))
        {
            Free(_P);
        }
    }

    /// <summary>
    /// Size at +16 and capacity at +20 are zeroed before Tidy so Tidy starts from an empty state.
    /// Passing 0 and uint.MaxValue copies the whole of _Right.
    /// </summary>
    [SpecialName]
    static unsafe std.@string* Initialize(std.@string* self, std.@string* _Right)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        Assign(self, _Right, 0, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// The string is left empty: the zeroed length and capacity are followed by Tidy.
    /// </summary>
    static unsafe std.@string* Initialize(std.@string* self)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        return self;
    }

    static unsafe std.@string* Initialize(std.@string* self, sbyte* _Ptr)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        sbyte* _Eos;
        uint _Count;
        // The terminating zero is found inline, as TextLength does, and an empty text gives a
        // count of 0.
        if (*_Ptr == 0)
        {
            _Count = 0;
        }
        else
        {
            for (_Eos = _Ptr; *_Eos != 0; ++_Eos)
            {}
            _Count = (uint)(_Eos - _Ptr);
        }
        Assign(self, _Ptr, _Count);
        return self;
    }

    /// <summary>
    /// Self is first made a valid empty string so that AssignRvalue can take over _Right's text.
    /// </summary>
    static unsafe std.@string* MoveConstruct(std.@string* self, std.@string* _Right)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        AssignRvalue(self, _Right);
        return self;
    }

    static unsafe std.@string* MoveAssign(std.@string* self, std.@string* _Right)
    {
        // Without the self check, Tidy would release the text before AssignRvalue reads it.
        if (self != _Right)
        {
            Tidy(self, true, 0);
            AssignRvalue(self, _Right);
        }
        return self;
    }

    /// <summary>
    /// Tidy is given true here, unlike the false used in the constructors.
    /// </summary>
    static unsafe void Destroy(std.@string* self)
    {
        Tidy(self, true, 0);
    }

    static unsafe std.@string* Append(std.@string* self, std.@string* _Right)
    {
        // The range 0 to uint.MaxValue appends the whole of _Right.
        return Append(self, _Right, 0, uint.MaxValue);
    }

    static unsafe std.@string* Append(std.@string* self, sbyte* _Ptr)
    {
        sbyte* _Eos;
        uint _Count;
        if (*_Ptr == 0)
        {
            _Count = 0;
        }
        else
        {
            for (_Eos = _Ptr; *_Eos != 0; ++_Eos)
            {}
            _Count = (uint)(_Eos - _Ptr);
        }
        return Append(self, _Ptr, _Count);
    }

    static unsafe uint Size(std.@string* self)
    {
        return *(uint*)((byte*)self + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool IsEmpty(std.@string* self)
    {
        return *(uint*)((byte*)self + 16) == 0;
    }

    static unsafe int Compare(std.@string* self, std.@string* _Right)
    {
        // The capacity at +20 shows where _Right keeps its text: 16 or more means a pointer to
        // separate storage at offset 0, and less means the text is stored inline at the start of
        // the object. The full length of self is compared against the full length of _Right.
        return Compare(self, 0, *(uint*)((byte*)self + 16), *(uint*)((byte*)_Right + 20) >= 16 ? *(sbyte**)_Right : (sbyte*)_Right, *(uint*)((byte*)_Right + 16));
    }

    static unsafe int Compare(std.@string* self, sbyte* _Ptr)
    {
        sbyte* _Eos;
        uint _Count;
        if (*_Ptr == 0)
        {
            _Count = 0;
        }
        else
        {
            for (_Eos = _Ptr; *_Eos != 0; ++_Eos)
            {}
            _Count = (uint)(_Eos - _Ptr);
        }
        // The whole of self is compared with the zero-terminated text, whose length is measured
        // first.
        return Compare(self, 0, *(uint*)((byte*)self + 16), _Ptr, _Count);
    }

    static unsafe std.wstring* Initialize(std.wstring* self, char* _Ptr, uint _Count)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        // Exactly _Count wide chars are taken; no terminator is searched for.
        Assign(self, _Ptr, _Count);
        return self;
    }

    static unsafe std.wstring* Initialize(std.wstring* self, std.wstring* _Right)
    {
        *(uint*)((byte*)self + 16) = 0;
        *(uint*)((byte*)self + 20) = 0;
        Tidy(self, false, 0);
        // Despite the copy-like signature, the contents come through AssignRvalue, as in the
        // std.string MoveConstruct.
        AssignRvalue(self, _Right);
        return self;
    }

    static unsafe void Destroy(std.wstring* self)
    {
        Tidy(self, true, 0);
    }

    static unsafe msclr.interop.details.wchar_buffer* Initialize(msclr.interop.details.wchar_buffer* self, uint _size)
    {
        uint _Bytes;
        // Each wide char takes two bytes, so 10 chars request 20 bytes. A size too large to double
        // is turned into uint.MaxValue, so the byte count cannot wrap to a small number.
        if (_size <= unchecked((uint)int.MaxValue))
        {
            _Bytes = _size << 1;
        }
        else
        {
            _Bytes = uint.MaxValue;
        }
        *(int*)self = Allocate(_Bytes);
        return self;
    }

    static unsafe void Destroy(msclr.interop.details.wchar_buffer* self)
    {
        Free(*(int*)self);
    }

    static unsafe char* Get(msclr.interop.details.wchar_buffer* self)
    {
        return *(char**)self;
    }

    static unsafe msclr.interop.details.char_buffer* Initialize(msclr.interop.details.char_buffer* self, uint _size)
    {
        *(int*)self = Allocate(_size);
        return self;
    }

    static unsafe void Destroy(msclr.interop.details.char_buffer* self)
    {
        Free(*(int*)self);
    }

    static unsafe sbyte* Get(msclr.interop.details.char_buffer* self)
    {
        return *(sbyte**)self;
    }

    /// <summary>
    /// Hands the buffer to the caller and clears the held pointer, so Destroy no longer passes it to
    /// Free.
    /// </summary>
    static unsafe sbyte* Release(msclr.interop.details.char_buffer* self)
    {
        sbyte* _Ptr = *(sbyte**)self;
        *(sbyte**)self = null;
        return _Ptr;
    }

    /// <summary>
    /// A char can be put back only when there is a get position with space behind it. When _Meta is
    /// a real char that differs from the one just behind the get position and bit 2 of the mode
    /// word at +60 is set, the request is refused. On success the get position steps back one and
    /// _Meta is stored there, unless it is -1.
    /// </summary>
    static unsafe int PutBackFailure(std.stringbuf* self, int _Meta)
    {
        if (GPtr((std.streambuf*)self) != null && GPtr((std.streambuf*)self) > EBack((std.streambuf*)self))
        {
            bool _CanPutBack = true;
            if (-1 != _Meta)
            {
                sbyte* _Hereptr = GPtr((std.streambuf*)self) - 1;
                if ((sbyte)_Meta != *_Hereptr && (*(int*)((byte*)self + 60) & 2) != 0)
                {
                    _CanPutBack = false;
                }
            }
            if (_CanPutBack)
            {
                GBump((std.streambuf*)self, -1);
                if (-1 != _Meta)
                {
                    *GPtr((std.streambuf*)self) = (sbyte)_Meta;
                }
                // Putting back -1 reports 0, so a successful put-back never returns the failure
                // value -1.
                if (_Meta == -1)
                {
                    return 0;
                }
                else
                {
                    return _Meta;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// When chars are waiting, the next one is returned as an unsigned byte, without advancing.
    /// Otherwise, if bit 4 of the mode word at +60 is clear and the put area has written past the
    /// read position, the get area is stretched to take in the written text.
    /// </summary>
    static unsafe int Underflow(std.stringbuf* self)
    {
        if (GPtr((std.streambuf*)self) == null)
        {
            return -1;
        }
        else if (GPtr((std.streambuf*)self) < EGPtr((std.streambuf*)self))
        {
            return (byte)*GPtr((std.streambuf*)self);
        }
        else if ((*(int*)((byte*)self + 60) & 4) == 0 && PPtr((std.streambuf*)self) != null && (PPtr((std.streambuf*)self) > GPtr((std.streambuf*)self) || *(sbyte**)((byte*)self + 56) > GPtr((std.streambuf*)self)))
        {
            // The word at +56 marks the furthest position written so far, and it is raised to the
            // current put position when that lies beyond it.
            if (*(sbyte**)((byte*)self + 56) < PPtr((std.streambuf*)self))
            {
                *(sbyte**)((byte*)self + 56) = PPtr((std.streambuf*)self);
            }
            // The get area keeps its start and current position, and its end becomes the high
            // mark, so the newly written bytes can be read.
            SetG((std.streambuf*)self, EBack((std.streambuf*)self), GPtr((std.streambuf*)self), *(sbyte**)((byte*)self + 56));
            return (byte)*GPtr((std.streambuf*)self);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// The vector's three pointers at 0, 4 and 8 hold its first element, the end of its data and
    /// the end of its storage, and all start at null.
    /// </summary>
    static unsafe std.byte_vector* Initialize(std.byte_vector* self)
    {
        *(uint*)self = 0;
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    static unsafe void PushBack(std.byte_vector* self, byte* _Val)
    {
        byte* _Tmp = null;
        byte* _Last = *(byte**)((byte*)self + 4);
        byte* _Ptr;
        // This branch handles a value that lies inside the vector's own storage. Its offset is
        // saved first, because ReserveMore may move the storage and leave _Val pointing at freed
        // memory.
        if (_Val < _Last && !(*(byte**)self > _Val))
        {
            uint _Off = (uint)(_Val - *(byte**)self);
            if (_Last == *(byte**)((byte*)self + 8))
            {
                ReserveMore(self, 1);
            }
            // The element is found again from the possibly new base by using the saved offset.
            _Ptr = *(byte**)self + _Off;
            _Tmp = *(byte**)((byte*)self + 4);
            if (_Tmp != null)
            {
                *_Tmp = *_Ptr;
            }
            *(byte**)((byte*)self + 4) = *(byte**)((byte*)self + 4) + 1;
        }
        else
        {
            // Here the value lies outside the vector, so _Val stays valid after ReserveMore.
            if (_Last == *(byte**)((byte*)self + 8))
            {
                ReserveMore(self, 1);
            }
            _Ptr = *(byte**)((byte*)self + 4);
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }
            *(byte**)((byte*)self + 4) = *(byte**)((byte*)self + 4) + 1;
        }
    }

    static unsafe void Destroy(std.byte_vector* self)
    {
        Tidy(self);
    }

    static unsafe uint Size(std.byte_vector* self)
    {
        // Elements are single bytes, so the pointer difference is already the element count.
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self);
    }

    static unsafe byte* At(std.byte_vector* self, uint _Pos)
    {
        // The pointer is formed without a check, so callers must keep _Pos below Size.
        return *(byte**)self + _Pos;
    }

    static unsafe std.char_vector* MoveConstruct(std.char_vector* self, std.char_vector* _Right)
    {
        *(uint*)self = 0;
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        // After swapping the container bases, self takes over _Right's three pointers, and _Right
        // is cleared so that only self owns the buffer.
        SwapAll((std._Container_base0*)self, (std._Container_base0*)_Right);
        *(uint*)self = *(uint*)_Right;
        *(uint*)((byte*)self + 4) = *(uint*)((byte*)_Right + 4);
        *(uint*)((byte*)self + 8) = *(uint*)((byte*)_Right + 8);
        *(uint*)_Right = 0;
        *(uint*)((byte*)_Right + 4) = 0;
        *(uint*)((byte*)_Right + 8) = 0;
        return self;
    }

    static unsafe void Destroy(std.char_vector* self)
    {
        Tidy(self);
    }

    static unsafe uint Size(std.char_vector* self)
    {
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self);
    }

    static unsafe sbyte* At(std.char_vector* self, uint _Pos)
    {
        return *(sbyte**)self + _Pos;
    }

    [SpecialName]
    static unsafe std.variant_shared_ptr* Initialize(std.variant_shared_ptr* self, std.variant_shared_ptr* _Other)
    {
        *(uint*)self = 0;
        *(uint*)((byte*)self + 4) = 0;
        // Both words start at 0, and then Reset takes its contents from _Other.
        Reset((std.variant_ptr_base*)self, (std.variant_ptr_base*)_Other);
        return self;
    }

    static unsafe void Destroy(std.variant_shared_ptr* self)
    {
        // The word at +4 is the reference holder, and it is released only when set; the object
        // pointer itself lives at offset 0.
        uint _Tmp = *(uint*)((byte*)self + 4);
        if (_Tmp != 0)
        {
            ReleaseReference(_Tmp);
        }
    }

    static unsafe obbera.exp.Variant* Get(std.variant_shared_ptr* self)
    {
        return *(obbera.exp.Variant**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    static unsafe bool IsSet(std.variant_shared_ptr* self)
    {
        // The handle counts as set whenever the object pointer at offset 0 is non-null.
        return *(uint*)self != 0;
    }

    /// <summary>
    /// If construction throws, the 8-byte block is freed and the exception is rethrown. A null
    /// allocation yields null without calling Initialize.
    /// </summary>
    static unsafe obbera.exp.DataStorageBase* Clone(obbera.exp.DataStorage* self)
    {
        obbera.exp.DataStorage* _Tmp = (obbera.exp.DataStorage*)@new(8);
        obbera.exp.DataStorage* result;
        try
        {
            if (_Tmp != null)
            {
                result = Initialize(_Tmp, self);
            }
            else
            {
                result = null;
            }
        }
        catch
        {
            delete(_Tmp);
            throw;
        }
        return (obbera.exp.DataStorageBase*)result;
    }

    static unsafe void Destroy(std.string_vector* self)
    {
        Tidy(self);
    }

    static unsafe uint ElementCount(std.string_vector* self)
    {
        // Each std.string takes 24 bytes, so 72 bytes of data give 3 elements.
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 24);
    }

    static unsafe std.@string* At(std.string_vector* self, uint _Pos)
    {
        // Element _Pos starts _Pos * 24 bytes from the first element, and no range check is made.
        return (std.@string*)(*(byte**)self + _Pos * 24);
    }

    static unsafe std.string_allocator* Initialize(std.string_allocator* self)
    {
        return self;
    }

    static unsafe std.string_pointer_pair* Initialize(std.string_pointer_pair* self, std.@string* _First_arg, std.@string* _Last_arg)
    {
        *(std.@string**)self = _First_arg;
        *(std.@string**)((byte*)self + 4) = _Last_arg;
        return self;
    }

    static unsafe std.short_vector* Initialize(std.short_vector* self)
    {
        *(uint*)self = 0;
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    static unsafe void PushBack(std.short_vector* self, short* _Val)
    {
        short* _Tmp = null;
        short* _Last = *(short**)((byte*)self + 4);
        short* _Ptr;
        // As in the byte version, a value inside the vector's storage is remembered by its offset,
        // so it survives ReserveMore moving the storage.
        if (_Val < _Last && !(*(short**)self > _Val))
        {
            nint _Off = (nint)(_Val - *(short**)self);
            if (_Last == *(short**)((byte*)self + 8))
            {
                ReserveMore(self, 1);
            }
            _Ptr = *(short**)self + _Off;
            _Tmp = *(short**)((byte*)self + 4);
            if (_Tmp != null)
            {
                *_Tmp = *_Ptr;
            }
            *(short**)((byte*)self + 4) = *(short**)((byte*)self + 4) + 1;
        }
        else
        {
            if (_Last == *(short**)((byte*)self + 8))
            {
                ReserveMore(self, 1);
            }
            _Ptr = *(short**)((byte*)self + 4);
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }
            *(short**)((byte*)self + 4) = *(short**)((byte*)self + 4) + 1;
        }
    }

    static unsafe void Destroy(std.short_vector* self)
    {
        Tidy(self);
    }

    static unsafe void Destroy(std.float_vector* self)
    {
        Tidy(self);
    }

    static unsafe uint Size(std.float_vector* self)
    {
        // The byte difference is shifted by 2 because each float takes 4 bytes, so 16 bytes give
        // 4.
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) >> 2);
    }

    static unsafe float* At(std.float_vector* self, uint _Pos)
    {
        return *(float**)self + _Pos;
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.None* self)
    {
        // The prefix keeps its symbol string at +8, the same place where Initialize for Micro
        // builds it, and Tidy with true releases that string.
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.Milli* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.Micro* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.Kilo* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.Hecto* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void Destroy(obbera.exp.quantity.prefix.Mega* self)
    {
        Tidy((std.@string*)((byte*)self + 8), true, 0);
    }

    static unsafe void AssignRvalue(std.@string* self, std.@string* _Right)
    {
        // A capacity below 16 means _Right stores its text inline, so length + 1 bytes are copied,
        // the text and its terminator; a length of 3 copies 4 bytes.
        if (*(uint*)((byte*)_Right + 20) < 16)
        {
            uint _Src_cap = *(uint*)((byte*)_Right + 16) + 1;
            if (_Src_cap != 0)
            {
                memmove(self, _Right, _Src_cap);
            }
        }
        else
        {
            // Otherwise the separate storage is taken over by its pointer, and _Right's pointer is
            // nulled so that _Right no longer refers to it.
            if (self != null)
            {
                *(sbyte**)self = *(sbyte**)_Right;
            }
            *(sbyte**)_Right = null;
        }
        *(uint*)((byte*)self + 16) = *(uint*)((byte*)_Right + 16);
        *(uint*)((byte*)self + 20) = *(uint*)((byte*)_Right + 20);
        // Length and capacity have now been copied to self, and Tidy with false resets _Right, the
        // same call the constructors use to set up an empty string.
        Tidy(_Right, false, 0);
    }
}
