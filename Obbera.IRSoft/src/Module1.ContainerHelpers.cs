/*
 * Low-level helpers that handle container objects as raw memory. Vectors keep their begin address
 * at offset 0 and end address at offset 4, and string vectors also read offset 8 for capacity,
 * with 24-byte string elements. Tree nodes take 48 bytes, and two-word smart pointers hold an
 * object address and a second word that goes to ReleaseReference. Stored pointers are read and
 * written as 32-bit ints throughout, so every layout assumes 4-byte addresses. Allocation goes
 * through @new under a per-element-size count limit, construction runs inside a try/finally guard
 * that deletes on failure, and teardown pairs Destroy or Tidy with delete. Other routines size and
 * write serialized pairs back to back, rotate and reverse ranges, and move or swap container
 * words.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using std;
using obbera.exp;

internal partial class Module1
{
  internal unsafe static void ConstructNodePointer(wrapped_tree_node_allocator* allocator, tree_node** _Ptr, tree_node** value)
  {
    tree_node** ptr = _Ptr;
    // flag turns true only after the store, so the delete in the finally block runs only when the
    // try body is left by an exception. A normal return frees nothing, and a null _Ptr skips the
    // store but still sets flag.
    bool flag = false;
    try
    {
      // Only the first 32-bit word of value is copied, which is the whole pointer under the 4-byte
      // address layout.
      if (_Ptr != null)
      {
        *(int*)_Ptr = *(int*)value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static tree_node* AllocateNodes(uint _Count, tree_node* unusedHint)
  {
    void* result = null;
    // A zero count returns null without allocating and without calling ThrowBadAlloc.
    if (_Count != 0u)
    {
      // 89478485 is the largest count whose size in 48-byte nodes fits in 32 bits (89478485 * 48 =
      // 4294967280), so the multiplication cannot wrap. A larger count skips new and takes the
      // failure path into ThrowBadAlloc.
      if (89478485u >= _Count)
      {
        result = @new(_Count * 48u);
      }
      // result stays null both when @new returns null and when the count is over the limit, so
      // both cases share the ThrowBadAlloc path.
      if (result == null)
      {
        ThrowBadAlloc();
        return null;
      }
    }
    return (tree_node*)result;
  }

  /// <summary>
  /// The element count is the byte span from the begin word at offset 0 to the end word at offset
  /// 4, divided by the 24-byte element size. For example, begin 1000 and end 1072 give 3.
  /// </summary>
  internal unsafe static uint Size(string_vector* vector)
  {
    return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) / 24);
  }

  /// <summary>
  /// 178956970 is the largest count whose size in 24-byte elements fits in 32 bits (178956970 * 24
  /// = 4294967280). Every AllocateElements overload uses the same limit.
  /// </summary>
  internal unsafe static uint MaxSize(string_vector* vector)
  {
    return 178956970u;
  }

  /// <summary>
  /// Grows the capacity (offset 8 minus offset 0, in elements) by half, then returns the larger of
  /// that and _Count. For example, capacity 10 gives 15, so _Count 12 returns 15 and _Count 20
  /// returns 20.
  /// </summary>
  internal unsafe static uint CalculateGrowth(string_vector* vector, uint _Count)
  {
    uint capacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) / 24);
    uint half = capacity >> 1;
    uint grown;
    // This is capacity + half > 178956970, rearranged so it cannot wrap. On overflow grown is 0,
    // so _Count alone is returned. For example, capacity 120000000 with half 60000000 takes this
    // branch because 118956970 < 120000000.
    if (178956970u - half < capacity)
    {
      grown = 0u;
    }
    else
    {
      grown = half + capacity;
    }
    uint newCapacity = grown;
    return (uint)((_Count > newCapacity) ? _Count : newCapacity);
  }

  /// <summary>
  /// The body is empty, so the elements in the range are left as they are.
  /// </summary>
  internal unsafe static void DestroyRange(string_vector* vector, @string* first, @string* last)
  {
  }

  /// <summary>
  /// Uses the same zero, limit and failure rules as AllocateNodes, with 24-byte elements. allocator
  /// is not read.
  /// </summary>
  internal unsafe static @string* AllocateElements(wrapped_string_allocator* allocator, uint _Count)
  {
    void* result = null;
    if (_Count != 0u)
    {
      if (178956970u >= _Count)
      {
        result = @new(_Count * 24u);
      }
      if (result == null)
      {
        ThrowBadAlloc();
        return null;
      }
    }
    return (@string*)result;
  }

  /// <summary>
  /// mp is handled as two words: the object address at offset 0 and the word at offset 4 that
  /// decides whether anything is released.
  /// </summary>
  internal unsafe static void ReleaseReference(mp* pointer)
  {
    // Only a non-zero second word is passed to ReleaseReference; neither word is cleared here.
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
  }

  /// <summary>
  /// Returns the first word as the object address; the second word is not looked at.
  /// </summary>
  internal unsafe static obbera.exp.mq* Get(mp* pointer)
  {
    return (obbera.exp.mq*)*(int*)pointer;
  }

  /// <summary>
  /// Set means a non-zero first word only. The word at offset 4 plays no part.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsSet(mp* pointer)
  {
    return *(int*)pointer != 0;
  }

  /// <summary>
  /// Follows the same two-word rule as the mp overload.
  /// </summary>
  internal unsafe static void ReleaseReference(mr* pointer)
  {
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
  }

  /// <summary>
  /// Uses the same layout as Get(mp*), returning the first word.
  /// </summary>
  internal unsafe static obbera.exp.ms* Get(mr* pointer)
  {
    return (obbera.exp.ms*)*(int*)pointer;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsSet(mr* pointer)
  {
    return *(int*)pointer != 0;
  }

  /// <summary>
  /// Nothing is converted, and both allocators are left untouched.
  /// </summary>
  internal unsafe static void ConvertAllocator(byte_vector_alloc* allocator, wrapped_byte_allocator* other)
  {
  }

  /// <summary>
  /// Uses the same arithmetic as Size, with the word at offset 8 in place of the end word.
  /// CalculateGrowth reads capacity the same way.
  /// </summary>
  internal unsafe static uint Capacity(string_vector* vector)
  {
    return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) / 24);
  }

  /// <summary>
  /// Identical to the wrapped_string_allocator overload, including the 178956970 limit.
  /// </summary>
  internal unsafe static @string* AllocateElements(string_allocator* allocator, uint _Count)
  {
    void* result = null;
    if (_Count != 0u)
    {
      if (178956970u >= _Count)
      {
        result = @new(_Count * 24u);
      }
      if (result == null)
      {
        ThrowBadAlloc();
        return null;
      }
    }
    return (@string*)result;
  }

  internal unsafe static uint MaxSize(wrapped_string_allocator* allocator)
  {
    return 178956970u;
  }

  internal unsafe static void ConvertAllocator(short_vector_alloc* allocator, wrapped_short_allocator* other)
  {
  }

  /// <summary>
  /// The mt, mu, mp and mr overloads share one two-word layout, so Get, ReleaseReference and Reset
  /// behave alike for all four.
  /// </summary>
  internal unsafe static obbera.exp.mq* Get(mt* pointer)
  {
    return (obbera.exp.mq*)*(int*)pointer;
  }

  internal unsafe static void ReleaseReference(mt* pointer)
  {
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
  }

  internal unsafe static obbera.exp.ms* Get(mu* pointer)
  {
    return (obbera.exp.ms*)*(int*)pointer;
  }

  internal unsafe static void ReleaseReference(mu* pointer)
  {
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
  }

  /// <summary>
  /// The tag is never read, so the false_type and true_type overloads perform the same three-word
  /// move.
  /// </summary>
  internal unsafe static void MoveAssign(byte_vector* target, byte_vector* _Right, false_type unusedTag)
  {
    // SwapAll sees both containers before any word moves. Afterwards _Right holds three zero words, so
    // only target refers to the storage.
    SwapAll((_Container_base0*)target, (_Container_base0*)_Right);
    *(int*)target = *(int*)_Right;
    *(int*)((byte*)target + 4) = *(int*)((byte*)_Right + 4);
    *(int*)((byte*)target + 8) = *(int*)((byte*)_Right + 8);
    *(int*)_Right = 0;
    *(int*)((byte*)_Right + 4) = 0;
    *(int*)((byte*)_Right + 8) = 0;
  }

  internal unsafe static uint MaxSize(string_allocator* _Al)
  {
    return 178956970u;
  }

  /// <summary>
  /// Follows the same steps as the byte_vector overload. The three words are copied as addresses,
  /// so element size does not matter here.
  /// </summary>
  internal unsafe static void MoveAssign(short_vector* target, short_vector* _Right, false_type unusedTag)
  {
    SwapAll((_Container_base0*)target, (_Container_base0*)_Right);
    *(int*)target = *(int*)_Right;
    *(int*)((byte*)target + 4) = *(int*)((byte*)_Right + 4);
    *(int*)((byte*)target + 8) = *(int*)((byte*)_Right + 8);
    *(int*)_Right = 0;
    *(int*)((byte*)_Right + 4) = 0;
    *(int*)((byte*)_Right + 8) = 0;
  }

  /// <summary>
  /// Identical to the false_type overload.
  /// </summary>
  internal unsafe static void MoveAssign(byte_vector* target, byte_vector* _Right, true_type unusedTag)
  {
    SwapAll((_Container_base0*)target, (_Container_base0*)_Right);
    *(int*)target = *(int*)_Right;
    *(int*)((byte*)target + 4) = *(int*)((byte*)_Right + 4);
    *(int*)((byte*)target + 8) = *(int*)((byte*)_Right + 8);
    *(int*)_Right = 0;
    *(int*)((byte*)_Right + 4) = 0;
    *(int*)((byte*)_Right + 8) = 0;
  }

  /// <summary>
  /// Only the begin word at offset 0 is copied into the one-word iterator. result is returned so
  /// the call can be chained.
  /// </summary>
  internal unsafe static byte_vector_const_iterator* Begin(byte_vector* vector, byte_vector_const_iterator* result)
  {
    *(int*)result = *(int*)vector;
    return result;
  }

  /// <summary>
  /// Copies the end word at offset 4, the address one past the last element.
  /// </summary>
  internal unsafe static byte_vector_const_iterator* End(byte_vector* vector, byte_vector_const_iterator* result)
  {
    *(int*)result = *(int*)((byte*)vector + 4);
    return result;
  }

  /// <summary>
  /// Nothing is written to result; it is returned as passed.
  /// </summary>
  internal unsafe static byte_allocator* GetAllocator(byte_vector* vector, byte_allocator* result)
  {
    return result;
  }

  internal unsafe static uint MaxSizeOfAllocator(string_allocator* allocator)
  {
    return 178956970u;
  }

  /// <summary>
  /// Identical to the false_type short_vector overload.
  /// </summary>
  internal unsafe static void MoveAssign(short_vector* target, short_vector* _Right, true_type unusedTag)
  {
    SwapAll((_Container_base0*)target, (_Container_base0*)_Right);
    *(int*)target = *(int*)_Right;
    *(int*)((byte*)target + 4) = *(int*)((byte*)_Right + 4);
    *(int*)((byte*)target + 8) = *(int*)((byte*)_Right + 8);
    *(int*)_Right = 0;
    *(int*)((byte*)_Right + 4) = 0;
    *(int*)((byte*)_Right + 8) = 0;
  }

  internal unsafe static short_vector_const_iterator* Begin(short_vector* vector, short_vector_const_iterator* result)
  {
    *(int*)result = *(int*)vector;
    return result;
  }

  internal unsafe static short_vector_const_iterator* End(short_vector* vector, short_vector_const_iterator* result)
  {
    *(int*)result = *(int*)((byte*)vector + 4);
    return result;
  }

  internal unsafe static short_allocator* GetAllocator(short_vector* vector, short_allocator* result)
  {
    return result;
  }

  /// <summary>
  /// source is not read, and target is returned unchanged.
  /// </summary>
  [SpecialName]
  internal unsafe static short_allocator* AssignAllocator(short_allocator* target, short_allocator* source)
  {
    return target;
  }

  /// <summary>
  /// Stores only the element address; _Pvector is not read.
  /// </summary>
  internal unsafe static byte_vector_const_iterator* InitializeIterator(byte_vector_const_iterator* iterator, byte* _Parg, _Container_base0* _Pvector)
  {
    *(int*)iterator = (int)_Parg;
    return iterator;
  }

  internal unsafe static short_vector_const_iterator* InitializeIterator(short_vector_const_iterator* iterator, short* _Parg, _Container_base0* _Pvector)
  {
    *(int*)iterator = (int)_Parg;
    return iterator;
  }

  internal unsafe static short_vector_iterator* InitializeIterator(short_vector_iterator* iterator, short* _Parg, _Container_base0* _Pvector)
  {
    *(int*)iterator = (int)_Parg;
    return iterator;
  }

  /// <summary>
  /// second starts right after the bytes first wrote, and the total is both counts. For example, if
  /// SerializeFirst writes 9 bytes, second begins at pBuffer + 9, and writing 7 more returns 16.
  /// </summary>
  internal unsafe static uint SerializePair(Endian endian, sbyte* pBuffer, @string* first, @string* second)
  {
    uint written = SerializeFirst(endian, pBuffer, first);
    return SerializeSecond(endian, pBuffer + (int)written, second) + written;
  }

  /// <summary>
  /// Adds the word at offset 16 of each string plus 4 bytes per string, so the result equals
  /// ElementSize(first) + ElementSize(second). For example, words 5 and 3 give 16.
  /// </summary>
  internal unsafe static uint PairSize(@string* first, @string* second)
  {
    return (uint)(*(int*)((byte*)second + 16) + *(int*)((byte*)first + 16) + 8);
  }

  internal unsafe static variant_shared_ptr* InitializeShared(variant_shared_ptr* pointer, StorageVariant* _Px)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    // Both words are zeroed just above, so Reset starts from the empty state rather than whatever
    // the memory held before.
    Reset(pointer, _Px);
    return pointer;
  }

  /// <summary>
  /// This and the other Forward and Move overloads return their argument unchanged; nothing is
  /// copied or moved.
  /// </summary>
  internal unsafe static @string* Forward(@string* _Arg)
  {
    return _Arg;
  }

  internal unsafe static variant_shared_ptr* Forward(variant_shared_ptr* _Arg)
  {
    return _Arg;
  }

  internal unsafe static string_variant_pair* Forward(string_variant_pair* _Arg)
  {
    return _Arg;
  }

  internal unsafe static variant_shared_ptr* Move(variant_shared_ptr* _Arg)
  {
    return _Arg;
  }

  internal unsafe static uint Serialize(StorageVariant* value, Endian endian, sbyte* pBuffer)
  {
    // The part handed to SerializeStorage starts 4 bytes into value; GetValuePointer uses the same offset.
    return SerializeStorage((DataStorage*)((byte*)value + 4), endian, pBuffer);
  }

  /// <summary>
  /// Measures the same part that Serialize writes, starting 4 bytes into value, so the size and the
  /// written bytes agree.
  /// </summary>
  internal unsafe static uint SerializedSize(StorageVariant* value)
  {
    return StorageSize((DataStorage*)((byte*)value + 4));
  }

  internal unsafe static void* GetValuePointer(StorageVariant* value)
  {
    return (byte*)value + 4;
  }

  /// <summary>
  /// initialValue is narrowed to float before it is stored, so a value such as 0.1 keeps only float
  /// precision. MarkValid runs after the store.
  /// </summary>
  internal unsafe static MarkedFloat* InitializeMarkedFloat(MarkedFloat* value, double initialValue)
  {
    *(float*)value = (float)initialValue;
    MarkValid(value);
    return value;
  }

  internal unsafe static byte* Unchecked(byte* _Src)
  {
    return _Src;
  }

  /// <summary>
  /// memmove allows overlapping ranges. The result is one past the last byte written: copying
  /// 100..110 to 200 returns 210, and an empty range returns _Dest. _Al is not read.
  /// </summary>
  internal unsafe static byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, wrapped_byte_allocator* _Al)
  {
    uint length = (uint)(_Last - _First);
    return (byte*)memmove(_Dest, _First, length) + (int)length;
  }

  /// <summary>
  /// Writes the address as a 32-bit word and returns _Dest for chaining.
  /// </summary>
  internal unsafe static byte** StorePointer(byte** _Dest, byte* _Src)
  {
    *(int*)_Dest = (int)_Src;
    return _Dest;
  }

  /// <summary>
  /// Uses the same guard as ConstructNodePointer, for a single byte.
  /// </summary>
  internal unsafe static void ConstructByte(byte_allocator* allocator, byte* _Ptr, byte* value)
  {
    byte* ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *_Ptr = *value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  /// <summary>
  /// Adds the distance in 24-byte elements to *_Off; two strings 72 bytes apart add 3.
  /// </summary>
  internal unsafe static void AddDistance(@string* _First, @string* _Last, uint* _Off)
  {
    *(int*)_Off = (int)(*(int*)_Off + ((byte*)_Last - (byte*)_First) / 24);
  }

  /// <summary>
  /// The result is where the element that began at _First ends up: _First plus the length of [_Mid,
  /// _Last). For example, five elements with _Mid at index 2 return _First + 3.
  /// </summary>
  internal unsafe static @string* Rotate(@string* _First, @string* _Mid, @string* _Last)
  {
    // When either part is empty no element moves, and the return still holds: _First == _Mid
    // returns _Last, and _Mid == _Last returns _First.
    if (_First != _Mid && _Mid != _Last)
    {
      RotateRange(_First, _Mid, _Last, null, null);
    }
    return (@string*)((byte*)_First + ((byte*)_Last - (byte*)_Mid) / 24 * 24);
  }

  /// <summary>
  /// Uses the same guard as ConstructNodePointer, for a single short.
  /// </summary>
  internal unsafe static void ConstructShort(short_allocator* allocator, short* _Ptr, short* value)
  {
    short* ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *_Ptr = *value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  /// <summary>
  /// *_Val is read on every pass, and the result is one past the last slot written. A zero count
  /// writes nothing and returns _Dest; _Count 3 writes three floats and returns _Dest + 3.
  /// </summary>
  internal unsafe static float* FillFloats(float* _Dest, uint _Count, float* _Val)
  {
    if (0u < _Count)
    {
      do
      {
        *_Dest = *_Val;
        _Count--;
        _Dest++;
      } while (_Count > 0);
    }
    return _Dest;
  }

  /// <summary>
  /// Uses the same guard as ConstructNodePointer. The matching DestroyCharPointer has an empty
  /// body.
  /// </summary>
  internal unsafe static void ConstructCharPointer(char_allocator* allocator, sbyte** _Ptr, sbyte** value)
  {
    sbyte** ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *(int*)_Ptr = *(int*)value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static void DestroyCharPointer(char_allocator* allocator, sbyte** _Ptr)
  {
  }

  /// <summary>
  /// Uses the same guard for a wide-character pointer. DestroyWideCharPointer is empty as well.
  /// </summary>
  internal unsafe static void ConstructWideCharPointer(wchar_allocator* allocator, char** _Ptr, char** value)
  {
    char** ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *(int*)_Ptr = *(int*)value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static void DestroyWideCharPointer(wchar_allocator* allocator, char** _Ptr)
  {
  }

  /// <summary>
  /// Does the same as CopyBytes: the source bytes are left as they were.
  /// </summary>
  internal unsafe static byte* MoveBytes(byte* _First, byte* _Last, byte* _Dest, wrapped_byte_allocator* _Al)
  {
    uint length = (uint)(_Last - _First);
    return (byte*)memmove(_Dest, _First, length) + (int)length;
  }

  /// <summary>
  /// Every string teardown routine here calls Tidy with these same arguments, including
  /// DestroyAndFree.
  /// </summary>
  internal unsafe static void DestroyElement(wrapped_string_allocator* allocator, @string* _Ptr)
  {
    Tidy(_Ptr, true, 0u);
  }

  internal unsafe static short* Unchecked(short* _Src)
  {
    return _Src;
  }

  /// <summary>
  /// The byte length is the element count times 2. The result points past the copied elements, so 3
  /// shorts move 6 bytes and return _Dest + 3.
  /// </summary>
  internal unsafe static short* CopyShorts(short* _First, short* _Last, short* _Dest, wrapped_short_allocator* _Al)
  {
    uint length = (uint)((_Last - _First) * 2);
    return (short*)((byte*)memmove(_Dest, _First, length) + (int)length);
  }

  internal unsafe static short** StorePointer(short** _Dest, short* _Src)
  {
    *(int*)_Dest = (int)_Src;
    return _Dest;
  }

  internal unsafe static DataStorage* Forward(DataStorage* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Destroys the value in place without freeing its storage.
  /// </summary>
  internal unsafe static void DestroyNodeValue(tree_node_allocator* _Al, map_value* _Ptr)
  {
    Destroy(_Ptr);
  }

  /// <summary>
  /// The body is empty; a stored node pointer needs no teardown here.
  /// </summary>
  internal unsafe static void DestroyNodePointer(tree_node_allocator* _Al, tree_node** _Ptr)
  {
  }

  internal unsafe static sbyte* Forward(sbyte* _Arg)
  {
    return _Arg;
  }

  internal unsafe static tree_node** Forward(tree_node** _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Same as the wrapped_tree_node_allocator overload.
  /// </summary>
  internal unsafe static void ConstructNodePointer(tree_node_allocator* _Al, tree_node** _Ptr, tree_node** value)
  {
    tree_node** ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *(int*)_Ptr = *(int*)value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static byte_vector* Move(byte_vector* _Arg)
  {
    return _Arg;
  }

  internal unsafe static short_vector* Move(short_vector* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Follows the same zero, limit and failure rules; the hint is not read.
  /// </summary>
  internal unsafe static @string* AllocateElements(uint _Count, @string* unusedHint)
  {
    void* result = null;
    if (_Count != 0u)
    {
      if (178956970u >= _Count)
      {
        result = @new(_Count * 24u);
      }
      if (result == null)
      {
        ThrowBadAlloc();
        return null;
      }
    }
    return (@string*)result;
  }

  /// <summary>
  /// Returns true for any pair without reading either allocator.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool AllocatorsEqual(byte_allocator* left, byte_allocator* right)
  {
    return true;
  }

  internal unsafe static void AssignRange(byte_vector* vector, byte_iterator _First, byte_iterator _Last)
  {
    // The random-access tag is passed to AssignRange through its forward_iterator_tag base.
    AssignRange(vector, _First, _Last, new random_access_iterator_tag());
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool AllocatorsEqual(short_allocator* left, short_allocator* right)
  {
    return true;
  }

  internal unsafe static void AssignRange(short_vector* vector, short_iterator _First, short_iterator _Last)
  {
    AssignRange(vector, _First, _Last, new random_access_iterator_tag());
  }

  /// <summary>
  /// Two zero words are the empty state: no address, and nothing for ReleaseReference or Reset to
  /// release.
  /// </summary>
  internal unsafe static variant_shared_ptr* InitializeEmpty(variant_shared_ptr* pointer)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    return pointer;
  }

  /// <summary>
  /// Reinterprets both objects as variant_ptr_base, whose overload zeroes pointer and swaps it with
  /// _Right.
  /// </summary>
  internal unsafe static variant_shared_ptr* MoveConstruct(variant_shared_ptr* pointer, variant_shared_ptr* _Right)
  {
    MoveConstruct((variant_ptr_base*)pointer, (variant_ptr_base*)_Right);
    return pointer;
  }

  internal unsafe static void FreeNode(tree* allocator, tree_node* _Newnode)
  {
    // The value at offset 16 lives inside the node, so Destroy runs before the node's storage is
    // deleted.
    Destroy((map_value*)((byte*)_Newnode + 16));
    delete(_Newnode);
  }

  /// <summary>
  /// Unlike the tree overload, no Destroy runs on the value at offset 16; only the node's storage
  /// is deleted.
  /// </summary>
  internal unsafe static void FreeNode(tree_buy* allocator, tree_node* _Pnode)
  {
    delete(_Pnode);
  }

  /// <summary>
  /// Steps through the unchecked-iterator view of the same memory and returns value so the call can
  /// be chained.
  /// </summary>
  internal unsafe static tree_iterator* Decrement(tree_iterator* value)
  {
    Decrement((tree_unchecked_iterator*)value);
    return value;
  }

  /// <summary>
  /// Reads the stored word back as a byte address.
  /// </summary>
  internal unsafe static byte* Current(byte_vector_iterator* iterator)
  {
    return (byte*)*(int*)iterator;
  }

  /// <summary>
  /// The target is zeroed first, so the swap leaves _Right holding two zero words. The pair moves
  /// rather than being shared, and ReleaseReference is never called.
  /// </summary>
  internal unsafe static variant_ptr_base* MoveConstruct(variant_ptr_base* pointer, variant_ptr_base* _Right)
  {
    *(int*)pointer = 0;
    int* refCount = (int*)((byte*)pointer + 4);
    *refCount = 0;
    // When pointer and _Right are the same object the swap is skipped, and the object ends with
    // two zero words.
    if (pointer != _Right)
    {
      int oldRefCount = *refCount;
      *refCount = *(int*)((byte*)_Right + 4);
      *(int*)((byte*)_Right + 4) = oldRefCount;
      int oldPointer = *(int*)pointer;
      *(int*)pointer = *(int*)_Right;
      *(int*)_Right = oldPointer;
    }
    return pointer;
  }

  internal unsafe static tree_const_iterator* Decrement(tree_const_iterator* value)
  {
    Decrement((tree_unchecked_iterator*)value);
    return value;
  }

  /// <summary>
  /// Like the const Begin, it copies the word at offset 0 into the iterator.
  /// </summary>
  internal unsafe static short_vector_iterator* Begin(short_vector* vector, short_vector_iterator* result)
  {
    *(int*)result = *(int*)vector;
    return result;
  }

  internal unsafe static short_vector_iterator* End(short_vector* vector, short_vector_iterator* result)
  {
    *(int*)result = *(int*)((byte*)vector + 4);
    return result;
  }

  internal unsafe static wrapped_short_allocator* SelectAllocatorForCopy(wrapped_short_allocator* allocator, wrapped_short_allocator* result)
  {
    return result;
  }

  /// <summary>
  /// Exchanges both words so each address stays paired with its reference word. No count changes,
  /// and a self-swap is skipped.
  /// </summary>
  internal unsafe static void Swap(variant_ptr_base* pointer, variant_ptr_base* _Right)
  {
    if (pointer != _Right)
    {
      int oldRefCount = *(int*)((byte*)pointer + 4);
      *(int*)((byte*)pointer + 4) = *(int*)((byte*)_Right + 4);
      *(int*)((byte*)_Right + 4) = oldRefCount;
      int oldPointer = *(int*)pointer;
      *(int*)pointer = *(int*)_Right;
      *(int*)_Right = oldPointer;
    }
  }

  internal unsafe static wrapped_short_allocator* CopyAllocator(wrapped_short_allocator* allocator, short_allocator* _Right)
  {
    return allocator;
  }

  internal unsafe static short_allocator* CopyAllocator(short_allocator* allocator, short_allocator* _Al)
  {
    return allocator;
  }

  internal unsafe static short_allocator* SelectAllocatorForCopy(short_allocator* allocator, short_allocator* result)
  {
    return result;
  }

  /// <summary>
  /// Reverses the eight bytes in place from both ends: 0 with 7, 1 with 6, 2 with 5, 3 with 4.
  /// first and last then meet at 4 and the loop stops.
  /// </summary>
  internal unsafe static void SwapEightBytes(sbyte* value)
  {
    sbyte* last = value + 8;
    sbyte* first = value;
    if (value != last)
    {
      do
      {
        last--;
        if (first == last)
        {
          break;
        }
        sbyte temp = *first;
        *first = *last;
        *last = temp;
        first++;
      }
      while (first != last);
    }
  }

  /// <summary>
  /// Returns the word at offset 16 plus 4 bytes; PairSize adds two of these. ItemSize computes the
  /// same value.
  /// </summary>
  internal unsafe static uint ElementSize(@string* t)
  {
    return (uint)(*(int*)((byte*)t + 16) + 4);
  }

  internal unsafe static uint ItemSize(@string* t)
  {
    return (uint)(*(int*)((byte*)t + 16) + 4);
  }

  internal unsafe static void ConstructNodeValue(wrapped_tree_node_allocator* allocator, map_value* _Ptr, string_variant_pair* value)
  {
    map_value* ptr = _Ptr;
    // Same guard, with Initialize doing the construction; a throw from Initialize reaches delete.
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        Initialize(_Ptr, value);
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static map_value* Forward(map_value* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Only reorders the arguments for SerializeStorage. No offset is added, unlike the
  /// StorageVariant overload.
  /// </summary>
  internal unsafe static uint Serialize(Endian endian, sbyte* pBuffer, DataStorage* t)
  {
    return SerializeStorage(t, endian, pBuffer);
  }

  internal unsafe static uint SerializedSize(DataStorage* t)
  {
    return StorageSize(t);
  }

  /// <summary>
  /// Both words are zeroed so the result starts empty before DynamicCast fills it. mp is passed as
  /// mt, so the two must share the two-word layout; the mr overload does the same with mu.
  /// </summary>
  internal unsafe static mp* InitializeDynamicCast(mp* pointer, variant_shared_ptr* _Other, _Dynamic_tag* _Tag)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    DynamicCast((mt*)pointer, (variant_ptr_base*)_Other, _Tag);
    return pointer;
  }

  internal unsafe static mr* InitializeDynamicCast(mr* pointer, variant_shared_ptr* _Other, _Dynamic_tag* _Tag)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    DynamicCast((mu*)pointer, (variant_ptr_base*)_Other, _Tag);
    return pointer;
  }

  /// <summary>
  /// Returns the scalar tag without reading either pointer.
  /// </summary>
  internal unsafe static _Scalar_ptr_iterator_tag PointerCategory(byte* first, byte* last)
  {
    return new _Scalar_ptr_iterator_tag();
  }

  /// <summary>
  /// The tag only selects this overload; the copy is the same memmove.
  /// </summary>
  internal unsafe static byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, wrapped_byte_allocator* _Al, _Scalar_ptr_iterator_tag category)
  {
    uint length = (uint)(_Last - _First);
    return (byte*)memmove(_Dest, _First, length) + (int)length;
  }

  internal unsafe static void AddDistance(@string* _First, @string* _Last, uint* _Off, random_access_iterator_tag category)
  {
    *(int*)_Off = (int)(*(int*)_Off + ((byte*)_Last - (byte*)_First) / 24);
  }

  /// <summary>
  /// Passes a _Nonscalar_ptr_iterator_tag and a null value tag, so 24-byte strings go to the tagged
  /// overload rather than through memmove like the byte and short copies.
  /// </summary>
  internal unsafe static @string* UninitializedMove(@string* _First, @string* _Last, @string* _Dest, wrapped_string_allocator* _Al)
  {
    return UninitializedMove(_First, _Last, _Dest, _Al, null, new _Nonscalar_ptr_iterator_tag());
  }

  internal unsafe static @string* UninitializedCopy(@string* _First, @string* _Last, @string* _Dest, wrapped_string_allocator* _Al)
  {
    return UninitializedCopy(_First, _Last, _Dest, _Al, new _Nonscalar_ptr_iterator_tag());
  }

  internal unsafe static @string* Unchecked(@string* _Src)
  {
    return _Src;
  }

  /// <summary>
  /// result is returned as passed; iterator is not read.
  /// </summary>
  internal unsafe static random_access_iterator_tag* IteratorCategory(random_access_iterator_tag* result, @string** iterator)
  {
    return result;
  }

  /// <summary>
  /// Unlike the untagged Rotate, this calls RotateRange even when a part is empty. RotateRange then
  /// moves nothing, because gcd equals the count or is 0.
  /// </summary>
  internal unsafe static void Rotate(@string* _First, @string* _Mid, @string* _Last, random_access_iterator_tag category)
  {
    RotateRange(_First, _Mid, _Last, null, null);
  }

  /// <summary>
  /// Returns the distance in whole 24-byte elements.
  /// </summary>
  internal unsafe static int Distance(@string* _First, @string* _Last)
  {
    return (int)(((byte*)_Last - (byte*)_First) / 24);
  }

  /// <summary>
  /// _Off counts elements and may be negative: -2 moves the stored address back 48 bytes.
  /// </summary>
  internal unsafe static void Advance(@string** _Where, int _Off)
  {
    *(int*)_Where = *(int*)_Where + _Off * 24;
  }

  /// <summary>
  /// Always returns null; only the parameter type matters, for choosing an overload.
  /// </summary>
  internal unsafe static byte* ValueTypeTag(byte* iterator)
  {
    return null;
  }

  internal unsafe static byte* CopyBytes(byte* _First, byte* _Last, byte* _Dest, wrapped_byte_allocator* _Al, byte* valueTag, _Scalar_ptr_iterator_tag category)
  {
    uint length = (uint)(_Last - _First);
    return (byte*)memmove(_Dest, _First, length) + (int)length;
  }

  internal unsafe static void DestroyElement(string_allocator* _Al, @string* _Ptr)
  {
    Tidy(_Ptr, true, 0u);
  }

  internal unsafe static short* ValueTypeTag(short* iterator)
  {
    return null;
  }

  internal unsafe static short* CopyShorts(short* _First, short* _Last, short* _Dest, wrapped_short_allocator* _Al, short* valueTag, _Scalar_ptr_iterator_tag category)
  {
    uint length = (uint)((_Last - _First) * 2);
    return (short*)((byte*)memmove(_Dest, _First, length) + (int)length);
  }

  /// <summary>
  /// Destroys in place, like DestroyNodeValue, without deleting.
  /// </summary>
  internal unsafe static void DestroyNodeValueAt(tree_node_allocator* allocator, map_value* _Ptr)
  {
    Destroy(_Ptr);
  }

  internal unsafe static void DestroyNodePointerAt(tree_node_allocator* allocator, tree_node** _Ptr)
  {
  }

  /// <summary>
  /// Uses the same guard as ConstructNodePointer.
  /// </summary>
  internal unsafe static void ConstructNodePointerAt(tree_node_allocator* allocator, tree_node** _Ptr, tree_node** value)
  {
    tree_node** ptr = _Ptr;
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        *(int*)_Ptr = *(int*)value;
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  internal unsafe static random_access_iterator_tag* IteratorCategory(random_access_iterator_tag* result, byte_iterator* iterator)
  {
    return result;
  }

  internal unsafe static random_access_iterator_tag* IteratorCategory(random_access_iterator_tag* result, short_iterator* iterator)
  {
    return result;
  }

  internal unsafe static variant_shared_ptr* ForwardPointer(variant_shared_ptr* _Arg)
  {
    return _Arg;
  }

  internal unsafe static variant_ptr_base* Forward(variant_ptr_base* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Bit 0 of flags decides whether the storage is also deleted. Destroy runs either way, and the same
  /// address is returned.
  /// </summary>
  internal unsafe static void* DestroyAndFree(map_value* node, uint flags)
  {
    Destroy(node);
    if ((flags & 1u) != 0u)
    {
      delete(node);
    }
    return node;
  }

  /// <summary>
  /// Matches the node limit in AllocateNodes: 89478485 nodes of 48 bytes.
  /// </summary>
  internal unsafe static uint MaxSize(tree* allocator)
  {
    return 89478485u;
  }

  internal unsafe static mt* InitializeEmpty(mt* pointer)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    return pointer;
  }

  internal unsafe static mu* InitializeEmpty(mu* pointer)
  {
    *(int*)pointer = 0;
    *(int*)((byte*)pointer + 4) = 0;
    return pointer;
  }

  internal unsafe static uint MaxSize(wrapped_tree_node_allocator* allocator)
  {
    return 89478485u;
  }

  internal unsafe static uint MaxSize(tree_node_allocator* _Al)
  {
    return 89478485u;
  }

  internal unsafe static uint MaxSizeOfAllocator(tree_node_allocator* allocator)
  {
    return 89478485u;
  }

  /// <summary>
  /// Returns the same address viewed as tree_const_iterator, with no adjustment.
  /// </summary>
  internal unsafe static tree_const_iterator* ToBase(VariantMapIterator* value)
  {
    return (tree_const_iterator*)value;
  }

  /// <summary>
  /// Compares only the first word of each iterator.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool AreEqual(VariantMapIterator* value, VariantMapIterator* other)
  {
    return *(int*)value == *(int*)other;
  }

  /// <summary>
  /// Runs the same loop as SwapEightBytes over any range. With an odd length the break leaves the
  /// middle byte alone: for three bytes, 0 and 2 swap, then last steps down to 1, meets first, and
  /// the loop ends.
  /// </summary>
  internal unsafe static void ReverseRange(sbyte* _First, sbyte* _Last)
  {
    sbyte* first;
    sbyte* last = _Last;
    first = _First;
    if (_First != _Last)
    {
      do
      {
        last--;
        if (first == last)
        {
          break;
        }
        sbyte temp = *first;
        *first = *last;
        *last = temp;
        first++;
      } while (first != last);
    }
  }

  /// <summary>
  /// The second word is written before the first, and neither _Px nor _Rx is checked for null.
  /// </summary>
  internal unsafe static void Reset(variant_shared_ptr* pointer, StorageVariant* _Px, _Ref_count_base* _Rx)
  {
    // The old second word goes to ReleaseReference before both words are overwritten, because storing first
    // would lose it. A zero second word marks an empty pointer and is skipped.
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
    *(int*)((byte*)pointer + 4) = (int)_Rx;
    *(int*)pointer = (int)_Px;
  }

  internal unsafe static void ConstructNodeValue(tree_node_allocator* _Al, map_value* _Ptr, string_variant_pair* value)
  {
    map_value* ptr = _Ptr;
    // Same guard, with Initialize doing the construction.
    bool flag = false;
    try
    {
      if (_Ptr != null)
      {
        Initialize(_Ptr, value);
      }
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        delete(ptr, _Ptr);
      }
    }
  }

  /// <summary>
  /// value is not read; _Node is returned unchanged.
  /// </summary>
  internal unsafe static tree_node* AttachValue(tree* allocator, tree_node* _Node, map_value* value)
  {
    return _Node;
  }

  internal unsafe static tree_iterator* Forward(tree_iterator* _Arg)
  {
    return _Arg;
  }

  internal unsafe static tree_iterator* Move(tree_iterator* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Makes the same call as UninitializedMove.
  /// </summary>
  internal unsafe static @string* UninitializedMoveRange(@string* _First, @string* _Last, @string* _Dest, wrapped_string_allocator* _Al)
  {
    return UninitializedMove(_First, _Last, _Dest, _Al, null, new _Nonscalar_ptr_iterator_tag());
  }

  internal unsafe static @string** StorePointer(@string** _Dest, @string* _Src)
  {
    *(int*)_Dest = (int)_Src;
    return _Dest;
  }

  internal unsafe static @string* UncheckedSource(@string* _Src)
  {
    return _Src;
  }

  internal unsafe static @string* UninitializedCopyRange(@string* _First, @string* _Last, @string* _Dest, wrapped_string_allocator* _Al)
  {
    return UninitializedCopy(_First, _Last, _Dest, _Al, new _Nonscalar_ptr_iterator_tag());
  }

  internal unsafe static int* DistanceTypeTag(@string* iterator)
  {
    return null;
  }

  internal unsafe static @string* ValueTypeTag(@string* iterator)
  {
    return null;
  }

  /// <summary>
  /// Rotates the range left by the element count of [_First, _Mid), using gcd(count, shift) cycles
  /// of pairwise swaps. Neither tag parameter is read.
  /// </summary>
  internal unsafe static void RotateRange(@string* _First, @string* _Mid, @string* _Last, int* distanceTag, @string* valueTag)
  {
    int shift = (int)(((byte*)_Mid - (byte*)_First) / 24);
    int count = (int)(((byte*)_Last - (byte*)_First) / 24);
    int gcd = count;
    int divisor = shift;
    // This is Euclid's algorithm on count and shift; gcd ends as count when shift is 0.
    if (shift != 0)
    {
      do
      {
        int remainder = gcd % divisor;
        gcd = divisor;
        divisor = remainder;
      } while (divisor != 0);
    }
    // A gcd equal to count (shift 0 or shift equal to count) or equal to 0 (empty range) means
    // nothing moves.
    if (gcd < count && 0 < gcd)
    {
      uint shiftBytes = (uint)(shift * 24);
      // Cycles start at indices gcd down to 1. These cover every remainder modulo gcd, so each
      // element lies on exactly one cycle.
      @string* hole = (@string*)((byte*)_First + gcd * 24);
      do
      {
        @string* current = hole;
        @string* next;
        if ((byte*)hole + (int)shiftBytes != (byte*)_Last)
        {
          next = (@string*)((byte*)hole + (int)shiftBytes);
        }
        else
        {
          next = _First;
        }
        do
        {
          // Swap works on each neighbouring pair along the cycle; the cycle closes when next comes
          // back to hole.
          Swap(current, next);
          current = next;
          int remaining = (int)(((byte*)_Last - (byte*)next) / 24);
          // Steps shift elements forward, wrapping past _Last back to _First. For five elements
          // a..e with shift 2 and gcd 1, hole is 1 and the swaps are 1-3, 3-0, 0-2, 2-4; next then
          // returns to 1, leaving c d e a b.
          @string* following = ((shift < remaining) ? ((@string*)((byte*)next + (int)shiftBytes)) : ((@string*)((byte*)_First + (shift - remaining) * 24)));
          next = following;
        } while (next != hole);
        gcd--;
        hole = (@string*)((byte*)hole - 24);
      } while (gcd > 0);
    }
  }

  /// <summary>
  /// Same as the uint overload, with a signed offset.
  /// </summary>
  internal unsafe static void AddDistance(@string* _First, @string* _Last, int* _Off, random_access_iterator_tag category)
  {
    *_Off = (int)(*_Off + ((byte*)_Last - (byte*)_First) / 24);
  }

  /// <summary>
  /// Same as the untagged Advance; the tag is not read.
  /// </summary>
  internal unsafe static void Advance(@string** _Where, int _Off, random_access_iterator_tag category)
  {
    *(int*)_Where = *(int*)_Where + _Off * 24;
  }

  internal unsafe static void DestroyElementAt(string_allocator* allocator, @string* _Ptr)
  {
    Tidy(_Ptr, true, 0u);
  }

  /// <summary>
  /// Same flag rule as for nodes: bit 0 adds the delete after Tidy.
  /// </summary>
  internal unsafe static void* DestroyAndFree(@string* element, uint flags)
  {
    Tidy(element, true, 0u);
    if ((flags & 1u) != 0u)
    {
      delete(element);
    }
    return element;
  }

  /// <summary>
  /// Reads the stored word back as a byte address.
  /// </summary>
  internal unsafe static byte* Dereference(byte_vector_iterator* iterator)
  {
    return (byte*)*(int*)iterator;
  }

  /// <summary>
  /// Adds 1 to the stored address, one byte element.
  /// </summary>
  internal unsafe static byte_vector_iterator* Increment(byte_vector_iterator* iterator)
  {
    *(int*)iterator = *(int*)iterator + 1;
    return iterator;
  }

  internal unsafe static void Reset(mt* pointer)
  {
    // After ReleaseReference both words are zeroed, giving the same empty state that InitializeEmpty produces.
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
    *(int*)((byte*)pointer + 4) = 0;
    *(int*)pointer = 0;
  }

  /// <summary>
  /// Follows the same steps as Reset(mt*), ending in the empty state.
  /// </summary>
  internal unsafe static void Reset(mu* pointer)
  {
    uint refCount = (uint)(*(int*)((byte*)pointer + 4));
    if (refCount != 0u)
    {
      ReleaseReference(refCount);
    }
    *(int*)((byte*)pointer + 4) = 0;
    *(int*)pointer = 0;
  }

  internal unsafe static short* Dereference(short_vector_iterator* iterator)
  {
    return (short*)*(int*)iterator;
  }

  /// <summary>
  /// Adds 2 because the stored word is a raw byte address and each short takes 2 bytes.
  /// </summary>
  internal unsafe static short_vector_iterator* Increment(short_vector_iterator* iterator)
  {
    *(int*)iterator = *(int*)iterator + 2;
    return iterator;
  }
}
