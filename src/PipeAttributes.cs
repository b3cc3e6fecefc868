/*
 * Reads one fixed 20-byte pipe attribute entry: a four-byte pipe ID followed by four four-byte
 * floats for roughness, diameter, length and cost. Offsets are computed once from the base offset,
 * and each getter seeks to its field and reads it from the file on every access, opening and
 * closing the file unless the stream is held open.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeAttributes : BinaryFileReaderBase
    {
        #region Fields
        long m_pipeIDPosition;

        long m_newRoughnessPosition;

        long m_newDiameterPosition;

        long m_lengthPosition;

        long m_costPosition;
        #endregion

        #region Constructors
        public PipeAttributes(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        private void InitializePositions()
        {
            // With base 0, the ID is at 0, roughness at 4, diameter at 8, length at 12 and cost at
            // 16.
            m_pipeIDPosition = m_basePosition;
            m_newRoughnessPosition = m_pipeIDPosition + SIZEOFINT;
            m_newDiameterPosition = m_newRoughnessPosition + SIZEOFFLOAT;
            m_lengthPosition = m_newDiameterPosition + SIZEOFFLOAT;
            m_costPosition = m_lengthPosition + SIZEOFFLOAT;
        }
        #endregion

        #region Public Properties
        public int PipeID
        {
            get
            {
                // Reading all five fields in non-extended mode opens the file five times, once per
                // getter.
                OpenReader();
                CheckReader();
                SeekReader(m_pipeIDPosition, SeekOrigin.Begin);
                int pipeID = ReadInt32();
                CloseReader();
              
                return pipeID;
            }
        }

        public float NewRoughness
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_newRoughnessPosition, SeekOrigin.Begin);
                float newRoughness = ReadSingle();
                CloseReader();

                return newRoughness;
            }
        }

        public float NewDiameter
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_newDiameterPosition, SeekOrigin.Begin);
                float newDiameter = ReadSingle();
                CloseReader();

                return newDiameter;
            }
        }

        public float Length
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_lengthPosition, SeekOrigin.Begin);
                float length = ReadSingle();
                CloseReader();

                return length;
            }
        }

        public float Cost
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_costPosition, SeekOrigin.Begin);
                float cost = ReadSingle();
                CloseReader();

                return cost;
            }
        }

        /// <summary>
        /// Gets the size in bytes of a pipe attribute
        /// </summary>
        public static int Size
        {
            get
            {
                // 4 + 4 × 4 = 20. The length is constant, so PipeAttributesList locates entries by
                // multiplication.
                int pipeAttributeSize = SIZEOFINT + 4 * SIZEOFFLOAT;
                
                return pipeAttributeSize;
            }
        }
        #endregion
    }
}
