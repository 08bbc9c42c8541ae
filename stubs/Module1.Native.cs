// Stand-in: the outside routines that Module1 calls. The original native code took them from the C
// runtime, the C++ standard library (strings, vectors, the string-keyed map, stream buffers, shared
// pointers), Win32, OpenCV's cv::Mat and the msclr marshalling buffers. They are written here from
// their callers, for the 32-bit layouts those callers read and write: an address kept in a 32-bit
// word, a string of 24 bytes (16 inline bytes or a heap pointer, length at 16, capacity at 20), a
// vector of three address words (first, last, end of storage). Memory comes from the lowest 2 GB of
// the address space, so that such addresses fit in 32 bits in a 64-bit process too.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal partial class Module1
{
    [DllImport("libc")]
    private static extern unsafe void* mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

    [DllImport("libc")]
    private static extern unsafe int munmap(void* addr, nuint length);

    // Where @new next asks for a block: from 256 MB up to 2 GB in 64 KB steps, then round again.
    private static nuint lowAddress = 0x10000000;

    /// <summary>
    /// Allocates size bytes below 2 GB (read and write, private, anonymous), at the first free address
    /// from lowAddress on (MAP_FIXED_NOREPLACE: an occupied address fails, and a block the kernel puts
    /// elsewhere is given back). The 16 bytes in front of the block keep the length of the mapping
    /// for delete. Returns null when no address below 2 GB is free.
    /// </summary>
    internal static unsafe void* @new(uint size)
    {
        nuint length = (nuint)size + 16;
        nuint step = (length + 0xFFFF) & ~(nuint)0xFFFF;
        for (nuint tried = step; tried <= 0x70000000; tried += step)
        {
            nuint address = lowAddress + step > 0x80000000 ? 0x10000000 : lowAddress;
            lowAddress = address + step;
            byte* block = (byte*)mmap((void*)address, length, 3, 0x100022, -1, 0);
            if (block == (byte*)address)
            {
                *(ulong*)block = length;
                return block + 16;
            }
            if (block != (byte*)-1)
            {
                munmap(block, length);
            }
        }
        return null;
    }

    /// <summary>
    /// Releases a block from @new; null is ignored.
    /// </summary>
    internal static unsafe void delete(void* ptr)
    {
        if (ptr != null)
        {
            byte* block = (byte*)ptr - 16;
            munmap(block, (nuint)(*(ulong*)block));
        }
    }

    internal static void ThrowBadAlloc()
    {
        throw new OutOfMemoryException("bad allocation");
    }

    internal static unsafe void Free(uint _Ptr)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe int Allocate(uint _Size)
    {
        return (int)AllocateChars(_Size, null);
    }

    internal static unsafe void Free(int _Ptr)
    {
        delete((void*)(uint)_Ptr);
    }

    /// <summary>
    /// Adds _Val atomically to the count at the 32-bit address _Ptr and returns the new count.
    /// </summary>
    internal static unsafe int AtomicAdd(long _Ptr, int _Val)
    {
        return Interlocked.Add(ref *(int*)_Ptr, _Val);
    }

    /// <summary>
    /// Copies _Size bytes; the two ranges may overlap.
    /// </summary>
    internal static unsafe void* memmove(void* _Dst, void* _Src, uint _Size)
    {
        byte* dst = (byte*)_Dst;
        byte* src = (byte*)_Src;
        if (dst < src)
        {
            for (uint i = 0; i < _Size; i++)
            {
                dst[i] = src[i];
            }
        }
        else
        {
            for (uint i = _Size; i > 0; i--)
            {
                dst[i - 1] = src[i - 1];
            }
        }
        return _Dst;
    }

    internal static double _hypot(double x, double y)
    {
        return Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Decodes _Count bytes in the given code page (3: the thread's ANSI page) into _Dest. A null
    /// _Dest only measures. Returns the number of characters, or 0 when _Dest is too small.
    /// </summary>
    internal static unsafe int MultiByteToWideChar(uint _CodePage, uint _Flags, sbyte* _Src, int _Count, char* _Dest, int _DestSize)
    {
        int codePage = _CodePage == 3 ? CultureInfo.CurrentCulture.TextInfo.ANSICodePage : (int)_CodePage;
        Encoding encoding = Encoding.GetEncoding(codePage);
        int chars = encoding.GetCharCount((byte*)_Src, _Count);
        if (_Dest == null)
        {
            return chars;
        }
        if (chars > _DestSize)
        {
            return 0;
        }
        return encoding.GetChars((byte*)_Src, _Count, _Dest, _DestSize);
    }

    /// <summary>
    /// An exception keeps its message's address at +4 and at +8 whether it owns that text.
    /// </summary>
    internal static unsafe void Destroy(std.exception* self)
    {
        if (*((byte*)self + 8) != 0)
        {
            Free(*(int*)((byte*)self + 4));
        }
        *(int*)((byte*)self + 4) = 0;
        *((byte*)self + 8) = 0;
    }

    internal static unsafe void __ExceptionPtrCopy(void* _Dest, void* _Src)
    {
        Reset((std.variant_ptr_base*)_Dest, (std.variant_ptr_base*)_Src);
    }

    // Strings.

    private static unsafe sbyte* StringText(std.@string* self)
    {
        return *(uint*)((byte*)self + 20) < 16 ? (sbyte*)self : *(sbyte**)self;
    }

    private static unsafe void SetStringSize(std.@string* self, uint _Newsize)
    {
        *(uint*)((byte*)self + 16) = _Newsize;
        StringText(self)[_Newsize] = 0;
    }

    /// <summary>
    /// Makes room for _Newsize characters and the terminator, keeping the text. Grows by half the
    /// capacity at least.
    /// </summary>
    private static unsafe sbyte* ReserveString(std.@string* self, uint _Newsize)
    {
        uint capacity = *(uint*)((byte*)self + 20);
        if (_Newsize <= capacity)
        {
            return StringText(self);
        }
        if (_Newsize > MaxSize(self))
        {
            throw new ArgumentOutOfRangeException("string too long");
        }
        uint grown = capacity + capacity / 2;
        uint newCapacity = Math.Max(_Newsize | 15, grown < capacity ? 0 : Math.Min(grown, MaxSize(self)));
        sbyte* text = AllocateChars(newCapacity + 1, null);
        MoveChars(text, StringText(self), *(uint*)((byte*)self + 16) + 1);
        if (capacity >= 16)
        {
            delete(*(sbyte**)self);
        }
        *(sbyte**)self = text;
        *(uint*)((byte*)self + 20) = newCapacity;
        return text;
    }

    /// <summary>
    /// Frees the heap text (when _Built and it has one), keeping its first _Newsize characters
    /// inline, and leaves the string in the inline state with length _Newsize.
    /// </summary>
    internal static unsafe void Tidy(std.@string* self, bool _Built, uint _Newsize)
    {
        if (_Built && *(uint*)((byte*)self + 20) >= 16)
        {
            sbyte* text = *(sbyte**)self;
            MoveChars((sbyte*)self, text, _Newsize);
            delete(text);
        }
        *(uint*)((byte*)self + 20) = 15;
        SetStringSize(self, _Newsize);
    }

    internal static unsafe std.@string* Assign(std.@string* self, sbyte* _Ptr, uint _Count)
    {
        // A source inside the text is never moved: it is no longer than the capacity.
        MoveChars(ReserveString(self, _Count), _Ptr, _Count);
        SetStringSize(self, _Count);
        return self;
    }

    private static unsafe sbyte* Substring(std.@string* _Right, uint _Roff, ref uint _Count)
    {
        uint size = *(uint*)((byte*)_Right + 16);
        if (_Roff > size)
        {
            throw new ArgumentOutOfRangeException("invalid string position");
        }
        _Count = Math.Min(_Count, size - _Roff);
        return StringText(_Right) + _Roff;
    }

    internal static unsafe std.@string* Assign(std.@string* self, std.@string* _Right, uint _Roff, uint _Count)
    {
        sbyte* text = Substring(_Right, _Roff, ref _Count);
        return Assign(self, text, _Count);
    }

    /// <summary>
    /// Inserts _Count characters at _Off. A source inside the string itself is copied aside first.
    /// </summary>
    internal static unsafe std.@string* Insert(std.@string* self, uint _Off, sbyte* _Ptr, uint _Count)
    {
        uint size = *(uint*)((byte*)self + 16);
        if (_Off > size)
        {
            throw new ArgumentOutOfRangeException("invalid string position");
        }
        if (_Count > MaxSize(self) - size)
        {
            throw new ArgumentOutOfRangeException("string too long");
        }
        sbyte[] aside = Inside(self, _Ptr) ? new sbyte[_Count] : null;
        fixed (sbyte* copy = aside)
        {
            if (aside != null)
            {
                _Ptr = MoveChars(copy, _Ptr, _Count);
            }
            sbyte* text = ReserveString(self, size + _Count);
            MoveChars(text + _Off + _Count, text + _Off, size - _Off);
            MoveChars(text + _Off, _Ptr, _Count);
            SetStringSize(self, size + _Count);
        }
        return self;
    }

    internal static unsafe std.@string* Append(std.@string* self, sbyte* _Ptr, uint _Count)
    {
        return Insert(self, *(uint*)((byte*)self + 16), _Ptr, _Count);
    }

    internal static unsafe std.@string* Append(std.@string* self, std.@string* _Right, uint _Roff, uint _Count)
    {
        sbyte* text = Substring(_Right, _Roff, ref _Count);
        return Append(self, text, _Count);
    }

    /// <summary>
    /// Compares _N0 characters from _Off with _Count characters at _Ptr: -1, 0 or 1.
    /// </summary>
    internal static unsafe int Compare(std.@string* self, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        // Not through CompareChars, which reaches the second text by a 32-bit distance: a string on the
        // stack lies farther from the heap than that in a 64-bit process.
        byte* text = (byte*)Substring(self, _Off, ref _N0);
        uint length = Math.Min(_N0, _Count);
        for (uint i = 0; i < length; i++)
        {
            if (text[i] != ((byte*)_Ptr)[i])
            {
                return text[i] < ((byte*)_Ptr)[i] ? -1 : 1;
            }
        }
        return _N0.CompareTo(_Count);
    }

    /// <summary>
    /// The wide string: 8 characters inline below a capacity of 8, length at 16, capacity at 20.
    /// </summary>
    internal static unsafe void Tidy(std.wstring* self, bool _Built, uint _Newsize)
    {
        if (_Built && *(uint*)((byte*)self + 20) >= 8)
        {
            char* text = *(char**)self;
            wmemmove((char*)self, text, _Newsize);
            delete(text);
        }
        *(uint*)((byte*)self + 20) = 7;
        SetStringSize(self, _Newsize);
    }

    internal static unsafe std.wstring* Assign(std.wstring* self, char* _Ptr, uint _Count)
    {
        uint capacity = *(uint*)((byte*)self + 20);
        if (_Count > MaxSize(self))
        {
            throw new ArgumentOutOfRangeException("string too long");
        }
        if (_Count > capacity)
        {
            char* text = AllocateWideChars((_Count | 7) + 1, null);
            wmemmove(text, _Ptr, _Count);
            Tidy(self, true, 0);
            *(char**)self = text;
            *(uint*)((byte*)self + 20) = _Count | 7;
        }
        else
        {
            wmemmove(capacity < 8 ? (char*)self : *(char**)self, _Ptr, _Count);
        }
        SetStringSize(self, _Count);
        return self;
    }

    // Vectors: three 32-bit address words, first, last and end of storage.

    /// <summary>
    /// Makes room for _Count more bytes, moving the bytes to a larger block when needed.
    /// </summary>
    internal static unsafe void ReserveMore(std.byte_vector* self, uint _Count)
    {
        uint size = Size(self);
        if (UnusedCapacity(self) >= _Count)
        {
            return;
        }
        if (_Count > MaxSize(self) - size)
        {
            throw new ArgumentOutOfRangeException("vector too long");
        }
        uint capacity = CalculateGrowth(self, size + _Count);
        byte* first = (byte*)*(uint*)self;
        byte* block = AllocateBytes(capacity, null);
        UninitializedMove(self, first, first + size, block);
        delete(first);
        *(uint*)self = (uint)block;
        *(uint*)((byte*)self + 4) = (uint)(block + size);
        *(uint*)((byte*)self + 8) = (uint)(block + capacity);
    }

    internal static unsafe void ReserveMore(std.short_vector* self, uint _Count)
    {
        uint size = Size(self);
        if (UnusedCapacity(self) >= _Count)
        {
            return;
        }
        if (_Count > MaxSize(self) - size)
        {
            throw new ArgumentOutOfRangeException("vector too long");
        }
        uint capacity = CalculateGrowth(self, size + _Count);
        short* first = (short*)*(uint*)self;
        short* block = AllocateShorts(capacity, null);
        UninitializedMove(self, first, first + size, block);
        delete(first);
        *(uint*)self = (uint)block;
        *(uint*)((byte*)self + 4) = (uint)(block + size);
        *(uint*)((byte*)self + 8) = (uint)(block + capacity);
    }

    /// <summary>
    /// Replaces the bytes with those of [_First, _Last).
    /// </summary>
    internal static unsafe void AssignRange(std.byte_vector* self, std.byte_iterator _First, std.byte_iterator _Last, std.forward_iterator_tag tag)
    {
        uint count = _Last._Ptr - _First._Ptr;
        *(uint*)((byte*)self + 4) = *(uint*)self;
        ReserveMore(self, count);
        byte* first = (byte*)*(uint*)self;
        *(uint*)((byte*)self + 4) = (uint)UninitializedMove(self, (byte*)_First._Ptr, (byte*)_Last._Ptr, first);
    }

    internal static unsafe void AssignRange(std.short_vector* self, std.short_iterator _First, std.short_iterator _Last, std.forward_iterator_tag tag)
    {
        uint count = (_Last._Ptr - _First._Ptr) / 2;
        *(uint*)((byte*)self + 4) = *(uint*)self;
        ReserveMore(self, count);
        short* first = (short*)*(uint*)self;
        *(uint*)((byte*)self + 4) = (uint)UninitializedMove(self, (short*)_First._Ptr, (short*)_Last._Ptr, first);
    }

    /// <summary>
    /// Iterator bookkeeping of checked containers; without debug iterators there is none.
    /// </summary>
    internal static unsafe void OrphanAll(std._Container_base0* self)
    {
    }

    internal static unsafe void SwapAll(std._Container_base0* self, std._Container_base0* _Right)
    {
    }

    // Strings in ranges of 24-byte elements.

    internal static unsafe std.@string* UninitializedMove(std.@string* _First, std.@string* _Last, std.@string* _Dest, std.wrapped_string_allocator* _Al, std.@string* valueTag, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (std.@string*)((byte*)_First + 24), _Dest = (std.@string*)((byte*)_Dest + 24))
        {
            MoveConstruct(_Dest, _First);
        }
        return _Dest;
    }

    internal static unsafe std.@string* UninitializedCopy(std.@string* _First, std.@string* _Last, std.@string* _Dest, std.wrapped_string_allocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (std.@string*)((byte*)_First + 24), _Dest = (std.@string*)((byte*)_Dest + 24))
        {
            Initialize(_Dest, _First);
        }
        return _Dest;
    }

    /// <summary>
    /// Swaps two strings. None points into itself, so their 24 bytes swap as they are.
    /// </summary>
    internal static unsafe void Swap(std.@string* _Left, std.@string* _Right)
    {
        for (int i = 0; i < 24; i++)
        {
            Swap((sbyte*)_Left + i, (sbyte*)_Right + i);
        }
    }

    // The string-keyed map: a head node's address at +0 and the count at +4. A node of 48 bytes
    // links left at +0, parent at +4 and right at +8; +12 is its colour, +13 marks the head, and the
    // value at +16 is a string key and a shared pointer at +40. The head's parent is the root, its
    // left the smallest node and its right the largest.

    private static unsafe std.tree_node* Link(std.tree_node* node, int offset)
    {
        return (std.tree_node*)*(uint*)((byte*)node + offset);
    }

    private static unsafe void SetLink(std.tree_node* node, int offset, std.tree_node* target)
    {
        *(uint*)((byte*)node + offset) = (uint)target;
    }

    private static unsafe bool IsHead(std.tree_node* node)
    {
        return *((byte*)node + 13) != 0;
    }

    internal static unsafe std.tree_node* BuyHeadNode(std.tree_alloc* self)
    {
        std.tree_node* head = AllocateNodes(1, null);
        SetLink(head, 0, head);
        SetLink(head, 4, head);
        SetLink(head, 8, head);
        *((byte*)head + 12) = 1;
        *((byte*)head + 13) = 1;
        return head;
    }

    /// <summary>
    /// Steps the iterator to the next node in key order; the last node steps to the head.
    /// </summary>
    internal static unsafe void Increment(std.tree_unchecked_iterator* self)
    {
        std.tree_node* node = (std.tree_node*)*(uint*)self;
        if (IsHead(node))
        {
            return;
        }
        if (!IsHead(Link(node, 8)))
        {
            for (node = Link(node, 8); !IsHead(Link(node, 0)); node = Link(node, 0))
            {}
        }
        else
        {
            std.tree_node* parent;
            while (!IsHead(parent = Link(node, 4)) && node == Link(parent, 8))
            {
                node = parent;
            }
            node = parent;
        }
        *(uint*)self = (uint)node;
    }

    /// <summary>
    /// Steps the iterator to the previous node; the head steps to the largest node.
    /// </summary>
    internal static unsafe void Decrement(std.tree_unchecked_iterator* self)
    {
        std.tree_node* node = (std.tree_node*)*(uint*)self;
        if (IsHead(node))
        {
            node = Link(node, 8);
        }
        else if (!IsHead(Link(node, 0)))
        {
            for (node = Link(node, 0); !IsHead(Link(node, 8)); node = Link(node, 8))
            {}
        }
        else
        {
            std.tree_node* parent;
            while (!IsHead(parent = Link(node, 4)) && node == Link(parent, 0))
            {
                node = parent;
            }
            if (!IsHead(parent))
            {
                node = parent;
            }
        }
        *(uint*)self = (uint)node;
    }

    /// <summary>
    /// The node whose key equals _Keyval, or the head.
    /// </summary>
    internal static unsafe std.tree_node* FindNode(std.tree* self, std.@string* _Keyval)
    {
        std.tree_node* head = (std.tree_node*)*(uint*)self;
        std.tree_node* found = head;
        for (std.tree_node* node = Link(head, 4); !IsHead(node);)
        {
            if (StringLess((std.@string*)((byte*)node + 16), _Keyval))
            {
                node = Link(node, 8);
            }
            else
            {
                found = node;
                node = Link(node, 0);
            }
        }
        return found == head || StringLess(_Keyval, (std.@string*)((byte*)found + 16)) ? head : found;
    }

    internal static unsafe void Initialize(std.map_value* self, std.string_variant_pair* value)
    {
        MoveConstruct((std.@string*)self, (std.@string*)value);
        MoveConstruct((std.variant_ptr_base*)((byte*)self + 24), (std.variant_ptr_base*)((byte*)value + 24));
    }

    internal static unsafe void Destroy(std.map_value* self)
    {
        Destroy((std.variant_shared_ptr*)((byte*)self + 24));
        Tidy((std.@string*)self, true, 0);
    }

    /// <summary>
    /// A new node holding _Val, linked to the head on every side.
    /// </summary>
    internal static unsafe std.tree_node* BuyNode(std.tree_buy* self, std.string_variant_pair* _Val)
    {
        std.tree_node* head = (std.tree_node*)*(uint*)self;
        std.tree_node* node = AllocateNodes(1, null);
        SetLink(node, 0, head);
        SetLink(node, 4, head);
        SetLink(node, 8, head);
        *((byte*)node + 12) = 0;
        *((byte*)node + 13) = 0;
        Initialize((std.map_value*)((byte*)node + 16), _Val);
        return node;
    }

    /// <summary>
    /// Links _Newnode in key order and writes the iterator and true into result. When the key is
    /// there already, the new node is freed and result holds the existing node and false. A key
    /// equal to others goes after them, or before them with _Leftish.
    /// </summary>
    internal static unsafe std.tree_insert_result* InsertNode(std.tree* self, std.tree_insert_result* result, bool _Leftish, std.map_value* _Val, std.tree_node* _Newnode)
    {
        std.tree_node* head = (std.tree_node*)*(uint*)self;
        std.@string* key = (std.@string*)_Val;
        std.tree_node* parent = head;
        bool addLeft = true;
        for (std.tree_node* node = Link(head, 4); !IsHead(node); node = Link(node, addLeft ? 0 : 8))
        {
            parent = node;
            std.@string* nodeKey = (std.@string*)((byte*)node + 16);
            addLeft = _Leftish ? !StringLess(nodeKey, key) : StringLess(key, nodeKey);
        }
        uint before = (uint)parent;
        if (addLeft)
        {
            Decrement((std.tree_unchecked_iterator*)&before);
        }
        bool hasBefore = !addLeft || parent != Link(head, 0);
        if (hasBefore && !StringLess((std.@string*)(before + 16), key))
        {
            FreeNode(self, _Newnode);
            *(uint*)result = before;
            *((byte*)result + 4) = 0;
            return result;
        }
        SetLink(_Newnode, 4, parent);
        if (parent == head)
        {
            SetLink(head, 0, _Newnode);
            SetLink(head, 4, _Newnode);
            SetLink(head, 8, _Newnode);
            *((byte*)_Newnode + 12) = 1;
        }
        else if (addLeft)
        {
            SetLink(parent, 0, _Newnode);
            if (parent == Link(head, 0))
            {
                SetLink(head, 0, _Newnode);
            }
        }
        else
        {
            SetLink(parent, 8, _Newnode);
            if (parent == Link(head, 8))
            {
                SetLink(head, 8, _Newnode);
            }
        }
        *(uint*)((byte*)self + 4) += 1;
        *(uint*)result = (uint)_Newnode;
        *((byte*)result + 4) = 1;
        return result;
    }

    // Shared pointers: the object's address at +0 and the count block's at +4. A count block of 16
    // bytes holds the use count at +4, the weak count at +8 and the object's address at +12.

    internal static unsafe void Reset(std.variant_ptr_base* self, std.variant_ptr_base* _Other)
    {
        uint block = *(uint*)((byte*)_Other + 4);
        if (block != 0)
        {
            AtomicAdd(block + 4, 1);
        }
        *(uint*)self = *(uint*)_Other;
        *(uint*)((byte*)self + 4) = block;
    }

    internal static unsafe void Reset(std.variant_shared_ptr* self, obbera.exp.StorageVariant* _Px)
    {
        byte* block = (byte*)AllocateChars(16, null);
        *(uint*)block = 0;
        *(uint*)(block + 4) = 1;
        *(uint*)(block + 8) = 1;
        *(uint*)(block + 12) = (uint)_Px;
        Reset(self, _Px, (std._Ref_count_base*)block);
    }

    /// <summary>
    /// Drops one use: the last frees the object, and the block goes with the last weak reference.
    /// </summary>
    internal static unsafe void ReleaseReference(uint _Rep)
    {
        if (AtomicAdd(_Rep + 4, -1) == 0)
        {
            Free(*(uint*)(_Rep + 12));
            if (AtomicAdd(_Rep + 8, -1) == 0)
            {
                Free(_Rep);
            }
        }
    }

    /// <summary>
    /// The dynamic casts of a stored value: values carry no type of their own here, so every value
    /// is taken as the kind asked for and shared.
    /// </summary>
    internal static unsafe void DynamicCast(std.mt* self, std.variant_ptr_base* _Other, std._Dynamic_tag* _Tag)
    {
        Reset((std.variant_ptr_base*)self, _Other);
    }

    internal static unsafe void DynamicCast(std.mu* self, std.variant_ptr_base* _Other, std._Dynamic_tag* _Tag)
    {
        Reset((std.variant_ptr_base*)self, _Other);
    }

    // Stream buffers: the get area's start, position and end at +4, +8, +12, the put area's start,
    // position and end at +16, +20, +24, as 32-bit addresses.

    internal static unsafe sbyte* EBack(std.streambuf* self)
    {
        return (sbyte*)*(uint*)((byte*)self + 4);
    }

    internal static unsafe sbyte* GPtr(std.streambuf* self)
    {
        return (sbyte*)*(uint*)((byte*)self + 8);
    }

    internal static unsafe sbyte* EGPtr(std.streambuf* self)
    {
        return (sbyte*)*(uint*)((byte*)self + 12);
    }

    internal static unsafe sbyte* PPtr(std.streambuf* self)
    {
        return (sbyte*)*(uint*)((byte*)self + 20);
    }

    internal static unsafe sbyte* EPPtr(std.streambuf* self)
    {
        return (sbyte*)*(uint*)((byte*)self + 24);
    }

    internal static unsafe void GBump(std.streambuf* self, int _Off)
    {
        *(int*)((byte*)self + 8) += _Off;
    }

    internal static unsafe void SetG(std.streambuf* self, int _First, int _Next, int _Last)
    {
        *(int*)((byte*)self + 4) = _First;
        *(int*)((byte*)self + 8) = _Next;
        *(int*)((byte*)self + 12) = _Last;
    }

    internal static unsafe void SetG(std.streambuf* self, sbyte* _First, sbyte* _Next, sbyte* _Last)
    {
        SetG(self, (int)_First, (int)_Next, (int)_Last);
    }

    internal static unsafe void SetP(std.streambuf* self, int _First, int _Last)
    {
        *(int*)((byte*)self + 16) = _First;
        *(int*)((byte*)self + 20) = _First;
        *(int*)((byte*)self + 24) = _Last;
    }

    /// <summary>
    /// Tears down a string stream buffer: its own text goes.
    /// </summary>
    internal static unsafe void Destroy(std.stringbuf* self)
    {
        Tidy(self);
    }

    /// <summary>
    /// Tears down a stream: it lets go of its buffer (+40) and of the stream tied to it (+44).
    /// </summary>
    internal static unsafe void Destroy(std.basic_ios* self)
    {
        *(int*)((byte*)self + 40) = 0;
        *(int*)((byte*)self + 44) = 0;
    }

    /// <summary>
    /// Tears down a stream's base: the locale it holds at +36 is freed.
    /// </summary>
    internal static unsafe void Destroy(std.ios_base* self)
    {
        Free(*(int*)((byte*)self + 36));
        *(int*)((byte*)self + 36) = 0;
    }

    // cv::Mat: flags at 0, dims 4, rows 8, cols 12, data 16, reference count 20, data start 24,
    // data end 28, data limit 32, the size pointer at 40 and the step pointer at 44 with its inline
    // steps at 48.

    /// <summary>
    /// Drops this matrix's reference to its data; the last one frees it. The matrix is empty after.
    /// </summary>
    internal static unsafe void Release(cv.Mat* self)
    {
        uint refcount = *(uint*)((byte*)self + 20);
        if (refcount != 0 && AtomicAdd(refcount, -1) == 0)
        {
            Free(*(uint*)((byte*)self + 24));
        }
        for (int offset = 16; offset <= 32; offset += 4)
        {
            *(uint*)((byte*)self + offset) = 0;
        }
        int* size = (int*)*(uint*)((byte*)self + 40);
        for (int i = 0; size != null && i < *(int*)((byte*)self + 4); i++)
        {
            size[i] = 0;
        }
    }

    /// <summary>
    /// The number of elements: the product of all sizes.
    /// </summary>
    internal static unsafe uint Total(cv.Mat* self)
    {
        int dims = *(int*)((byte*)self + 4);
        if (dims <= 2)
        {
            return (uint)(*(int*)((byte*)self + 8) * *(int*)((byte*)self + 12));
        }
        int* size = (int*)*(uint*)((byte*)self + 40);
        uint total = 1;
        for (int i = 0; i < dims; i++)
        {
            total *= (uint)size[i];
        }
        return total;
    }

    /// <summary>
    /// Makes a _Rows by _Cols matrix of the given type (depth in the low 3 bits, channels - 1 above
    /// them), its data and reference count (1) in one block.
    /// </summary>
    internal static unsafe void Create(cv.Mat* self, int _Rows, int _Cols, int _Type)
    {
        InitializeEmpty(self);
        *(uint*)((byte*)self + 40) = (uint)((byte*)self + 8);
        *(uint*)((byte*)self + 44) = (uint)((byte*)self + 48);
        uint elementSize = (uint)((((_Type >> 3) & 511) + 1) * new[] { 1, 1, 2, 2, 4, 4, 8, 2 }[_Type & 7]);
        *(int*)self |= _Type & 4095;
        *(int*)((byte*)self + 4) = 2;
        *(int*)((byte*)self + 8) = _Rows;
        *(int*)((byte*)self + 12) = _Cols;
        *(uint*)((byte*)self + 48) = (uint)_Cols * elementSize;
        *(uint*)((byte*)self + 52) = elementSize;
        uint total = (uint)_Rows * (uint)_Cols * elementSize;
        if (total == 0)
        {
            return;
        }
        byte* data = AllocateBytes(total + 4, null);
        *(int*)(data + total) = 1;
        *(uint*)((byte*)self + 16) = (uint)data;
        *(uint*)((byte*)self + 20) = (uint)(data + total);
        *(uint*)((byte*)self + 24) = (uint)data;
        *(uint*)((byte*)self + 28) = (uint)(data + total);
        *(uint*)((byte*)self + 32) = (uint)(data + total);
    }
}
