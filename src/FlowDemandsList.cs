/*
 * Presents a run of fixed-size flow demand entries as an indexed, enumerable list. The caller
 * supplies the base offset and the entry count, so nothing is read from the file until a field of
 * an entry is accessed. Entry positions and the total size are plain multiples of
 * FlowDemands.Size.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class FlowDemandsList : BinaryFileReaderBase, IEnumerable
    {
        #region Fields
        int m_numFlowDemands;
        #endregion

        #region Constructors
        public FlowDemandsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numFlowDemands)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numFlowDemands = numFlowDemands;
        }
        #endregion

        #region Indexer
        public FlowDemands this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else throws.
                if (index < 0 || index >= m_numFlowDemands)
                {
                    throw new Exception("Index out of bounds.");
                }
                else
                {
                    // A direct offset: index 3 from base 200 is 200 + 3 × 12 = 236.
                    long offset = m_basePosition + index * FlowDemands.Size;

                    FlowDemands requestedFlowDemand = new FlowDemands(m_reader, m_fileName, offset, m_openedExtended);
                    return requestedFlowDemand;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the size in bytes of the entire flow demands list
        /// </summary>
        public int Size
        {
            get
            {
                // For example, 5 entries occupy 5 × 12 = 60 bytes.
                int flowDemandsSize = m_numFlowDemands * FlowDemands.Size;

                return flowDemandsSize;
            }
        }

        public int Count
        {
            get
            {
                return m_numFlowDemands;
            }
        }
        #endregion

        #region IEnumerable interface implementation
        public IEnumerator GetEnumerator()
        {
            //This is what gets called when the compiler sees a foreach statement
            return new FlowDemandsEnumerator(this);
        }

        /// <summary>
        /// This is inner class which implements the actual enumerator
        /// </summary>
        private class FlowDemandsEnumerator : IEnumerator
        {
            private FlowDemandsList m_items;
            private int m_position;

            public FlowDemandsEnumerator(FlowDemandsList items)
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
            /// Builds a new FlowDemands object per access; at position -1 (before the first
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
