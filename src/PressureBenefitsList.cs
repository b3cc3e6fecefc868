/*
 * Lists the pressure benefit blocks, one per demand set for pressure benefits, stored back to back
 * from the base position. Blocks differ in length with their demand counts, so there is no direct
 * offset. Both the indexer and Size walk forward from the base, building a PressureBenefits at
 * each offset and adding its Size. Nothing is cached, so each access reads the counts of the
 * blocks it passes again.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class PressureBenefitsList : BinaryFileReaderBase, IEnumerable
	{
		#region Private Fields

		/// <summary>
		/// Number of blocks; it is both the indexer's exclusive upper bound and the loop count in
		/// Size.
		/// </summary>
		int m_numDemandSetsForPressureBenefits;

		#endregion


		public PressureBenefitsList(BinaryReader reader, string fileName, long basePosition, bool openedExtended, int numDemandSetsForPressureBenefits)
			: base(reader, fileName, basePosition, openedExtended)
		{
			m_numDemandSetsForPressureBenefits = numDemandSetsForPressureBenefits;
		}

		public PressureBenefits this[int index]
		{
			get
			{
				// Negative indexes and indexes at or past the block count are rejected before any
				// block is built.
				if ((index < 0) || (index >= m_numDemandSetsForPressureBenefits))
				{
					throw new Exception("Index out of bounds.");
				}

				//Set the position to the beginning of the list.
				long position = m_basePosition;

				//Loop through the number of DemandSets until we get to the one we are looking for.
				for (int i = 0; i < index; i++)
				{
					// The offset of block N comes only from the sizes of blocks 0 to N-1, and each
					// of those sizes needs a read of that block's demand count.
					PressureBenefits tempPressureBenefits = new PressureBenefits(m_reader, m_fileName, position, m_openedExtended);
					position += tempPressureBenefits.Size;
				}
				PressureBenefits item = new PressureBenefits(m_reader, m_fileName, position, m_openedExtended);

				return item;
			}
		}

		public int Size
		{
			get
			{
				int size = 0;

				long position = m_basePosition;
				// With a count of 0 nothing is read and Size returns 0.
				for (int i = 0; i < m_numDemandSetsForPressureBenefits; i++)
				{
					PressureBenefits tempPressureBenefits = new PressureBenefits(m_reader, m_fileName, position, m_openedExtended);
					size += tempPressureBenefits.Size;
					position += tempPressureBenefits.Size;
				}
				return size;
			}
		}

		public int Count
		{
			get { return m_numDemandSetsForPressureBenefits; }
		}


		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new PressureBenefitsEnumerator(this);
		}

		#endregion


		#region IEnumerator

		class PressureBenefitsEnumerator : IEnumerator
		{
			PressureBenefitsList m_items;
			int m_position;

			public PressureBenefitsEnumerator(PressureBenefitsList items)
			{
				m_items = items;
				m_position = -1;
			}

			public bool MoveNext()
			{
				// Position advances from -1 to Count-1, after which MoveNext returns false; Reset
				// puts it back to -1.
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
				// Before the first MoveNext, position -1 reaches the indexer and triggers its
				// out-of-bounds exception.
				get { return m_items[m_position]; }
			}
		} // end of class PressureBenefitsEnumerator

		#endregion

	}
} //end of namespace ResultReader
