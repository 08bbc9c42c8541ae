/*
 * Wraps a native T87x device object, held through an unmanaged pointer, and exposes its settings
 * as managed properties and methods. The constructor clears the pointer and hands the serial
 * number to _Init. Each member then checks the pointer for null and either forwards the call to
 * T87xNative or falls back to a default return value or no action. Disposal runs Cleanup through
 * Dispose(bool) and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Obbera.IRSoft.T87xCommunication
{
	public partial class T87xGateway : IDisposable
    {
		public static string UserDefinedEmissivity = "User defined";

		/// <summary>
		/// These are mutable statics, so a change made anywhere applies to every gateway instance.
		/// </summary>
		public static float OptiScaleInsideMin = 600f;
		public static float OptiScaleInsideMax = 4000f;
		public static float OptiScaleOutsideMin = 400f;
		public static float OptiScaleOutsideMax = 1000f;

		/// <summary>
		/// The default of 0.95 lies inside this 0.1 to 1.1 range.
		/// </summary>
		public static float UserDefinedEmissivityMinimum = 0.1f;
		public static float UserDefinedEmissivityMaximum = 1.1f;
		public static float UserDefinedEmissivityDefault = 0.95f;

		public static ushort ShutdownTimeMinimum = 1;

		public static string Unit_C= "°C"; //Houses the Celcius unit as a string so that it is UI language independent.
		public static string Unit_F = "°F"; //Houses the Fahrenheit unit as a string so that it is UI language independent.

		/// <summary>
		/// A null value means no device is bound; IsConnected and every guard below rely on that.
		/// </summary>
		unsafe protected obbera.exp.com.T87xIRSoft* m_pBridge;

		#region initialisation

		public unsafe T87xGateway(UInt64 nSerial)
		{
			// The pointer is cleared before _Init, so if _Init leaves it unset, every member
			// treats the gateway as disconnected.
			m_pBridge = null;
            _Init(nSerial);
		}

        #endregion

		private void OnDestroy()
		{
			Cleanup();
		}
		private void OnFinalize()
		{
			Cleanup();
		}
		public unsafe void setScaleRange(float fTempBottom, float fTempTop)
		{
			if(m_pBridge != null)
			{
				T87xNative.SetScaleRange(m_pBridge, fTempBottom, fTempTop);
			}
		}
		public unsafe void setOptiScaleRange(float fTempBottom, float fTempTop)
		{
			if(m_pBridge != null)
			{
				T87xNative.SetOptiScaleRange(m_pBridge, fTempBottom, fTempTop);
			}
		}
		public unsafe void triggerFactoryReset()
		{
			if(m_pBridge != null)
			{
				T87xNative.TriggerFactoryReset(m_pBridge);
			}
		}
		public unsafe void restartDevice()
		{
			if(m_pBridge != null)
			{
				T87xNative.RestartDevice(m_pBridge);
			}
		}

		public unsafe UInt64 SerialNumber
		{
			get 
			{ 
				if(m_pBridge != null)
				{
					return T87xNative.GetSerialNumber(m_pBridge);
				}
				return 0;
			}
		}
		public unsafe float Emissivity
		{
			get 
			{
				float ToRet = 0.0F;
				if(m_pBridge != null)
				{
					ToRet = T87xNative.GetEmissivity(m_pBridge);
                    
				}
				return ToRet;
			}
		}
		public unsafe float EmissivityUserDefined
		{
			get
			{
				// Starts at -1 rather than 0, as Emissivity does, so a missing bridge can be told
				// apart from a reading.
				float ToRet = -1.0F;
				if (m_pBridge != null)
				{
					ToRet = T87xNative.GetEmissivityUserDefined(m_pBridge);

				}
				return ToRet;
			}

		}
		public unsafe UInt16 CurrentMeasurementRange
		{
			get 
			{ 
				UInt16 ToRet = 0;
				if(m_pBridge != null)
				{
					ToRet = T87xNative.GetCurrentMeasurementRange(m_pBridge);

				}
				return ToRet;
			}
			set
			{
				if(m_pBridge != null)
				{
					// The cast keeps only the low byte in the default unchecked context, so 300 is
					// sent as 44.
					T87xNative.SetCurrentMeasurementRange(m_pBridge, (byte) value);
				}
			}
		}

		public unsafe UInt64 TimeAndDateUnix
		{
			get
			{
				UInt64 ToRet = 0;
				if (m_pBridge != null)
				{
					ToRet = T87xNative.GetTimeAndDateUnix(m_pBridge);

				}
				return ToRet;
			}
			 // Set
			set
			{
				if (m_pBridge != null)
				{
					T87xNative.SetTimeAndDateUnix(m_pBridge, value);
				}
			}
		}

        public unsafe UInt16 BackLightIntensity
		{
			get
			{
                ushort nRet = 0;
				if (m_pBridge != null)
				{
					nRet = T87xNative.GetBackLightIntensity(m_pBridge);
				}
				return nRet;
			}
			// Set
			set
			{
				if (m_pBridge != null)
				{
					// The cast truncates the same way as the measurement range, so 256 is sent as
					// 0.
					T87xNative.SetBackLightIntensity(m_pBridge, (byte)value);
				}
			}
		}

        public unsafe UInt16 DeviceShutdownTime
		{
			get
			{
				UInt16 nRead = 0;
				if (m_pBridge != null)
				{
                    // Reports 0 when shutdown is disabled, matching the setter, where 0 means
                    // disabled.
                    if (T87xNative.IsShutdownEnabled(m_pBridge))
                    {
                        nRead = T87xNative.GetShutdownTime(m_pBridge);
                    }
                    else nRead = 0;
				}
				return nRead;
			}
			// Set
			set
			{
				if (m_pBridge != null)
				{
					byte nOff = 0;
					// Zero only disables shutdown and leaves the stored time untouched. Any other
					// value enables shutdown first and then writes the low byte, so 260 is written
					// as 4.
					if (value == 0)
					{
                        T87xNative.SetShutdownEnabled(m_pBridge, false);
					}
                    else
                    {
                        T87xNative.SetShutdownEnabled(m_pBridge, true);
						nOff = (byte)value;
                        T87xNative.SetShutdownTime(m_pBridge, nOff);
					}
				}
			}
		}
		
		public unsafe bool IsConnected
		{
			// Marshals the bool as a single byte for native callers.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_pBridge != null;
			}
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
            // Both branches call Cleanup, so an explicit Dispose(true) and a Dispose(false) call
            // release the same way.
            if (disposing)
            {
                Cleanup();
            }
            else
            {
                Cleanup();
            }
        }
        #region IDisposable Members
        /// <summary>
        /// SuppressFinalize is called after Cleanup so the finalizer does not run again for an
        /// object already released.
        /// </summary>
        public void Dispose(){Dispose(true); GC.SuppressFinalize(this); }
        #endregion
    }
}
