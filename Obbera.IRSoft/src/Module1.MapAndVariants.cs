/*
 * Raw 32-bit memory-layout helpers for a string-keyed tree map of variants, byte, short, float and
 * string buffers, and storage variants. Every pointer field is read and written as a 4-byte int.
 * Map-like objects keep a head node at offset 0 and an element count at offset 4. Tree nodes hold
 * Left at 0, Parent at 4, Right at 8, a color byte at 12, a nil byte at 13 and the key/value pair
 * at 16. Iterators carry only a node pointer. StorageVariant helpers forward to a DataStorage at
 * offset 4, and each Allocate* helper checks its count for overflow before calling new.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Identity helper that returns its argument unchanged. The Move and AddressOf overloads below
	/// work the same way.
	/// </summary>
	internal static unsafe byte* Forward(byte* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores one byte from value into _Ptr when _Ptr is not null. If the store throws, the finally
	/// block passes the target to delete before the exception leaves.
	/// </summary>
	internal static unsafe void ConstructByte(std.wrapped_byte_allocator* self, byte* _Ptr, byte* value)
	{
		var ptr = _Ptr;
		// flag becomes true only after the store finishes, so the finally block can tell a normal
		// exit from an exception.
		var flag = false;
		try
		{
			// A null target skips the store and still counts as success, so nothing is deleted.
			if (_Ptr != null)
			{
				*(sbyte*)_Ptr = *(sbyte*)value;
			}
			flag = true;
		}
		finally
		{
			// delete runs only when the try block did not reach flag = true.
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe std.char_vector* Move(std.char_vector* _Arg)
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
	/// Same guarded store as ConstructByte, but copies a 2-byte short.
	/// </summary>
	internal static unsafe void ConstructShort(std.wrapped_short_allocator* self, short* _Ptr, short* value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Writes the int 0 into each of _Count floats. That is the same bit pattern as 0.0f. For
	/// example, a count of 3 clears 12 bytes starting at _First.
	/// </summary>
	internal static unsafe void FillZeros(float* _First, uint _Count, std.wrapped_float_allocator* _Al)
	{
		var remaining = _Count;
		var next = _First;
		// A zero count writes nothing. The do-while would otherwise run once and then wrap
		// remaining around to uint.MaxValue.
		if (0U < _Count)
		{
			do
			{
				*(int*)next = 0;
				remaining -= 1U;
				next++;
			}
			while (remaining > 0U);
		}
	}

	/// <summary>
	/// Same guarded pattern as ConstructByte, but copies a 4-byte pointer value from value into
	/// _Ptr.
	/// </summary>
	internal static unsafe void ConstructCharPointer(std.wrapped_char_allocator* self, sbyte** _Ptr, sbyte** value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Does nothing, because a stored char pointer has nothing to release.
	/// </summary>
	internal static unsafe void DestroyCharPointer(std.wrapped_char_allocator* self, sbyte** _Ptr)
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
				result = @new(_Count);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (sbyte*)result;
	}

	/// <summary>
	/// Same 4-byte pointer store and failure-only delete as ConstructCharPointer.
	/// </summary>
	internal static unsafe void ConstructWideCharPointer(std.wrapped_wchar_allocator* self, char** _Ptr, char** value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyWideCharPointer(std.wrapped_wchar_allocator* self, char** _Ptr)
	{
	}

	internal static unsafe char* AddressOf(char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Does nothing. Byte elements need no teardown, so any range is accepted, empty or not.
	/// </summary>
	internal static unsafe void DestroyRange(byte* _First, byte* _Last, std.wrapped_byte_allocator* _Al)
	{
	}

	/// <summary>
	/// Moves the bytes in [_First, _Last) to _Ptr and returns one past the last byte written.
	/// memmove allows the source and destination to overlap.
	/// </summary>
	internal static unsafe byte* UninitializedMove(std.byte_vector* self, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint count = (uint)(_Last - _First);
		// With 5 bytes between _First and _Last, memmove copies 5 bytes and the result is _Ptr +
		// 5.
		return (byte*)memmove(_Ptr, _First, count) + (int)count;
	}

	internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, std.wrapped_char_allocator* _Al)
	{
	}

	/// <summary>
	/// Exchanges the two 4-byte pointer values in place, using one temporary.
	/// </summary>
	internal static unsafe void SwapPointers(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
	{
		var temp = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = temp;
	}

	internal static unsafe void SwapPointers(obbera.exp.Variant** _Left, obbera.exp.Variant** _Right)
	{
		var temp = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = temp;
	}

	/// <summary>
	/// Each element is 24 bytes: a 16-byte inline buffer, a length at 16 and a capacity at 20.
	/// Tidy(ptr, true, 0) runs on every element, and an empty range does nothing.
	/// </summary>
	internal static unsafe void DestroyRange(std.@string* _First, std.@string* _Last, std.wrapped_string_allocator* _Al)
	{
		var element = _First;
		if (_First != _Last)
		{
			do
			{
				Tidy(element, true, 0U);
				// The loop stops only when element equals _Last exactly, so _Last must lie a whole
				// number of 24-byte steps after _First.
				element = (std.@string*)((byte*)element + 24);
			}
			while (element != _Last);
		}
	}

	internal static unsafe void DestroyRange(short* _First, short* _Last, std.wrapped_short_allocator* _Al)
	{
	}

	/// <summary>
	/// Copies the shorts in [_First, _Last) to _Ptr with memmove and returns the pointer just past
	/// the last short written.
	/// </summary>
	internal static unsafe short* UninitializedMove(std.short_vector* self, short* _First, short* _Last, short* _Ptr)
	{
		// Pointer subtraction gives a count of shorts, so it is doubled to get bytes. For example,
		// 3 shorts become 6 bytes, and the result is _Ptr + 3 shorts.
		uint count = (uint)((_Last - _First) * 2);
		return (short*)((byte*)memmove(_Ptr, _First, count) + (int)count);
	}

	internal static unsafe void DestroyRange(float* _First, float* _Last, std.wrapped_float_allocator* _Al)
	{
	}

	/// <summary>
	/// Same rules as AllocateChars for 1-byte elements. A zero count returns null, and a failed new
	/// calls ThrowBadAlloc and returns null.
	/// </summary>
	internal static unsafe byte* AllocateBytes(uint _Count, byte* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			if (uint.MaxValue >= _Count)
			{
				result = @new(_Count);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (byte*)result;
	}

	/// <summary>
	/// Allocates _Count 4-byte floats. A zero count returns null, and a failed allocation calls
	/// ThrowBadAlloc.
	/// </summary>
	internal static unsafe float* AllocateFloats(uint _Count, float* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 1073741823 is uint.MaxValue / 4 rounded down, so 1073741823 * 4 = 4294967292 still
			// fits. Any larger count leaves result null and ends in ThrowBadAlloc.
			if (1073741823U >= _Count)
			{
				result = @new(_Count << 2);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (float*)result;
	}

	/// <summary>
	/// Allocates _Count 2-byte shorts, with the same null and ThrowBadAlloc handling as the other
	/// Allocate helpers.
	/// </summary>
	internal static unsafe short* AllocateShorts(uint _Count, short* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 2147483647 * 2 = 4294967294 fits in a uint, so the shift cannot wrap for any count
			// that passes this test.
			if (2147483647U >= _Count)
			{
				result = @new(_Count << 1);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (short*)result;
	}

	internal static unsafe char* AllocateWideChars(uint _Count, char* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same bound as AllocateShorts for 2-byte elements: 2147483647 * 2 = 4294967294.
			if (2147483647U >= _Count)
			{
				result = @new(_Count << 1);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (char*)result;
	}

	/// <summary>
	/// Tears down the object at offset 80 from self, first as a basic_ios and then as its ios_base.
	/// </summary>
	internal static unsafe void DestroyVirtualBase(std.basic_ios* self)
	{
		var ios = (std.basic_ios*)((byte*)self + 80);
		// The basic_ios teardown runs before the ios_base teardown on the same address, so the
		// more derived part goes first.
		Destroy(ios);
		Destroy((std.ios_base*)ios);
	}

	/// <summary>
	/// Measures the zero-terminated string at _Ptr and appends that many bytes to self through
	/// Append. The terminator itself is not appended.
	/// </summary>
	internal static unsafe std.@string* AppendAssign(std.@string* self, sbyte* _Ptr)
	{
		uint length;
		// If the first byte is already 0, the length is 0 and the scan below is skipped.
		if (*(sbyte*)_Ptr == 0)
		{
			length = 0U;
		}
		else
		{
			var end = _Ptr;
			do
			{
				end++;
			}
			while (*(sbyte*)end != 0);
			// For the bytes 'a', 'b', 0, end stops at offset 2, so length is 2.
			length = (uint)(end - _Ptr);
		}
		return Append(self, _Ptr, length);
	}

	/// <summary>
	/// Same length scan as AppendAssign, then passes _Off and the measured length to the four-argument Insert.
	/// </summary>
	internal static unsafe std.@string* Insert(std.@string* self, uint _Off, sbyte* _Ptr)
	{
		uint length;
		if (*(sbyte*)_Ptr == 0)
		{
			length = 0U;
		}
		else
		{
			var end = _Ptr;
			do
			{
				end++;
			}
			while (*(sbyte*)end != 0);
			length = (uint)(end - _Ptr);
		}
		return Insert(self, _Off, _Ptr, length);
	}

	/// <summary>
	/// Head and size are cleared before BuyHeadNode runs, so BuyHeadNode sees an empty container. The node it
	/// returns becomes the head at offset 0.
	/// </summary>
	internal static unsafe std.map* Initialize(std.map* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)BuyHeadNode((std.tree_alloc*)self);
		return self;
	}

	/// <summary>
	/// Copies the 4-byte value at offset 0 of self, which is the head pointer that Initialize fills
	/// from BuyHeadNode, into result.
	/// </summary>
	internal static unsafe std.tree_iterator* Begin(std.tree* self, std.tree_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal static unsafe std.tree_const_iterator* Begin(std.tree* self, std.tree_const_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	/// <summary>
	/// The count lives at offset 4. Initialize sets it to 0, so a freshly set-up tree reports
	/// empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEmpty(std.tree* self)
	{
		return *(int*)((byte*)self + 4) == 0;
	}

	/// <summary>
	/// An iterator holds one node pointer, and the key/value pair sits 16 bytes into the node. The
	/// same layout is used by Value and Arrow.
	/// </summary>
	internal static unsafe std.map_value* Dereference(std.tree_iterator* self)
	{
		return (std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe std.map_value* Arrow(std.tree_iterator* self)
	{
		return (std.map_value*)(*(int*)self + 16);
	}

	/// <summary>
	/// Steps through the unchecked-iterator Increment. The cast works because both iterators keep
	/// their node pointer at offset 0.
	/// </summary>
	internal static unsafe std.tree_iterator* Increment(std.tree_iterator* self)
	{
		Increment((std.tree_unchecked_iterator*)self);
		return self;
	}

	/// <summary>
	/// Leaves the iterator holding a null node pointer.
	/// </summary>
	internal static unsafe std.tree_const_iterator* Initialize(std.tree_const_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe std.map_value* Dereference(std.tree_const_iterator* self)
	{
		return (std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe std.tree_const_iterator* Increment(std.tree_const_iterator* self)
	{
		Increment((std.tree_unchecked_iterator*)self);
		return self;
	}

	/// <summary>
	/// Two iterators differ exactly when their stored node pointers differ. No node is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(std.tree_const_iterator* self, std.tree_const_iterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	/// <summary>
	/// Returns true when the byte at offset 52 is nonzero. cmo does the same with offset 53.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmn(obbera.exp.lq* self)
	{
		return *((byte*)self + 52) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmo(obbera.exp.lq* self)
	{
		return *((byte*)self + 53) != 0;
	}

	/// <summary>
	/// The stored value starts at offset 4 of self and is assigned through Assign.
	/// </summary>
	internal static unsafe void SetValue(obbera.exp.StorageVariant* self, obbera.exp.DataStorage* rvalue)
	{
		Assign((obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
	}

	/// <summary>
	/// This predicate and the ones after it return a constant no matter what self holds. cmv, cna,
	/// cnb and cnd return true, and cmt, cmu, cmw, cmx, cmy, cmz and cnc return false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmt(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmu(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmv(obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmw(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmx(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmy(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cmz(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cna(obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cnb(obbera.exp.StorageVariant* self)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cnc(obbera.exp.StorageVariant* self)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cnd(obbera.exp.StorageVariant* self)
	{
		return true;
	}

	/// <summary>
	/// Each To* conversion in this run forwards self to the matching ValueAs* helper and returns
	/// its result unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ToBool(obbera.exp.StorageVariant* self)
	{
		return ValueAsBool(self);
	}

	internal static unsafe sbyte ToSByte(obbera.exp.StorageVariant* self)
	{
		return ValueAsSByte(self);
	}

	internal static unsafe byte ToByte(obbera.exp.StorageVariant* self)
	{
		return ValueAsByte(self);
	}

	internal static unsafe short ToInt16(obbera.exp.StorageVariant* self)
	{
		return ValueAsInt16(self);
	}

	internal static unsafe ushort ToUInt16(obbera.exp.StorageVariant* self)
	{
		return ValueAsUInt16(self);
	}

	internal static unsafe int ToInt32(obbera.exp.StorageVariant* self)
	{
		return ValueAsInt32(self);
	}

	internal static unsafe uint ToUInt32(obbera.exp.StorageVariant* self)
	{
		return ValueAsUInt32(self);
	}

	internal static unsafe long ToInt64(obbera.exp.StorageVariant* self)
	{
		return ValueAsInt64(self);
	}

	internal static unsafe ulong ToUInt64(obbera.exp.StorageVariant* self)
	{
		return ValueAsUInt64(self);
	}

	internal static unsafe float ToSingle(obbera.exp.StorageVariant* self)
	{
		return ValueAsSingle(self);
	}

	internal static unsafe double ToDouble(obbera.exp.StorageVariant* self)
	{
		return ValueAsDouble(self);
	}

	/// <summary>
	/// Starts the iterator with a null node pointer.
	/// </summary>
	internal static unsafe obbera.exp.VariantMapIterator* Initialize(obbera.exp.VariantMapIterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Frees only the block whose pointer is at offset 0, which is the head node. Other nodes are
	/// released by EraseSubtree, not here.
	/// </summary>
	internal static unsafe void Destroy(std.tree_comp* self)
	{
		delete((void*)(*(int*)self));
	}

	internal static unsafe void Destroy(std.tree_buy* self)
	{
		delete((void*)(*(int*)self));
	}

	/// <summary>
	/// Delegates to StringLess, which returns true when _Left orders before _Right.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.string_less* self, std.@string* _Left, std.@string* _Right)
	{
		return StringLess(_Left, _Right);
	}

	/// <summary>
	/// The previous count block at offset 4 goes to ReleaseReference before both fields are overwritten; a null
	/// block is skipped. The new pointer is at offset 0 and the new block at offset 4.
	/// </summary>
	internal static unsafe void Reset(std.variant_ptr_base* self, obbera.exp.Variant* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		// The old count block is read before the fields are overwritten, so it can still be
		// released afterwards.
		var refCount = *(uint*)((byte*)self + 4);
		if (refCount != 0U)
		{
			ReleaseReference(refCount);
		}
		*(int*)((byte*)self + 4) = (int)_Other_rep;
		*(int*)self = (int)_Other_ptr;
	}

	/// <summary>
	/// Same setup as the map's Initialize: size at offset 4 starts at 0 and the head comes from BuyHeadNode. _Parg and _Al
	/// are not read.
	/// </summary>
	internal static unsafe std.tree* Initialize(std.tree* self, std.string_less* _Parg, std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)BuyHeadNode((std.tree_alloc*)self);
		return self;
	}

	/// <summary>
	/// Stores whatever node pointer FindNode returns in result. The tree itself is not changed.
	/// </summary>
	internal static unsafe std.tree_iterator* Find(std.tree* self, std.tree_iterator* result, std.@string* _Keyval)
	{
		*(int*)result = (int)FindNode(self, _Keyval);
		return result;
	}

	/// <summary>
	/// Frees every node reachable from _Rootnode, stopping at nodes whose nil byte at offset 13 is
	/// nonzero. It recurses into right children and loops down left children.
	/// </summary>
	internal static unsafe void EraseSubtree(std.tree* self, std.tree_node* _Rootnode)
	{
		var next = _Rootnode;
		// A nil start node means an empty subtree, so nothing is freed.
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				// The right subtree at offset 8 is erased first, while this node is still valid.
				EraseSubtree(self, (std.tree_node*)(*(int*)((byte*)next + 8)));
				// The left child at offset 0 is saved before the delete below, because the node's
				// memory is gone afterwards.
				next = (std.tree_node*)(*(int*)next);
				Destroy((std.map_value*)((byte*)_Rootnode + 16));
				// The value at offset 16 is destroyed before the node memory is released.
				delete(_Rootnode);
				_Rootnode = next;
			}
			while (*((sbyte*)next + 13) == 0);
		}
	}

	/// <summary>
	/// Returns the address of the head's Left slot at offset 0. Root and RightMost return the
	/// Parent slot at 4 and the Right slot at 8 of that same head node.
	/// </summary>
	internal static unsafe std.tree_node** LeftMost(std.tree* self)
	{
		return (std.tree_node**)(*(int*)self);
	}

	internal static unsafe std.tree_node** RightMost(std.tree* self)
	{
		return (std.tree_node**)(*(int*)self + 8);
	}

	internal static unsafe std.tree_node** Root(std.tree* self)
	{
		return (std.tree_node**)(*(int*)self + 4);
	}

	/// <summary>
	/// The key is the string at the start of the node's value, 16 bytes into the node.
	/// </summary>
	internal static unsafe std.@string* Key(std.tree* self, std.tree_node* _Pnode)
	{
		return (std.@string*)((byte*)_Pnode + 16);
	}

	/// <summary>
	/// Returns result untouched. No comparator state is copied.
	/// </summary>
	internal static unsafe std.string_less* KeyComp(std.tree_comp* self, std.string_less* result)
	{
		return result;
	}

	internal static unsafe std.map_value_allocator* Initialize(std.map_value_allocator* self)
	{
		return self;
	}

	/// <summary>
	/// Frees the head node pointer stored at offset 0. This is the matching release for the head
	/// that Initialize obtains from BuyHeadNode.
	/// </summary>
	internal static unsafe void Destroy(std.tree_alloc* self)
	{
		delete((void*)(*(int*)self));
	}

	/// <summary>
	/// Only the node pointer is stored. _Plist is not read.
	/// </summary>
	internal static unsafe std.tree_iterator* Initialize(std.tree_iterator* self, std.tree_node* _Pnode, std.tree_val* _Plist)
	{
		*(int*)self = (int)_Pnode;
		return self;
	}

	internal static unsafe std.tree_const_iterator* Initialize(std.tree_const_iterator* self, std.tree_node* _Pnode, std.tree_val* _Plist)
	{
		*(int*)self = (int)_Pnode;
		return self;
	}

	internal static unsafe std.map_value* Arrow(std.tree_const_iterator* self)
	{
		return (std.map_value*)(*(int*)self + 16);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreEqual(std.tree_const_iterator* self, std.tree_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe std.tree_unchecked_iterator* Initialize(std.tree_unchecked_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Returns the node pointer stored at offset 0 of the iterator.
	/// </summary>
	internal static unsafe std.tree_node* GetNode(std.tree_unchecked_iterator* self)
	{
		return (std.tree_node*)(*(int*)self);
	}

	/// <summary>
	/// Returns the character pointer stored at offset 0 of the iterator.
	/// </summary>
	internal static unsafe sbyte* Current(std.string_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreEqual(std.string_const_iterator* self, std.string_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Moves the iterator by _Off elements of 24 bytes each. For example, _Off = 2 adds 48 bytes
	/// and _Off = -1 subtracts 24.
	/// </summary>
	internal static unsafe std.string_vector_const_iterator* Advance(std.string_vector_const_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	internal static unsafe std.map_value* AddressOf(std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe std.map_value* Move(std.map_value* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Length (offset 16) and capacity (offset 20) are zeroed first, so Tidy starts from an empty
	/// string. Assign then copies _Count bytes from _Ptr.
	/// </summary>
	internal static unsafe std.@string* Initialize(std.@string* self, sbyte* _Ptr, uint _Count)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		Tidy(self, false, 0U);
		Assign(self, _Ptr, _Count);
		return self;
	}

	/// <summary>
	/// Builds a state mask from _Mode. A clear bit 0 gives 4, a clear bit 1 adds 2, a set bit 3
	/// adds 8, and a set bit 2 adds 16.
	/// </summary>
	internal static unsafe int GetState(std.stringbuf* self, int _Mode)
	{
		var state = 0;
		if ((_Mode & 1) == 0)
		{
			state = 4;
		}
		if ((_Mode & 2) == 0)
		{
			state |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			state |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			state |= 16;
		}
		// Worked values: _Mode 0 gives 6, _Mode 3 gives 0, _Mode 1 gives 2, and _Mode 12 gives 4 |
		// 2 | 8 | 16 = 30.
		return state;
	}

	/// <summary>
	/// The key is the string at offset 0 of the value, so the value pointer is returned as a string
	/// pointer.
	/// </summary>
	internal static unsafe std.@string* Key(std.tree* self, std.map_value* _Val)
	{
		return (std.@string*)_Val;
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize; the allocator argument is not read.
	/// </summary>
	internal static unsafe std.tree_comp* Initialize(std.tree_comp* self, std.string_less* unused, std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)BuyHeadNode((std.tree_alloc*)self);
		return self;
	}

	/// <summary>
	/// Releases the node memory with delete. The node's value is not destroyed here.
	/// </summary>
	internal static unsafe void FreeNode(std.tree_alloc* self, std.tree_node* _Pnode)
	{
		delete(_Pnode);
	}

	internal static unsafe std.wrapped_tree_node_allocator* GetAllocator(std.tree_alloc* self, std.wrapped_tree_node_allocator* result)
	{
		return result;
	}

	/// <summary>
	/// _Count is ignored. One delete frees the block.
	/// </summary>
	internal static unsafe void Deallocate(std.wrapped_tree_node_allocator* self, std.tree_node* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Nil byte at offset 13 of a node. EraseSubtree stops on a nonzero value here.
	/// </summary>
	internal static unsafe sbyte* NilFlag(std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13L);
	}

	/// <summary>
	/// Address of the Left slot, which is offset 0 of the node.
	/// </summary>
	internal static unsafe std.tree_node** Left(std.tree_node* _Pnode)
	{
		return (std.tree_node**)(_Pnode);
	}

	internal static unsafe std.tree_node** Parent(std.tree_node* _Pnode)
	{
		return (std.tree_node**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.tree_node** Right(std.tree_node* _Pnode)
	{
		return (std.tree_node**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.map_value* Value(std.tree_node* _Pnode)
	{
		return (std.map_value*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.tree_unchecked_iterator* Initialize(std.tree_unchecked_iterator* self, std.tree_node* _Pnode, std.tree_val* _Plist)
	{
		*(int*)self = (int)_Pnode;
		return self;
	}

	internal static unsafe sbyte* Current(std.string_const_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	/// <summary>
	/// Same 24-byte step as the string_vector_const_iterator Advance.
	/// </summary>
	internal static unsafe std.string_vector_iterator* Advance(std.string_vector_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize.
	/// </summary>
	internal static unsafe std.tree_buy* Initialize(std.tree_buy* self, std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)BuyHeadNode((std.tree_alloc*)self);
		return self;
	}

	internal static unsafe std.wrapped_tree_node_allocator* Initialize(std.wrapped_tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe void Deallocate(std.tree_node_allocator* self, std.tree_node* _Ptr, uint unused)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Same empty-container setup as the map's Initialize, with BuyHeadNode called on self directly.
	/// </summary>
	internal static unsafe std.tree_alloc* Initialize(std.tree_alloc* self, std.map_value_allocator* allocator)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)BuyHeadNode(self);
		return self;
	}

	internal static unsafe std.tree_node_allocator* Initialize(std.tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe sbyte* Color(std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12L);
	}

	/// <summary>
	/// Clears the head and count fields but, unlike the other Initialize overloads, does not call
	/// BuyHeadNode. The head stays null.
	/// </summary>
	internal static unsafe std.tree_val* Initialize(std.tree_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static unsafe std.tree_node* Allocate(std.wrapped_tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 89478485 is uint.MaxValue / 48 rounded down, so 89478485 * 48 = 4294967280 still
			// fits in a uint; any larger count leaves result null and ends in ThrowBadAlloc.
			if (89478485U >= _Count)
			{
				result = @new(_Count * 48U);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (std.tree_node*)result;
	}

	internal static unsafe std.tree_node* Allocate(std.tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same 48-byte node limit as Allocate: 89478485 * 48 = 4294967280 does not wrap.
			if (89478485U >= _Count)
			{
				result = @new(_Count * 48U);
			}
			if (result == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (std.tree_node*)result;
	}

	/// <summary>
	/// Copies four doubles from vals into consecutive 8-byte slots, so vals must hold at least four
	/// values.
	/// </summary>
	internal static unsafe cv.Vec4d* Initialize(cv.Vec4d* self, double* vals)
	{
		*(double*)self = vals[0];
		*(double*)((byte*)self + 8) = vals[1];
		*(double*)((byte*)self + 16) = vals[2];
		*(double*)((byte*)self + 24) = vals[3];
		return self;
	}

	/// <summary>
	/// BuyNode creates a node holding _Val. InsertNode then receives the node and its value at offset 16 and
	/// writes the outcome into result.
	/// </summary>
	internal static unsafe std.tree_insert_result* Emplace(std.tree* self, std.tree_insert_result* result, std.string_variant_pair* _Val)
	{
		var node = BuyNode((std.tree_buy*)self, _Val);
		// The value pointer passed here is node + 16, the same address that Value(node) returns.
		InsertNode(self, result, false, (std.map_value*)((byte*)node + 16), node);
		return result;
	}

	/// <summary>
	/// Compares only the 4-byte values at offset 0 of the two objects.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(obbera.exp.lt* self, obbera.exp.lt* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// Writes the value at offset 4 into pBuffer in the given byte order and returns what SerializeStorage
	/// returns.
	/// </summary>
	internal static unsafe uint SerializeValue(obbera.exp.StorageVariant* self, obbera.exp.Endian endian, sbyte* pBuffer)
	{
		return SerializeStorage((obbera.exp.DataStorage*)((byte*)self + 4), endian, pBuffer);
	}

	/// <summary>
	/// Returns StorageSize for the DataStorage at offset 4. This is the size that SerializeValue
	/// works with.
	/// </summary>
	internal static unsafe uint SerializedValueSize(obbera.exp.StorageVariant* self)
	{
		return StorageSize((obbera.exp.DataStorage*)((byte*)self + 4));
	}

	/// <summary>
	/// ValuePointer, ConstValuePointer and RawValuePointer each return the same address, self + 4.
	/// </summary>
	internal static unsafe void* ValuePointer(obbera.exp.StorageVariant* self)
	{
		return (byte*)self + 4;
	}

	internal static unsafe void* ConstValuePointer(obbera.exp.StorageVariant* self)
	{
		return (byte*)self + 4;
	}

	internal static unsafe void* RawValuePointer(obbera.exp.StorageVariant* self)
	{
		return (byte*)self + 4;
	}

	/// <summary>
	/// Advances through the unchecked-iterator Increment, since the node pointer is at offset 0
	/// here too.
	/// </summary>
	internal static unsafe obbera.exp.VariantMapIterator* Increment(obbera.exp.VariantMapIterator* self)
	{
		Increment((std.tree_unchecked_iterator*)self);
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreDifferent(obbera.exp.VariantMapIterator* self, obbera.exp.VariantMapIterator* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// True exactly when StringsEqual returns false for the same pair.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringsDiffer(std.@string* _Left, std.@string* _Right)
	{
		return !StringsEqual(_Left, _Right);
	}

	/// <summary>
	/// Does nothing. The unit Destroy overloads that follow are empty as well.
	/// </summary>
	internal static unsafe void DestroyBase(obbera.exp.quantity.TemperatureUnitBase* self)
	{
	}

	internal static unsafe void Destroy(obbera.exp.quantity.unit.ev* self)
	{
	}

	internal static unsafe void Destroy(obbera.exp.quantity.unit.ey* self)
	{
	}

	internal static unsafe void Destroy(obbera.exp.quantity.unit.fc* self)
	{
	}

	internal static unsafe void Destroy(obbera.exp.quantity.unit.ff* self)
	{
	}

	internal static unsafe void Destroy(obbera.exp.quantity.unit.fi* self)
	{
	}

	/// <summary>
	/// Any two such allocators compare equal. This overload and the char_allocator overload both
	/// return true unconditionally.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AllocatorsEqual(std.wrapped_char_allocator* _Left, std.wrapped_char_allocator* _Right)
	{
		return true;
	}

	/// <summary>
	/// Same guarded one-byte store as ConstructByte: a null _Ptr skips the store, and a throw leads
	/// to delete.
	/// </summary>
	internal static unsafe void ConstructByteAt(std.byte_allocator* _Al, byte* _Ptr, byte* value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Returns a null pointer whose type alone carries the element type. Nothing is read.
	/// </summary>
	internal static unsafe sbyte* ValueTypeTag(sbyte* unused)
	{
		return null;
	}

	/// <summary>
	/// Returns a default scalar tag. The tag's type is what picks the empty scalar DestroyRange
	/// overloads rather than the string overload.
	/// </summary>
	internal static unsafe std._Scalar_ptr_iterator_tag PointerCategory(sbyte* first, sbyte* last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe std.@string* AddressOf(std.@string* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns self unchanged. The second argument is only a type marker.
	/// </summary>
	internal static unsafe std.random_access_iterator_tag* IteratorCategoryOf(std.random_access_iterator_tag* self, std.@string** unused)
	{
		return self;
	}

	/// <summary>
	/// Same guarded 2-byte store as ConstructShort.
	/// </summary>
	internal static unsafe void ConstructShortAt(std.short_allocator* _Al, short* _Ptr, short* value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe float* ValueTypeTag(float* unused)
	{
		return null;
	}

	internal static unsafe std._Scalar_ptr_iterator_tag PointerCategory(float* first, float* last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same zero fill as FillZeros; the tag and the extra pointer are not read.
	/// </summary>
	internal static unsafe void FillZeros(float* _First, uint _Count, std.wrapped_float_allocator* allocator, float* unused, std._Scalar_ptr_iterator_tag tag)
	{
		var remaining = _Count;
		var next = _First;
		if (0U < _Count)
		{
			do
			{
				*(int*)next = 0;
				remaining -= 1U;
				next++;
			}
			while (remaining > 0U);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AllocatorsEqual(std.char_allocator* left, std.char_allocator* right)
	{
		return true;
	}

	internal static unsafe sbyte** AddressOf(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded 4-byte pointer store as ConstructCharPointer.
	/// </summary>
	internal static unsafe void ConstructCharPointerAt(std.char_allocator* _Al, sbyte** _Ptr, sbyte** value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyCharPointerAt(std.char_allocator* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe char** AddressOf(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructWideCharPointerAt(std.wchar_allocator* _Al, char** _Ptr, char** value)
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
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe void DestroyWideCharPointerAt(std.wchar_allocator* _Al, char** _Ptr)
	{
	}

	/// <summary>
	/// Returns a default scalar tag for byte ranges.
	/// </summary>
	internal static unsafe std._Scalar_ptr_iterator_tag PointerCategoryOf(byte* first, byte* last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Does nothing for byte ranges, whatever their size.
	/// </summary>
	internal static unsafe void DestroyRange(byte* _First, byte* _Last, std.wrapped_byte_allocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Copies [_First, _Last) to _Dest with memmove and returns _Dest plus the byte count. For
	/// example, 4 bytes gives _Dest + 4.
	/// </summary>
	internal static unsafe byte* UninitializedCopy(byte* _First, byte* _Last, byte* _Dest, std.wrapped_byte_allocator* _Al)
	{
		var length = (uint)(_Last - _First);
		return (byte*)memmove(_Dest, _First, length) + (int)length;
	}

	internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, std.wrapped_char_allocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe std._Ref_count_base** AddressOf(std._Ref_count_base** _Arg)
	{
		return _Arg;
	}

	internal static unsafe obbera.exp.Variant** AddressOf(obbera.exp.Variant** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Strings get the nonscalar tag, which selects the DestroyRange overload that actually runs
	/// Tidy on each element.
	/// </summary>
	internal static unsafe std._Nonscalar_ptr_iterator_tag PointerCategory(std.@string* first, std.@string* last)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same per-element teardown as the three-argument DestroyRange, stepping 24 bytes at a time.
	/// </summary>
	internal static unsafe void DestroyRange(std.@string* _First, std.@string* _Last, std.wrapped_string_allocator* _Al, std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				// _First itself serves as the cursor, so it no longer points at the range start
				// after the loop.
				Tidy(_First, true, 0U);
				_First = (std.@string*)((byte*)_First + 24);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe std._Scalar_ptr_iterator_tag PointerCategory(short* first, short* last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe void DestroyRange(short* _First, short* _Last, std.wrapped_short_allocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Same byte count as UninitializedMove: (_Last - _First) shorts times 2.
	/// </summary>
	internal static unsafe short* UninitializedCopy(short* _First, short* _Last, short* _Dest, std.wrapped_short_allocator* _Al)
	{
		// Pointer subtraction counts shorts, so doubling gives bytes. For example, 5 shorts become
		// 10 bytes, and the result is _Dest + 5 shorts.
		var length = (uint)((_Last - _First) * 2);
		return (short*)((byte*)memmove(_Dest, _First, length) + (int)length);
	}

	internal static unsafe void DestroyRange(float* _First, float* _Last, std.wrapped_float_allocator* _Al, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe bool* AddressOf(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe obbera.exp.DataStorage* AddressOf(obbera.exp.DataStorage* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same forwarding to Assign on the DataStorage at offset 4 as SetValue.
	/// </summary>
	internal static unsafe void AssignValue(obbera.exp.StorageVariant* self, obbera.exp.DataStorage* rvalue)
	{
		Assign((obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
	}

	/// <summary>
	/// Compares _Left's bytes with _Right's bytes through Compare and returns true when the result
	/// is negative.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringLess(std.@string* _Left, std.@string* _Right)
	{
		var count = (uint)(*(int*)((byte*)_Right + 16));
		byte* data;
		// A capacity at offset 20 of 16 or more means the characters live in the block pointed to
		// at offset 0. Below 16 they sit inline at the start of the string, so a capacity of 15
		// reads inline.
		if (16U <= *(uint*)((byte*)_Right + 20))
		{
			data = (byte*)(*(int*)_Right);
		}
		else
		{
			data = (byte*)_Right;
		}
		// The whole of _Left, from position 0 for its length at offset 16, is compared with count
		// bytes of _Right's data.
		return Compare(_Left, 0U, (uint)(*(int*)((byte*)_Left + 16)), (sbyte*)data, count) < 0;
	}

	internal static unsafe std.map_value* ForwardValue(std.map_value* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Destroys the value in place. The node's memory is not freed.
	/// </summary>
	internal static unsafe void DestroyNodeValue(std.wrapped_tree_node_allocator* self, std.map_value* _Ptr)
	{
		Destroy(_Ptr);
	}

	internal static unsafe std.map_value* MoveValue(std.map_value* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The key is the string at offset 0 of the value.
	/// </summary>
	internal static unsafe std.@string* Key(std.map_value* _Val)
	{
		return (std.@string*)_Val;
	}

	internal static unsafe std.tree_node** AddressOf(std.tree_node** _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Does nothing, because a node pointer slot needs no teardown.
	/// </summary>
	internal static unsafe void DestroyNodePointer(std.wrapped_tree_node_allocator* self, std.tree_node** _Ptr)
	{
	}

	/// <summary>
	/// Exchanges the single bytes at _Left and _Right. If both point to the same byte, it stays
	/// unchanged.
	/// </summary>
	internal static unsafe void Swap(sbyte* _Left, sbyte* _Right)
	{
		var tmp = *(sbyte*)_Left;
		*(sbyte*)_Left = *(sbyte*)_Right;
		*(sbyte*)_Right = tmp;
	}
}
