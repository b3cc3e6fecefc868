/*
 * Reads one pressure benefit block: an int demand ID, an int count, then that many fixed-size
 * PressureDemands records. The constructor only computes offsets and reads nothing. The count is
 * read from the file each time PressureDemandsList or Size is requested. Size adds the two header
 * ints to the demands list size so that PressureBenefitsList can step to the next block.
 */
#region Using Statements

using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class PressureBenefits : BinaryFileReaderBase
	{
		#region Private Fields

		long m_demandIDPosition;
		long m_numPressureDemandsPosition;
		long m_pressureDemandsBasePosition;

		#endregion


		public PressureBenefits(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
			: base(reader, fileName, basePosition, openedExtended)
		{
			InitializePositions();
		}

		private void InitializePositions()
		{
			// The demand records start right after the two header ints, at base + 2 * SIZEOFINT.
			m_demandIDPosition = m_basePosition;
			m_numPressureDemandsPosition = m_demandIDPosition + SIZEOFINT;
			m_pressureDemandsBasePosition = m_numPressureDemandsPosition + SIZEOFINT;
		}


		#region Public Methods and Properties

		public int DemandID
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_demandIDPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public int NumberOfPressureDemands
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_numPressureDemandsPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public PressureDemandsList PressureDemandsList
		{
			get
			{
				// A new list object is built on each access, using the count just read from the
				// file.
				PressureDemandsList pressureDemandsList = new PressureDemandsList(m_reader, m_fileName, m_pressureDemandsBasePosition,
					                                                                m_openedExtended, this.NumberOfPressureDemands);
				return pressureDemandsList;
			}
		}

		public int Size
		{
			get
			{
				PressureDemandsList pressureDemandsList = new PressureDemandsList(m_reader, m_fileName, m_pressureDemandsBasePosition,
					                                                                m_openedExtended, this.NumberOfPressureDemands);
				// Works out to 2 * SIZEOFINT plus count * PressureDemands.Size; with a count of 3
				// that is two ints and three demand records.
				int size = (int)((m_pressureDemandsBasePosition + pressureDemandsList.Size) - m_basePosition);
				return size;
			}
		}

		#endregion
	}
} //end of namespace ResultReader
