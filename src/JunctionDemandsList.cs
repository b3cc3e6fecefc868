/*
 * Presents a run of fixed-size junction demand entries as an indexed, enumerable list. The base
 * offset and entry count come from the caller, so no file access happens until an entry's field is
 * read. Entry offsets and the total size are multiples of JunctionDemands.Size.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class JunctionDemandsList : BinaryFileReaderBase, IEnumerable
    {
        #region Fields
        int m_numJunctions;
        #endregion

        #region Constructors
        public JunctionDemandsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numJunctions)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numJunctions = numJunctions;
        }
        #endregion

        #region Indexer
        public JunctionDemands this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else throws.
                if (index < 0 || index >= m_numJunctions)
                {
                    throw new Exception("Index out of bounds.");
                }
                else
                {
                    // A direct offset: index 2 from base 48 is 48 + 2 × 16 = 80.
                    long offset = m_basePosition + index * JunctionDemands.Size;

                    JunctionDemands requestedJunctionDemand = new JunctionDemands(m_reader, m_fileName, offset, m_openedExtended);
                    return requestedJunctionDemand;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the size in bytes of the entire junction demands list
        /// </summary>
        public int Size
        {
            get
            {
                // For example, 3 junctions occupy 3 × 16 = 48 bytes.
                int junctionDemandsSize = m_numJunctions * JunctionDemands.Size;

                return junctionDemandsSize;
            }
        }

        public int Count
        {
            get
            {
                return m_numJunctions;
            }
        }
        #endregion

        #region IEnumerable interface implementation
        public IEnumerator GetEnumerator()
        {
            //This is what gets called when the compiler sees a foreach statement
            return new JunctionDemandsEnumerator(this);
        }

        /// <summary>
        /// This is inner class which implements the actual enumerator
        /// </summary>
        private class JunctionDemandsEnumerator : IEnumerator
        {
            private JunctionDemandsList m_items;
            private int m_position;

            public JunctionDemandsEnumerator(JunctionDemandsList items)
            {
                m_items = items;
                // Starts before the first element so the first MoveNext moves to index 0.
                m_position = -1;
            }
            //IEnumertor interface implementation

            public bool MoveNext()
            {
                // Stops at the last index; an empty list returns false on the first call.
                if (m_position < m_items.Count - 1)
                {
                    m_position++;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public void Reset()
            {
                m_position = -1;
            }

            /// <summary>
            /// Builds a new JunctionDemands object per access; at position -1 (before the first
            /// MoveNext or after Reset) the indexer throws.
            /// </summary>
            public Object Current
            {
                get
                {
                    //call into the indexer
                    return m_items[m_position];
                }
            }

        }//end of inner class
        #endregion //IEnumerable interface implementation
    }
}
