/*
 * Exposes the pipe groups of one solution as an indexed, enumerable list. Groups vary in length
 * with their material name and pipe count, so there is no direct offset. Both the indexer and Size
 * start at the base position and step forward by each group's Size. Each step builds a PipeGroup,
 * whose constructor and Size both read from the file, so reaching group N costs reads over all N
 * groups before it.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeGroupList : BinaryFileReaderBase, IEnumerable
    {
        #region Private Fields

        /// <summary>
        /// Group count supplied by the caller; it bounds the indexer and fixes how many groups Size
        /// adds up.
        /// </summary>
        int m_numPipeGroups;

        #endregion

        public PipeGroupList(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
                             int numPipeGroups)
            : base(reader, fileName, basePosition, openedExtended)
        {
            m_numPipeGroups = numPipeGroups;
        }

        public PipeGroup this[int index]
        {
            get
            {
                // Rejects negative indexes and indexes at or beyond the group count before any
                // group is built.
                if ((index < 0) || (index >= m_numPipeGroups))
                {
                    throw new Exception("Index out of bounds.");
                }

                //Set the position to the beginning of the list.
                long position = m_basePosition;

                //Loop through the number of PipeGroups until we get to the one we are looking for.
                for (int i = 0; i < index; i++)
                {
                    // For index 0 the loop is skipped and the group at the base is returned; index
                    // 2 steps over groups 0 and 1 by their sizes.
                    PipeGroup tempPipeGroup = new PipeGroup(m_reader, m_fileName, position, m_openedExtended);
                    position += tempPipeGroup.Size;
                }
                PipeGroup item = new PipeGroup(m_reader, m_fileName, position, m_openedExtended);
                return item;
            }
        }

        public int Size
        {
            get
            {
                int size = 0;

                long position = m_basePosition;
                for (int i = 0; i < m_numPipeGroups; i++)
                {
                    // Size is read twice per group, and each read builds a pipe attribute list and
                    // reads the pipe count again, so this loop costs several file reads per group.
                    PipeGroup tempPipeGroup = new PipeGroup(m_reader, m_fileName, position, m_openedExtended);
                    size += tempPipeGroup.Size;
                    position += tempPipeGroup.Size;
                }
                return size;
            }
        }

        public int Count
        {
            get { return m_numPipeGroups; }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new PipeGroupEnumerator(this);
        }

        #endregion

        #region IEnumerator Members

        class PipeGroupEnumerator : IEnumerator
        {
            PipeGroupList m_items;
            int m_position;

            public PipeGroupEnumerator(PipeGroupList items)
            {
                m_items = items;
                m_position = -1;
            }

            public bool MoveNext()
            {
                // Position starts at -1; with zero groups the first call returns false.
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
                // Current relies on the indexer, so each element of a foreach walks the list from
                // the first group again.
                get { return m_items[m_position]; }
            }
        } // end of class PipeGroupEnumerator

        #endregion
    }
}
