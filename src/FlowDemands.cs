/*
 * Reads one fixed 12-byte flow demand entry: a four-byte pipe ID followed by two four-byte floats,
 * reference flow and flow. Offsets are derived from the base offset at construction, and each
 * getter seeks to its field and reads it from the file on every access.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class FlowDemands : BinaryFileReaderBase
    {
        #region Fields
        long m_pipeIDPosition;

        long m_referenceFlowPosition;

        long m_flowPosition;
        #endregion

        #region Constructors
        public FlowDemands(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// With base 100, the pipe ID is at 100, the reference flow at 104 and the flow at 108.
        /// </summary>
        private void InitializePositions()
        {
            m_pipeIDPosition = m_basePosition;
            m_referenceFlowPosition = m_pipeIDPosition + SIZEOFINT;
            m_flowPosition = m_referenceFlowPosition + SIZEOFFLOAT;
        }
        #endregion

        #region Public Properties
        public int PipeID
        {
            get
            {
                // In non-extended mode this opens and closes the file for this one value; reading
                // all three fields opens it three times.
                OpenReader();
                CheckReader();
                SeekReader(m_pipeIDPosition, SeekOrigin.Begin);
                int pipeID = ReadInt32();
                CloseReader();

                return pipeID;
            }
        }

        public float ReferenceFlow
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_referenceFlowPosition, SeekOrigin.Begin);
                float referenceFlow = ReadSingle();
                CloseReader();

                return referenceFlow;
            }
        }

        public float Flow
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_flowPosition, SeekOrigin.Begin);
                float flow = ReadSingle();
                CloseReader();

                return flow;
            }
        }

        /// <summary>
        /// Gets the size in bytes of a flow demand
        /// </summary>
        public static int Size
        {
            get
            {
                // 4 + 2 × 4 = 12. The length never depends on file contents, so it is static and
                // FlowDemandsList can locate entries by multiplication.
                int flowDemandsSize = SIZEOFINT + 2 * SIZEOFFLOAT;

                return flowDemandsSize;
            }
        }
        #endregion
    }
}
