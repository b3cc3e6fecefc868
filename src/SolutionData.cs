/*
 * Reads one solution record from the result file. The record starts with an int solution ID and
 * five floats for cost, benefit and the maximum pressure, flow and budget violations. Five
 * variable-length sections follow in a fixed order: pipe groups, junction constraints, pipe
 * constraints, pressure benefits and flow benefits. Section counts come from the caller, not from
 * the record. The constructor finds each section's start by building the previous section's list
 * and adding its Size, so constructing a SolutionData reads through its nested records. Section
 * properties then return fresh list objects at those stored offsets, and Size ends where the flow
 * benefits section ends.
 */
#region Using Statements

using System.IO;

#endregion

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
	public class SolutionData : BinaryFileReaderBase
	{
		#region Private Fields

		/// <summary>
		/// Element counts for the five sections; SolutionDataList passes the same values to every
		/// solution it builds.
		/// </summary>
		int m_numPipeGroups;
		int m_numDemandSetsForPressureConstraints;
		int m_numDemandSetsForFlowConstraints;
		int m_numDemandSetsForPressureBenefits;
		int m_numDemandSetsForFlowBenefits;

		/// <summary>
		/// Absolute offsets: the first six cover the fixed header fields, the last five mark the
		/// starts of the nested sections.
		/// </summary>
		long m_solutionIDPosition;
		long m_costPosition;
		long m_benefitPosition;
		long m_maxPressureViolationPosition;
		long m_maxFlowViolationPosition;
		long m_maxBudgetViolationPosition;
		long m_pipeGroupBasePosition;
		long m_junctionConstraintsBasePosition;
		long m_pipeConstraintsBasePosition;
		long m_pressureBenefitsBasePosition;
		long m_flowBenefitsBasePosition;

		#endregion


		public SolutionData(BinaryReader reader, string fileName, long basePosition, bool openedExtended,
		                    int numPipeGroups, int numDemandSetsForPressureConstraints, int numDemandSetsForFlowConstraints,
		                    int numDemandSetsForPressureBenefits, int numDemandSetsForFlowBenefits)
			: base(reader, fileName, basePosition, openedExtended)
		{
			m_numPipeGroups = numPipeGroups;
			m_numDemandSetsForPressureConstraints = numDemandSetsForPressureConstraints;
			m_numDemandSetsForFlowConstraints = numDemandSetsForFlowConstraints;
			m_numDemandSetsForPressureBenefits = numDemandSetsForPressureBenefits;
			m_numDemandSetsForFlowBenefits = numDemandSetsForFlowBenefits;

			InitializePositions();
		}

		private void InitializePositions()
		{
			m_solutionIDPosition = m_basePosition;
			m_costPosition = m_solutionIDPosition + SIZEOFINT;
			m_benefitPosition = m_costPosition + SIZEOFFLOAT;
			m_maxPressureViolationPosition = m_benefitPosition + SIZEOFFLOAT;
			m_maxFlowViolationPosition = m_maxPressureViolationPosition + SIZEOFFLOAT;
			m_maxBudgetViolationPosition = m_maxFlowViolationPosition + SIZEOFFLOAT;
			// The pipe groups start right after the header, at base + SIZEOFINT + 5 * SIZEOFFLOAT.
			m_pipeGroupBasePosition = m_maxBudgetViolationPosition + SIZEOFFLOAT;

			//Initialize the rest of the objects.
			PipeGroupList pipeGroupList = new PipeGroupList(m_reader, m_fileName, m_pipeGroupBasePosition, m_openedExtended, m_numPipeGroups);
			// Each section's start is the previous start plus the previous list's Size, so the
			// steps below must run in this order; with zero pipe groups the junction constraints
			// begin where the pipe groups would have begun.
			m_junctionConstraintsBasePosition = m_pipeGroupBasePosition + pipeGroupList.Size;

			JunctionConstraintsList junctionConstraintsList = new JunctionConstraintsList(m_reader, m_fileName, m_junctionConstraintsBasePosition,
				                                                                              m_openedExtended, m_numDemandSetsForPressureConstraints);
			m_pipeConstraintsBasePosition = m_junctionConstraintsBasePosition + junctionConstraintsList.Size;

			PipeConstraintsList pipeConstraintsList = new PipeConstraintsList(m_reader, m_fileName, m_pipeConstraintsBasePosition,
				                                                                  m_openedExtended, m_numDemandSetsForFlowConstraints);
			m_pressureBenefitsBasePosition = m_pipeConstraintsBasePosition + pipeConstraintsList.Size;

			PressureBenefitsList pressureBenefitsList = new PressureBenefitsList(m_reader, m_fileName, m_pressureBenefitsBasePosition,
				                                                                     m_openedExtended, m_numDemandSetsForPressureBenefits);
			// The flow benefits start is the last offset stored; the length of that section is
			// only worked out when Size is read.
			m_flowBenefitsBasePosition = m_pressureBenefitsBasePosition + pressureBenefitsList.Size;
		}


		#region Public Methods and Properties

		public int SolutionID
		{
			get
			{
				// The scalar getters share the open, check, seek, read, close pattern and read the
				// file afresh on every access.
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

		public float MaxPressureViolation
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_maxPressureViolationPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float MaxFlowViolation
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_maxFlowViolationPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public float MaxBudgetViolation
		{
			get
			{
				OpenReader();
				CheckReader();
				SeekReader(m_maxBudgetViolationPosition, SeekOrigin.Begin);
				float returnValue = ReadSingle();
				CloseReader();
				return returnValue;
			}
		}

		public PipeGroupList PipeGroupList
		{
			get
			{
				// The list object only holds this offset and count; pipe groups are read when the
				// list is indexed, enumerated or sized.
				PipeGroupList pipeGroupList = new PipeGroupList(m_reader, m_fileName, m_pipeGroupBasePosition, m_openedExtended,
				                                                m_numPipeGroups);
				return pipeGroupList;
			}
		}

		public JunctionConstraintsList JunctionConstraintsList
		{
			get
			{
				JunctionConstraintsList junctionConstraintsList = new JunctionConstraintsList(m_reader, m_fileName,
				                                                                              m_junctionConstraintsBasePosition, m_openedExtended,
				                                                                              m_numDemandSetsForPressureConstraints);
				return junctionConstraintsList;
			}
		}

		public PipeConstraintsList PipeConstraintsList
		{
			get
			{
				PipeConstraintsList pipeConstraintsList = new PipeConstraintsList(m_reader, m_fileName, m_pipeConstraintsBasePosition,
				                                                                  m_openedExtended, m_numDemandSetsForFlowConstraints);
				return pipeConstraintsList;
			}
		}

		public PressureBenefitsList PressureBenefitsList
		{
			get
			{
				PressureBenefitsList pressureBenefitsList = new PressureBenefitsList(m_reader, m_fileName, m_pressureBenefitsBasePosition,
				                                                                     m_openedExtended, m_numDemandSetsForPressureBenefits);
				return pressureBenefitsList;
			}
		}

		public FlowBenefitsList FlowBenefitsList
		{
			get
			{
				FlowBenefitsList flowBenefitsList = new FlowBenefitsList(m_reader, m_fileName, m_flowBenefitsBasePosition,
				                                                         m_openedExtended, m_numDemandSetsForFlowBenefits);
				return flowBenefitsList;
			}
		}

		public int Size
		{
			get
			{
				//We just use FlowBenefitsList because it should be the last in the hierarchy of this object.
				FlowBenefitsList flowBenefitsList = new FlowBenefitsList(m_reader, m_fileName, m_flowBenefitsBasePosition,
				                                                         m_openedExtended, m_numDemandSetsForFlowBenefits);
				// The difference from m_basePosition, narrowed to int, is the length of the whole
				// record, header plus all five sections.
				int size = (int)((m_flowBenefitsBasePosition + flowBenefitsList.Size) - m_basePosition);
				return size;
			}
		}

		#endregion
	}
}
