/*
 * Wraps a pointer to a native IR image and exposes its file and device metadata (timestamp, serial
 * number, UUID, emissivity, and flags for which extra channels exist) as properties. Each getter
 * checks the pointer first, then enters the instance's lock, casts the pointer to obbera.exp.Bmt*
 * and calls the matching Module1 function. When the pointer is null, getters return 0, 0f or false
 * without locking. Image dimensions are cached in fields, so PicSize reads no native data.
 * Dispose, both Dispose overloads and the two Release helpers all run Cleanup.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Obbera.IRSoft.T87xBmt
{
    public partial class Bmt87x : IDisposable
    {
        /// <summary>
        /// These public static fields belong to the type, so any value set on one is seen by every
        /// Bmt87x instance.
        /// </summary>
        public static string DeltaTInput;

        public static string DeltaTProbe;

        public static string DeltaTRTC;

        public static float DeltaTInputMin;

        public static float DeltaTInputMax;

        public static float DeltaTInputDefault;

        public static float OptiScaleInsideDefault;

        public static float OptiScaleOutsideDefault;

        public static float OptiScaleInsideMin;

        public static float OptiScaleInsideMax;

        public static float OptiScaleOutsideMin;

        public static float OptiScaleOutsideMax;

        public static float ElectricCurrentMin;

        public static float ElectricCurrentMax;

        public static ushort ElectricCurrentDecimal;

        public static float ElectricVoltageMin;

        public static float ElectricVoltageMax;

        public static ushort ElectricVoltageDecimal;

        public static float ElectricPowerMin;

        public static float ElectricPowerMax;

        public static ushort ElectricPowerDecimal;

        public static float SolarMin;

        public static float SolarMax;

        public static string MeasPointNameHotSpot;

        public static string MeasPointNameColdSpot;

        public static string MeasPointNameLaserSpot;

        public static string MeasPointNameCenterSpot;

        /// <summary>
        /// Native image pointer; null means there is no image to read, and every getter then falls
        /// back to its default value.
        /// </summary>
        unsafe private obbera.exp.IrImage* m_pBmt;

        /// <summary>
        /// This string instance serves as the Monitor object that every native metadata call here
        /// enters, so calls on one instance run one at a time.
        /// </summary>
        private string m_lock;

        /// <summary>
        /// Each temperature array is paired with a dirty flag just below it.
        /// </summary>
        private float[] m_TemperaturesOrg;

        private bool m_TemperaturesOrgDirty;

        private float[] m_TemperaturesCalc;

        private bool m_TemperaturesCalcDirty;

        /// <summary>
        /// Cached width and height that PicSize returns as they are, with no lock and no native
        /// call.
        /// </summary>
        private ushort m_wWidth;

        private ushort m_wHeight;

        /// <summary>
        /// Both release helpers do the same thing, running Cleanup with no other step.
        /// </summary>
        private void ReleaseOnFinalize()
        {
            Cleanup();
        }

        private void ReleaseOnDestroy()
        {
            Cleanup();
        }

        public unsafe ulong FileDateTime
        {
            get
            {
                ulong num = 0uL;
                // The null check happens before the lock, so an instance with no image returns 0
                // at once; for example, reading FileDateTime with m_pBmt null gives 0.
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        // The field is typed IrImage* but the Module1 functions take Bmt*, so
                        // every getter casts it the same way.
                        num = Module1.GetFileDateTime((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        // Exiting in finally releases the lock even if the native call throws,
                        // which keeps later getters from blocking forever.
                        Monitor.Exit(m_lock);
                    }
                }
                return num;
            }
        }

        public unsafe ulong DeviceSerialNumber
        {
            get
            {
                ulong num = 0uL;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        num = Module1.GetDeviceSerialNumber((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return num;
            }
        }

        public unsafe ulong FileUuid
        {
            get
            {
                ulong num = 0uL;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        num = Module1.GetFileUuid((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return num;
            }
        }

        public unsafe float Emissivity
        {
            get
            {
                float result = 0f;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        result = Module1.GetEmissivity((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }

        public unsafe bool hasHumidity
        {
            // U1 marshals the bool as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defaults to false when there is no image, so callers cannot tell "no image"
                // apart from "image without humidity data".
                bool result = false;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        result = Module1.HasHumidity((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }

        public unsafe bool hasAmbientTemp
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = false;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        result = Module1.HasAmbientTemp((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }

        public unsafe bool hasRadIntensity
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = false;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        result = Module1.HasRadIntensity((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// has super resolution IR image
        /// </summary>
        public unsafe bool hasSuperResolution
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = false;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        result = Module1.HasSuperResolution((obbera.exp.Bmt*)m_pBmt);
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// gets Irt/heat image dimensions
        /// </summary>
        /// <param name="rWidth">image Width</param>
        /// <param name="rHeight">image Height</param>
        public void PicSize(ref ushort rWidth, ref ushort rHeight)
        {
            // Copies the cached size into the caller's variables; if the fields were never set,
            // both come back as 0.
            rWidth = m_wWidth;
            rHeight = m_wHeight;
        }

        /// <summary>
        /// This attribute is placed on Dispose(bool), which runs Cleanup for native resources.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Both branches call Cleanup, so whether disposing is true or false does not change
            // what is released.
            if (disposing)
            {
                Cleanup();
                return;
            }
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the GC not to finalize this object once Dispose has already run Cleanup.
            GC.SuppressFinalize(this);
        }
    }
}
