using System;
using System.Runtime.ExceptionServices;
using Obbera.IRSoft.API.Image;

/// class ListEntry
/// \brief Item in the image list
///
/// We do not want to return raw IR API pointers, so we make a
/// list with item IDs and pointers.
/// We then pass an image ID to the API and check whether we have a list
/// item with matching ID to look up the image in the list.
internal class ListEntry : IDisposable
{
    /// Item ID
    public int id;

    /// Pointer to ThermalImageApi object.
    public readonly ThermalImageApi thinimg;

    /// Function destroys the objects
    public void DisposeObjects()
    {
        // Same effect as Dispose(), and it can be called more than once.
        this.Dispose();
    }

    /**
    Disposing can be run multiple times!
    */
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            // The work sits in a finally block because on .NET Framework a thread abort is not
            // delivered while a finally block runs. This keeps the nested Dispose from being cut
            // off midway.
            try
            {
            }
            finally
            {
                if (this.thinimg != null)
                {
                    this.thinimg.Dispose();
                }
            }
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
