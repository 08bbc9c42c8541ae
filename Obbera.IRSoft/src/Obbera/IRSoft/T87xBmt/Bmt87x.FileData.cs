using System;
using System.Threading;

namespace Obbera.IRSoft.T87xBmt
{
    public partial class Bmt87x
    {
        /// <summary>
        /// Opens a BMT file. A missing file throws FileNotFoundException, a file that is not a BMT
        /// file InvalidDataException.
        /// </summary>
        public unsafe Bmt87x(string fileName)
        {
            m_lock = new string(fileName.ToCharArray());
            m_pBmt = Module1.LoadBmt(fileName);
            m_wWidth = *(ushort*)((byte*)m_pBmt + 32);
            m_wHeight = *(ushort*)((byte*)m_pBmt + 34);
            m_TemperaturesOrgDirty = true;
        }

        ~Bmt87x()
        {
            ReleaseOnFinalize();
        }

        /// <summary>
        /// Releases the native image once; later calls find it null and do nothing.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (m_pBmt != null)
            {
                Monitor.Enter(m_lock);
                try
                {
                    Module1.DestroyAndFree(m_pBmt, 1);
                    m_pBmt = null;
                }
                finally
                {
                    Monitor.Exit(m_lock);
                }
            }
        }

        /// <summary>
        /// The bytes stored under key, or null when the file has no such key.
        /// </summary>
        public unsafe byte[] GetData(string key)
        {
            byte[] result = null;
            if (m_pBmt != null)
            {
                Monitor.Enter(m_lock);
                try
                {
                    result = Module1.GetStoredValue((obbera.exp.Bmt*)m_pBmt, key);
                }
                finally
                {
                    Monitor.Exit(m_lock);
                }
            }
            return result;
        }

        /// <summary>
        /// The file's temperatures in °C, row by row from the top left; decoded once.
        /// </summary>
        public unsafe float[] Temperatures
        {
            get
            {
                float[] result = null;
                if (m_pBmt != null)
                {
                    Monitor.Enter(m_lock);
                    try
                    {
                        if (m_TemperaturesOrgDirty)
                        {
                            byte[] data = Module1.GetStoredValue((obbera.exp.Bmt*)m_pBmt, "Temperatures");
                            m_TemperaturesOrg = new float[data.Length / 4];
                            Buffer.BlockCopy(data, 0, m_TemperaturesOrg, 0, data.Length);
                            m_TemperaturesOrgDirty = false;
                        }
                        result = m_TemperaturesOrg;
                    }
                    finally
                    {
                        Monitor.Exit(m_lock);
                    }
                }
                return result;
            }
        }
    }
}
