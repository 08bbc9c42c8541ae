/// <summary>
/// Keeps a list of pointer values and a list of integer gaps, checks whether an id indexes the
/// pointer list, and empties both lists when disposed.
/// </summary>
internal class HandleStore : System.IDisposable
{
    private readonly System.Collections.Generic.List<System.IntPtr> handles_;
    private readonly System.Collections.Generic.List<int> gaps_;

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool invalidHandleValue(int id) {
        // Valid ids are 0 to Count-1, so with three pointers stored, id 2 gives false, and id 3 or
        // -1 gives true.
        if (id >= 0 && id < this.handles_.Count) {
            return false;
        }

        return true;
    }

    public void Touch()
    {
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        // With disposing false, nothing is cleared.
        if (disposing) {
            if (!(this.gaps_ is null)) {
                this.gaps_.Clear();
            }
            if (!(this.handles_ is null)) {
                this.handles_.Clear();
            }
        }
    }

    public void Dispose() {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
