/*
 * Reads one variable-length pipe group record from the result file. The record opens with fixed
 * fields for group ID, pipe count, design type, rehab option, new pipe size and group costs,
 * followed by a length-prefixed material name and then a list of pipe attribute records. The
 * constructor reads the name length from the file while laying out offsets, so building a
 * PipeGroup already touches the stream, and the start of the pipe list depends on that length.
 * Size covers the fixed header, the name and the pipe list's own size, which is how PipeGroupList
 * steps from one group to the next.
 */
#region Using Statements

using System;
using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	/// <summary>
	/// Cast target for the value read at the design type offset; with no explicit values, Design is
	/// 0 and Rehabilitation is 1.
	/// </summary>
	public enum DesignType
	{
		Design,
		Rehabilitation
	} //end of enum DesignType


	public class PipeGroup : BinaryFileReaderBase
	{
		#region Private Fields

		/// <summary>
		/// Absolute offsets of each field; all but m_pipesBasePosition follow from fixed widths,
		/// while that last one needs the name length read from the file.
		/// </summary>
		long m_pipeGroupIDPosition;
		long m_numPipesPosition;
		long m_designTypePosition;
		long m_rehabOptionPosition;
		long m_newPipeSizePosition;
		long m_groupCostsPosition;
		long m_materialNameLengthPosition;
		long m_materialNamePosition;
		long m_pipesBasePosition;

		#endregion


		public PipeGroup(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
			: base(reader, fileName, basePosition, openedExtended)
		{
			InitializePositions();
		}

		private void InitializePositions()
		{
			m_pipeGroupIDPosition = m_basePosition;
			m_numPipesPosition = m_pipeGroupIDPosition + SIZEOFINT;
			m_designTypePosition = m_numPipesPosition + SIZEOFINT;
			// The design type occupies SIZEOFENUM bytes, not SIZEOFINT, so the rehab option starts
			// at that width past the design type.
			m_rehabOptionPosition = m_designTypePosition + SIZEOFENUM;
			m_newPipeSizePosition = m_rehabOptionPosition + SIZEOFINT;
			m_groupCostsPosition = m_newPipeSizePosition + SIZEOFFLOAT;
			m_materialNameLengthPosition = m_groupCostsPosition + SIZEOFFLOAT;
			m_materialNamePosition = m_materialNameLengthPosition + SIZEOFINT;
			// MaterialNameLength reads from m_materialNameLengthPosition, so that offset has to be
			// assigned on the line above before this call; a name of length L pushes the pipe list
			// L bytes further along.
			m_pipesBasePosition = m_materialNamePosition + MaterialNameLength;
		}


		#region Public Methods and Properties

		public int PipeGroupID
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_pipeGroupIDPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public int NumberOfPipes
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_numPipesPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public DesignType DesignType
		{
			get
			{
				OpenReader();
				CheckReader();

				SeekReader(m_designTypePosition, SeekOrigin.Begin);

				// The value from ReadEnum is cast straight to DesignType; a value other than 0 or
				// 1 still casts and gives an unnamed DesignType.
				DesignType returnValue = (DesignType)ReadEnum();

				CloseReader();
				return returnValue;
			}
		}

		public int RehabOption
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_rehabOptionPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public float NewPipeSize
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_newPipeSizePosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float GroupCosts
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_groupCostsPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public int MaterialNameLength
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_materialNameLengthPosition, SeekOrigin.Begin);
				int returnValue = ReadInt32();
				CloseReader();
				return returnValue;
			}
		}

		public string MaterialName
		{
			get
			{
				// The length is fetched first because MaterialNameLength opens and closes the
				// reader itself; reading the name then starts its own open, seek and read.
				int nameLength = this.MaterialNameLength;

				OpenReader();
				CheckReader();
				SeekReader(m_materialNamePosition, SeekOrigin.Begin);
				string returnValue = ReadString(nameLength);
				// Underscores in the stored name are returned as spaces, so a stored Cast_Iron
				// comes back as Cast Iron.
				returnValue = returnValue.Replace('_', ' ');
				CloseReader();
				return returnValue;
			}
		}

		public PipeAttributesList Pipes
		{
			get
			{
				// The pipe count is read from the file on each access and passed on as the list
				// length.
				PipeAttributesList pipeAttributesList = new PipeAttributesList(m_reader, m_fileName, m_pipesBasePosition,
				                                                               m_openedExtended, this.NumberOfPipes);
				return pipeAttributesList;
			}
		}

		public int Size
		{
			get
			{
				PipeAttributesList pipeAttributesList = new PipeAttributesList(m_reader, m_fileName, m_pipesBasePosition,
				                                                               m_openedExtended, this.NumberOfPipes);
				// The span runs from the group's base to the end of its pipe list, so it includes
				// the header and the name as well as the pipes.
				int size = (int)((m_pipesBasePosition + pipeAttributesList.Size) - m_basePosition);
				return size;
			}
		}

		#endregion
	}
}
