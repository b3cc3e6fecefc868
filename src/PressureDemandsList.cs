/*
 * Gives indexed and enumerable access to a packed run of PressureDemands records. Every record
 * takes the static PressureDemands.Size, so offsets and the total size are computed
 * arithmetically. No file access happens until a returned record's properties are read.
 */
using System;
using System.Collections;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class PressureDemandsList : BinaryFileReaderBase, IEnumerable
	{
		#region Private Fields

		int m_numPressureDemands;

		#endregion


		public PressureDemandsList(BinaryReader reader, string fileName, long basePosition,
		                           bool openedExtended, int numPressureDemands)
			: base(reader, fileName, basePosition, openedExtended)
		{
			m_numPressureDemands = numPressureDemands;
		}

		public PressureDemands this[int index]
		{
			get
			{
				if ((index < 0) || (index >= m_numPressureDemands))
				{
					throw new Exception("Index out of bounds.");
				}
				// Index 2 maps to base + 2 * PressureDemands.Size.
				long position = m_basePosition + (index * PressureDemands.Size);

				PressureDemands item = new PressureDemands(m_reader, m_fileName, position, m_openedExtended);
				return item;
			}
		}

		public int Size
		{
			get
			{
				// PressureBenefits adds this product to its two header ints to get its own Size.
				int size = m_numPressureDemands * PressureDemands.Size;
				return size;
			}
		}

		public int Count
		{
			get { return m_numPressureDemands; }
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new PressureDemandsEnumerator(this);
		}

		#endregion

		#region IEnumerator Members

		class PressureDemandsEnumerator : IEnumerator
		{
			PressureDemandsList m_items;
			int m_position;

			public PressureDemandsEnumerator(PressureDemandsList items)
			{
				m_items = items;
				m_position = -1;
			}

			public bool MoveNext()
			{
				// With a count of zero, -1 < -1 is false and the enumeration is empty.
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
				// Each read of Current makes a fresh record object through the indexer.
				get { return m_items[m_position]; }
			}
		} // end of class PressureDemands Enumerator

		#endregion
	}
} //end of namespace ResultReader
