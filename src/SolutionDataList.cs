/*
 * Exposes the solution records of the result file as an indexed, enumerable list. All solutions
 * share the same five section counts, which the list stores and passes to each SolutionData it
 * builds. Solutions vary in length, so the indexer and Size walk from the base position, creating
 * a SolutionData at each offset and moving on by its Size. A SolutionData constructor already
 * reads through its nested sections, and its Size builds the flow benefits list again. Reaching
 * solution N therefore reads through the content of the N solutions before it.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class SolutionDataList : BinaryFileReaderBase, IEnumerable
    {
        #region Private Fields

        /// <summary>
        /// Number of solutions; it bounds the indexer and the loop in Size.
        /// </summary>
        int m_numSolutions;
        /// <summary>
        /// Section counts shared by every solution, forwarded unchanged to each SolutionData.
        /// </summary>
        int m_numPipeGroups;
        int m_numDemandSetsForPressureConstraints;
        int m_numDemandSetsForFlowConstraints;
        int m_numDemandSetsForPressureBenefits;
        int m_numDemandSetsForFlowBenefits;

        #endregion

        public SolutionDataList(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
                                int numSolutions, int numPipeGroups, int numDemandSetsForPressureConstraints,
                                int numDemandSetsForFlowConstraints, int numDemandSetsForPressureBenefits,
                                int numDemandSetsForFlowBenefits)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numSolutions = numSolutions;
            m_numPipeGroups = numPipeGroups;
            m_numDemandSetsForPressureConstraints = numDemandSetsForPressureConstraints;
            m_numDemandSetsForFlowConstraints = numDemandSetsForFlowConstraints;
            m_numDemandSetsForPressureBenefits = numDemandSetsForPressureBenefits;
            m_numDemandSetsForFlowBenefits = numDemandSetsForFlowBenefits;
        }

        public SolutionData this[int index]
        {
            get
            {
                // Rejects out-of-range indexes before any SolutionData is built.
                if ((index < 0) || (index >= m_numSolutions))
                {
                    throw new Exception("Index out of bounds.");
                }

                //Set the position to the beginning of the list.
                long position = m_basePosition;

                //Loop through SolutionData until we get to the one we are looking for.
                for (int i = 0; i < index; i++)
                {
                    // A throwaway SolutionData is built only for its Size; for index 1 one
                    // solution is built and skipped, for index 0 none.
                    SolutionData tempSolutionData = new SolutionData(m_reader, m_fileName, position, m_openedExtended,
                                                                     m_numPipeGroups,
                                                                     m_numDemandSetsForPressureConstraints,
                                                                     m_numDemandSetsForFlowConstraints,
                                                                     m_numDemandSetsForPressureBenefits,
                                                                     m_numDemandSetsForFlowBenefits);
                    position += tempSolutionData.Size;
                }
                // The returned SolutionData has already laid out its section offsets in its own
                // constructor.
                SolutionData item = new SolutionData(m_reader, m_fileName, position, m_openedExtended, m_numPipeGroups,
                                                     m_numDemandSetsForPressureConstraints,
                                                     m_numDemandSetsForFlowConstraints,
                                                     m_numDemandSetsForPressureBenefits,
                                                     m_numDemandSetsForFlowBenefits);

                return item;
            }
        }

        public int Size
        {
            get
            {
                int size = 0;

                long position = m_basePosition;
                // Sums the size of every solution; Size is read twice per solution, and each read
                // builds the flow benefits list again.
                for (int i = 0; i < m_numSolutions; i++)
                {
                    SolutionData tempSolData = new SolutionData(m_reader, m_fileName, position, m_openedExtended,
                                                                m_numPipeGroups, m_numDemandSetsForPressureConstraints,
                                                                m_numDemandSetsForFlowConstraints,
                                                                m_numDemandSetsForPressureBenefits,
                                                                m_numDemandSetsForFlowBenefits);
                    size += tempSolData.Size;
                    position += tempSolData.Size;
                }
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
            return new SolutionDataEnumerator(this);
        }

        #endregion

        #region IEnumerator Members

        class SolutionDataEnumerator : IEnumerator
        {
            SolutionDataList m_items;
            int m_position;

            public SolutionDataEnumerator(SolutionDataList items)
            {
                m_items = items;
                m_position = -1;
            }

            public bool MoveNext()
            {
                // Starts at -1; after Count calls that return true, the next call returns false.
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
                // Each element of a foreach goes through the indexer, which walks from the first
                // solution again, so a full pass over N solutions builds N(N+1)/2 SolutionData
                // objects in all.
                get { return m_items[m_position]; }
            }
        } //end of class SolutionDataEnumerator

        #endregion
    }
}
