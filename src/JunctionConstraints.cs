/*
 * Reads one demand set's junction pressure record: a demand ID, a junction count, then that many
 * fixed-size junction demand entries. Field offsets come from the base offset. The count, and with
 * it the record's size, is read from the file whenever it is needed.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class JunctionConstraints : BinaryFileReaderBase
    {
        #region Fields
        long m_demandIDPosition;

        long m_numJunctionsPosition;

        long m_junctionDemandsBasePosition;
        #endregion

        #region Constructors
        public JunctionConstraints(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        private void InitializePositions()
        {
            // The entries start 8 bytes past the base, after the two integers.
            m_demandIDPosition = m_basePosition;
            m_numJunctionsPosition = m_demandIDPosition + SIZEOFINT;
            m_junctionDemandsBasePosition = m_numJunctionsPosition + SIZEOFINT;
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

        public int NumberOfJunctions
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numJunctionsPosition, SeekOrigin.Begin);
                int numJunctions = ReadInt32();
                CloseReader();

                return numJunctions;
            }
        }

        public JunctionDemandsList JunctionDemandsList
        {
            get
            {
                // Sized by a fresh read of NumberOfJunctions and sharing this object's reader and
                // mode.
                JunctionDemandsList junctionDemandsList = new JunctionDemandsList(m_reader, 
                                                                                  m_fileName, 
                                                                                  m_junctionDemandsBasePosition, 
                                                                                  m_openedExtended, 
                                                                                  NumberOfJunctions);
                return junctionDemandsList;
            }
        }

        /// <summary>
        /// Gets the size in bytes of junction constraints for a demand set
        /// </summary>
        public int Size
        {
            get
            {                
                // 8 covers the demand ID and the count; for example, 2 junctions give 8 + 2 × 16 =
                // 40 bytes.
                int junctionConstraintsSize = 8 + this.JunctionDemandsList.Size;

                return junctionConstraintsSize;
            }
        }
        #endregion
    }
}
