/*
 * Reads one fixed-size pressure demand record holding an int junction ID followed by two floats,
 * reference pressure and pressure. Offsets are computed once from the base position. Each getter
 * then opens, checks, seeks, reads and closes the reader with no caching. The static Size lets
 * PressureDemandsList find records by multiplication.
 */
#region Using Statements

using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class PressureDemands : BinaryFileReaderBase
	{
		#region Private Fields

		long m_junctionIDPosition;
		long m_referencePressurePosition;
		long m_pressurePosition;

		#endregion


		public PressureDemands(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
			: base(reader, fileName, basePosition, openedExtended)
		{
			InitializePositions();
		}

		private void InitializePositions()
		{
			// Pressure sits at base + SIZEOFINT + SIZEOFFLOAT, directly after the reference
			// pressure.
			m_junctionIDPosition = m_basePosition;
			m_referencePressurePosition = m_junctionIDPosition + SIZEOFINT;
			m_pressurePosition = m_referencePressurePosition + SIZEOFFLOAT;
		}


		#region Public Methods and Properties

		public int JunctionID
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_junctionIDPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public float ReferencePressure
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_referencePressurePosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float Pressure
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_pressurePosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public static int Size
		{
			get
			{
				// Has to match the layout above, one int and two floats, because both
				// PressureDemandsList and PressureBenefits multiply by it.
				int size = SIZEOFINT + 2 * SIZEOFFLOAT;
				return size;
			}
		}

		#endregion
	}
} //end of namespace ResultReader
