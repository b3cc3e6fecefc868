/*
 * Exposes the flow benefit records of all demand sets as an indexed, enumerable sequence. Each
 * record's length depends on its own stored count, so records cannot be found by multiplication.
 * The indexer and Size instead walk from the base offset, reading each record's count to step past
 * it. The number of records is supplied by the caller rather than read here.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class FlowBenefitsList : BinaryFileReaderBase, IEnumerable
    {
        #region Fields
        /// <summary>
        /// Read from 'Demand Set Info' in the header data
        /// </summary>
        int m_numDemandSetsForFlowBenefits;
        #endregion

        #region Constructors
        public FlowBenefitsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numDemandSetsForFlowBenefits)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numDemandSetsForFlowBenefits = numDemandSetsForFlowBenefits;
        }
        #endregion

        #region Indexer
        public FlowBenefits this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else throws.
                if (index < 0 || index >= m_numDemandSetsForFlowBenefits)
                {
                    throw new Exception("Index out of bounds.");
                }
                else
                {
                    // Reaching index k reads the sizes of the k records before it; for example,
                    // index 2 steps over records 0 and 1 and then builds the third. Nothing is
                    // cached between calls.
                    long offset = m_basePosition;
                    
                    for (int i = 0; i < index; i++)
                    {
                        FlowBenefits fb = new FlowBenefits(m_reader, m_fileName, offset, m_openedExtended);
                        offset += fb.Size;
                    }

                    FlowBenefits requestedFlowBenefits = new FlowBenefits(m_reader, m_fileName, offset, m_openedExtended);
                    return requestedFlowBenefits;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the size in bytes of the entire flow benefit list
        /// </summary>
        public int Size
        {
            get
            {
                int flowBenefitsSize = 0;
                long currentPosition = m_basePosition;

                // Each record's Size is evaluated twice, once for the total and once to advance,
                // so each record's count is read from the file twice.
                for (int i = 0; i < m_numDemandSetsForFlowBenefits; i++)
                {
                    FlowBenefits fbs = new FlowBenefits(m_reader, m_fileName, currentPosition, m_openedExtended);
                    flowBenefitsSize += fbs.Size;
                    currentPosition += fbs.Size;
                }

                return flowBenefitsSize;
            }
        }

        public int Count
        {
            get
            {
                return m_numDemandSetsForFlowBenefits;
            }
        }
        #endregion

        #region IEnumerable interface implementation
        public IEnumerator GetEnumerator()
        {
            //This is what gets called when the compiler sees a foreach statement
            return new FlowBenefitsEnumerator(this);
        }

        /// <summary>
        /// This is inner class which implements the actual enumerator
        /// </summary>
        private class FlowBenefitsEnumerator : IEnumerator
        {
            private FlowBenefitsList m_items;
            private int m_position;

            public FlowBenefitsEnumerator(FlowBenefitsList items)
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
            /// Each access goes through the indexer, so it builds a new record and repeats the walk
            /// from the base. Before the first MoveNext or after Reset the position is -1, and the
            /// indexer throws.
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
