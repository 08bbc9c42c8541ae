internal partial class Module1
{
	internal unsafe static std.@string* AppendAssign(std.@string* a, std.@string* _Right)
	{
		return Append(a, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static std.@string* Assign(std.@string* a, sbyte* _Ptr)
	{
		// The length is counted up to the first zero byte, and an empty text skips the scan. For
		// example, "abc" gives 3.
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr += 1;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return Assign(a, _Ptr, num);
	}

	internal unsafe static std.string_iterator* Begin(std.@string* a, std.string_iterator* _0)
	{
		// Capacity is at offset 20. Below 16 the text lives inline in the object; otherwise the
		// first word points to it.
		uint num = *(uint*)((byte*)a + 20);
		sbyte* ptr = (num < 16u) ? (sbyte*)a : (sbyte*)(*(int*)a);
		*(int*)_0 = (int)ptr;
		return _0;
	}

	internal unsafe static std.string_iterator* End(std.@string* a, std.string_iterator* _0)
	{
		uint num = *(uint*)((byte*)a + 20);
		sbyte* ptr = (num < 16u) ? (sbyte*)a : (sbyte*)(*(int*)a);
		*(int*)_0 = (int)(ptr + *(int*)((byte*)a + 16));
		return _0;
	}

	internal unsafe static uint Length(std.@string* a)
	{
		return *(uint*)((byte*)a + 16);
	}

	internal unsafe static std.char_allocator* Initialize(std.char_allocator* a)
	{
		return a;
	}

	internal unsafe static void Deallocate(std.char_allocator* _0, sbyte* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static sbyte* Allocate(std.char_allocator* _0, uint _Count)
	{
		bool result = false;
		sbyte* result2 = null;
		// A zero count returns null without allocating. If new returns null, control goes to ThrowBadAlloc.
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > uint.MaxValue)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count);
			result = (ptr == null);
			result2 = (sbyte*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static std.string_alloc* Initialize(std.string_alloc* a, std.char_allocator* _0)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		return a;
	}

	internal unsafe static void FreeProxy(std.string_alloc* _0, std.wrapped_char_allocator* _Al)
	{
	}

	internal unsafe static std.wrapped_char_allocator* GetAllocator(std.string_alloc* _0, std.wrapped_char_allocator* _1)
	{
		return _1;
	}

	internal unsafe static std.wrapped_char_allocator* SelectAllocatorForCopy(std.wrapped_char_allocator* _0, std.wrapped_char_allocator* _1)
	{
		return _1;
	}

	internal unsafe static void AssignRvalue(std.wstring* a, std.wstring* _Right)
	{
		// A capacity below 8 means the 16-bit characters sit inline at the start of the object.
		// They are copied as length + 1 units so the terminator comes along.
		if (*(uint*)((byte*)_Right + 20) < 8u)
		{
			uint num = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (num != 0u)
			{
				// The byte count is twice the unit count because each character is two bytes wide.
				memmove(a, _Right, num << 1);
			}
		}
		else
		{
			// Otherwise only the heap pointer is taken over. The source pointer is zeroed so the
			// buffer has a single owner.
			int num2 = *(int*)_Right;
			void* ptr = (void*)a;
			bool flag = false;
			try
			{
				if (a == null)
				{
					flag = true;
				}
				else
				{
					*(int*)a = num2;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					delete(ptr, a);
				}
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)a + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)a + 20) = *(int*)((byte*)_Right + 20);
		Tidy(_Right, false, 0u);
	}

	internal unsafe static uint Length(std.wstring* a)
	{
		return *(uint*)((byte*)a + 16);
	}

	internal unsafe static std.wchar_allocator* Initialize(std.wchar_allocator* a)
	{
		return a;
	}

	internal unsafe static std.wstring_alloc* Initialize(std.wstring_alloc* a, std.wchar_allocator* _0)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		return a;
	}

	internal unsafe static std.wrapped_wchar_allocator* GetAllocator(std.wstring_alloc* _0, std.wrapped_wchar_allocator* _1)
	{
		return _1;
	}

	internal unsafe static void Tidy(std.stringbuf* a)
	{
		// Bit 0 of the word at offset 60 marks that this object must release its buffer. The bit
		// is cleared at the end, so a second call frees nothing.
		if ((*(int*)((byte*)a + 60) & 1) != 0)
		{
			std.streambuf* ptr = (std.streambuf*)a;
			if (PPtr(ptr) != null)
			{
				EPPtr(ptr);
			}
			else
			{
				EGPtr(ptr);
			}
			EBack(ptr);
			delete(EBack(ptr));
		}
		// The pointers and the count are reset whether or not a buffer was released.
		SetG((std.streambuf*)a, 0, 0, 0);
		SetP((std.streambuf*)a, 0, 0);
		*(int*)((byte*)a + 56) = 0;
		*(int*)((byte*)a + 60) = (*(int*)((byte*)a + 60) & -2);
	}

	internal unsafe static std.byte_vector_iterator* Begin(std.byte_vector* a, std.byte_vector_iterator* _0)
	{
		*(int*)_0 = *(int*)a;
		return _0;
	}

	internal unsafe static std.byte_vector_iterator* End(std.byte_vector* a, std.byte_vector_iterator* _0)
	{
		*(int*)_0 = *(int*)((byte*)a + 4);
		return _0;
	}

	/// <summary>
	/// True only for _Ptr in [first word, second word), so the second word itself is outside.
	/// </summary>
	internal unsafe static bool Inside(std.byte_vector* a, byte* _Ptr)
	{
		return !((ulong)_Ptr >= (ulong)*(uint*)((byte*)a + 4) || (ulong)*(uint*)a > (ulong)_Ptr);
	}

	internal unsafe static void Tidy(std.byte_vector* a)
	{
		// A block is only released while the first word is non-zero. All three words are zeroed
		// afterwards, so repeated calls are harmless.
		if (*(int*)a != 0)
		{
			OrphanAll((std._Container_base0*)a);
			delete((void*)*(int*)a);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	internal unsafe static void DestroyRange(std.byte_vector* _0, byte* _First, byte* _Last)
	{
	}

	internal unsafe static std.byte_allocator* Initialize(std.byte_allocator* a)
	{
		return a;
	}

	internal unsafe static std.byte_vector_alloc* Initialize(std.byte_vector_alloc* a, std.byte_allocator* _0)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.wrapped_byte_allocator* GetAllocator(std.byte_vector_alloc* _0, std.wrapped_byte_allocator* _1)
	{
		return _1;
	}

	internal unsafe static std.wrapped_byte_allocator* SelectAllocatorForCopy(std.wrapped_byte_allocator* _0, std.wrapped_byte_allocator* _1)
	{
		return _1;
	}

	/// <summary>
	/// Takes over all three words of _Right and then zeroes them, so only one of the two objects
	/// frees the block.
	/// </summary>
	internal unsafe static void MoveAssign(std.char_vector* a, std.char_vector* _Right, std.true_type _2)
	{
		SwapAll((std._Container_base0*)a, (std._Container_base0*)_Right);
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static void Tidy(std.char_vector* a)
	{
		// Same release rule: only with a non-zero first word, and zeroed afterwards.
		if (*(int*)a != 0)
		{
			OrphanAll((std._Container_base0*)a);
			delete((void*)*(int*)a);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	internal unsafe static std.char_vector_alloc* Initialize(std.char_vector_alloc* a, std.char_allocator* _0)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.wrapped_char_allocator* GetAllocator(std.char_vector_alloc* _0, std.wrapped_char_allocator* _1)
	{
		return _1;
	}

	internal unsafe static void Swap(std.variant_shared_ptr* a, std.variant_shared_ptr* _Other)
	{
		// Both words are exchanged, the second first and then the first, so each object ends up
		// with the other's pair.
		int num = *(int*)((byte*)a + 4);
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Other + 4);
		*(int*)((byte*)_Other + 4) = num;
		obbera.exp.Variant* b = (obbera.exp.Variant*)(*(int*)a);
		*(int*)a = *(int*)_Other;
		*(int*)_Other = (int)b;
	}

	internal unsafe static std.variant_ptr_base* InitializeEmpty(std.variant_ptr_base* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		return a;
	}

	internal unsafe static obbera.exp.Variant* Get(std.variant_ptr_base* a)
	{
		return (obbera.exp.Variant*)(*(int*)a);
	}

	internal unsafe static void ReleaseReference(std.variant_ptr_base* a)
	{
		// ReleaseReference is called only when the second word is non-zero.
		uint num = *(uint*)((byte*)a + 4);
		if (num != 0u)
		{
			ReleaseReference(num);
		}
	}

	internal unsafe static uint Size(std.tree* a)
	{
		return *(uint*)((byte*)a + 4);
	}

	internal unsafe static std.string_vector_const_iterator* Begin(std.string_vector* a, std.string_vector_const_iterator* _0)
	{
		*(int*)_0 = *(int*)a;
		return _0;
	}

	internal unsafe static void Tidy(std.string_vector* a)
	{
		// Every element is handed to DestroyElements before the block itself is deleted. Deleting first would
		// leave the elements' own storage behind.
		if (*(int*)a != 0)
		{
			OrphanAll((std._Container_base0*)a);
			DestroyElements(a, (std.@string*)(*(int*)a), (std.@string*)(*(int*)((byte*)a + 4)));
			delete((void*)*(int*)a);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	internal unsafe static std.string_vector_alloc* Initialize(std.string_vector_alloc* a, std.string_allocator* _0)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.@string* First(std.string_pointer_pair* a)
	{
		return (std.@string*)(*(int*)a);
	}

	internal unsafe static std.@string* Last(std.string_pointer_pair* a)
	{
		return (std.@string*)(*(int*)((byte*)a + 4));
	}

	internal unsafe static uint Size(std.short_vector* a)
	{
		// The byte distance is halved to count 16-bit elements. For example, 8 bytes apart gives
		// 4.
		return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 1);
	}

	/// <summary>
	/// Same half-open range check over 16-bit elements.
	/// </summary>
	internal unsafe static bool Inside(std.short_vector* a, short* _Ptr)
	{
		return !((ulong)_Ptr >= (ulong)*(uint*)((byte*)a + 4) || (ulong)*(uint*)a > (ulong)_Ptr);
	}

	internal unsafe static void Tidy(std.short_vector* a)
	{
		// Same release rule as the byte version; only the element type differs.
		if (*(int*)a != 0)
		{
			OrphanAll((std._Container_base0*)a);
			delete((void*)*(int*)a);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	internal unsafe static void DestroyRange(std.short_vector* _0, short* _First, short* _Last)
	{
	}

	internal unsafe static std.short_allocator* Initialize(std.short_allocator* a)
	{
		return a;
	}

	internal unsafe static std.short_vector_alloc* Initialize(std.short_vector_alloc* a, std.short_allocator* _0)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.wrapped_short_allocator* GetAllocator(std.short_vector_alloc* _0, std.wrapped_short_allocator* _1)
	{
		return _1;
	}

	internal unsafe static void Tidy(std.float_vector* a)
	{
		// Same release rule as the byte version; only the element type differs.
		if (*(int*)a != 0)
		{
			OrphanAll((std._Container_base0*)a);
			delete((void*)*(int*)a);
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	internal unsafe static std.float_allocator* Initialize(std.float_allocator* a)
	{
		return a;
	}

	internal unsafe static std.float_vector_alloc* Initialize(std.float_vector_alloc* a, std.float_allocator* _0)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.wrapped_float_allocator* GetAllocator(std.float_vector_alloc* _0, std.wrapped_float_allocator* _1)
	{
		return _1;
	}

	internal unsafe static std.fpos* Initialize(std.fpos* a, long _Off)
	{
		*(long*)a = _Off;
		*(long*)((byte*)a + 8) = 0L;
		*(int*)((byte*)a + 16) = 0;
		return a;
	}

	internal unsafe static long Offset(std.fpos* a)
	{
		// The position is the sum of the two 64-bit fields. For example, a base of 100 and an
		// offset of 5 give 105.
		return *(long*)((byte*)a + 8) + *(long*)a;
	}

	internal unsafe static bool IsOk(std.dv.sentry* a)
	{
		return ((int)(*(byte*)((byte*)a + 4))) != 0;
	}

	internal unsafe static std.@string* CopyAssign(std.@string* a, std.@string* _Right)
	{
		// Assigning an object to itself is skipped.
		if (a != _Right)
		{
			Assign(a, _Right, 0u, uint.MaxValue);
		}
		return a;
	}

	/// <summary>
	/// A null pointer is never inside the text. Otherwise the pointer must lie in [start, start +
	/// length), and the terminator slot does not count.
	/// </summary>
	internal unsafe static bool Inside(std.@string* a, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = *(uint*)((byte*)a + 20);
			sbyte* ptr = (num < 16u) ? (sbyte*)a : (sbyte*)(*(int*)a);
			if ((ulong)_Ptr >= (ulong)ptr)
			{
				sbyte* ptr2 = (num < 16u) ? (sbyte*)a : (sbyte*)(*(int*)a);
				if (ptr2 + *(int*)((byte*)a + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal unsafe static std.wrapped_char_allocator* Initialize(std.wrapped_char_allocator* a)
	{
		return a;
	}

	internal unsafe static std.wrapped_char_allocator* Initialize(std.wrapped_char_allocator* a, std.char_allocator* _Right)
	{
		return a;
	}

	internal unsafe static sbyte* Allocate(std.wrapped_char_allocator* _0, uint _Count)
	{
		bool result = false;
		sbyte* result2 = null;
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > uint.MaxValue)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count);
			result = (ptr == null);
			result2 = (sbyte*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static void Deallocate(std.wrapped_char_allocator* _0, sbyte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.char_allocator* CopyAllocator(std.char_allocator* a, std.char_allocator* _Al)
	{
		return a;
	}

	internal unsafe static std.string_val* Initialize(std.string_val* a)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		return a;
	}

	/// <summary>
	/// Stores the new length and writes a 16-bit zero just past it. For example, a new size of 3
	/// puts the terminator at byte offset 6.
	/// </summary>
	internal unsafe static void SetStringSize(std.wstring* a, uint _Newsize)
	{
		*(int*)((byte*)a + 16) = (int)_Newsize;
		uint num = *(uint*)((byte*)a + 20);
		short* ptr = (num < 8u) ? (short*)a : (short*)(*(int*)a);
		short* ptr2 = ptr + _Newsize;
		*(short*)ptr2 = 0;
	}

	/// <summary>
	/// Same containment check for 16-bit text, where the inline threshold is 8 and the length is
	/// doubled to bytes.
	/// </summary>
	internal unsafe static bool Inside(std.wstring* a, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = *(uint*)((byte*)a + 20);
			char* ptr = (num < 8u) ? (char*)a : (char*)(*(int*)a);
			if ((ulong)_Ptr >= (ulong)ptr)
			{
				char* ptr2 = (num < 8u) ? (char*)a : (char*)(*(int*)a);
				if (ptr2 + *(int*)((byte*)a + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal unsafe static std.wrapped_wchar_allocator* Initialize(std.wrapped_wchar_allocator* a)
	{
		return a;
	}

	internal unsafe static void Deallocate(std.wrapped_wchar_allocator* _0, char* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static std.wstring_val* Initialize(std.wstring_val* a)
	{
		*(int*)((byte*)a + 16) = 0;
		*(int*)((byte*)a + 20) = 0;
		return a;
	}

	internal unsafe static uint UnusedCapacity(std.byte_vector* a)
	{
		// The room left is the distance from the second word to the third, in bytes.
		return (uint)(*(int*)((byte*)a + 8) - *(int*)((byte*)a + 4));
	}

	internal unsafe static uint MaxSize(std.byte_vector* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static void DestroyRangeAt(std.byte_vector* _0, byte* _First, byte* _Last)
	{
	}

	internal unsafe static uint CalculateGrowth(std.byte_vector* a, uint _Count)
	{
		// The current capacity is the distance from the first word to the third; it grows by half
		// of it. For example, 10 bytes becomes 15, and a request for 20 gets 20.
		uint num = (uint)(*(int*)((byte*)a + 8) - *(int*)a);
		uint num2 = num >> 1;
		uint num3;
		// If adding half the capacity would pass the 32-bit limit, the grown size becomes 0, so
		// the requested count wins the comparison below.
		if (uint.MaxValue - num2 < num)
		{
			num3 = 0u;
		}
		else
		{
			num3 = num2 + num;
		}
		return (num3 >= _Count) ? num3 : _Count;
	}

	internal unsafe static std.wrapped_byte_allocator* Initialize(std.wrapped_byte_allocator* a)
	{
		return a;
	}

	internal unsafe static std.wrapped_byte_allocator* Initialize(std.wrapped_byte_allocator* a, std.byte_allocator* _Right)
	{
		return a;
	}

	internal unsafe static byte* Allocate(std.wrapped_byte_allocator* _0, uint _Count)
	{
		bool result = false;
		byte* result2 = null;
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > uint.MaxValue)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count);
			result = (ptr == null);
			result2 = (byte*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static void Deallocate(std.wrapped_byte_allocator* _0, byte* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.byte_allocator* CopyAllocator(std.byte_allocator* a, std.byte_allocator* _Al)
	{
		return a;
	}

	internal unsafe static std.byte_vector_val* Initialize(std.byte_vector_val* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static uint MaxSize(std.char_vector* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static void DestroyRange(std.char_vector* _0, sbyte* _First, sbyte* _Last)
	{
	}

	internal unsafe static std.char_vector_val* Initialize(std.char_vector_val* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static void SwapUnchecked(std.variant_ptr_base* a, std.variant_ptr_base* _Right)
	{
		// Same two-word exchange as the swap above.
		int num = *(int*)((byte*)a + 4);
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)_Right + 4) = num;
		obbera.exp.Variant* b = (obbera.exp.Variant*)(*(int*)a);
		*(int*)a = *(int*)_Right;
		*(int*)_Right = (int)b;
	}

	internal unsafe static void DestroyElements(std.string_vector* _0, std.@string* _First, std.@string* _Last)
	{
		// Elements are 24 bytes apart, and an empty range (_First == _Last) does nothing.
		std.@string* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Tidy(ptr, true, 0u);
				ptr = (std.@string*)((byte*)ptr + 24);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static std.wrapped_string_allocator* GetAllocator(std.string_vector_alloc* _0, std.wrapped_string_allocator* _1)
	{
		return _1;
	}

	internal unsafe static void Deallocate(std.wrapped_string_allocator* _0, std.@string* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static std.string_vector_val* Initialize(std.string_vector_val* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static uint UnusedCapacity(std.short_vector* a)
	{
		// The room left in 16-bit elements. For example, a 6-byte gap gives 3.
		return (uint)((*(int*)((byte*)a + 8) - *(int*)((byte*)a + 4)) >> 1);
	}

	internal unsafe static uint MaxSize(std.short_vector* _0)
	{
		return 2147483647u;
	}

	internal unsafe static void DestroyRangeAt(std.short_vector* _0, short* _First, short* _Last)
	{
	}

	internal unsafe static uint CalculateGrowth(std.short_vector* a, uint _Count)
	{
		// Same growth rule as above, but counted in 16-bit elements. For example, 24 bytes is 12
		// elements, so the grown size is 18.
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 1);
		uint num2 = num >> 1;
		uint num3;
		// The limit here is 2147483647 elements, the largest count whose byte size still fits in
		// 32 bits.
		if (2147483647u - num2 < num)
		{
			num3 = 0u;
		}
		else
		{
			num3 = num2 + num;
		}
		return (num3 >= _Count) ? num3 : _Count;
	}

	internal unsafe static std.wrapped_short_allocator* Initialize(std.wrapped_short_allocator* a)
	{
		return a;
	}

	internal unsafe static void Deallocate(std.wrapped_short_allocator* _0, short* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static std.short_vector_val* Initialize(std.short_vector_val* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static uint MaxSize(std.float_vector* _0)
	{
		return 1073741823u;
	}

	internal unsafe static void DestroyRange(std.float_vector* _0, float* _First, float* _Last)
	{
	}

	internal unsafe static std.wrapped_float_allocator* Initialize(std.wrapped_float_allocator* a)
	{
		return a;
	}

	internal unsafe static float* Allocate(std.wrapped_float_allocator* _0, uint _Count)
	{
		bool result = false;
		float* result2 = null;
		if (_Count == 0u)
		{
			// A zero count returns null. The 1073741823 limit keeps _Count << 2 within 32 bits,
			// since 1073741823 * 4 = 4294967292.
			result = false;
		}
		else if (_Count > 1073741823u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 2);
			result = (ptr == null);
			result2 = (float*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static void Deallocate(std.wrapped_float_allocator* _0, float* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static std.float_vector_val* Initialize(std.float_vector_val* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.string_iterator* InitializeIterator(std.string_iterator* a, sbyte* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static std.byte_vector_iterator* InitializeIterator(std.byte_vector_iterator* a, byte* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static std.string_vector_const_iterator* InitializeIterator(std.string_vector_const_iterator* a, std.@string* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static std.@string* Assign(std.@string* a, std.@string* _Right)
	{
		return Assign(a, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static uint MaxSize(std.@string* _0)
	{
		return 4294967294u;
	}

	internal unsafe static std.char_allocator* SelectAllocatorForCopy(std.char_allocator* _0, std.char_allocator* _1)
	{
		return _1;
	}

	internal unsafe static std.char_allocator* Initialize(std.char_allocator* a, std.char_allocator* _0)
	{
		return a;
	}

	internal unsafe static uint MaxSize(std.wrapped_char_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static uint MaxSize(std.wstring* _0)
	{
		return 2147483646u;
	}

	internal unsafe static std.wchar_allocator* Initialize(std.wchar_allocator* a, std.wchar_allocator* _0)
	{
		return a;
	}

	internal unsafe static void Deallocate(std.wchar_allocator* _0, char* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static uint Capacity(std.byte_vector* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a);
	}

	internal unsafe static std.byte_allocator* SelectAllocatorForCopy(std.byte_allocator* _0, std.byte_allocator* _1)
	{
		return _1;
	}

	internal unsafe static std.byte_allocator* Initialize(std.byte_allocator* a, std.byte_allocator* _0)
	{
		return a;
	}

	internal unsafe static void Deallocate(std.byte_allocator* _0, byte* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static byte* Allocate(std.byte_allocator* _0, uint _Count)
	{
		bool result = false;
		byte* result2 = null;
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > uint.MaxValue)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count);
			result = (ptr == null);
			result2 = (byte*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.wrapped_byte_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static void Deallocate(std.string_allocator* _0, std.@string* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static std.wrapped_string_allocator* Initialize(std.wrapped_string_allocator* a)
	{
		return a;
	}

	internal unsafe static uint Capacity(std.short_vector* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 1);
	}

	internal unsafe static void Deallocate(std.short_allocator* _0, short* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static short* Allocate(std.wrapped_short_allocator* _0, uint _Count)
	{
		bool result = false;
		short* result2 = null;
		if (_Count == 0u)
		{
			// The 2147483647 limit keeps _Count << 1 within 32 bits. A zero count returns null.
			result = false;
		}
		else if (_Count > 2147483647u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			result = (ptr == null);
			result2 = (short*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.wrapped_short_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static void Deallocate(std.float_allocator* _0, float* _Ptr, uint _2)
	{
		delete(_Ptr);
	}

	internal unsafe static float* Allocate(std.float_allocator* _0, uint _Count)
	{
		bool result = false;
		float* result2 = null;
		if (_Count == 0u)
		{
			// Same limits as the float allocation above: zero gives null, and the count is capped
			// so the shift by 2 cannot overflow.
			result = false;
		}
		else if (_Count > 1073741823u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 2);
			result = (ptr == null);
			result2 = (float*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.wrapped_float_allocator* _0)
	{
		return 1073741823u;
	}

	internal unsafe static std.string_const_iterator* InitializeIterator(std.string_const_iterator* a, sbyte* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static std.string_vector_iterator* InitializeIterator(std.string_vector_iterator* a, std.@string* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static uint MaxSize(std.char_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static char* Allocate(std.wrapped_wchar_allocator* _0, uint _Count)
	{
		bool result = false;
		char* result2 = null;
		if (_Count == 0u)
		{
			// Same rule for 16-bit characters: zero gives null, and the cap keeps the doubled byte
			// size in 32 bits.
			result = false;
		}
		else if (_Count > 2147483647u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			result = (ptr == null);
			result2 = (char*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.wrapped_wchar_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSize(std.byte_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static short* Allocate(std.short_allocator* _0, uint _Count)
	{
		bool result = false;
		short* result2 = null;
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > 2147483647u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			result = (ptr == null);
			result2 = (short*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.short_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSize(std.float_allocator* _0)
	{
		return 1073741823u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.char_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static char* Allocate(std.wchar_allocator* _0, uint _Count)
	{
		bool result = false;
		char* result2 = null;
		if (_Count == 0u)
		{
			result = false;
		}
		else if (_Count > 2147483647u)
		{
			result = true;
		}
		else
		{
			void* ptr = @new(_Count << 1);
			result = (ptr == null);
			result2 = (char*)ptr;
		}
		if (result)
		{
			ThrowBadAlloc();
		}
		return result2;
	}

	internal unsafe static uint MaxSize(std.wchar_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.byte_allocator* _0)
	{
		return uint.MaxValue;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.short_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.float_allocator* _0)
	{
		return 1073741823u;
	}

	internal unsafe static uint MaxSizeOfAllocator(std.wchar_allocator* _0)
	{
		return 2147483647u;
	}

	internal unsafe static int Distance(std.string_const_iterator* a, std.string_const_iterator* _Right)
	{
		// The difference of the two first words, so equal positions give 0.
		return *(int*)a - *(int*)_Right;
	}

	internal unsafe static void CheckCompatible(std.string_const_iterator* a, std.string_const_iterator* _0)
	{
	}

	internal unsafe static void** AsVoidPointers(IShellItem** pp)
	{
		return (void**)pp;
	}

	internal static double PowInt(double _X, int _Y)
	{
		// Computes _X to the power _Y by squaring, using the bits of the exponent. For example,
		// 2^5 (binary 101) multiplies in 2, then 32, giving 32.
		uint num;
		if (_Y >= 0)
		{
			num = (uint)_Y;
		}
		else
		{
			// Negating through uint keeps int.MinValue representable as 2147483648.
			num = (uint)(-(uint)_Y);
		}
		double num2 = 1.0;
		for (;;)
		{
			if ((num & 1u) != 0u)
			{
				num2 *= _X;
			}
			num >>= 1;
			if (num == 0u)
			{
				break;
			}
			_X *= _X;
		}
		double result;
		// A negative exponent gives the reciprocal of the positive power, and _Y == 0 gives 1.0.
		if (_Y < 0)
		{
			result = 1.0 / num2;
		}
		else
		{
			result = num2;
		}
		return result;
	}

	internal unsafe static cv.Point2f* Initialize(cv.Point2f* a, cv.Point2f* pt)
	{
		*(float*)a = *(float*)pt;
		*(float*)((byte*)a + 4) = *(float*)((byte*)pt + 4);
		return a;
	}

	internal unsafe static cv.Size2f* Initialize(cv.Size2f* a, cv.Size2f* sz)
	{
		*(float*)a = *(float*)sz;
		*(float*)((byte*)a + 4) = *(float*)((byte*)sz + 4);
		return a;
	}

	internal unsafe static cv.Scalar* Initialize(cv.Scalar* a, cv.Scalar* v)
	{
		*(double*)a = *(double*)v;
		*(double*)((byte*)a + 8) = *(double*)((byte*)v + 8);
		*(double*)((byte*)a + 16) = *(double*)((byte*)v + 16);
		*(double*)((byte*)a + 24) = *(double*)((byte*)v + 24);
		return a;
	}

	internal unsafe static cv.Point* Initialize(cv.Point* a, cv.Point* pt)
	{
		*(int*)a = *(int*)pt;
		*(int*)((byte*)a + 4) = *(int*)((byte*)pt + 4);
		return a;
	}

	internal unsafe static cv.Point* Initialize(cv.Point* a, int _x, int _y)
	{
		*(int*)a = _x;
		*(int*)((byte*)a + 4) = _y;
		return a;
	}

	internal unsafe static obbera.exp.MarkedFloat* InitializeMarkedFloat(obbera.exp.MarkedFloat* a, float initialValue)
	{
		*(float*)a = initialValue;
		MarkValid(a);
		return a;
	}

	internal unsafe static obbera.exp.MarkedFloat* InitializeMarkedFloat(obbera.exp.MarkedFloat* a, int initialValue)
	{
		*(float*)a = (float)initialValue;
		MarkValid(a);
		return a;
	}

	internal unsafe static void Destroy(obbera.exp.DataStorage* a)
	{
		Destroy((std.stringbuf*)(*(int*)((byte*)a + 4)));
	}

	internal unsafe static cv.Mat1f* Initialize(cv.Mat1f* a, int _rows, int _cols)
	{
		Create((cv.Mat*)a, _rows, _cols, 5);
		return a;
	}

	internal unsafe static void** AsVoidPointers(IThumbnailCache** pp)
	{
		return (void**)pp;
	}

	internal unsafe static bool StringsEqual(std.@string* _Left, std.@string* _Right)
	{
		// The right side's data pointer is chosen by the same inline rule, capacity below 16.
		// Equality holds only when Compare reports 0.
		uint num = *(uint*)((byte*)_Right + 16);
		uint num2 = *(uint*)((byte*)_Right + 20);
		sbyte* ptr = (num2 >= 16u) ? (sbyte*)(*(int*)_Right) : (sbyte*)_Right;
		return Compare(_Left, 0u, *(uint*)((byte*)_Left + 16), ptr, num) == 0;
	}

	internal unsafe static bool StringsEqual(std.@string* _Left, sbyte* _Right)
	{
		return Compare(_Left, _Right) == 0;
	}

	internal unsafe static bool GetValue(obbera.exp.Bmt* a, std.@string* strKey, std.short_vector* value)
	{
		// The member at offset 36 receives the key and the output array. The result is whatever
		// GetValue returns.
		return GetValue((obbera.exp.DataStorage*)((byte*)a + 36), strKey, value);
	}

	internal unsafe static byte* At(cv.ln* _this, int i)
	{
		// i is a byte offset, not an element index.
		return (byte*)_this + i;
	}

	internal unsafe static bool GetValue(obbera.exp.Bmt* a, std.@string* strKey, std.byte_vector* value)
	{
		// Same forwarding as above, for a byte array through GetValue.
		return GetValue((obbera.exp.DataStorage*)((byte*)a + 36), strKey, value);
	}

	internal unsafe static std.@string* Move(std.@string* _Arg)
	{
		return _Arg;
	}

	internal unsafe static bool AllocatorsDiffer(std.wrapped_char_allocator* _0, std.wrapped_char_allocator* _1)
	{
		return false;
	}

	internal unsafe static std.wstring* Move(std.wstring* _Arg)
	{
		return _Arg;
	}

	internal unsafe static byte* AddressOf(byte* _Val)
	{
		return _Val;
	}
}
