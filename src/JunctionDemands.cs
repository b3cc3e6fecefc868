/*
 * Reads one fixed 16-byte junction demand entry: a four-byte junction ID followed by three
 * four-byte floats for minimum, maximum and actual pressure. Offsets are set at construction from
 * the base offset, and each getter seeks to its field and reads it from the file on every access.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class JunctionDemands : BinaryFileReaderBase
    {
        #region Fields
        long m_junctionIDPosition;

        long m_minPressurePosition;

        long m_maxPressurePosition;

        long m_actualPressurePosition;
        #endregion

        #region Constructors
        public JunctionDemands(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        private void InitializePositions()
        {
            // With base 40, the ID is at 40, the minimum at 44, the maximum at 48 and the actual
            // pressure at 52.
            m_junctionIDPosition = m_basePosition;
            m_minPressurePosition = m_junctionIDPosition + SIZEOFINT;
            m_maxPressurePosition = m_minPressurePosition + SIZEOFFLOAT;
            m_actualPressurePosition = m_maxPressurePosition + SIZEOFFLOAT;
        }
        #endregion

        #region Public Properties
        public int JunctionID
        {
            get
            {
                // Each getter runs its own open, seek, read and close; reading all four fields in
                // non-extended mode opens the file four times.
                OpenReader();
                CheckReader();
                SeekReader(m_junctionIDPosition, SeekOrigin.Begin);
                int junctionID = ReadInt32();
                CloseReader();
              
                return junctionID;
            }
        }

        public float MinPressure
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_minPressurePosition, SeekOrigin.Begin);
                // Returned exactly as stored; nothing here compares it with the maximum or the
                // actual pressure.
                float minPressure = ReadSingle();
                CloseReader();

                return minPressure;
            }
        }

        public float MaxPressure
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_maxPressurePosition, SeekOrigin.Begin);
                float maxPressure = ReadSingle();
                CloseReader();

                return maxPressure;
            }
        }

        public float ActualPressure
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_actualPressurePosition, SeekOrigin.Begin);
                float actualPressure = ReadSingle();
                CloseReader();

                return actualPressure;
            }
        }

        /// <summary>
        /// Gets the size in bytes of a junction demand
        /// </summary>
        public static int Size
        {
            get
            {
                // 4 + 3 × 4 = 16. The length is constant, so JunctionDemandsList locates entries
                // by multiplication.
                int junctionDemandsSize = SIZEOFINT + 3 * SIZEOFFLOAT;
                
                return junctionDemandsSize;
            }
        }
        #endregion
    }
}
