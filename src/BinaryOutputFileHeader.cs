/*
 * Reads the fixed header at the start of a result file: fifteen consecutive four-byte integers
 * followed by a table of solution result summaries. The constructor turns the base offset into one
 * absolute offset per field. Each integer getter then seeks to its field and reads it, opening the
 * file by name or using the held stream. No value is cached, so every property access goes back to
 * the file. Counts read here size the summary list and the lists that BinaryOutputFileReader
 * builds.
 */
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class BinaryOutputFileHeader : BinaryFileReaderBase
    {
        #region Fields
        /// <summary>
        /// Absolute byte offsets of the header fields, computed once by InitializePositions.
        /// </summary>
        long m_versionNumberPosition;

        long m_randomIDPosition;

        long m_fileSizePosition;

        long m_numPipeGroupsPosition;

        long m_numDesignPipesPosition;

        long m_numDemandSetsForPressureConstraintsPosition;

        long m_numDemandSetsForFlowConstraintsPosition;

        long m_numDemandSetsForPressureBenefitsPosition;

        long m_numDemandSetsForFlowBenefitsPosition;

        long m_numPressureConstraintsPosition;

        long m_numFlowConstraintsPosition;

        long m_numSolutionsExportedPosition;

        long m_optimizationTypePosition;

        long m_computationStartTimePosition;

        long m_computationEndTimePosition;

        long m_solutionResultsSummaryBasePosition;
        #endregion

        #region Constructors
        public BinaryOutputFileHeader(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Each field sits four bytes after the previous one. With base 0, the version is at 0, the
        /// file size at 8 and the computation end time at 56, and the summary table starts at 60.
        /// </summary>
        private void InitializePositions()
        {
            m_versionNumberPosition = m_basePosition;
            m_randomIDPosition = m_versionNumberPosition + SIZEOFINT;
            m_fileSizePosition = m_randomIDPosition + SIZEOFINT;
            m_numPipeGroupsPosition = m_fileSizePosition + SIZEOFINT;
            m_numDesignPipesPosition = m_numPipeGroupsPosition + SIZEOFINT;
            m_numDemandSetsForPressureConstraintsPosition = m_numDesignPipesPosition + SIZEOFINT;
            m_numDemandSetsForFlowConstraintsPosition = m_numDemandSetsForPressureConstraintsPosition + SIZEOFINT;
            m_numDemandSetsForPressureBenefitsPosition = m_numDemandSetsForFlowConstraintsPosition + SIZEOFINT;
            m_numDemandSetsForFlowBenefitsPosition = m_numDemandSetsForPressureBenefitsPosition + SIZEOFINT;
            m_numPressureConstraintsPosition = m_numDemandSetsForFlowBenefitsPosition + SIZEOFINT;
            m_numFlowConstraintsPosition = m_numPressureConstraintsPosition + SIZEOFINT;
            m_numSolutionsExportedPosition = m_numFlowConstraintsPosition + SIZEOFINT;
            m_optimizationTypePosition = m_numSolutionsExportedPosition + SIZEOFINT;
            m_computationStartTimePosition = m_optimizationTypePosition + SIZEOFINT;
            m_computationEndTimePosition = m_computationStartTimePosition + SIZEOFINT;
            m_solutionResultsSummaryBasePosition = m_computationEndTimePosition + SIZEOFINT;
        }
        #endregion

        #region Public Properties
        public int VersionNumber
        {
            get
            {
                // The reader must exist before CheckReader tests it. The seek is absolute, so
                // earlier reads on a shared stream cannot shift the position.
                OpenReader();
                CheckReader();
                SeekReader(m_versionNumberPosition, SeekOrigin.Begin);
                int versionNumber = ReadInt32();
                // Does nothing when the stream is held open, so the shared reader stays available
                // to the caller.
                CloseReader();

                return versionNumber;
            }
        }

        public int RandomID
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_randomIDPosition, SeekOrigin.Begin);
                int randomID = ReadInt32();
                CloseReader();

                return randomID;
            }
        }

        public int FileSize
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_fileSizePosition, SeekOrigin.Begin);
                int fileSize = ReadInt32();
                CloseReader();

                return fileSize;
            }
        }

        public int NumberOfPipeGroups
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numPipeGroupsPosition, SeekOrigin.Begin);
                int numberOfPipeGroups = ReadInt32();
                CloseReader();

                return numberOfPipeGroups;
            }
        }

        public int NumberOfDesignPipes
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numDesignPipesPosition, SeekOrigin.Begin);
                int numberOfDesignPipes = ReadInt32();
                CloseReader();

                return numberOfDesignPipes;
            }
        }

        public int NumberOfDemandSetsForPressureConstraints
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numDemandSetsForPressureConstraintsPosition, SeekOrigin.Begin);
                int numberOfDemandSetsForPressureConstraints = ReadInt32();
                CloseReader();

                return numberOfDemandSetsForPressureConstraints;
            }
        }

        public int NumberOfDemandSetsForFlowConstraints
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numDemandSetsForFlowConstraintsPosition, SeekOrigin.Begin);
                int numberOfDemandSetsForFlowConstraints = ReadInt32();
                CloseReader();

                return numberOfDemandSetsForFlowConstraints;
            }
        }

        public int NumberOfDemandSetsForPressureBenefits
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numDemandSetsForPressureBenefitsPosition, SeekOrigin.Begin);
                int numberOfDemandSetsForPressureBenefits = ReadInt32();
                CloseReader();

                return numberOfDemandSetsForPressureBenefits;
            }
        }

        public int NumberOfDemandSetsForFlowBenefits
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numDemandSetsForFlowBenefitsPosition, SeekOrigin.Begin);
                int numberOfDemandSetsForFlowBenefits = ReadInt32();
                CloseReader();

                return numberOfDemandSetsForFlowBenefits;
            }
        }

        public int NumberOfPressureConstraints
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numPressureConstraintsPosition, SeekOrigin.Begin);
                int numberOfPressureConstraints = ReadInt32();
                CloseReader();

                return numberOfPressureConstraints;
            }
        }

        public int NumberOfFlowConstraints
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numFlowConstraintsPosition, SeekOrigin.Begin);
                int numberOfFlowConstraints = ReadInt32();
                CloseReader();

                return numberOfFlowConstraints;
            }
        }

        public int NumberOfSolutionsExported
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_numSolutionsExportedPosition, SeekOrigin.Begin);
                int numberOfSolutionsExported = ReadInt32();
                CloseReader();

                return numberOfSolutionsExported;
            }
        }

        /// <summary>
        /// Returned as the raw stored integer; nothing here maps it to named values.
        /// </summary>
        public int OptimizationType
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_optimizationTypePosition, SeekOrigin.Begin);
                int optimizationType = ReadInt32();
                CloseReader();

                return optimizationType;
            }
        }

        public int ComputationStartTime
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_computationStartTimePosition, SeekOrigin.Begin);
                int computationStartTime = ReadInt32();
                CloseReader();

                return computationStartTime;
            }
        }

        public int ComputationEndTime
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_computationEndTimePosition, SeekOrigin.Begin);
                int computationEndTime = ReadInt32();
                CloseReader();
                
                return computationEndTime;
            }
        }

        /// <summary>
        /// Two separate file reads, subtracted in whatever units the stored integers use; for
        /// example, start 100 and end 460 give 360.
        /// </summary>
        public int TotalComputationTime
        {
            get
            {
                int totalComputationTime = ComputationEndTime - ComputationStartTime;

                return totalComputationTime;
            }
        }

        /// <summary>
        /// Passes the current reader and mode through with the exported-solution count read from
        /// the file. The summary list then begins right after the fifteen header integers.
        /// </summary>
        public SolutionResultsSummaryList SolutionResultsSummaryList
        {
            get
            {
                return new SolutionResultsSummaryList(m_reader,
                                                      m_fileName,
                                                      m_solutionResultsSummaryBasePosition,
                                                      m_openedExtended,
                                                      NumberOfSolutionsExported);
            }
        }

        /// <summary>
        /// Gets the size in bytes of entire binary output file header
        /// </summary>
        public int Size
        {
            get
            {
                // 60 is fifteen four-byte integers, and each exported solution adds one summary
                // record; for example, 3 solutions give 60 plus three times
                // SolutionResultsSummary.Size.
                return 60 + NumberOfSolutionsExported * SolutionResultsSummary.Size;
            }
        }
        #endregion
    }
}
