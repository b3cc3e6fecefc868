/*
 * The top-level entry point for a result file, built from a file name alone. It treats the file as
 * a header at offset 0 followed by solution data that starts right after the header. The header's
 * length depends on a count stored inside it. Open switches to held-open mode, so the header and
 * solution objects handed out share one stream. Without Open, each of their reads opens and closes
 * the file by name.
 */
using System;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class BinaryOutputFileReader : BinaryFileReaderBase
    {
        #region Fields
        bool m_opened;

        /// <summary>
        /// The solution data offset is only known after the solution count has been read from the
        /// header.
        /// </summary>
        long m_headerDataPosition;

        long m_solutionDataBasePosition;
        #endregion

        #region Constructors
        public BinaryOutputFileReader(string fileName)
            : base(null, fileName, 0, false)
        {
            // Computing positions here already reads the solution count from the file, so a
            // missing file fails during construction.
            InitializeFields();
            InitializePositions();
        }
        #endregion

        #region Private Methods
        private void InitializeFields()
        {
            m_opened = false;
        }

        private void InitializePositions()
        {
            m_headerDataPosition = m_basePosition;
            // HeaderData.Size reads NumberOfSolutionsExported; with 4 solutions, solution data
            // starts at 60 plus four summary records.
            m_solutionDataBasePosition = m_headerDataPosition + HeaderData.Size;
        }

        private void ResetPositions()
        {
            m_headerDataPosition = 0;
            m_solutionDataBasePosition = 0;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reopening releases the held stream first and keeps the file name, so a second Open
        /// reopens the same file.
        /// </summary>
        public void Open()
        {
            if (m_opened)
            {
                // Releases the held stream first so that OpenReader creates a fresh one instead of
                // keeping the old reader.
                CloseReaderExtended();
            }

            try
            {
                // From here on the base class holds the stream and ignores per-field closes;
                // positions are then recomputed through that stream.
                OpenReaderExtended();
                m_basePosition = 0;
                m_opened = true;
                InitializePositions();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Close()
        {
            if (m_reader != null)
            {
                CloseReaderExtended();
            }
            m_basePosition = 0;
            // With the name cleared, a later property read that needs to open the file throws "No
            // file name specified".
            m_fileName = "";
            m_opened = false;
            ResetPositions();
        }
        #endregion

        #region Public Properties
        public BinaryOutputFileHeader HeaderData
        {
            get
            {
                // A new header object on every access, sharing this reader and its mode.
                BinaryOutputFileHeader header = new BinaryOutputFileHeader(m_reader,
                                                                           m_fileName,
                                                                           m_headerDataPosition,
                                                                           m_openedExtended);
                return header;
            }
        }

        public SolutionDataList SolutionData
        {
            get
            {
                // Each HeaderData access builds a fresh header and reads one integer, so building
                // this list costs six separate header reads.
                SolutionDataList sdl = new SolutionDataList(m_reader,
                                                            m_fileName,
                                                            m_solutionDataBasePosition,
                                                            m_openedExtended,
                                                            HeaderData.NumberOfSolutionsExported,
                                                            HeaderData.NumberOfPipeGroups,
                                                            HeaderData.NumberOfDemandSetsForPressureConstraints,
                                                            HeaderData.NumberOfDemandSetsForFlowConstraints,
                                                            HeaderData.NumberOfDemandSetsForPressureBenefits,
                                                            HeaderData.NumberOfDemandSetsForFlowBenefits);
                return sdl;
            }
        }

        public int Size
        {
            get
            {
                // The size recorded in the header, not the actual length of the stream.
                return HeaderData.FileSize;
            }
        }
        #endregion
    }
}
