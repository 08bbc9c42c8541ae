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
    public struct ay { }
    public struct bd { }
    public struct bg { }
    public struct bh { }
    public struct bi { }
    public struct bk { }
    public struct bm { }
    public struct br { }
    public struct bz { }
    public struct cd { }
    public struct cf { }
    public struct ck { }
    public struct dj { }
    public struct dk { }
    public struct dw { }
    public struct dx { }
    public struct eh { }
    public struct error_category { }
    public struct error_code { }
    public struct error_condition { }
    public struct es { }
    public struct exception { }
    public struct exception_ptr { }
    public struct ft { }
    public struct gb { }
    public struct gi { }
    public struct go { }
    public struct gs { }
    public struct ii { }
    public struct ij { }
    public struct ik { }
    public struct il { }
    public struct im { }
    public struct io { }
    public struct ip { }
    public struct iu { }
    public struct ix { }
    public struct iy { }
    public struct iz { }
    public struct jc { }
    public struct jd { }
    public struct je { }
    public struct jf { }
    public struct ji { }
    public struct jj { }
    public struct jk { }
    public struct jl { }
    public struct jm { }
    public struct jn { }
    public struct jo { }
    public struct jp { }
    public struct js { }
    public struct jt { }
    public struct ju { }
    public struct ka { }
    public struct kj { }
    public struct kk { }
    public struct kn { }
    public struct ko { }
    public struct kp { }
    public struct lm { }
    public struct lo { }
    public struct lp { }
    public struct lr { }
    public struct lw { }
    public struct lx { }
    public struct ly { }
    public struct lz { }
    public struct ma { }
    public struct mb { }
    public struct mc { }
    public struct md { }
    public struct mi { }
    public struct mj { }
    public struct mm { }
    public struct mp { }
    public struct mr { }
    public struct mt { }
    public struct mu { }
    public struct runtime_error { }
    public struct system_error { }
    public struct dv { public struct sentry { } }
    public struct ios_base { public struct failure { } }
    public struct random_access_iterator_tag { }

    public struct forward_iterator_tag
    {
        /// <summary>
        /// In C++, random_access_iterator_tag derives from forward_iterator_tag; a struct cannot,
        /// so this conversion takes the place of that base-class conversion.
        /// </summary>
        public static implicit operator forward_iterator_tag(random_access_iterator_tag tag) => new();
    }

    /// <summary>Byte and short vector const iterators, passed by value: a 32-bit address.</summary>
    public struct cc { public uint _Ptr; }

    public struct ce { public uint _Ptr; }
}

namespace cv
{
    public struct Mat { public struct MSize { } public struct MStep { } }
    public struct MatConstIterator { }
    public struct SparseMat { }
    public struct SparseMatConstIterator { }
    public struct SparseMatIterator { }
    public struct FileNode { }
    public struct et { }
    public struct fk { }
    public struct fl { }
    public struct kz { }
    public struct la { }
    public struct lc { }
    public struct le { }
    public struct ln { }
}

namespace msclr.interop.details
{
    public struct gl { }
    public struct gm { }
}

public struct ee { }
public struct _InitializedFloatMap { }
public struct type_info { }
public struct IShellItem { }
public struct IThumbnailCache { }

public enum WTS_FLAGS : uint { }
