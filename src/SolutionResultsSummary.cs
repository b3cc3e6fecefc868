/*
 * Reads one fixed-size solution summary record: an int solution ID followed by three floats for
 * cost, benefit and fitness. Offsets are set in the constructor. Each getter does its own open,
 * check, seek, read and close with no caching. The static Size lets SolutionResultsSummaryList
 * compute record offsets directly.
 */
#region Using Statements

using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class SolutionResultsSummary : BinaryFileReaderBase
	{
		#region Private Fields

		long m_solutionIDPosition;
		long m_costPosition;
		long m_benefitPosition;
		long m_fitnessPosition;

		#endregion


		public SolutionResultsSummary(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
			: base(reader, fileName, basePosition, openedExtended)
		{
			InitializePositions();
		}

		private void InitializePositions()
		{
			m_solutionIDPosition = m_basePosition;
			m_costPosition = m_solutionIDPosition + SIZEOFINT;
			m_benefitPosition = m_costPosition + SIZEOFFLOAT;
			// Fitness follows two floats after the ID, at base + SIZEOFINT + 2 * SIZEOFFLOAT.
			m_fitnessPosition = m_benefitPosition + SIZEOFFLOAT;
		}


		#region Public Methods and Properties

		public int SolutionID
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_solutionIDPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public float Cost
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_costPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float Benefit
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_benefitPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float Fitness
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_fitnessPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public static int Size
		{
			get
			{
				// Declaring this const compiles only because SIZEOFINT and SIZEOFFLOAT are
				// constants; the total is one int and three floats, matching the offsets above.
				const int SIZE = SIZEOFINT + 3 * SIZEOFFLOAT;
				return SIZE;
			}
		}

		#endregion
	}
}
