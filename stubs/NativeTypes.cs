// Stand-in: the C++ standard library, OpenCV, msclr and Windows shell types that Module1 only
// points at or passes along. They carry no fields: the routines in Module1 read and write them
// through byte offsets in the 32-bit layouts of the original native code.

namespace std
{
    public struct _Container_base0 { }
    public struct _Container_base12 { }
    public struct _Dynamic_tag { }
    public struct _Ignore { }
    public struct _Iterator_base0 { }
    public struct _Iterator_base12 { }
    public struct _Nonscalar_ptr_iterator_tag { }
    public struct _Ref_count_base { }
    public struct _Scalar_ptr_iterator_tag { }
    public struct _System_error { }
    public struct string_pointer_pair { }
    public struct string_iterator { }
    public struct byte_vector_iterator { }
    public struct true_type { }
    public struct string_vector_iterator { }
    public struct string_const_iterator { }
    public struct tree_iterator { }
    public struct tree_const_iterator { }
    public struct false_type { }
    public struct byte_vector_const_iterator { }
    public struct short_vector_const_iterator { }
    public struct short_vector_iterator { }
    public struct dj { }
    public struct @string { }
    public struct wstring { }
    public struct dx { }
    public struct variant_shared_ptr { }
    public struct error_category { }
    public struct error_code { }
    public struct error_condition { }
    public struct char_vector { }
    /// <summary>
    /// exception here has no what() member and no virtual functions, unlike the C++ standard
    /// library, where every exception gives its message through what().
    /// </summary>
    public struct exception { }
    public struct exception_ptr { }
    public struct streambuf { }
    public struct fpos { }
    public struct stringbuf { }
    public struct byte_vector { }
    public struct string_vector { }
    public struct string_allocator { }
    public struct short_vector { }
    public struct float_vector { }
    public struct char_allocator { }
    public struct string_alloc { }
    public struct wrapped_char_allocator { }
    public struct string_val { }
    public struct wchar_allocator { }
    public struct wstring_alloc { }
    public struct wrapped_wchar_allocator { }
    public struct wstring_val { }
    public struct byte_allocator { }
    public struct byte_vector_alloc { }
    public struct wrapped_byte_allocator { }
    public struct char_vector_alloc { }
    public struct variant_ptr_base { }
    public struct tree { }
    public struct string_vector_const_iterator { }
    public struct string_vector_alloc { }
    public struct short_allocator { }
    public struct short_vector_alloc { }
    public struct wrapped_short_allocator { }
    public struct float_allocator { }
    public struct float_vector_alloc { }
    public struct wrapped_float_allocator { }
    public struct byte_vector_val { }
    public struct char_vector_val { }
    public struct wrapped_string_allocator { }
    public struct string_vector_val { }
    public struct short_vector_val { }
    public struct float_vector_val { }
    public struct map { }
    public struct map_value { }
    public struct string_variant_pair { }
    public struct basic_ios { }
    public struct tree_comp { }
    public struct tree_buy { }
    public struct string_less { }
    public struct map_value_allocator { }
    public struct tree_node { }
    public struct tree_alloc { }
    public struct tree_val { }
    public struct tree_unchecked_iterator { }
    public struct wrapped_tree_node_allocator { }
    public struct tree_node_allocator { }
    public struct tree_insert_result { }
    public struct mp { }
    public struct mr { }
    public struct mt { }
    public struct mu { }
    /// <summary>
    /// runtime_error and system_error are unrelated to exception here, while in the C++ standard
    /// library system_error derives from runtime_error, which derives from exception.
    /// </summary>
    public struct runtime_error { }
    public struct system_error { }
    public struct dv { public struct sentry { } }
    public struct ios_base { public struct failure { } }
    public struct random_access_iterator_tag { }

    public struct forward_iterator_tag
    {
        public static implicit operator forward_iterator_tag(random_access_iterator_tag tag) => new();
    }

    /// <summary>Byte and short vector const iterators, passed by value: a 32-bit address.</summary>
    public struct byte_iterator { public uint _Ptr; }

    public struct short_iterator { public uint _Ptr; }
}

namespace cv
{
    public struct Mat { public struct MSize { } public struct MStep { } }
    public struct MatConstIterator { }
    public struct SparseMat { }
    public struct SparseMatConstIterator { }
    public struct SparseMatIterator { }
    public struct FileNode { }
    public struct Mat1f { }
    public struct Point { }
    public struct fl { }
    public struct Point2f { }
    public struct Size2f { }
    public struct Scalar { }
    public struct Vec4d { }
    public struct ln { }
}

namespace msclr.interop.details
{
    public struct wchar_buffer { }
    public struct char_buffer { }
}

public struct ee { }
public struct _InitializedFloatMap { }
public struct type_info { }
public struct IShellItem { }
public struct IThumbnailCache { }

public enum WTS_FLAGS : uint { }
