/*
 * Reads one demand set's pipe constraint record: a demand ID, a pipe count, then the pipe demand
 * entries exposed through a PipeDemandsList. The entries start 8 bytes past the base offset. The
 * pipe count is re-read from the file each time the list or the record size is requested.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeConstraints : BinaryFileReaderBase
    {
        #region Fields
        long m_demandIDPosition;

        long m_numPipesPosition;

        long m_pipeDemandBasePosition;
        #endregion

        #region Constructors
        public PipeConstraints(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        private void InitializePositions()
        {
            // The two integers take 8 bytes, so the pipe demand entries begin at base + 8.
            m_demandIDPosition = m_basePosition;
            m_numPipesPosition = m_demandIDPosition + SIZEOFINT;
            m_pipeDemandBasePosition = m_numPipesPosition + SIZEOFINT;
        }
        #endregion

        #region Public Properties
        public int DemandID
        {
            get
            {
                // In non-extended mode this opens the file, reads one integer and closes it again
                // on every access.
                OpenReader();
                CheckReader();
                SeekReader(m_demandIDPosition, SeekOrigin.Begin);
                int demId = ReadInt32();
                CloseReader();
              
                return demId;
            }
        }

        public int NumberOfPipes
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numPipesPosition, SeekOrigin.Begin);
                int numPipes = ReadInt32();
                CloseReader();

                return numPipes;
            }
        }

        public PipeDemandsList PipeDemandsList
        {
            get
            {
                // Sized by a fresh read of NumberOfPipes and sharing this object's reader and
                // mode.
                PipeDemandsList pipeDemandsList = new PipeDemandsList(m_reader, 
                                                                      m_fileName, 
                                                                      m_pipeDemandBasePosition, 
                                                                      m_openedExtended, 
                                                                      NumberOfPipes);
                return pipeDemandsList;
            }
        }

        /// <summary>
        /// Gets the size in bytes of pipe constraints for a demand set
        /// </summary>
        public int Size
        {
            get
            {
                PipeDemandsList pd = new PipeDemandsList(m_reader, 
                                                         m_fileName, 
                                                         m_basePosition, 
                                                         m_openedExtended, 
                                                         NumberOfPipes);
                // m_pipeDemandBasePosition minus m_basePosition is 8, so the result is the two
                // header integers plus the size the pipe demand list reports for NumberOfPipes
                // entries.
                int pipeConstraintsSize = (int)(m_pipeDemandBasePosition + pd.Size - m_basePosition);
                
                return pipeConstraintsSize;
            }
        }
        #endregion
    }
}
