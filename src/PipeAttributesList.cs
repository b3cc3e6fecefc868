/*
 * Presents a run of fixed-size pipe attribute entries as an indexed, enumerable list. The caller
 * gives the base offset and the entry count, so no file access happens until a field of an entry
 * is read. Entry offsets and the total size are multiples of PipeAttributes.Size.
 */
using System;
using System.IO;
using System.Collections;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public class PipeAttributesList : BinaryFileReaderBase, IEnumerable
    {
        #region Fields
        /// <summary>
        /// Read from 'Output File Info' in the header data
        /// </summary>
        int m_numPipes;
        #endregion

        #region Constructors
        public PipeAttributesList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numPipes)
            : base(reader, fileName, basePosition, openedExtended)
        {
            // The entry count is taken as given; the list never reads or checks it against the
            // file.
            m_numPipes = numPipes;
        }
        #endregion

        #region Indexer
        public PipeAttributes this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else throws.
                if (index < 0 || index >= m_numPipes)
                {
                    throw new Exception("Index out of bounds.");
                }
                else
                {
                    // A direct offset: index 3 from base 100 is 100 + 3 × 20 = 160.
                    long offset = m_basePosition + index * PipeAttributes.Size;

                    PipeAttributes requestedPipeAttribute = new PipeAttributes(m_reader, m_fileName, offset, m_openedExtended);
                    return requestedPipeAttribute;
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the size in bytes of the entire pipe attributes list
        /// </summary>
        public int Size
        {
            get
            {
                // For example, 6 pipes occupy 6 × 20 = 120 bytes.
                int pipeAttributesSize = m_numPipes * PipeAttributes.Size;

                return pipeAttributesSize;
            }
        }

        public int Count
        {
            get
            {
                return m_numPipes;
            }
        }
        #endregion

        #region IEnumerable interface implementation
        public IEnumerator GetEnumerator()
        {
            //This is what gets called when the compiler sees a foreach statement
            return new PipeAttributesEnumerator(this);
        }

        /// <summary>
        /// This is inner class which implements the actual enumerator
        /// </summary>
        private class PipeAttributesEnumerator : IEnumerator
        {
            private PipeAttributesList m_items;
            private int m_position;

            public PipeAttributesEnumerator(PipeAttributesList items)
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
            /// Builds a new PipeAttributes object per access; at position -1 (before the first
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
