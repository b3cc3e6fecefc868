/*
 * Presents a run of variable-length PipeConstraints records, one per demand set for flow
 * constraints, stored back to back from the base position. No offset table is kept, so the indexer
 * and Size both walk forward from the base. At each step they build a PipeConstraints at the
 * current offset and add its Size to reach the next record. Only the record count is stored, so
 * every access reads record data from the file again. The nested enumerator goes through the
 * indexer, so each element it yields repeats that walk from the start.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeConstraintsList : BinaryFileReaderBase, IEnumerable
    {
        #region Private Fields

        /// <summary>
        /// Number of consecutive PipeConstraints records; it fixes both the valid index range, 0 to
        /// Count-1, and how many records Size adds up.
        /// </summary>
        int m_numDemandSetsForFlowConstraints;

        #endregion

        public PipeConstraintsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
                                   int numDemandSetsForFlowConstraints)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numDemandSetsForFlowConstraints = numDemandSetsForFlowConstraints;
        }

        public PipeConstraints this[int index]
        {
            get
            {
                // Negative indexes and indexes at or beyond the record count are rejected before
                // any record is built.
                if ((index < 0) || (index >= m_numDemandSetsForFlowConstraints))
                {
                    throw new Exception("Index out of bounds.");
                }

                //Set the position to the beginning of the list.
                long position = m_basePosition;

                //Loop through the number of DemandSets until we get to the one we are looking for.
                for (int i = 0; i < index; i++)
                {
                    // Records differ in length, so the offset of record N is only known after
                    // sizing records 0 to N-1; for index 2 this builds two throwaway objects and
                    // adds their two sizes, and for index 0 the loop is skipped.
                    PipeConstraints tempPipeConstraints = new PipeConstraints(m_reader, m_fileName, position,
                                                                              m_openedExtended);
                    position += tempPipeConstraints.Size;
                }
                PipeConstraints item = new PipeConstraints(m_reader, m_fileName, position, m_openedExtended);

                return item;
            }
        }

        public int Size
        {
            get
            {
                int size = 0;

                long position = m_basePosition;
                // Sums the sizes of all records in file order; with a count of zero the loop is
                // skipped and Size is 0.
                for (int i = 0; i < m_numDemandSetsForFlowConstraints; i++)
                {
                    PipeConstraints tempPipeConstraints = new PipeConstraints(m_reader, m_fileName, position,
                                                                              m_openedExtended);
                    size += tempPipeConstraints.Size;
                    // The running position must advance by the same size just added, or the next
                    // record would be read from the wrong offset.
                    position += tempPipeConstraints.Size;
                }
                return size;
            }
        }

        public int Count
        {
            get { return m_numDemandSetsForFlowConstraints; }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new PipeConstraintsEnumerator(this);
        }

        #endregion

        #region IEnumerator

        class PipeConstraintsEnumerator : IEnumerator
        {
            PipeConstraintsList m_items;
            int m_position;

            public PipeConstraintsEnumerator(PipeConstraintsList items)
            {
                m_items = items;
                m_position = -1;
            }

            /// <summary>
            /// Advances from the start value -1 up to Count-1; with a count of zero, -1 &lt; -1 is
            /// false and enumeration ends at once.
            /// </summary>
            public bool MoveNext()
            {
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
                // Reading Current before the first MoveNext or after Reset passes -1 to the
                // indexer, whose bounds check throws.
                get { return m_items[m_position]; }
            }
        } //end of class PipeConstraintsEnumerator

        #endregion
    }
}
