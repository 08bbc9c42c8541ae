internal partial class Module1
{
	internal static unsafe byte* Forward(byte* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores one byte at _Ptr only when _Ptr is non-null. The flag reaches true unless the copy
	/// throws, so delete runs only on that failure path.
	/// </summary>
	internal static unsafe void ConstructByte(global::std.wrapped_byte_allocator* self, byte* _Ptr, byte* value)
	{
		var _Ptr2 = _Ptr;
		var flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(sbyte*)_Ptr = *(sbyte*)value;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)_Ptr2, (void*)_Ptr);
			}
		}
	}

	internal static unsafe global::std.char_vector* Move(global::std.char_vector* _Arg)
	{
		return _Arg;
	}

	internal static unsafe short* AddressOf(short* _Val)
	{
		return _Val;
	}

	internal static unsafe short* Forward(short* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores one short when _Ptr is non-null; delete is reached only if the store throws.
	/// </summary>
	internal static unsafe void ConstructShort(global::std.wrapped_short_allocator* self, short* _Ptr, short* value)
	{
		var _Ptr2 = _Ptr;
		var flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(short*)_Ptr = *(short*)value;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)_Ptr2, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Zeroes _Count floats by writing integer 0, whose bit pattern is +0.0f. A count of 0 writes
	/// nothing.
	/// </summary>
	internal static unsafe void FillZeros(float* _First, uint _Count, global::std.wrapped_float_allocator* _Al)
	{
		var ptr = _First;
		var num = _Count;
		var ptr2 = ptr;
		if (0U < _Count)
		{
			do
			{
				*(int*)ptr2 = 0;
				num -= 1U;
				ptr2 += 4L / (long)sizeof(float);
			}
			while (num > 0U);
		}
	}

	/// <summary>
	/// Copies a 4-byte pointer value, which relies on 32-bit pointers. The delete in finally runs
	/// only if the store throws.
	/// </summary>
	internal static unsafe void ConstructCharPointer(global::std.wrapped_char_allocator* self, sbyte** _Ptr, sbyte** value)
	{
		var ptr = _Ptr;
		var flag = false;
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
				Module1.delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyCharPointer(global::std.wrapped_char_allocator* self, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* AddressOf(sbyte* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// A zero count returns null without calling ThrowBadAlloc. Any other count either returns a block of
	/// _Count bytes or calls ThrowBadAlloc and returns null.
	/// </summary>
	internal static unsafe sbyte* AllocateChars(uint _Count, sbyte* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// With 1-byte elements every uint count passes this test, so only a null result from
			// new reaches ThrowBadAlloc.
			if (uint.MaxValue >= _Count)
			{
				result = Module1.@new(_Count);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (sbyte*)0;
			}
		}
		return (sbyte*)((void*)result);
	}

	/// <summary>
	/// Same 4-byte pointer store and failure-only delete as ConstructCharPointer.
	/// </summary>
	internal static unsafe void ConstructWideCharPointer(global::std.wrapped_wchar_allocator* self, char** _Ptr, char** value)
	{
		var ptr = _Ptr;
		var flag = false;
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
				Module1.delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyWideCharPointer(global::std.wrapped_wchar_allocator* self, char** _Ptr)
	{
	}

	internal static unsafe char* AddressOf(char* _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyRange(byte* _First, byte* _Last, global::std.wrapped_byte_allocator* _Al)
	{
	}

	/// <summary>
	/// memmove allows overlapping ranges. The result points just past the copied bytes, so 10 bytes
	/// copied returns _Ptr + 10.
	/// </summary>
	internal static unsafe byte* UninitializedMove(global::std.byte_vector* self, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint count = (uint)(int)(_Last - _First);
		return (byte*)Module1.memmove((void*)_Ptr, (void*)_First, count) + (int)count;
	}

	internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, global::std.wrapped_char_allocator* _Al)
	{
	}

	/// <summary>
	/// Swaps the two 4-byte pointer values.
	/// </summary>
	internal static unsafe void SwapPointers(global::std._Ref_count_base** _Left, global::std._Ref_count_base** _Right)
	{
		var ptr = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = ptr;
	}

	internal static unsafe void SwapPointers(global::obbera.exp.Variant** _Left, global::obbera.exp.Variant** _Right)
	{
		var ptr = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = ptr;
	}

	/// <summary>
	/// Each element is 24 bytes: a 16-byte inline buffer, a length at 16 and a capacity at 20.
	/// Tidy(ptr, true, 0) runs on every element, and an empty range does nothing.
	/// </summary>
	internal static unsafe void DestroyRange(global::std.@string* _First, global::std.@string* _Last, global::std.wrapped_string_allocator* _Al)
	{
		var ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.Tidy(ptr, true, 0U);
				ptr = (global::std.@string*)((byte*)ptr + 24);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe void DestroyRange(short* _First, short* _Last, global::std.wrapped_short_allocator* _Al)
	{
	}

	/// <summary>
	/// The element count is doubled to get bytes; 5 shorts move 10 bytes and the result is _Ptr +
	/// 5.
	/// </summary>
	internal static unsafe short* UninitializedMove(global::std.short_vector* self, short* _First, short* _Last, short* _Ptr)
	{
		uint count = (uint)(int)((_Last - _First) * 2L);
		return (short*)((byte*)Module1.memmove((void*)_Ptr, (void*)_First, count) + (int)count);
	}

	internal static unsafe void DestroyRange(float* _First, float* _Last, global::std.wrapped_float_allocator* _Al)
	{
	}

	internal static unsafe byte* AllocateBytes(uint _Count, byte* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			if (uint.MaxValue >= _Count)
			{
				result = Module1.@new(_Count);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (byte*)0;
			}
		}
		return (byte*)((void*)result);
	}

	internal static unsafe float* AllocateFloats(uint _Count, float* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 1073741823 is uint.MaxValue / 4, so _Count << 2 cannot wrap; for example 1073741823
			// * 4 = 4294967292.
			if (1073741823U >= _Count)
			{
				result = Module1.@new(_Count << 2);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (float*)0;
			}
		}
		return (float*)((void*)result);
	}

	internal static unsafe short* AllocateShorts(uint _Count, short* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 2147483647 is uint.MaxValue / 2, so _Count << 1 stays below 4294967295.
			if (2147483647U >= _Count)
			{
				result = Module1.@new(_Count << 1);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (short*)0;
			}
		}
		return (short*)((void*)result);
	}

	internal static unsafe char* AllocateWideChars(uint _Count, char* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same bound as AllocateShorts for 2-byte elements: 2147483647 * 2 = 4294967294.
			if (2147483647U >= _Count)
			{
				result = Module1.@new(_Count << 1);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (char*)0;
			}
		}
		return (char*)((void*)result);
	}

	internal static unsafe void DestroyVirtualBase(global::std.basic_ios* self)
	{
		var ptr = (global::std.basic_ios*)((byte*)self + 80);
		Module1.Destroy(ptr);
		Module1.Destroy((global::std.ios_base*)ptr);
	}

	/// <summary>
	/// Measures the terminated text at _Ptr and passes that length on. _Ptr must not be null. An
	/// empty string gives 0 without scanning.
	/// </summary>
	internal static unsafe global::std.@string* AppendAssign(global::std.@string* self, sbyte* _Ptr)
	{
		uint num;
		if (*(sbyte*)_Ptr == 0)
		{
			num = 0U;
		}
		else
		{
			var ptr = _Ptr;
			do
			{
				ptr += 1L / (long)sizeof(sbyte);
			}
			while (*(sbyte*)ptr != 0);
			num = (uint)(int)(ptr - _Ptr);
		}
		return Module1.Append(self, _Ptr, num);
	}

	/// <summary>
	/// Same length scan as AppendAssign, then passes _Off and the measured length to the four-argument Insert.
	/// </summary>
	internal static unsafe global::std.@string* Insert(global::std.@string* self, uint _Off, sbyte* _Ptr)
	{
		uint num;
		if (*(sbyte*)_Ptr == 0)
		{
			num = 0U;
		}
		else
		{
			var ptr = _Ptr;
			do
			{
				ptr += 1L / (long)sizeof(sbyte);
			}
			while (*(sbyte*)ptr != 0);
			num = (uint)(int)(ptr - _Ptr);
		}
		return Module1.Insert(self, _Off, _Ptr, num);
	}

	/// <summary>
	/// Head and size are cleared before BuyHeadNode runs, so BuyHeadNode sees an empty container. The node it
	/// returns becomes the head at offset 0.
	/// </summary>
	internal static unsafe global::std.map* Initialize(global::std.map* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.BuyHeadNode((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.tree_iterator* Begin(global::std.tree* self, global::std.tree_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal static unsafe global::std.tree_const_iterator* Begin(global::std.tree* self, global::std.tree_const_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEmpty(global::std.tree* self)
	{
		// Empty exactly when the element count at offset 4 is zero.
		return *(int*)((byte*)self + 4) == 0;
	}

	/// <summary>
	/// Node values start at offset 16, after the links at 0, 4 and 8 and the flag bytes at 12 and
	/// 13.
	/// </summary>
	internal static unsafe global::std.map_value* Dereference(global::std.tree_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.map_value* Arrow(global::std.tree_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.tree_iterator* Increment(global::std.tree_iterator* self)
	{
		Module1.Increment((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	internal static unsafe global::std.tree_const_iterator* Initialize(global::std.tree_const_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe global::std.map_value* Dereference(global::std.tree_const_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.tree_const_iterator* Increment(global::std.tree_const_iterator* self)
	{
		Module1.Increment((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(global::std.tree_const_iterator* self, global::std.tree_const_iterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	/// <summary>
	/// Reads the flag byte at offset 52; any nonzero value counts as true.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmn(global::obbera.exp.lq* self)
	{
		return *((byte*)self + 52) != 0;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmo(global::obbera.exp.lq* self)
	{
		return *((byte*)self + 53) != 0;
	}

	/// <summary>
	/// The stored value starts at offset 4 of self and is assigned through Assign.
	/// </summary>
	internal static unsafe void SetValue(global::obbera.exp.StorageVariant* self, global::obbera.exp.DataStorage* rvalue)
	{
		Module1.Assign((global::obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
	}

	/// <summary>
	/// These fixed answers describe this value kind; only cmv, cna, cnb and cnd return true.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmt(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmu(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmv(global::obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmw(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmx(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmy(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmz(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cna(global::obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cnb(global::obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cnc(global::obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cnd(global::obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ToBool(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsBool(self);
	}

	internal static unsafe sbyte ToSByte(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsSByte(self);
	}

	internal static unsafe byte ToByte(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsByte(self);
	}

	internal static unsafe short ToInt16(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsInt16(self);
	}

	internal static unsafe ushort ToUInt16(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsUInt16(self);
	}

	internal static unsafe int ToInt32(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsInt32(self);
	}

	internal static unsafe uint ToUInt32(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsUInt32(self);
	}

	internal static unsafe long ToInt64(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsInt64(self);
	}

	internal static unsafe ulong ToUInt64(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsUInt64(self);
	}

	internal static unsafe float ToSingle(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsSingle(self);
	}

	internal static unsafe double ToDouble(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ValueAsDouble(self);
	}

	internal static unsafe global::obbera.exp.VariantMapIterator* Initialize(global::obbera.exp.VariantMapIterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe void Destroy(global::std.tree_comp* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	internal static unsafe void Destroy(global::std.tree_buy* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool Less(global::std.string_less* self, global::std.@string* _Left, global::std.@string* _Right)
	{
		return Module1.StringLess(_Left, _Right);
	}

	/// <summary>
	/// The previous count block at offset 4 goes to ReleaseReference before both fields are overwritten; a null
	/// block is skipped. The new pointer is at offset 0 and the new block at offset 4.
	/// </summary>
	internal static unsafe void Reset(global::std.variant_ptr_base* self, global::obbera.exp.Variant* _Other_ptr, global::std._Ref_count_base* _Other_rep)
	{
		var num = *(uint*)((byte*)self + 4);
		if (num != 0U)
		{
			Module1.ReleaseReference(num);
		}
		*(int*)((byte*)self + 4) = (int)((void*)_Other_rep);
		*(int*)self = (int)((void*)_Other_ptr);
	}

	/// <summary>
	/// Same setup as the map's Initialize: size at offset 4 starts at 0 and the head comes from BuyHeadNode. _Parg and _Al
	/// are not read.
	/// </summary>
	internal static unsafe global::std.tree* Initialize(global::std.tree* self, global::std.string_less* _Parg, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.BuyHeadNode((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.tree_iterator* Find(global::std.tree* self, global::std.tree_iterator* result, global::std.@string* _Keyval)
	{
		*(int*)result = (int)Module1.FindNode(self, _Keyval);
		return result;
	}

	/// <summary>
	/// Frees the whole subtree under _Rootnode. A nonzero byte at offset 13 marks the end-of-branch
	/// node, which is never freed here.
	/// </summary>
	internal static unsafe void EraseSubtree(global::std.tree* self, global::std.tree_node* _Rootnode)
	{
		var ptr = _Rootnode;
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				// The link at offset 8 is handled by recursion and the link at offset 0 by the
				// loop, so recursion depth grows only along the offset-8 side.
				Module1.EraseSubtree(self, (global::std.tree_node*)(*(int*)((byte*)ptr + 8)));
				// The next node is read before the current one is freed; reading it after delete
				// would touch released memory.
				ptr = (global::std.tree_node*)(*(int*)ptr);
				// The stored value at offset 16 is destroyed before its node's memory goes back to
				// delete.
				Module1.Destroy((global::std.map_value*)((byte*)_Rootnode + 16));
				Module1.delete((void*)_Rootnode);
				_Rootnode = ptr;
			}
			while (*((sbyte*)ptr + 13) == 0);
		}
	}

	internal static unsafe global::std.tree_node** LeftMost(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self);
	}

	internal static unsafe global::std.tree_node** RightMost(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self + 8);
	}

	internal static unsafe global::std.tree_node** Root(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self + 4);
	}

	internal static unsafe global::std.@string* Key(global::std.tree* self, global::std.tree_node* _Pnode)
	{
		return (global::std.@string*)((byte*)_Pnode + 16);
	}

	internal static unsafe global::std.string_less* KeyComp(global::std.tree_comp* self, global::std.string_less* result)
	{
		return result;
	}

	internal static unsafe global::std.map_value_allocator* Initialize(global::std.map_value_allocator* self)
	{
		return self;
	}

	internal static unsafe void Destroy(global::std.tree_alloc* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	internal static unsafe global::std.tree_iterator* Initialize(global::std.tree_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe global::std.tree_const_iterator* Initialize(global::std.tree_const_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe global::std.map_value* Arrow(global::std.tree_const_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreEqual(global::std.tree_const_iterator* self, global::std.tree_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe global::std.tree_unchecked_iterator* Initialize(global::std.tree_unchecked_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe global::std.tree_node* GetNode(global::std.tree_unchecked_iterator* self)
	{
		return (global::std.tree_node*)(*(int*)self);
	}

	internal static unsafe sbyte* Current(global::std.string_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreEqual(global::std.string_const_iterator* self, global::std.string_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Moves the stored pointer by _Off elements of 24 bytes; _Off = 2 adds 48, and a negative _Off
	/// moves back.
	/// </summary>
	internal static unsafe global::std.string_vector_const_iterator* Advance(global::std.string_vector_const_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	internal static unsafe global::std.map_value* AddressOf(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe global::std.map_value* Move(global::std.map_value* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Length (offset 16) and capacity (offset 20) are zeroed first, so Tidy starts from an empty
	/// string. Assign then copies _Count bytes from _Ptr.
	/// </summary>
	internal static unsafe global::std.@string* Initialize(global::std.@string* self, sbyte* _Ptr, uint _Count)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		Module1.Tidy(self, false, 0U);
		Module1.Assign(self, _Ptr, _Count);
		return self;
	}

	/// <summary>
	/// Maps the mode bits to a different bit set. Bit 1 clear gives 4, bit 2 clear adds 2, bit 8
	/// adds 8 and bit 4 adds 16. For example, mode 0 gives 6, mode 3 gives 0 and mode 4 gives 22.
	/// </summary>
	internal static unsafe int GetState(global::std.stringbuf* self, int _Mode)
	{
		var num = 0;
		int num2;
		if ((_Mode & 1) != 0)
		{
			num2 = num;
		}
		else
		{
			num2 = 4;
		}
		num = num2;
		if ((_Mode & 2) == 0)
		{
			num |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			num |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			num |= 16;
		}
		return num;
	}

	internal static unsafe global::std.@string* Key(global::std.tree* self, global::std.map_value* _Val)
	{
		return (global::std.@string*)_Val;
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize; the allocator argument is not read.
	/// </summary>
	internal static unsafe global::std.tree_comp* Initialize(global::std.tree_comp* self, global::std.string_less* unused, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.BuyHeadNode((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe void FreeNode(global::std.tree_alloc* self, global::std.tree_node* _Pnode)
	{
		Module1.delete((void*)_Pnode);
	}

	internal static unsafe global::std.wrapped_tree_node_allocator* GetAllocator(global::std.tree_alloc* self, global::std.wrapped_tree_node_allocator* result)
	{
		return result;
	}

	internal static unsafe void Deallocate(global::std.wrapped_tree_node_allocator* self, global::std.tree_node* _Ptr, uint _Count)
	{
		Module1.delete((void*)_Ptr);
	}

	internal static unsafe sbyte* NilFlag(global::std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13L);
	}

	internal static unsafe global::std.tree_node** Left(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((void*)_Pnode);
	}

	internal static unsafe global::std.tree_node** Parent(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((byte*)_Pnode + 4);
	}

	internal static unsafe global::std.tree_node** Right(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((byte*)_Pnode + 8);
	}

	internal static unsafe global::std.map_value* Value(global::std.tree_node* _Pnode)
	{
		return (global::std.map_value*)((byte*)_Pnode + 16);
	}

	internal static unsafe global::std.tree_unchecked_iterator* Initialize(global::std.tree_unchecked_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe sbyte* Current(global::std.string_const_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	/// <summary>
	/// Same 24-byte step as the string_vector_const_iterator Advance.
	/// </summary>
	internal static unsafe global::std.string_vector_iterator* Advance(global::std.string_vector_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize.
	/// </summary>
	internal static unsafe global::std.tree_buy* Initialize(global::std.tree_buy* self, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.BuyHeadNode((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.wrapped_tree_node_allocator* Initialize(global::std.wrapped_tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe void Deallocate(global::std.tree_node_allocator* self, global::std.tree_node* _Ptr, uint unused)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize, with BuyHeadNode called on self directly.
	/// </summary>
	internal static unsafe global::std.tree_alloc* Initialize(global::std.tree_alloc* self, global::std.map_value_allocator* allocator)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.BuyHeadNode(self);
		return self;
	}

	internal static unsafe global::std.tree_node_allocator* Initialize(global::std.tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe sbyte* Color(global::std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12L);
	}

	internal static unsafe global::std.tree_val* Initialize(global::std.tree_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static unsafe global::std.tree_node* Allocate(global::std.wrapped_tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 89478485 is uint.MaxValue / 48 rounded down, so 89478485 * 48 = 4294967280 still
			// fits in a uint; any larger count leaves result null and ends in ThrowBadAlloc.
			if (89478485U >= _Count)
			{
				result = Module1.@new(_Count * 48U);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (global::std.tree_node*)0;
			}
		}
		return (global::std.tree_node*)((void*)result);
	}

	internal static unsafe global::std.tree_node* Allocate(global::std.tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same 48-byte node limit as Allocate: 89478485 * 48 = 4294967280 does not wrap.
			if (89478485U >= _Count)
			{
				result = Module1.@new(_Count * 48U);
			}
			if (result == null)
			{
				Module1.ThrowBadAlloc();
				return (global::std.tree_node*)0;
			}
		}
		return (global::std.tree_node*)((void*)result);
	}

	/// <summary>
	/// Copies four doubles, 32 bytes in all, from vals into self.
	/// </summary>
	internal static unsafe global::cv.Vec4d* Initialize(global::cv.Vec4d* self, double* vals)
	{
		*(double*)self = *(double*)vals;
		*(double*)((byte*)self + 8) = *(double*)(vals + 8L / (long)sizeof(double));
		*(double*)((byte*)self + 16) = *(double*)(vals + 16L / (long)sizeof(double));
		*(double*)((byte*)self + 24) = *(double*)(vals + 24L / (long)sizeof(double));
		return self;
	}

	/// <summary>
	/// BuyNode creates a node holding _Val. InsertNode then receives the node and its value at offset 16 and
	/// writes the outcome into result.
	/// </summary>
	internal static unsafe global::std.tree_insert_result* Emplace(global::std.tree* self, global::std.tree_insert_result* result, global::std.string_variant_pair* _Val)
	{
		var ptr = Module1.BuyNode((global::std.tree_buy*)self, _Val);
		Module1.InsertNode(self, result, false, (global::std.map_value*)((byte*)ptr + 16), ptr);
		return result;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(global::obbera.exp.lt* self, global::obbera.exp.lt* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// Writes the value at offset 4 into pBuffer in the given byte order and returns what SerializeStorage
	/// returns.
	/// </summary>
	internal static unsafe uint SerializeValue(global::obbera.exp.StorageVariant* self, global::obbera.exp.Endian endian, sbyte* pBuffer)
	{
		return Module1.SerializeStorage((global::obbera.exp.DataStorage*)((byte*)self + 4), endian, pBuffer);
	}

	internal static unsafe uint SerializedValueSize(global::obbera.exp.StorageVariant* self)
	{
		return Module1.StorageSize((global::obbera.exp.DataStorage*)((byte*)self + 4));
	}

	internal static unsafe void* ValuePointer(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe void* ConstValuePointer(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe void* RawValuePointer(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe global::obbera.exp.VariantMapIterator* Increment(global::obbera.exp.VariantMapIterator* self)
	{
		Module1.Increment((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(global::obbera.exp.VariantMapIterator* self, global::obbera.exp.VariantMapIterator* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// True exactly when StringsEqual returns false for the same pair.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool StringsDiffer(global::std.@string* _Left, global::std.@string* _Right)
	{
		return !Module1.StringsEqual(_Left, _Right);
	}

	internal static unsafe void DestroyBase(global::obbera.exp.quantity.TemperatureUnitBase* self)
	{
	}

	internal static unsafe void Destroy(global::obbera.exp.quantity.unit.ev* self)
	{
	}

	internal static unsafe void Destroy(global::obbera.exp.quantity.unit.ey* self)
	{
	}

	internal static unsafe void Destroy(global::obbera.exp.quantity.unit.fc* self)
	{
	}

	internal static unsafe void Destroy(global::obbera.exp.quantity.unit.ff* self)
	{
	}

	internal static unsafe void Destroy(global::obbera.exp.quantity.unit.fi* self)
	{
	}

	/// <summary>
	/// Always true for any two arguments.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocatorsEqual(global::std.wrapped_char_allocator* _Left, global::std.wrapped_char_allocator* _Right)
	{
		return true;
	}

	internal static unsafe void ConstructByteAt(global::std.byte_allocator* _Al, byte* _Ptr, byte* value)
	{
		var ptr = _Ptr;
		var flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(sbyte*)_Ptr = *(sbyte*)value;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe sbyte* ValueTypeTag(sbyte* unused)
	{
		return (sbyte*)0;
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag PointerCategory(sbyte* first, sbyte* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe global::std.@string* AddressOf(global::std.@string* _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::std.random_access_iterator_tag* IteratorCategoryOf(global::std.random_access_iterator_tag* self, global::std.@string** unused)
	{
		return self;
	}

	internal static unsafe void ConstructShortAt(global::std.short_allocator* _Al, short* _Ptr, short* value)
	{
		var ptr = _Ptr;
		var flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(short*)_Ptr = *(short*)value;
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe float* ValueTypeTag(float* unused)
	{
		return (float*)0;
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag PointerCategory(float* first, float* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Same zero fill as FillZeros; the tag and the extra pointer are not read.
	/// </summary>
	internal static unsafe void FillZeros(float* _First, uint _Count, global::std.wrapped_float_allocator* allocator, float* unused, global::std._Scalar_ptr_iterator_tag tag)
	{
		var ptr = _First;
		var num = _Count;
		var ptr2 = ptr;
		if (0U < _Count)
		{
			do
			{
				*(int*)ptr2 = 0;
				num -= 1U;
				ptr2 += 4L / (long)sizeof(float);
			}
			while (num > 0U);
		}
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocatorsEqual(global::std.char_allocator* left, global::std.char_allocator* right)
	{
		return true;
	}

	internal static unsafe sbyte** AddressOf(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructCharPointerAt(global::std.char_allocator* _Al, sbyte** _Ptr, sbyte** value)
	{
		var ptr = _Ptr;
		var flag = false;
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
				Module1.delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyCharPointerAt(global::std.char_allocator* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe char** AddressOf(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructWideCharPointerAt(global::std.wchar_allocator* _Al, char** _Ptr, char** value)
	{
		var ptr = _Ptr;
		var flag = false;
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
				Module1.delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyWideCharPointerAt(global::std.wchar_allocator* _Al, char** _Ptr)
	{
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag PointerCategoryOf(byte* first, byte* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DestroyRange(byte* _First, byte* _Last, global::std.wrapped_byte_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Copies _Last - _First bytes, overlap allowed, and returns the end of the destination range.
	/// </summary>
	internal static unsafe byte* UninitializedCopy(byte* _First, byte* _Last, byte* _Dest, global::std.wrapped_byte_allocator* _Al)
	{
		var num = (uint)(int)(_Last - _First);
		return (byte*)Module1.memmove((void*)_Dest, (void*)_First, num) + (int)num;
	}

	internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, global::std.wrapped_char_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe global::std._Ref_count_base** AddressOf(global::std._Ref_count_base** _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::obbera.exp.Variant** AddressOf(global::obbera.exp.Variant** _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::std._Nonscalar_ptr_iterator_tag PointerCategory(global::std.@string* first, global::std.@string* last)
	{
		global::std._Nonscalar_ptr_iterator_tag result = default(global::std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Same per-element teardown as the three-argument DestroyRange, stepping 24 bytes at a time.
	/// </summary>
	internal static unsafe void DestroyRange(global::std.@string* _First, global::std.@string* _Last, global::std.wrapped_string_allocator* _Al, global::std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.Tidy(_First, true, 0U);
				_First = (global::std.@string*)((byte*)_First + 24);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag PointerCategory(short* first, short* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DestroyRange(short* _First, short* _Last, global::std.wrapped_short_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Same byte count as UninitializedMove: (_Last - _First) shorts times 2.
	/// </summary>
	internal static unsafe short* UninitializedCopy(short* _First, short* _Last, short* _Dest, global::std.wrapped_short_allocator* _Al)
	{
		var num = (uint)(int)((_Last - _First) * 2L);
		return (short*)((byte*)Module1.memmove((void*)_Dest, (void*)_First, num) + (int)num);
	}

	internal static unsafe void DestroyRange(float* _First, float* _Last, global::std.wrapped_float_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe bool* AddressOf(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::obbera.exp.DataStorage* AddressOf(global::obbera.exp.DataStorage* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignValue(global::obbera.exp.StorageVariant* self, global::obbera.exp.DataStorage* rvalue)
	{
		Module1.Assign((global::obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool StringLess(global::std.@string* _Left, global::std.@string* _Right)
	{
		// Returns true only when _Left sorts before _Right. The length is read from offset 16, and
		// a capacity of 16 or more at offset 20 means the text lives in a heap block whose pointer
		// is at offset 0. Below 16 the text sits inline in the first 16 bytes, so 15 characters
		// plus the terminator fit.
		var count = (uint)(*(int*)((byte*)_Right + 16));
		byte* data;
		if (16U <= *(uint*)((byte*)_Right + 20))
		{
			data = (byte*)(*(int*)_Right);
		}
		else
		{
			data = (byte*)_Right;
		}
		// Compares all of _Left from position 0 against count bytes of _Right; only a negative
		// result counts as less, so equal keys give false.
		return Module1.Compare(_Left, 0U, (uint)(*(int*)((byte*)_Left + 16)), (sbyte*)data, count) < 0;
	}

	internal static unsafe global::std.map_value* ForwardValue(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyNodeValue(global::std.wrapped_tree_node_allocator* self, global::std.map_value* _Ptr)
	{
		Module1.Destroy(_Ptr);
	}

	internal static unsafe global::std.map_value* MoveValue(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe global::std.@string* Key(global::std.map_value* _Val)
	{
		return (global::std.@string*)_Val;
	}

	internal static unsafe global::std.tree_node** AddressOf(global::std.tree_node** _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyNodePointer(global::std.wrapped_tree_node_allocator* self, global::std.tree_node** _Ptr)
	{
	}

	/// <summary>
	/// Swaps the single bytes at _Left and _Right.
	/// </summary>
	internal static unsafe void Swap(sbyte* _Left, sbyte* _Right)
	{
		var tmp = *(sbyte*)_Left;
		*(sbyte*)_Left = *(sbyte*)_Right;
		*(sbyte*)_Right = tmp;
	}
}
