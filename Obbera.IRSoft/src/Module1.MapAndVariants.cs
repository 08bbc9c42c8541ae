internal partial class Module1
{
	internal static unsafe byte* cjz(byte* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores one byte at _Ptr only when _Ptr is non-null. The flag reaches true unless the copy
	/// throws, so delete runs only on that failure path.
	/// </summary>
	internal static unsafe void cka(global::std.wrapped_byte_allocator* self, byte* _Ptr, byte* value)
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

	internal static unsafe global::std.char_vector* ckc(global::std.char_vector* _Arg)
	{
		return _Arg;
	}

	internal static unsafe short* ckf(short* _Val)
	{
		return _Val;
	}

	internal static unsafe short* ckg(short* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores one short when _Ptr is non-null; delete is reached only if the store throws.
	/// </summary>
	internal static unsafe void ckh(global::std.wrapped_short_allocator* self, short* _Ptr, short* value)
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
	internal static unsafe void cki(float* _First, uint _Count, global::std.wrapped_float_allocator* _Al)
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
	internal static unsafe void ckj(global::std.wrapped_char_allocator* self, sbyte** _Ptr, sbyte** value)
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

	internal static unsafe void ckk(global::std.wrapped_char_allocator* self, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* ckl(sbyte* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// A zero count returns null without calling dne. Any other count either returns a block of
	/// _Count bytes or calls dne and returns null.
	/// </summary>
	internal static unsafe sbyte* ckm(uint _Count, sbyte* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// With 1-byte elements every uint count passes this test, so only a null result from
			// new reaches dne.
			if (uint.MaxValue >= _Count)
			{
				result = Module1.@new(_Count);
			}
			if (result == null)
			{
				Module1.dne();
				return (sbyte*)0;
			}
		}
		return (sbyte*)((void*)result);
	}

	/// <summary>
	/// Same 4-byte pointer store and failure-only delete as ckj.
	/// </summary>
	internal static unsafe void ckn(global::std.wrapped_wchar_allocator* self, char** _Ptr, char** value)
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

	internal static unsafe void cko(global::std.wrapped_wchar_allocator* self, char** _Ptr)
	{
	}

	internal static unsafe char* ckp(char* _Val)
	{
		return _Val;
	}

	internal static unsafe void ckq(byte* _First, byte* _Last, global::std.wrapped_byte_allocator* _Al)
	{
	}

	/// <summary>
	/// memmove allows overlapping ranges. The result points just past the copied bytes, so 10 bytes
	/// copied returns _Ptr + 10.
	/// </summary>
	internal static unsafe byte* ckr(global::std.byte_vector* self, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint count = (uint)(int)(_Last - _First);
		return (byte*)Module1.memmove((void*)_Ptr, (void*)_First, count) + (int)count;
	}

	internal static unsafe void cks(sbyte* _First, sbyte* _Last, global::std.wrapped_char_allocator* _Al)
	{
	}

	/// <summary>
	/// Swaps the two 4-byte pointer values.
	/// </summary>
	internal static unsafe void ckt(global::std._Ref_count_base** _Left, global::std._Ref_count_base** _Right)
	{
		var ptr = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = ptr;
	}

	internal static unsafe void cku(global::obbera.exp.Variant** _Left, global::obbera.exp.Variant** _Right)
	{
		var ptr = *(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = ptr;
	}

	/// <summary>
	/// Each element is 24 bytes: a 16-byte inline buffer, a length at 16 and a capacity at 20.
	/// bwz(ptr, true, 0) runs on every element, and an empty range does nothing.
	/// </summary>
	internal static unsafe void ckv(global::std.@string* _First, global::std.@string* _Last, global::std.wrapped_string_allocator* _Al)
	{
		var ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.bwz(ptr, true, 0U);
				ptr = (global::std.@string*)((byte*)ptr + 24);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe void ckw(short* _First, short* _Last, global::std.wrapped_short_allocator* _Al)
	{
	}

	/// <summary>
	/// The element count is doubled to get bytes; 5 shorts move 10 bytes and the result is _Ptr +
	/// 5.
	/// </summary>
	internal static unsafe short* ckx(global::std.short_vector* self, short* _First, short* _Last, short* _Ptr)
	{
		uint count = (uint)(int)((_Last - _First) * 2L);
		return (short*)((byte*)Module1.memmove((void*)_Ptr, (void*)_First, count) + (int)count);
	}

	internal static unsafe void cky(float* _First, float* _Last, global::std.wrapped_float_allocator* _Al)
	{
	}

	internal static unsafe byte* ckz(uint _Count, byte* unused)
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
				Module1.dne();
				return (byte*)0;
			}
		}
		return (byte*)((void*)result);
	}

	internal static unsafe float* cla(uint _Count, float* unused)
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
				Module1.dne();
				return (float*)0;
			}
		}
		return (float*)((void*)result);
	}

	internal static unsafe short* clb(uint _Count, short* unused)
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
				Module1.dne();
				return (short*)0;
			}
		}
		return (short*)((void*)result);
	}

	internal static unsafe char* clc(uint _Count, char* unused)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same bound as clb for 2-byte elements: 2147483647 * 2 = 4294967294.
			if (2147483647U >= _Count)
			{
				result = Module1.@new(_Count << 1);
			}
			if (result == null)
			{
				Module1.dne();
				return (char*)0;
			}
		}
		return (char*)((void*)result);
	}

	internal static unsafe void clm(global::std.basic_ios* self)
	{
		var ptr = (global::std.basic_ios*)((byte*)self + 80);
		Module1.cmq(ptr);
		Module1.dmb((global::std.gb*)ptr);
	}

	/// <summary>
	/// Measures the terminated text at _Ptr and passes that length on. _Ptr must not be null. An
	/// empty string gives 0 without scanning.
	/// </summary>
	internal static unsafe global::std.@string* bwu(global::std.@string* self, sbyte* _Ptr)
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
		return Module1.bln(self, _Ptr, num);
	}

	/// <summary>
	/// Same length scan as bwu, then passes _Off and the measured length to the four-argument clo.
	/// </summary>
	internal static unsafe global::std.@string* clo(global::std.@string* self, uint _Off, sbyte* _Ptr)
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
		return Module1.clo(self, _Off, _Ptr, num);
	}

	/// <summary>
	/// Head and size are cleared before cpv runs, so cpv sees an empty container. The node it
	/// returns becomes the head at offset 0.
	/// </summary>
	internal static unsafe global::std.map* clv(global::std.map* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.cpv((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.tree_iterator* cly(global::std.tree* self, global::std.tree_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal static unsafe global::std.tree_const_iterator* cly(global::std.tree* self, global::std.tree_const_iterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool clz(global::std.tree* self)
	{
		// Empty exactly when the element count at offset 4 is zero.
		return *(int*)((byte*)self + 4) == 0;
	}

	/// <summary>
	/// Node values start at offset 16, after the links at 0, 4 and 8 and the flag bytes at 12 and
	/// 13.
	/// </summary>
	internal static unsafe global::std.map_value* cmd(global::std.tree_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.map_value* cme(global::std.tree_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.tree_iterator* cmf(global::std.tree_iterator* self)
	{
		Module1.con((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	internal static unsafe global::std.tree_const_iterator* cmg(global::std.tree_const_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe global::std.map_value* cmh(global::std.tree_const_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	internal static unsafe global::std.tree_const_iterator* cmi(global::std.tree_const_iterator* self)
	{
		Module1.con((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cmj(global::std.tree_const_iterator* self, global::std.tree_const_iterator* _Right)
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
	/// The stored value starts at offset 4 of self and is assigned through cvg.
	/// </summary>
	internal static unsafe void cms(global::obbera.exp.StorageVariant* self, global::obbera.exp.DataStorage* rvalue)
	{
		Module1.cvg((global::obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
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
	internal static unsafe bool cne(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctc(self);
	}

	internal static unsafe sbyte cnf(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctd(self);
	}

	internal static unsafe byte cng(global::obbera.exp.StorageVariant* self)
	{
		return Module1.cte(self);
	}

	internal static unsafe short cnh(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctf(self);
	}

	internal static unsafe ushort cni(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctg(self);
	}

	internal static unsafe int cnj(global::obbera.exp.StorageVariant* self)
	{
		return Module1.cth(self);
	}

	internal static unsafe uint cnk(global::obbera.exp.StorageVariant* self)
	{
		return Module1.cti(self);
	}

	internal static unsafe long cnl(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctj(self);
	}

	internal static unsafe ulong cnm(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctk(self);
	}

	internal static unsafe float cnn(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctl(self);
	}

	internal static unsafe double cno(global::obbera.exp.StorageVariant* self)
	{
		return Module1.ctm(self);
	}

	internal static unsafe global::obbera.exp.VariantMapIterator* cnp(global::obbera.exp.VariantMapIterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe void cnq(global::std.tree_comp* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	internal static unsafe void cns(global::std.tree_buy* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cnv(global::std.string_less* self, global::std.@string* _Left, global::std.@string* _Right)
	{
		return Module1.ctn(_Left, _Right);
	}

	/// <summary>
	/// The previous count block at offset 4 goes to bdq before both fields are overwritten; a null
	/// block is skipped. The new pointer is at offset 0 and the new block at offset 4.
	/// </summary>
	internal static unsafe void cnw(global::std.variant_ptr_base* self, global::obbera.exp.Variant* _Other_ptr, global::std._Ref_count_base* _Other_rep)
	{
		var num = *(uint*)((byte*)self + 4);
		if (num != 0U)
		{
			Module1.bdq(num);
		}
		*(int*)((byte*)self + 4) = (int)((void*)_Other_rep);
		*(int*)self = (int)((void*)_Other_ptr);
	}

	/// <summary>
	/// Same setup as clv: size at offset 4 starts at 0 and the head comes from cpv. _Parg and _Al
	/// are not read.
	/// </summary>
	internal static unsafe global::std.tree* cnx(global::std.tree* self, global::std.string_less* _Parg, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.cpv((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.tree_iterator* cny(global::std.tree* self, global::std.tree_iterator* result, global::std.@string* _Keyval)
	{
		*(int*)result = (int)Module1.coy(self, _Keyval);
		return result;
	}

	/// <summary>
	/// Frees the whole subtree under _Rootnode. A nonzero byte at offset 13 marks the end-of-branch
	/// node, which is never freed here.
	/// </summary>
	internal static unsafe void cnz(global::std.tree* self, global::std.tree_node* _Rootnode)
	{
		var ptr = _Rootnode;
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				// The link at offset 8 is handled by recursion and the link at offset 0 by the
				// loop, so recursion depth grows only along the offset-8 side.
				Module1.cnz(self, (global::std.tree_node*)(*(int*)((byte*)ptr + 8)));
				// The next node is read before the current one is freed; reading it after delete
				// would touch released memory.
				ptr = (global::std.tree_node*)(*(int*)ptr);
				// The stored value at offset 16 is destroyed before its node's memory goes back to
				// delete.
				Module1.cli((global::std.map_value*)((byte*)_Rootnode + 16));
				Module1.delete((void*)_Rootnode);
				_Rootnode = ptr;
			}
			while (*((sbyte*)ptr + 13) == 0);
		}
	}

	internal static unsafe global::std.tree_node** coa(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self);
	}

	internal static unsafe global::std.tree_node** cob(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self + 8);
	}

	internal static unsafe global::std.tree_node** coc(global::std.tree* self)
	{
		return (global::std.tree_node**)(*(int*)self + 4);
	}

	internal static unsafe global::std.@string* coe(global::std.tree* self, global::std.tree_node* _Pnode)
	{
		return (global::std.@string*)((byte*)_Pnode + 16);
	}

	internal static unsafe global::std.string_less* cof(global::std.tree_comp* self, global::std.string_less* result)
	{
		return result;
	}

	internal static unsafe global::std.map_value_allocator* cog(global::std.map_value_allocator* self)
	{
		return self;
	}

	internal static unsafe void coh(global::std.tree_alloc* self)
	{
		Module1.delete((void*)(*(int*)self));
	}

	internal static unsafe global::std.tree_iterator* coi(global::std.tree_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe global::std.tree_const_iterator* cmg(global::std.tree_const_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe global::std.map_value* coj(global::std.tree_const_iterator* self)
	{
		return (global::std.map_value*)(*(int*)self + 16);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cok(global::std.tree_const_iterator* self, global::std.tree_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe global::std.tree_unchecked_iterator* col(global::std.tree_unchecked_iterator* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe global::std.tree_node* coo(global::std.tree_unchecked_iterator* self)
	{
		return (global::std.tree_node*)(*(int*)self);
	}

	internal static unsafe sbyte* cop(global::std.string_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cor(global::std.string_const_iterator* self, global::std.string_const_iterator* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Moves the stored pointer by _Off elements of 24 bytes; _Off = 2 adds 48, and a negative _Off
	/// moves back.
	/// </summary>
	internal static unsafe global::std.string_vector_const_iterator* cos(global::std.string_vector_const_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	internal static unsafe global::std.map_value* cot(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe global::std.map_value* cou(global::std.map_value* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Length (offset 16) and capacity (offset 20) are zeroed first, so bwz starts from an empty
	/// string. bwv then copies _Count bytes from _Ptr.
	/// </summary>
	internal static unsafe global::std.@string* blk(global::std.@string* self, sbyte* _Ptr, uint _Count)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
		Module1.bwz(self, false, 0U);
		Module1.bwv(self, _Ptr, _Count);
		return self;
	}

	/// <summary>
	/// Maps the mode bits to a different bit set. Bit 1 clear gives 4, bit 2 clear adds 2, bit 8
	/// adds 8 and bit 4 adds 16. For example, mode 0 gives 6, mode 3 gives 0 and mode 4 gives 22.
	/// </summary>
	internal static unsafe int cow(global::std.stringbuf* self, int _Mode)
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

	internal static unsafe global::std.@string* coz(global::std.tree* self, global::std.map_value* _Val)
	{
		return (global::std.@string*)_Val;
	}

	/// <summary>
	/// Same empty-container setup as clv; the allocator argument is not read.
	/// </summary>
	internal static unsafe global::std.tree_comp* cpa(global::std.tree_comp* self, global::std.string_less* unused, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.cpv((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe void cpb(global::std.tree_alloc* self, global::std.tree_node* _Pnode)
	{
		Module1.delete((void*)_Pnode);
	}

	internal static unsafe global::std.wrapped_tree_node_allocator* cpc(global::std.tree_alloc* self, global::std.wrapped_tree_node_allocator* result)
	{
		return result;
	}

	internal static unsafe void cpd(global::std.wrapped_tree_node_allocator* self, global::std.tree_node* _Ptr, uint _Count)
	{
		Module1.delete((void*)_Ptr);
	}

	internal static unsafe sbyte* cpe(global::std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13L);
	}

	internal static unsafe global::std.tree_node** cpf(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((void*)_Pnode);
	}

	internal static unsafe global::std.tree_node** cpg(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((byte*)_Pnode + 4);
	}

	internal static unsafe global::std.tree_node** cph(global::std.tree_node* _Pnode)
	{
		return (global::std.tree_node**)((byte*)_Pnode + 8);
	}

	internal static unsafe global::std.map_value* cpi(global::std.tree_node* _Pnode)
	{
		return (global::std.map_value*)((byte*)_Pnode + 16);
	}

	internal static unsafe global::std.tree_unchecked_iterator* col(global::std.tree_unchecked_iterator* self, global::std.tree_node* _Pnode, global::std.tree_val* _Plist)
	{
		*(int*)self = (int)((void*)_Pnode);
		return self;
	}

	internal static unsafe sbyte* cpk(global::std.string_const_iterator* self)
	{
		return (sbyte*)(*(int*)self);
	}

	/// <summary>
	/// Same 24-byte step as cos.
	/// </summary>
	internal static unsafe global::std.string_vector_iterator* cpl(global::std.string_vector_iterator* self, int _Off)
	{
		*(int*)self = *(int*)self + _Off * 24;
		return self;
	}

	/// <summary>
	/// Same empty-container setup as clv.
	/// </summary>
	internal static unsafe global::std.tree_buy* cpm(global::std.tree_buy* self, global::std.map_value_allocator* _Al)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.cpv((global::std.tree_alloc*)self);
		return self;
	}

	internal static unsafe global::std.wrapped_tree_node_allocator* cpn(global::std.wrapped_tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe void cpo(global::std.tree_node_allocator* self, global::std.tree_node* _Ptr, uint unused)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Same empty-container setup as clv, with cpv called on self directly.
	/// </summary>
	internal static unsafe global::std.tree_alloc* cpr(global::std.tree_alloc* self, global::std.map_value_allocator* allocator)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)Module1.cpv(self);
		return self;
	}

	internal static unsafe global::std.tree_node_allocator* cps(global::std.tree_node_allocator* self)
	{
		return self;
	}

	internal static unsafe sbyte* cpt(global::std.tree_node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12L);
	}

	internal static unsafe global::std.tree_val* cpw(global::std.tree_val* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static unsafe global::std.tree_node* cpx(global::std.wrapped_tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// 89478485 is uint.MaxValue / 48 rounded down, so 89478485 * 48 = 4294967280 still
			// fits in a uint; any larger count leaves result null and ends in dne.
			if (89478485U >= _Count)
			{
				result = Module1.@new(_Count * 48U);
			}
			if (result == null)
			{
				Module1.dne();
				return (global::std.tree_node*)0;
			}
		}
		return (global::std.tree_node*)((void*)result);
	}

	internal static unsafe global::std.tree_node* cpy(global::std.tree_node_allocator* self, uint _Count)
	{
		void* result = null;
		if (_Count != 0U)
		{
			// Same 48-byte node limit as cpx: 89478485 * 48 = 4294967280 does not wrap.
			if (89478485U >= _Count)
			{
				result = Module1.@new(_Count * 48U);
			}
			if (result == null)
			{
				Module1.dne();
				return (global::std.tree_node*)0;
			}
		}
		return (global::std.tree_node*)((void*)result);
	}

	/// <summary>
	/// Copies four doubles, 32 bytes in all, from vals into self.
	/// </summary>
	internal static unsafe global::cv.Vec4d* cqb(global::cv.Vec4d* self, double* vals)
	{
		*(double*)self = *(double*)vals;
		*(double*)((byte*)self + 8) = *(double*)(vals + 8L / (long)sizeof(double));
		*(double*)((byte*)self + 16) = *(double*)(vals + 16L / (long)sizeof(double));
		*(double*)((byte*)self + 24) = *(double*)(vals + 24L / (long)sizeof(double));
		return self;
	}

	/// <summary>
	/// cvr creates a node holding _Val. cvs then receives the node and its value at offset 16 and
	/// writes the outcome into result.
	/// </summary>
	internal static unsafe global::std.tree_insert_result* cqi(global::std.tree* self, global::std.tree_insert_result* result, global::std.string_variant_pair* _Val)
	{
		var ptr = Module1.cvr((global::std.tree_buy*)self, _Val);
		Module1.cvs(self, result, false, (global::std.map_value*)((byte*)ptr + 16), ptr);
		return result;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cql(global::obbera.exp.lt* self, global::obbera.exp.lt* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// Writes the value at offset 4 into pBuffer in the given byte order and returns what cqd
	/// returns.
	/// </summary>
	internal static unsafe uint cqo(global::obbera.exp.StorageVariant* self, global::obbera.exp.Endian endian, sbyte* pBuffer)
	{
		return Module1.cqd((global::obbera.exp.DataStorage*)((byte*)self + 4), endian, pBuffer);
	}

	internal static unsafe uint cqt(global::obbera.exp.StorageVariant* self)
	{
		return Module1.cqe((global::obbera.exp.DataStorage*)((byte*)self + 4));
	}

	internal static unsafe void* cqu(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe void* dvp(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe void* cqv(global::obbera.exp.StorageVariant* self)
	{
		return (void*)((byte*)self + 4);
	}

	internal static unsafe global::obbera.exp.VariantMapIterator* cqx(global::obbera.exp.VariantMapIterator* self)
	{
		Module1.con((global::std.tree_unchecked_iterator*)self);
		return self;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cqy(global::obbera.exp.VariantMapIterator* self, global::obbera.exp.VariantMapIterator* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// True exactly when cix returns false for the same pair.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cqz(global::std.@string* _Left, global::std.@string* _Right)
	{
		return !Module1.cix(_Left, _Right);
	}

	internal static unsafe void crc(global::obbera.exp.quantity.TemperatureUnitBase* self)
	{
	}

	internal static unsafe void cre(global::obbera.exp.quantity.unit.ev* self)
	{
	}

	internal static unsafe void crh(global::obbera.exp.quantity.unit.ey* self)
	{
	}

	internal static unsafe void crk(global::obbera.exp.quantity.unit.fc* self)
	{
	}

	internal static unsafe void crn(global::obbera.exp.quantity.unit.ff* self)
	{
	}

	internal static unsafe void crq(global::obbera.exp.quantity.unit.fi* self)
	{
	}

	/// <summary>
	/// Always true for any two arguments.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool cry(global::std.wrapped_char_allocator* _Left, global::std.wrapped_char_allocator* _Right)
	{
		return true;
	}

	internal static unsafe void csa(global::std.byte_allocator* _Al, byte* _Ptr, byte* value)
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

	internal static unsafe sbyte* csb(sbyte* unused)
	{
		return (sbyte*)0;
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag csc(sbyte* first, sbyte* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe global::std.@string* cse(global::std.@string* _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::std.random_access_iterator_tag* csf(global::std.random_access_iterator_tag* self, global::std.@string** unused)
	{
		return self;
	}

	internal static unsafe void csh(global::std.short_allocator* _Al, short* _Ptr, short* value)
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

	internal static unsafe float* csi(float* unused)
	{
		return (float*)0;
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag csj(float* first, float* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Same zero fill as cki; the tag and the extra pointer are not read.
	/// </summary>
	internal static unsafe void csk(float* _First, uint _Count, global::std.wrapped_float_allocator* allocator, float* unused, global::std._Scalar_ptr_iterator_tag tag)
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
	internal static unsafe bool csl(global::std.char_allocator* left, global::std.char_allocator* right)
	{
		return true;
	}

	internal static unsafe sbyte** csm(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void csn(global::std.char_allocator* _Al, sbyte** _Ptr, sbyte** value)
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

	internal static unsafe void cso(global::std.char_allocator* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe char** csp(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void csq(global::std.wchar_allocator* _Al, char** _Ptr, char** value)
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

	internal static unsafe void csr(global::std.wchar_allocator* _Al, char** _Ptr)
	{
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag css(byte* first, byte* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void ckq(byte* _First, byte* _Last, global::std.wrapped_byte_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Copies _Last - _First bytes, overlap allowed, and returns the end of the destination range.
	/// </summary>
	internal static unsafe byte* cst(byte* _First, byte* _Last, byte* _Dest, global::std.wrapped_byte_allocator* _Al)
	{
		var num = (uint)(int)(_Last - _First);
		return (byte*)Module1.memmove((void*)_Dest, (void*)_First, num) + (int)num;
	}

	internal static unsafe void cks(sbyte* _First, sbyte* _Last, global::std.wrapped_char_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe global::std._Ref_count_base** csu(global::std._Ref_count_base** _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::obbera.exp.Variant** csv(global::obbera.exp.Variant** _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::std._Nonscalar_ptr_iterator_tag csw(global::std.@string* first, global::std.@string* last)
	{
		global::std._Nonscalar_ptr_iterator_tag result = default(global::std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Same per-element teardown as the three-argument ckv, stepping 24 bytes at a time.
	/// </summary>
	internal static unsafe void ckv(global::std.@string* _First, global::std.@string* _Last, global::std.wrapped_string_allocator* _Al, global::std._Nonscalar_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.bwz(_First, true, 0U);
				_First = (global::std.@string*)((byte*)_First + 24);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe global::std._Scalar_ptr_iterator_tag csx(short* first, short* last)
	{
		global::std._Scalar_ptr_iterator_tag result = default(global::std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void ckw(short* _First, short* _Last, global::std.wrapped_short_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Same byte count as ckx: (_Last - _First) shorts times 2.
	/// </summary>
	internal static unsafe short* csy(short* _First, short* _Last, short* _Dest, global::std.wrapped_short_allocator* _Al)
	{
		var num = (uint)(int)((_Last - _First) * 2L);
		return (short*)((byte*)Module1.memmove((void*)_Dest, (void*)_First, num) + (int)num);
	}

	internal static unsafe void cky(float* _First, float* _Last, global::std.wrapped_float_allocator* _Al, global::std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe bool* csz(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe global::obbera.exp.DataStorage* cta(global::obbera.exp.DataStorage* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ctb(global::obbera.exp.StorageVariant* self, global::obbera.exp.DataStorage* rvalue)
	{
		Module1.cvg((global::obbera.exp.DataStorage*)((byte*)self + 4), rvalue);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ctn(global::std.@string* _Left, global::std.@string* _Right)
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
		return Module1.blt(_Left, 0U, (uint)(*(int*)((byte*)_Left + 16)), (sbyte*)data, count) < 0;
	}

	internal static unsafe global::std.map_value* cto(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe void ctp(global::std.wrapped_tree_node_allocator* self, global::std.map_value* _Ptr)
	{
		Module1.cli(_Ptr);
	}

	internal static unsafe global::std.map_value* ctq(global::std.map_value* _Val)
	{
		return _Val;
	}

	internal static unsafe global::std.@string* ctr(global::std.map_value* _Val)
	{
		return (global::std.@string*)_Val;
	}

	internal static unsafe global::std.tree_node** cts(global::std.tree_node** _Val)
	{
		return _Val;
	}

	internal static unsafe void ctt(global::std.wrapped_tree_node_allocator* self, global::std.tree_node** _Ptr)
	{
	}

	/// <summary>
	/// Swaps the single bytes at _Left and _Right.
	/// </summary>
	internal static unsafe void ctu(sbyte* _Left, sbyte* _Right)
	{
		var tmp = *(sbyte*)_Left;
		*(sbyte*)_Left = *(sbyte*)_Right;
		*(sbyte*)_Right = tmp;
	}
}
