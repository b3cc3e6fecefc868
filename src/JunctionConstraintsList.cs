/*
 * Exposes the junction constraint records of all demand sets as an indexed, enumerable sequence.
 * Each record's length depends on its stored junction count, so records cannot be found by
 * multiplication. The indexer and Size walk from the base offset, reading each record's size to
 * step past it. The number of records comes from the caller.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class JunctionConstraintsList : BinaryFileReaderBase, IEnumerable
    {
        #region Fields
        /// <summary>
        /// Read from 'Demand Set Info' in the header data
        /// </summary>
        int m_numDemandSetsForPressureConstraints;
        #endregion

        #region Constructors
        public JunctionConstraintsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numDemandSetsForPressureConstraints)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numDemandSetsForPressureConstraints = numDemandSetsForPressureConstraints;
        }
        #endregion

        #region Indexer
        public JunctionConstraints this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else throws.
                if (index < 0 || index >= m_numDemandSetsForPressureConstraints)
                {
                    throw new Exception("Index out of bounds.");
                }
                else
                {
                    // For index 2, start at the base, add the size of record 0 (which reads its
                    // junction count), then the size of record 1, and build record 2 at the
                    // resulting offset; nothing is cached between calls.
                    long offset = m_basePosition;

                    for (int i = 0; i < index; i++)
                    {
                        JunctionConstraints junctionConstraint = new JunctionConstraints(m_reader, m_fileName, offset, m_openedExtended);
                        offset += junctionConstraint.Size;
                    }

                    JunctionConstraints requestedJunctionConstraint = new JunctionConstraints(m_reader, m_fileName, offset, m_openedExtended);

                    return requestedJunctionConstraint;
                }
            }
        }    
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the size in bytes of the entire junction constraints list
        /// </summary>
        public int Size
        {
            get
            {
                int junctionConstraintsSize = 0;
                long currentPosition = m_basePosition;

                // Size is read twice per record, once for the total and once to advance, so each
                // junction count is read from the file twice.
                for (int i = 0; i < m_numDemandSetsForPressureConstraints; i++)
                {
                    JunctionConstraints junctionConstraints = new JunctionConstraints(m_reader, m_fileName, currentPosition, m_openedExtended);
                    junctionConstraintsSize += junctionConstraints.Size;
                    currentPosition += junctionConstraints.Size;
                }

                return junctionConstraintsSize;
            }
        }

        public int Count
        {
            get
            {
                return m_numDemandSetsForPressureConstraints;
            }
        }
        #endregion

        #region IEnumerable interface implementation
        public IEnumerator GetEnumerator()
        {
            //This is what gets called when the compiler sees a foreach statement
            return new JunctionConstraintsEnumerator(this);
        }

        /// <summary>
        /// This is inner class which implements the actual enumerator
        /// </summary>
        private class JunctionConstraintsEnumerator : IEnumerator
        {
            private JunctionConstraintsList m_items;
            private int m_position;

            public JunctionConstraintsEnumerator(JunctionConstraintsList items)
            {
                m_items = items;
                // Starts at -1 so the first MoveNext lands on index 0.
                m_position = -1;
            }
            //IEnumertor interface implementation

            public bool MoveNext()
            {
                // With Count 0 the test is -1 < -1, which is false, so an empty list yields
                // nothing.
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
            /// Each access repeats the indexer's walk from the base. At position -1 (before the
            /// first MoveNext or after Reset) the indexer throws.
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
