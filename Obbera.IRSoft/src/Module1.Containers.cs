internal partial class Module1
{
	/// <summary>
	/// Appends all of _Right to self by delegating to Append with start offset 0 and uint.MaxValue
	/// as the count, the widest count a uint can hold. It returns whatever Append returns.
	/// </summary>
	internal unsafe static std.@string* AppendAssign(std.@string* self, std.@string* _Right)
	{
		return Append(self, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Measures a zero-terminated byte string and passes the pointer and length to the
	/// three-argument Assign, so the terminator itself is never counted.
	/// </summary>
	internal unsafe static std.@string* Assign(std.@string* self, sbyte* _Ptr)
	{
		uint length;
		// An empty string, whose first byte is zero, skips the scan and assigns length 0.
		if (*_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			sbyte* end = _Ptr;
			// The scan starts one past the first byte, which is already known to be non-zero. For
			// "abc", end stops on the terminator at index 3, giving length 3.
			do
			{
				end += 1;
			}
			while (*end != 0);
			length = (uint)(end - _Ptr);
		}
		return Assign(self, _Ptr, length);
	}

	/// <summary>
	/// Produces an iterator that holds only the address of the first character. The address is
	/// written into the caller's result slot, which is also returned.
	/// </summary>
	internal unsafe static std.string_iterator* Begin(std.@string* self, std.string_iterator* result)
	{
		// The string keeps its text inline in its own first 16 bytes while the capacity word at
		// offset 20 is below 16. From 16 up, the first word holds a pointer to a separate buffer
		// instead.
		uint capacity = *(uint*)((byte*)self + 20);
		sbyte* text = (capacity < 16u) ? (sbyte*)self : (sbyte*)(*(int*)self);
		*(int*)result = (int)text;
		return result;
	}

	/// <summary>
	/// End is the text start plus the size word at offset 16. A five-character inline string at
	/// address self yields self+5, one past the last character.
	/// </summary>
	internal unsafe static std.string_iterator* End(std.@string* self, std.string_iterator* result)
	{
		uint capacity = *(uint*)((byte*)self + 20);
		sbyte* text = (capacity < 16u) ? (sbyte*)self : (sbyte*)(*(int*)self);
		*(int*)result = (int)(text + *(int*)((byte*)self + 16));
		return result;
	}

	/// <summary>
	/// The size word at offset 16 counts characters and does not include the terminator.
	/// </summary>
	internal unsafe static uint Length(std.@string* self)
	{
		return *(uint*)((byte*)self + 16);
	}

	internal unsafe static std.char_allocator* Initialize(std.char_allocator* self)
	{
		return self;
	}

	/// <summary>
	/// Releases the block with delete. The count is accepted but not used for the release.
	/// </summary>
	internal unsafe static void Deallocate(std.char_allocator* self, sbyte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Requests exactly _Count bytes, one byte per character.
	/// </summary>
	internal unsafe static sbyte* Allocate(std.char_allocator* self, uint _Count)
	{
		bool failed = false;
		sbyte* block = null;
		// A zero count returns null without allocating. If new returns null, control goes to ThrowBadAlloc.
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > uint.MaxValue)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count);
			failed = (ptr == null);
			block = (sbyte*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	/// <summary>
	/// Zeroes the size word at 16 and the capacity word at 20. A capacity of 0 is below 16, so
	/// afterwards the object reads as an empty inline string.
	/// </summary>
	internal unsafe static std.string_alloc* Initialize(std.string_alloc* self, std.char_allocator* _Al)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		return self;
	}

	internal unsafe static void FreeProxy(std.string_alloc* self, std.wrapped_char_allocator* _Al)
	{
	}

	internal unsafe static std.wrapped_char_allocator* GetAllocator(std.string_alloc* self, std.wrapped_char_allocator* result)
	{
		return result;
	}

	internal unsafe static std.wrapped_char_allocator* SelectAllocatorForCopy(std.wrapped_char_allocator* self, std.wrapped_char_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Moves the contents of one wide string into another. Wide strings keep up to 8 two-byte units
	/// inline, so the inline test here is capacity below 8 rather than 16.
	/// </summary>
	internal unsafe static void AssignRvalue(std.wstring* self, std.wstring* _Right)
	{
		if (*(uint*)((byte*)_Right + 20) < 8u)
		{
			// Inline contents are copied whole, terminator included. A size of 3 gives count 4,
			// and memmove copies 8 bytes because each unit is two bytes.
			uint count = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (count != 0u)
			{
				memmove(self, _Right, count << 1);
			}
		}
		else
		{
			// A heap buffer is not copied. Its pointer is placed in self's first word, so self
			// takes over the block.
			int text = *(int*)_Right;
			void* ptr = (void*)self;
			bool flag = false;
			try
			{
				if (self == null)
				{
					flag = true;
				}
				else
				{
					*(int*)self = text;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					delete(ptr, self);
				}
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)self + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)self + 20) = *(int*)((byte*)_Right + 20);
		// Size and capacity are copied to self before _Right is tidied. In the heap case _Right's
		// first word was zeroed beforehand, so _Right no longer points at the block that self now
		// holds.
		Tidy(_Right, false, 0u);
	}

	/// <summary>
	/// Size of a wide string, counted in two-byte units.
	/// </summary>
	internal unsafe static uint Length(std.wstring* self)
	{
		return *(uint*)((byte*)self + 16);
	}

	internal unsafe static std.wchar_allocator* Initialize(std.wchar_allocator* self)
	{
		return self;
	}

	/// <summary>
	/// Sets the same empty state as for the narrow string: size and capacity 0. Because 0 is below
	/// 8, the object reads as inline.
	/// </summary>
	internal unsafe static std.wstring_alloc* Initialize(std.wstring_alloc* self, std.wchar_allocator* _Al)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		return self;
	}

	internal unsafe static std.wrapped_wchar_allocator* GetAllocator(std.wstring_alloc* self, std.wrapped_wchar_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Resets a string buffer's get and put areas. Bit 0 of the flags word at offset 60 marks that
	/// the buffer holds allocated storage, and only then is the block at EBack deleted.
	/// </summary>
	internal unsafe static void Tidy(std.stringbuf* self)
	{
		if ((*(int*)((byte*)self + 60) & 1) != 0)
		{
			std.streambuf* buffer = (std.streambuf*)self;
			if (PPtr(buffer) != null)
			{
				EPPtr(buffer);
			}
			else
			{
				EGPtr(buffer);
			}
			EBack(buffer);
			delete(EBack(buffer));
		}
		// Clears both areas to null and zeroes the word at offset 56. Then mask -2, which keeps
		// every bit but the lowest, clears bit 0. With that bit clear, a second Tidy skips the
		// delete.
		SetG((std.streambuf*)self, 0, 0, 0);
		SetP((std.streambuf*)self, 0, 0);
		*(int*)((byte*)self + 56) = 0;
		*(int*)((byte*)self + 60) = (*(int*)((byte*)self + 60) & -2);
	}

	/// <summary>
	/// A vector is three words: the first element, one past the last element, and one past the end
	/// of the allocation. Begin copies the first word into the iterator.
	/// </summary>
	internal unsafe static std.byte_vector_iterator* Begin(std.byte_vector* self, std.byte_vector_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	/// <summary>
	/// End copies the second word, one past the last element.
	/// </summary>
	internal unsafe static std.byte_vector_iterator* End(std.byte_vector* self, std.byte_vector_iterator* result)
	{
		*(int*)result = *(int*)((byte*)self + 4);
		return result;
	}

	/// <summary>
	/// True only for addresses in the half-open range from first up to last. The address one past
	/// the last element counts as outside, and an empty vector contains nothing.
	/// </summary>
	internal unsafe static bool Inside(std.byte_vector* self, byte* _Ptr)
	{
		return !((ulong)_Ptr >= (ulong)*(uint*)((byte*)self + 4) || (ulong)*(uint*)self > (ulong)_Ptr);
	}

	/// <summary>
	/// Releases the block only when the first pointer is non-zero. OrphanAll runs before delete,
	/// and all three words are zeroed afterwards, so the vector reads as empty and a repeated Tidy
	/// does nothing.
	/// </summary>
	internal unsafe static void Tidy(std.byte_vector* self)
	{
		if (*(int*)self != 0)
		{
			OrphanAll((std._Container_base0*)self);
			delete((void*)*(int*)self);
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	/// <summary>
	/// Bytes need no per-element cleanup, so destroying a range does nothing.
	/// </summary>
	internal unsafe static void DestroyRange(std.byte_vector* self, byte* _First, byte* _Last)
	{
	}

	internal unsafe static std.byte_allocator* Initialize(std.byte_allocator* self)
	{
		return self;
	}

	/// <summary>
	/// Three zero words form the empty vector, with first, last and end all null.
	/// </summary>
	internal unsafe static std.byte_vector_alloc* Initialize(std.byte_vector_alloc* self, std.byte_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static std.wrapped_byte_allocator* GetAllocator(std.byte_vector_alloc* self, std.wrapped_byte_allocator* result)
	{
		return result;
	}

	internal unsafe static std.wrapped_byte_allocator* SelectAllocatorForCopy(std.wrapped_byte_allocator* self, std.wrapped_byte_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Takes over _Right's block by copying its three words, after SwapAll on the two container
	/// bases.
	/// </summary>
	internal unsafe static void MoveAssign(std.char_vector* self, std.char_vector* _Right, std.true_type unusedTag)
	{
		// _Right's three words are zeroed after the copy. Its own Tidy skips a null first pointer,
		// so it will not delete the block that self now uses.
		SwapAll((std._Container_base0*)self, (std._Container_base0*)_Right);
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	/// <summary>
	/// Same release pattern as the byte vector: nothing happens for a null first pointer, and the
	/// words are zeroed after delete.
	/// </summary>
	internal unsafe static void Tidy(std.char_vector* self)
	{
		if (*(int*)self != 0)
		{
			OrphanAll((std._Container_base0*)self);
			delete((void*)*(int*)self);
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	internal unsafe static std.char_vector_alloc* Initialize(std.char_vector_alloc* self, std.char_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static std.wrapped_char_allocator* GetAllocator(std.char_vector_alloc* self, std.wrapped_char_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Exchanges both words of the two holders: the object pointer at offset 0 and the second word
	/// at offset 4. Nothing is released or added; the two holders simply trade contents.
	/// </summary>
	internal unsafe static void Swap(std.variant_shared_ptr* self, std.variant_shared_ptr* _Other)
	{
		int oldRefCount = *(int*)((byte*)self + 4);
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Other + 4);
		*(int*)((byte*)_Other + 4) = oldRefCount;
		obbera.exp.Variant* oldPointer = (obbera.exp.Variant*)(*(int*)self);
		*(int*)self = *(int*)_Other;
		*(int*)_Other = (int)oldPointer;
	}

	/// <summary>
	/// Both words zero means there is no object and nothing to release.
	/// </summary>
	internal unsafe static std.variant_ptr_base* InitializeEmpty(std.variant_ptr_base* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Returns the stored object pointer without touching the second word.
	/// </summary>
	internal unsafe static obbera.exp.Variant* Get(std.variant_ptr_base* self)
	{
		return (obbera.exp.Variant*)(*(int*)self);
	}

	internal unsafe static void ReleaseReference(std.variant_ptr_base* self)
	{
		// ReleaseReference is called only when the second word is non-zero.
		uint refCount = *(uint*)((byte*)self + 4);
		if (refCount != 0u)
		{
			// The overload taking the raw word does the release itself. This wrapper leaves both
			// words of self as they were.
			ReleaseReference(refCount);
		}
	}

	/// <summary>
	/// Returns the element count kept in the word at offset 4.
	/// </summary>
	internal unsafe static uint Size(std.tree* self)
	{
		return *(uint*)((byte*)self + 4);
	}

	internal unsafe static std.string_vector_const_iterator* Begin(std.string_vector* self, std.string_vector_const_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal unsafe static void Tidy(std.string_vector* self)
	{
		// Every element is handed to DestroyElements before the block itself is deleted. Deleting first would
		// leave the elements' own storage behind.
		if (*(int*)self != 0)
		{
			OrphanAll((std._Container_base0*)self);
			// Elements run from the first word up to the last word, so unused capacity past last
			// is never visited.
			DestroyElements(self, (std.@string*)(*(int*)self), (std.@string*)(*(int*)((byte*)self + 4)));
			delete((void*)*(int*)self);
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	internal unsafe static std.string_vector_alloc* Initialize(std.string_vector_alloc* self, std.string_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Returns the first word of the pair.
	/// </summary>
	internal unsafe static std.@string* First(std.string_pointer_pair* self)
	{
		return (std.@string*)(*(int*)self);
	}

	/// <summary>
	/// Returns the second word of the pair.
	/// </summary>
	internal unsafe static std.@string* Last(std.string_pointer_pair* self)
	{
		return (std.@string*)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// Takes the bytes between first and last and shifts them right by one, since elements are two
	/// bytes each. A 10-byte span gives 5 elements.
	/// </summary>
	internal unsafe static uint Size(std.short_vector* self)
	{
		return (uint)((*(int*)((byte*)self + 4) - *(int*)self) >> 1);
	}

	/// <summary>
	/// Same half-open range test as the byte vector, over two-byte elements.
	/// </summary>
	internal unsafe static bool Inside(std.short_vector* self, short* _Ptr)
	{
		return !((ulong)_Ptr >= (ulong)*(uint*)((byte*)self + 4) || (ulong)*(uint*)self > (ulong)_Ptr);
	}

	/// <summary>
	/// Same release pattern as the other vectors: delete only when first is non-zero, then zero all
	/// three words.
	/// </summary>
	internal unsafe static void Tidy(std.short_vector* self)
	{
		if (*(int*)self != 0)
		{
			OrphanAll((std._Container_base0*)self);
			delete((void*)*(int*)self);
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	internal unsafe static void DestroyRange(std.short_vector* self, short* _First, short* _Last)
	{
	}

	internal unsafe static std.short_allocator* Initialize(std.short_allocator* self)
	{
		return self;
	}

	internal unsafe static std.short_vector_alloc* Initialize(std.short_vector_alloc* self, std.short_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static std.wrapped_short_allocator* GetAllocator(std.short_vector_alloc* self, std.wrapped_short_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Float vector tidy, using the same null check, OrphanAll, delete and zeroing.
	/// </summary>
	internal unsafe static void Tidy(std.float_vector* self)
	{
		if (*(int*)self != 0)
		{
			OrphanAll((std._Container_base0*)self);
			delete((void*)*(int*)self);
			*(int*)self = 0;
			*(int*)((byte*)self + 4) = 0;
			*(int*)((byte*)self + 8) = 0;
		}
	}

	internal unsafe static std.float_allocator* Initialize(std.float_allocator* self)
	{
		return self;
	}

	internal unsafe static std.float_vector_alloc* Initialize(std.float_vector_alloc* self, std.float_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static std.wrapped_float_allocator* GetAllocator(std.float_vector_alloc* self, std.wrapped_float_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// Sets the position from _Off and zeroes both the second 64-bit field and the int at offset
	/// 16.
	/// </summary>
	internal unsafe static std.fpos* Initialize(std.fpos* self, long _Off)
	{
		*(long*)self = _Off;
		*(long*)((byte*)self + 8) = 0L;
		*(int*)((byte*)self + 16) = 0;
		return self;
	}

	/// <summary>
	/// Sums both 64-bit fields. Right after Initialize with 100, it returns 100 + 0 = 100.
	/// </summary>
	internal unsafe static long Offset(std.fpos* self)
	{
		return *(long*)((byte*)self + 8) + *(long*)self;
	}

	/// <summary>
	/// Reads the single byte at offset 4; any non-zero value counts as OK.
	/// </summary>
	internal unsafe static bool IsOk(std.dv.sentry* self)
	{
		return ((int)(*(byte*)((byte*)self + 4))) != 0;
	}

	/// <summary>
	/// Assigning a string to itself is skipped entirely. Otherwise the four-argument Assign copies
	/// from offset 0 with uint.MaxValue as the count. Self is returned either way.
	/// </summary>
	internal unsafe static std.@string* CopyAssign(std.@string* self, std.@string* _Right)
	{
		if (self != _Right)
		{
			Assign(self, _Right, 0u, uint.MaxValue);
		}
		return self;
	}

	/// <summary>
	/// True when _Ptr lies in the range from the text start up to text start plus size. Null is
	/// rejected first. An inline string of size 4 at self contains self+3 but not self+4.
	/// </summary>
	internal unsafe static bool Inside(std.@string* self, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			uint capacity = *(uint*)((byte*)self + 20);
			// The text start is chosen by the same capacity-below-16 rule as Begin.
			sbyte* start = (capacity < 16u) ? (sbyte*)self : (sbyte*)(*(int*)self);
			if ((ulong)_Ptr >= (ulong)start)
			{
				sbyte* text = (capacity < 16u) ? (sbyte*)self : (sbyte*)(*(int*)self);
				if (text + *(int*)((byte*)self + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal unsafe static std.wrapped_char_allocator* Initialize(std.wrapped_char_allocator* self)
	{
		return self;
	}

	internal unsafe static std.wrapped_char_allocator* Initialize(std.wrapped_char_allocator* self, std.char_allocator* _Right)
	{
		return self;
	}

	/// <summary>
	/// Same byte-per-character request as the plain char allocator, with the same ThrowBadAlloc
	/// path when new returns null.
	/// </summary>
	internal unsafe static sbyte* Allocate(std.wrapped_char_allocator* self, uint _Count)
	{
		bool failed = false;
		sbyte* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > uint.MaxValue)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count);
			failed = (ptr == null);
			block = (sbyte*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static void Deallocate(std.wrapped_char_allocator* self, sbyte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.char_allocator* CopyAllocator(std.char_allocator* self, std.char_allocator* _Al)
	{
		return self;
	}

	internal unsafe static std.string_val* Initialize(std.string_val* self)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		return self;
	}

	/// <summary>
	/// Stores the new size, then writes a zero unit at text plus _Newsize. The buffer must have
	/// room for _Newsize + 1 units; for example, size 5 puts the terminator at unit index 5.
	/// </summary>
	internal unsafe static void SetStringSize(std.wstring* self, uint _Newsize)
	{
		*(int*)((byte*)self + 16) = (int)_Newsize;
		uint capacity = *(uint*)((byte*)self + 20);
		short* text = (capacity < 8u) ? (short*)self : (short*)(*(int*)self);
		short* terminator = text + _Newsize;
		*terminator = 0;
	}

	/// <summary>
	/// Wide version of Inside. The text is inline while capacity is below 8. Arithmetic on char
	/// steps two bytes at a time, so a size of 3 covers the first 6 bytes.
	/// </summary>
	internal unsafe static bool Inside(std.wstring* self, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint capacity = *(uint*)((byte*)self + 20);
			char* start = (capacity < 8u) ? (char*)self : (char*)(*(int*)self);
			if ((ulong)_Ptr >= (ulong)start)
			{
				char* text = (capacity < 8u) ? (char*)self : (char*)(*(int*)self);
				if (text + *(int*)((byte*)self + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal unsafe static std.wrapped_wchar_allocator* Initialize(std.wrapped_wchar_allocator* self)
	{
		return self;
	}

	internal unsafe static void Deallocate(std.wrapped_wchar_allocator* self, char* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.wstring_val* Initialize(std.wstring_val* self)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		return self;
	}

	/// <summary>
	/// Counts the bytes between last and end, which is space still free without reallocating.
	/// </summary>
	internal unsafe static uint UnusedCapacity(std.byte_vector* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4));
	}

	internal unsafe static uint MaxSize(std.byte_vector* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static void DestroyRangeAt(std.byte_vector* self, byte* _First, byte* _Last)
	{
	}

	/// <summary>
	/// Proposes a new capacity of one and a half times the current one, but never less than _Count.
	/// Capacity 10 gives 15, so a request for 12 gets 15 and a request for 20 gets 20.
	/// </summary>
	internal unsafe static uint CalculateGrowth(std.byte_vector* self, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self);
		uint half = capacity >> 1;
		uint grown;
		// If adding half would pass uint.MaxValue, grown becomes 0 and the result falls back to
		// _Count. For capacity 3000000000, half is 1500000000, and 4294967295 - 1500000000 =
		// 2794967295, which is below 3000000000.
		if (uint.MaxValue - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		return (grown >= _Count) ? grown : _Count;
	}

	internal unsafe static std.wrapped_byte_allocator* Initialize(std.wrapped_byte_allocator* self)
	{
		return self;
	}

	internal unsafe static std.wrapped_byte_allocator* Initialize(std.wrapped_byte_allocator* self, std.byte_allocator* _Right)
	{
		return self;
	}

	internal unsafe static byte* Allocate(std.wrapped_byte_allocator* self, uint _Count)
	{
		bool failed = false;
		byte* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > uint.MaxValue)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count);
			failed = (ptr == null);
			block = (byte*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static void Deallocate(std.wrapped_byte_allocator* self, byte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.byte_allocator* CopyAllocator(std.byte_allocator* self, std.byte_allocator* _Al)
	{
		return self;
	}

	internal unsafe static std.byte_vector_val* Initialize(std.byte_vector_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static uint MaxSize(std.char_vector* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static void DestroyRange(std.char_vector* self, sbyte* _First, sbyte* _Last)
	{
	}

	internal unsafe static std.char_vector_val* Initialize(std.char_vector_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Same two-word exchange as Swap: the second words trade places, then the object pointers do.
	/// </summary>
	internal unsafe static void SwapUnchecked(std.variant_ptr_base* self, std.variant_ptr_base* _Right)
	{
		int oldRefCount = *(int*)((byte*)self + 4);
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)_Right + 4) = oldRefCount;
		obbera.exp.Variant* oldPointer = (obbera.exp.Variant*)(*(int*)self);
		*(int*)self = *(int*)_Right;
		*(int*)_Right = (int)oldPointer;
	}

	/// <summary>
	/// Elements are 24 bytes apart, matching the string layout of a 16-byte buffer followed by the
	/// size and capacity words. Each element is tidied with true, and an empty range does nothing.
	/// </summary>
	internal unsafe static void DestroyElements(std.string_vector* self, std.@string* _First, std.@string* _Last)
	{
		std.@string* element = _First;
		if (_First != _Last)
		{
			do
			{
				Tidy(element, true, 0u);
				element = (std.@string*)((byte*)element + 24);
			}
			while (element != _Last);
		}
	}

	internal unsafe static std.wrapped_string_allocator* GetAllocator(std.string_vector_alloc* self, std.wrapped_string_allocator* result)
	{
		return result;
	}

	internal unsafe static void Deallocate(std.wrapped_string_allocator* self, std.@string* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.string_vector_val* Initialize(std.string_vector_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Free capacity in elements: the byte gap between last and end, halved.
	/// </summary>
	internal unsafe static uint UnusedCapacity(std.short_vector* self)
	{
		return (uint)((*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4)) >> 1);
	}

	internal unsafe static uint MaxSize(std.short_vector* self)
	{
		return 2147483647u;
	}

	internal unsafe static void DestroyRangeAt(std.short_vector* self, short* _First, short* _Last)
	{
	}

	/// <summary>
	/// Same one-and-a-half growth, in two-byte element counts capped at 2147483647. For capacity
	/// 2000000000, half is 1000000000, and 2147483647 - 1000000000 = 1147483647 is below
	/// 2000000000, so the result is _Count.
	/// </summary>
	internal unsafe static uint CalculateGrowth(std.short_vector* self, uint _Count)
	{
		uint capacity = (uint)((*(int*)((byte*)self + 8) - *(int*)self) >> 1);
		uint half = capacity >> 1;
		uint grown;
		if (2147483647u - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		return (grown >= _Count) ? grown : _Count;
	}

	internal unsafe static std.wrapped_short_allocator* Initialize(std.wrapped_short_allocator* self)
	{
		return self;
	}

	internal unsafe static void Deallocate(std.wrapped_short_allocator* self, short* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.short_vector_val* Initialize(std.short_vector_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static uint MaxSize(std.float_vector* self)
	{
		return 1073741823u;
	}

	internal unsafe static void DestroyRange(std.float_vector* self, float* _First, float* _Last)
	{
	}

	internal unsafe static std.wrapped_float_allocator* Initialize(std.wrapped_float_allocator* self)
	{
		return self;
	}

	/// <summary>
	/// 1073741823 is the largest count whose byte size, the count shifted left by 2, still fits in
	/// a uint: 1073741823 * 4 = 4294967292. Any larger count goes to ThrowBadAlloc.
	/// </summary>
	internal unsafe static float* Allocate(std.wrapped_float_allocator* self, uint _Count)
	{
		bool failed = false;
		float* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 1073741823u)
		{
			failed = true;
		}
		else
		{
			// Each float takes four bytes, hence the shift by 2.
			void* ptr = @new(_Count << 2);
			failed = (ptr == null);
			block = (float*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static void Deallocate(std.wrapped_float_allocator* self, float* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.float_vector_val* Initialize(std.float_vector_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// The iterator stores only the raw address. The container pointer is not kept, so nothing ties
	/// the iterator to its container.
	/// </summary>
	internal unsafe static std.string_iterator* InitializeIterator(std.string_iterator* self, sbyte* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static std.byte_vector_iterator* InitializeIterator(std.byte_vector_iterator* self, byte* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static std.string_vector_const_iterator* InitializeIterator(std.string_vector_const_iterator* self, std.@string* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static std.@string* Assign(std.@string* self, std.@string* _Right)
	{
		return Assign(self, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static uint MaxSize(std.@string* self)
	{
		return 4294967294u;
	}

	internal unsafe static std.char_allocator* SelectAllocatorForCopy(std.char_allocator* self, std.char_allocator* result)
	{
		return result;
	}

	internal unsafe static std.char_allocator* Initialize(std.char_allocator* self, std.char_allocator* _Al)
	{
		return self;
	}

	internal unsafe static uint MaxSize(std.wrapped_char_allocator* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static uint MaxSize(std.wstring* self)
	{
		return 2147483646u;
	}

	internal unsafe static std.wchar_allocator* Initialize(std.wchar_allocator* self, std.wchar_allocator* _Al)
	{
		return self;
	}

	internal unsafe static void Deallocate(std.wchar_allocator* self, char* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static uint Capacity(std.byte_vector* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - *(int*)self);
	}

	internal unsafe static std.byte_allocator* SelectAllocatorForCopy(std.byte_allocator* self, std.byte_allocator* result)
	{
		return result;
	}

	internal unsafe static std.byte_allocator* Initialize(std.byte_allocator* self, std.byte_allocator* _Al)
	{
		return self;
	}

	internal unsafe static void Deallocate(std.byte_allocator* self, byte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static byte* Allocate(std.byte_allocator* self, uint _Count)
	{
		bool failed = false;
		byte* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > uint.MaxValue)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count);
			failed = (ptr == null);
			block = (byte*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.wrapped_byte_allocator* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static void Deallocate(std.string_allocator* self, std.@string* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.wrapped_string_allocator* Initialize(std.wrapped_string_allocator* self)
	{
		return self;
	}

	internal unsafe static uint Capacity(std.short_vector* self)
	{
		return (uint)((*(int*)((byte*)self + 8) - *(int*)self) >> 1);
	}

	internal unsafe static void Deallocate(std.short_allocator* self, short* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// For two-byte elements the limit is 2147483647, because 2147483647 * 2 = 4294967294 still
	/// fits in a uint.
	/// </summary>
	internal unsafe static short* Allocate(std.wrapped_short_allocator* self, uint _Count)
	{
		bool failed = false;
		short* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 2147483647u)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			failed = (ptr == null);
			block = (short*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.wrapped_short_allocator* self)
	{
		return 2147483647u;
	}

	internal unsafe static void Deallocate(std.float_allocator* self, float* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Same four-byte rule and count limit as the wrapped float allocator.
	/// </summary>
	internal unsafe static float* Allocate(std.float_allocator* self, uint _Count)
	{
		bool failed = false;
		float* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 1073741823u)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count << 2);
			failed = (ptr == null);
			block = (float*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.wrapped_float_allocator* self)
	{
		return 1073741823u;
	}

	internal unsafe static std.string_const_iterator* InitializeIterator(std.string_const_iterator* self, sbyte* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static std.string_vector_iterator* InitializeIterator(std.string_vector_iterator* self, std.@string* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static uint MaxSize(std.char_allocator* self)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Wide characters take two bytes each, so the same limit and shift as the short allocator
	/// apply.
	/// </summary>
	internal unsafe static char* Allocate(std.wrapped_wchar_allocator* self, uint _Count)
	{
		bool failed = false;
		char* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 2147483647u)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			failed = (ptr == null);
			block = (char*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.wrapped_wchar_allocator* self)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSize(std.byte_allocator* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static short* Allocate(std.short_allocator* self, uint _Count)
	{
		bool failed = false;
		short* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 2147483647u)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			failed = (ptr == null);
			block = (short*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.short_allocator* self)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSize(std.float_allocator* self)
	{
		return 1073741823u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.char_allocator* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static char* Allocate(std.wchar_allocator* self, uint _Count)
	{
		bool failed = false;
		char* block = null;
		if (_Count == 0u)
		{
			failed = false;
		}
		else if (_Count > 2147483647u)
		{
			failed = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			failed = (ptr == null);
			block = (char*)ptr;
		}
		if (failed)
		{
			ThrowBadAlloc();
		}
		return block;
	}

	internal unsafe static uint MaxSize(std.wchar_allocator* self)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.byte_allocator* self)
	{
		return uint.MaxValue;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.short_allocator* self)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.float_allocator* self)
	{
		return 1073741823u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.wchar_allocator* self)
	{
		return 2147483647u;
	}

	/// <summary>
	/// Returns the difference of the stored addresses in bytes, which equals characters for narrow
	/// strings. Iterators at offsets 7 and 2 give 5, and swapping them gives -5.
	/// </summary>
	internal unsafe static int Distance(std.string_const_iterator* self, std.string_const_iterator* _Right)
	{
		return *(int*)self - *(int*)_Right;
	}

	/// <summary>
	/// Does no checking; any two iterators are accepted.
	/// </summary>
	internal unsafe static void CheckCompatible(std.string_const_iterator* self, std.string_const_iterator* _Right)
	{
	}

	/// <summary>
	/// Reinterprets the address of an interface pointer as a void** without changing it.
	/// </summary>
	internal unsafe static void** AsVoidPointers(IShellItem** pp)
	{
		return (void**)pp;
	}

	/// <summary>
	/// Raises _X to an integer power by repeated squaring, with one multiplication into power for
	/// each set bit of the exponent's magnitude.
	/// </summary>
	internal static double PowInt(double _X, int _Y)
	{
		uint exponent;
		if (_Y >= 0)
		{
			exponent = (uint)_Y;
		}
		else
		{
			// Negating as uint keeps int.MinValue usable. Cast to uint it is 2147483648, and
			// negation wraps back to 2147483648, the correct magnitude.
			exponent = (uint)(-(uint)_Y);
		}
		double power = 1.0;
		// Trace for 3 to the 5th: exponent 5 sets power to 3 and squares _X to 9; exponent 2 skips
		// the multiply and _X becomes 81; exponent 1 multiplies power to 243 and the loop stops. A
		// _Y of 0 leaves power at 1.
		for (;;)
		{
			if ((exponent & 1u) != 0u)
			{
				power *= _X;
			}
			exponent >>= 1;
			if (exponent == 0u)
			{
				break;
			}
			_X *= _X;
		}
		double result;
		// Negative exponents take the reciprocal at the end, so 2 to the -3 computes 8 and returns
		// 0.125.
		if (_Y < 0)
		{
			result = 1.0 / power;
		}
		else
		{
			result = power;
		}
		return result;
	}

	/// <summary>
	/// Copies the two floats field by field.
	/// </summary>
	internal unsafe static cv.Point2f* Initialize(cv.Point2f* self, cv.Point2f* pt)
	{
		*(float*)self = *(float*)pt;
		*(float*)((byte*)self + 4) = *(float*)((byte*)pt + 4);
		return self;
	}

	internal unsafe static cv.Size2f* Initialize(cv.Size2f* self, cv.Size2f* sz)
	{
		*(float*)self = *(float*)sz;
		*(float*)((byte*)self + 4) = *(float*)((byte*)sz + 4);
		return self;
	}

	/// <summary>
	/// Copies the four doubles field by field.
	/// </summary>
	internal unsafe static cv.Scalar* Initialize(cv.Scalar* self, cv.Scalar* v)
	{
		*(double*)self = *(double*)v;
		*(double*)((byte*)self + 8) = *(double*)((byte*)v + 8);
		*(double*)((byte*)self + 16) = *(double*)((byte*)v + 16);
		*(double*)((byte*)self + 24) = *(double*)((byte*)v + 24);
		return self;
	}

	internal unsafe static cv.Point* Initialize(cv.Point* self, cv.Point* pt)
	{
		*(int*)self = *(int*)pt;
		*(int*)((byte*)self + 4) = *(int*)((byte*)pt + 4);
		return self;
	}

	/// <summary>
	/// Puts x at offset 0 and y at offset 4.
	/// </summary>
	internal unsafe static cv.Point* Initialize(cv.Point* self, int _x, int _y)
	{
		*(int*)self = _x;
		*(int*)((byte*)self + 4) = _y;
		return self;
	}

	/// <summary>
	/// Stores the value first, then calls MarkValid on the same object.
	/// </summary>
	internal unsafe static obbera.exp.MarkedFloat* InitializeMarkedFloat(obbera.exp.MarkedFloat* self, float initialValue)
	{
		*(float*)self = initialValue;
		MarkValid(self);
		return self;
	}

	/// <summary>
	/// The int is converted to float first, so ints above 2^24 can lose precision; for example,
	/// 16777217 is stored as 16777216.
	/// </summary>
	internal unsafe static obbera.exp.MarkedFloat* InitializeMarkedFloat(obbera.exp.MarkedFloat* self, int initialValue)
	{
		*(float*)self = (float)initialValue;
		MarkValid(self);
		return self;
	}

	/// <summary>
	/// Treats the word at offset 4 as a pointer to a stringbuf and destroys that object. The
	/// DataStorage itself is not freed here.
	/// </summary>
	internal unsafe static void Destroy(obbera.exp.DataStorage* self)
	{
		Destroy((std.stringbuf*)(*(int*)((byte*)self + 4)));
	}

	/// <summary>
	/// Builds the matrix through Create with the given rows and columns and element type 5, then
	/// returns self.
	/// </summary>
	internal unsafe static cv.Mat1f* Initialize(cv.Mat1f* self, int _rows, int _cols)
	{
		Create((cv.Mat*)self, _rows, _cols, 5);
		return self;
	}

	internal unsafe static void** AsVoidPointers(IThumbnailCache** pp)
	{
		return (void**)pp;
	}

	internal unsafe static bool StringsEqual(std.@string* _Left, std.@string* _Right)
	{
		// The right side's data pointer is chosen by the same inline rule, capacity below 16.
		// Equality holds only when Compare reports 0.
		uint count = *(uint*)((byte*)_Right + 16);
		uint capacity = *(uint*)((byte*)_Right + 20);
		sbyte* text = (capacity >= 16u) ? (sbyte*)(*(int*)_Right) : (sbyte*)_Right;
		// Passes the left side's size word as the count from offset 0, so the whole left string is
		// compared against all count characters of the right.
		return Compare(_Left, 0u, *(uint*)((byte*)_Left + 16), text, count) == 0;
	}

	internal unsafe static bool StringsEqual(std.@string* _Left, sbyte* _Right)
	{
		// Compares against a zero-terminated byte string; a Compare result of 0 means equal.
		return Compare(_Left, _Right) == 0;
	}

	internal unsafe static bool GetValue(obbera.exp.Bmt* self, std.@string* strKey, std.short_vector* value)
	{
		// The member at offset 36 receives the key and the output array. The result is whatever
		// GetValue returns.
		return GetValue((obbera.exp.DataStorage*)((byte*)self + 36), strKey, value);
	}

	/// <summary>
	/// Returns the address i bytes past _this without any bounds check; a negative i moves
	/// backward.
	/// </summary>
	internal unsafe static byte* At(cv.ln* _this, int i)
	{
		return (byte*)_this + i;
	}

	internal unsafe static bool GetValue(obbera.exp.Bmt* self, std.@string* strKey, std.byte_vector* value)
	{
		// Same forwarding as above, for a byte array through GetValue.
		return GetValue((obbera.exp.DataStorage*)((byte*)self + 36), strKey, value);
	}

	/// <summary>
	/// Returns the same pointer; no contents are moved.
	/// </summary>
	internal unsafe static std.@string* Move(std.@string* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Always returns false, so any two wrapped char allocators count as interchangeable.
	/// </summary>
	internal unsafe static bool AllocatorsDiffer(std.wrapped_char_allocator* self, std.wrapped_char_allocator* _Right)
	{
		return false;
	}

	internal unsafe static std.wstring* Move(std.wstring* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static byte* AddressOf(byte* _Val)
	{
		return _Val;
	}
}
