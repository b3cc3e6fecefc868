/*
 * Reads one fixed-length pipe demand record from the binary result file: an int pipe ID followed
 * by five floats for maximum, minimum and actual velocity and for maximum and actual gradient. The
 * constructor turns the base position into an absolute offset for each field once. Every property
 * getter then opens the reader, checks it, seeks to its own offset from the start of the stream,
 * reads one value and closes the reader again. Nothing is cached, so each property access goes
 * back to the file. The static Size lets PipeDemandsList compute record offsets without reading
 * anything.
 */
#region Using Statements

using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class PipeDemands : BinaryFileReaderBase
	{
        #region Private Fields

        /// <summary>
        /// Absolute stream offsets of each field, filled in by InitializePositions from
        /// m_basePosition and not changed afterwards.
        /// </summary>
        long m_pipeIDPosition;
        long m_maxVelocityPosition;
        long m_minVelocityPosition;
        long m_velocityPosition;
        long m_maxGradientPosition;
        long m_gradientPosition;

        #endregion

        public PipeDemands(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
            : base(reader, fileName, basePosition, openedExtended)
        {
            InitializePositions();
        }

        private void InitializePositions()
        {
            // Fields follow one another with no gap, so each offset is the previous offset plus
            // the width of the previous field; MaxGradient, for example, sits at base + SIZEOFINT
            // + 3 * SIZEOFFLOAT.
            m_pipeIDPosition = m_basePosition;
            m_maxVelocityPosition = m_pipeIDPosition + SIZEOFINT;
            m_minVelocityPosition = m_maxVelocityPosition + SIZEOFFLOAT;
            m_velocityPosition = m_minVelocityPosition + SIZEOFFLOAT;
            m_maxGradientPosition = m_velocityPosition + SIZEOFFLOAT;
            m_gradientPosition = m_maxGradientPosition + SIZEOFFLOAT;
        }


        #region Public Methods and Properties

        public int PipeID
        {
            get
            {
                // Each getter runs the same open, check, seek, read, close sequence; seeking with
                // SeekOrigin.Begin to an absolute offset keeps the read independent of where
                // earlier calls left the reader.
                OpenReader();
                CheckReader();
                SeekReader(m_pipeIDPosition, SeekOrigin.Begin);
                int returnValue = ReadInt32();
                CloseReader();
                return returnValue;
            }
        }

        public float MaxVelocity
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_maxVelocityPosition, SeekOrigin.Begin);
                float returnValue = ReadSingle();
                CloseReader();
                return returnValue;
            }
        }

        public float MinVelocity
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_minVelocityPosition, SeekOrigin.Begin);
                float returnValue = ReadSingle();
                CloseReader();
                return returnValue;
            }
        }

        public float Velocity
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_velocityPosition, SeekOrigin.Begin);
                float returnValue = ReadSingle();
                CloseReader();
                return returnValue;
            }
        }

        public float MaxGradient
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_maxGradientPosition, SeekOrigin.Begin);
                float returnValue = ReadSingle();
                CloseReader();
                return returnValue;
            }
        }

        public float Gradient
        {
            get
            {
                OpenReader();
                CheckReader();
                SeekReader(m_gradientPosition, SeekOrigin.Begin);
                float returnValue = ReadSingle();
                CloseReader();
                return returnValue;
            }
        }

        public static int Size
        {
            get
            {
                // One int and five floats; this has to stay in step with the offsets laid out in
                // InitializePositions, because PipeDemandsList multiplies by it to locate each
                // record.
                int size = SIZEOFINT + 5 * SIZEOFFLOAT;
                return size;
            }
        }

        #endregion
    }
} //end of namespace ResultReader
