/*
 * Gives indexed and enumerable access to a block of PipeDemands records stored back to back from
 * the base position. Every record has the same static size, so the offset of any record and the
 * size of the whole block come from multiplication without reading the file. Only the PipeDemands
 * object that is returned reads data, and only when its properties are used.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeDemandsList : BinaryFileReaderBase, IEnumerable
    {
        #region Private Fields

        /// <summary>
        /// Record count passed in by the caller; this class does not read it from the file or check
        /// it against the file.
        /// </summary>
        int m_numPipes;

        #endregion

        public PipeDemandsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
                               int numPipes)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numPipes = numPipes;
        }

        public PipeDemands this[int index]
        {
            get
            {
                if ((index < 0) || (index >= m_numPipes))
                {
                    throw new Exception("Index out of bounds.");
                }
                // Direct offset with no walk over earlier records: index 3 lands at base + 3 *
                // PipeDemands.Size.
                long position = m_basePosition + (index * PipeDemands.Size);

                PipeDemands item = new PipeDemands(m_reader, m_fileName, position, m_openedExtended);
                return item;
            }
        }

        public int Size
        {
            get
            {
                // Zero pipes give a block size of 0, so whatever follows the block starts at the
                // base position.
                int size = m_numPipes * PipeDemands.Size;
                return size;
            }
        }

        public int Count
        {
            get { return m_numPipes; }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new PipeDemandsEnumerator(this);
        }

        #endregion

        #region IEnumerator

        class PipeDemandsEnumerator : IEnumerator
        {
            PipeDemandsList m_items;
            int m_position;

            public PipeDemandsEnumerator(PipeDemandsList items)
            {
                m_items = items;
                m_position = -1;
            }

            public bool MoveNext()
            {
                // Starts at -1 so that the first MoveNext lands on index 0; returns false once the
                // position has reached Count-1.
                if (m_position < (m_items.Count - 1))
                {
                    m_position++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                m_position = -1;
            }

            public object Current
            {
                // Each read of Current builds a new PipeDemands through the indexer, so two reads
                // at the same position return two distinct objects for the same record.
                get { return m_items[m_position]; }
            }
        } // end of class PipeDemands Enumerator

        #endregion
    }
}
