/*
 * Gives indexed and enumerable access to the packed, fixed-size solution summary records. Each
 * record takes SolutionResultsSummary.Size bytes, so the indexer computes any record's offset
 * directly and Size is a single product. Unlike the variable-length lists, nothing is read from
 * the file until a returned summary's properties are used.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class SolutionResultsSummaryList : BinaryFileReaderBase, IEnumerable
    {
        #region Private Fields

        /// <summary>
        /// Summary count from the caller; the indexer accepts 0 up to this value minus one.
        /// </summary>
        int m_numSolutions;

        #endregion

        public SolutionResultsSummaryList(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
                                          int numSolutions)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numSolutions = numSolutions;
        }

        public SolutionResultsSummary this[int index]
        {
            get
            {
                if ((index < 0) || (index >= m_numSolutions))
                {
                    throw new Exception("Index out of bounds.");
                }
                // Index 4 lands at base + 4 * SolutionResultsSummary.Size, with no walk over
                // earlier records.
                long position = m_basePosition + (index * SolutionResultsSummary.Size);

                SolutionResultsSummary item = new SolutionResultsSummary(m_reader, m_fileName, position,
                                                                         m_openedExtended);
                return item;
            }
        }

        public int Size
        {
            get
            {
                // Zero summaries give a size of 0.
                int size = m_numSolutions * SolutionResultsSummary.Size;
                return size;
            }
        }

        public int Count
        {
            get { return m_numSolutions; }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new SolutionResultsSummaryEnumerator(this);
        }

        #endregion

        #region IEnumerator Members

        class SolutionResultsSummaryEnumerator : IEnumerator
        {
            SolutionResultsSummaryList m_items;
            int m_position;

            public SolutionResultsSummaryEnumerator(SolutionResultsSummaryList items)
            {
                m_items = items;
                m_position = -1;
            }

            public bool MoveNext()
            {
                // Position moves from -1 up to Count-1; after that MoveNext keeps returning false
                // until Reset.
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
                // Current builds a new summary object through the indexer on each read; before the
                // first MoveNext, position -1 fails the bounds check and throws.
                get { return m_items[m_position]; }
            }
        } // end of class SolutionResultsSummaryEnumerator

        #endregion
    }
}
