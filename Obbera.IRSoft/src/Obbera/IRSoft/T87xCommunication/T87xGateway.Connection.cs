using System;

namespace Obbera.IRSoft.T87xCommunication
{
	public partial class T87xGateway
	{
		~T87xGateway()
		{
			OnFinalize();
		}

		/// <summary>
		/// Connects to the camera with this serial number; the bridge stays null when none answers.
		/// </summary>
		private unsafe void _Init(UInt64 nSerial)
		{
			m_pBridge = T87xNative.Connect(nSerial);
		}

		/// <summary>
		/// Disconnects once; later calls find the bridge null and do nothing.
		/// </summary>
		private unsafe void Cleanup()
		{
			if (m_pBridge != null)
			{
				T87xNative.Disconnect(m_pBridge);
				m_pBridge = null;
			}
		}
	}
}
