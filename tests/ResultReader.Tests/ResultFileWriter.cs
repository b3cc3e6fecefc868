using System.IO;
using System.Text;

namespace Syrofen.Water.Darwin.Designer.ResultReader.Tests
{
    /// <summary>
    /// Writes a result file as the reader's comments lay it out: little-endian 4-byte ints and
    /// floats, and material names stored as a length followed by that many ASCII bytes.
    /// </summary>
    internal class ResultFileWriter
    {
        #region Fields
        MemoryStream m_stream = new MemoryStream();

        BinaryWriter m_writer;
        #endregion

        #region Constructors
        public ResultFileWriter()
        {
            m_writer = new BinaryWriter(m_stream, Encoding.ASCII);
        }
        #endregion

        #region Public Methods
        public ResultFileWriter Ints(params int[] values)
        {
            foreach (int value in values)
            {
                m_writer.Write(value);
            }
            return this;
        }

        public ResultFileWriter Floats(params float[] values)
        {
            foreach (float value in values)
            {
                m_writer.Write(value);
            }
            return this;
        }

        /// <summary>
        /// An ID followed by float fields: summaries, solution fields and every fixed-size record.
        /// </summary>
        public ResultFileWriter Record(int id, params float[] values)
        {
            return Ints(id).Floats(values);
        }

        public ResultFileWriter Name(string name)
        {
            m_writer.Write(name.Length);
            m_writer.Write(Encoding.ASCII.GetBytes(name));
            return this;
        }

        public byte[] ToArray()
        {
            m_writer.Flush();
            return m_stream.ToArray();
        }
        #endregion
    }
}
