/*
 * Reads one demand set's flow benefit record: a demand ID, a count of flow demands, then that many
 * fixed-size flow demand entries. Offsets are fixed at construction from the base offset, and each
 * getter re-reads its value from the file. The record's total size depends on the stored count, so
 * computing it also reads the file.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class FlowBenefits : BinaryFileReaderBase
    {
        #region Fields
        long m_demandIDPosition;

        long m_numFlowDemandsPosition;

        long m_flowDemandsBasePosition;
        #endregion

        #region Constructors
        public FlowBenefits(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The record starts with two four-byte integers, so the flow demand entries begin 8 bytes
        /// past the base.
        /// </summary>
        private void InitializePositions()
        {
            m_demandIDPosition = m_basePosition;
            m_numFlowDemandsPosition = m_demandIDPosition + SIZEOFINT;
            m_flowDemandsBasePosition = m_numFlowDemandsPosition + SIZEOFINT;
        }
        #endregion

        #region Public Properties
        public int DemandID
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_demandIDPosition, SeekOrigin.Begin);
                int demId = ReadInt32();
                CloseReader();
              
                return demId;
            }
        }

        public int NumberOfFlowDemands
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numFlowDemandsPosition, SeekOrigin.Begin);
                int numFlowDemands = ReadInt32();
                CloseReader();

                return numFlowDemands;
            }
        }

        public FlowDemandsList FlowDemandsList
        {
            get
            {
                // The list is sized by a fresh read of NumberOfFlowDemands and shares this
                // object's reader and mode.
                FlowDemandsList flowDemandsList = new FlowDemandsList(m_reader, 
                                                                      m_fileName, 
                                                                      m_flowDemandsBasePosition, 
                                                                      m_openedExtended, 
                                                                      NumberOfFlowDemands);
                return flowDemandsList;
            }
        }

        /// <summary>
        /// Gets the size in bytes of flow benefits for a demand set
        /// </summary>
        public int Size
        {
            get
            {
                FlowDemandsList fd = new FlowDemandsList(m_reader, 
                                                         m_fileName, 
                                                         m_flowDemandsBasePosition, 
                                                         m_openedExtended, 
                                                         NumberOfFlowDemands);
                // The first term minus the base is the 8 header bytes; with 3 flow demands the
                // size is 8 + 3 × 12 = 44 bytes.
                int flowBenefitsSize = (int)(m_flowDemandsBasePosition + fd.Size - m_basePosition);
                
                return flowBenefitsSize;
            }
        }
        #endregion
    }
}
