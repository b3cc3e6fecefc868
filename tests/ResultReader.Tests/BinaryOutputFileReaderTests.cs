/*
 * Checks BinaryOutputFileReader against a 914-byte, two-solution file built in memory by
 * ResultFileWriter and saved to a fresh temp folder that Dispose removes. Each reading job is a
 * theory run once per-read and once after Open. Each compares stored values, list counts, indexing
 * and foreach order. The later facts cover reuse after Close, bounds on every list, a missing or
 * truncated file, and counts or entries of zero. Some tests replace m_path before calling Read,
 * which opens whatever m_path holds at that moment.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace Syrofen.Water.Darwin.Designer.ResultReader.Tests
{
    /// <summary>
    /// One test per job of the reader, each in per-read and shared (Open) mode, then the rules and
    /// error paths those jobs rest on.
    /// </summary>
    public class BinaryOutputFileReaderTests : IDisposable
    {
        #region Fields
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder and its
        /// files never clash with another test's.
        /// </summary>
        string m_folder;

        /// <summary>
        /// Starts as the sample file; a test may point it at a file of its own before calling Read.
        /// </summary>
        string m_path;
        #endregion

        #region Constructors
        public BinaryOutputFileReaderTests()
        {
            // GetRandomFileName gives a new name under the temp path for each instance.
            m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(m_folder);
            m_path = Save("sample.bin", SampleBytes());
        }

        public void Dispose()
        {
            // The recursive delete removes the sample and every file a test saved through Save.
            Directory.Delete(m_folder, true);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Two solutions whose groups, material names and demand sets differ in size, so every
        /// later entry lies past variable-size earlier ones. 914 bytes in all.
        /// </summary>
        static byte[] SampleBytes()
        {
            // Fifteen header ints (60 bytes) and two 16-byte summaries make the 92-byte header.
            // Each solution then takes 411 bytes: 24 for its fields and 131 for two groups (16 of
            // ints, 8 of floats, 4 plus the name length, 20 per pipe). The four sections add 64,
            // 88, 52 and 52, counting 8 bytes per set header. 92 + 2 × 411 = 914, the stored file
            // size.
            return new ResultFileWriter()
                .Ints(3, 12345, 914, 2, 3, 2, 2, 2, 2, 3, 3, 2, 1, 1000, 1600)
                .Record(1, 100.5f, 20.25f, 0.5f)
                .Record(2, 90f, 18f, 0.75f)
                // Solution 1
                .Record(1, 100.5f, 20.25f, 0.125f, 0.25f, 0f)
                .Ints(10, 2, 0, 0).Floats(150f, 500f).Name("PVC")
                .Record(101, 130f, 150f, 12.5f, 200f).Record(102, 130f, 150f, 7.5f, 300f)
                .Ints(11, 1, 1, 2).Floats(200f, 800f).Name("Ductile_Iron")
                .Record(103, 120f, 200f, 30f, 800f)
                .Ints(1, 2).Record(201, 20f, 80f, 45.5f).Record(202, 20f, 80f, 18.5f)
                .Ints(2, 1).Record(203, 25f, 90f, 60f)
                .Ints(1, 1).Record(101, 2.5f, 0.25f, 1.25f, 0.5f, 0.375f)
                .Ints(2, 2).Record(102, 2.5f, 0.25f, 0.75f, 0.5f, 0.125f).Record(103, 3f, 0.5f, 2f, 1f, 0.625f)
                .Ints(1, 1).Record(201, 40f, 45.5f)
                .Ints(2, 2).Record(202, 40f, 18.5f).Record(203, 40f, 60f)
                .Ints(1, 2).Record(101, 10f, 12f).Record(102, 5f, 4f)
                .Ints(2, 1).Record(103, 8f, 9f)
                // Solution 2
                .Record(2, 90f, 18f, 0f, 0.5f, 1.5f)
                .Ints(10, 1, 1, 3).Floats(100f, 250f).Name("Ductile_Iron")
                .Record(101, 110f, 100f, 20f, 250f)
                .Ints(11, 2, 0, 0).Floats(300f, 1200f).Name("PVC")
                .Record(102, 140f, 300f, 7.5f, 700f).Record(103, 140f, 300f, 5f, 500f)
                .Ints(1, 1).Record(201, 20f, 80f, 30f)
                .Ints(2, 2).Record(202, 20f, 80f, 22f).Record(203, 25f, 90f, 55f)
                .Ints(1, 2).Record(101, 2f, 0.5f, 1f, 0.25f, 0.125f).Record(102, 2f, 0.5f, 1.5f, 0.25f, 0.25f)
                .Ints(2, 1).Record(103, 3f, 0.5f, 2.5f, 1f, 0.75f)
                .Ints(1, 2).Record(201, 35f, 30f).Record(202, 35f, 22f)
                .Ints(2, 1).Record(203, 35f, 55f)
                .Ints(1, 1).Record(101, 10f, 11f)
                .Ints(2, 2).Record(102, 5f, 6f).Record(103, 8f, 7.5f)
                .ToArray();
        }

        string Save(string name, byte[] bytes)
        {
            // Saving into the per-test folder lets Dispose clean the file up.
            string path = Path.Combine(m_folder, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        BinaryOutputFileReader Read(bool shared)
        {
            // Built from m_path as it stands at the call, so a test that reassigns m_path first
            // reads its own file.
            BinaryOutputFileReader reader = new BinaryOutputFileReader(m_path);
            if (shared)
            {
                // Open switches to shared mode; without it the reader runs per-read, the other
                // case every theory covers.
                reader.Open();
            }
            return reader;
        }

        static void AssertEmpty(IEnumerable list)
        {
            // The non-generic IEnumerable lets one helper take every list type; a first MoveNext
            // that returns false means there are no items.
            Assert.False(list.GetEnumerator().MoveNext());
        }
        #endregion

        #region Jobs
        [Theory, InlineData(false), InlineData(true)]
        public void HeaderGivesStoredValuesAndSizes(bool shared)
        {
            BinaryOutputFileReader reader = Read(shared);
            BinaryOutputFileHeader header = reader.HeaderData;

            // Expected ints in stored order, one for one with the fifteen that SampleBytes writes.
            Assert.Equal(new[] { 3, 12345, 914, 2, 3, 2, 2, 2, 2, 3, 3, 2, 1, 1000, 1600 },
                         new[] { header.VersionNumber, header.RandomID, header.FileSize, header.NumberOfPipeGroups,
                                 header.NumberOfDesignPipes, header.NumberOfDemandSetsForPressureConstraints,
                                 header.NumberOfDemandSetsForFlowConstraints, header.NumberOfDemandSetsForPressureBenefits,
                                 header.NumberOfDemandSetsForFlowBenefits, header.NumberOfPressureConstraints,
                                 header.NumberOfFlowConstraints, header.NumberOfSolutionsExported,
                                 header.OptimizationType, header.ComputationStartTime, header.ComputationEndTime });
            // 600 matches the stored end time 1600 minus the start time 1000.
            Assert.Equal(600, header.TotalComputationTime);
            // 60 bytes of header ints plus 16 per summary (an int and three floats) gives 92.
            Assert.Equal(60 + 2 * 16, header.Size);
            // The actual file length agrees with the stored FileSize of 914 here.
            Assert.Equal(914, reader.Size);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SolutionSummariesReadByIndexAndForeach(bool shared)
        {
            SolutionResultsSummaryList summaries = Read(shared).HeaderData.SolutionResultsSummaryList;

            Assert.Equal(2, summaries.Count);
            SolutionResultsSummary second = summaries[1];
            // Index 1 reaches the second summary, which begins at byte 76 (60 + 16) of the file.
            Assert.Equal(new object[] { 2, 90f, 18f, 0.75f },
                         new object[] { second.SolutionID, second.Cost, second.Benefit, second.Fitness });

            string seen = "";
            foreach (SolutionResultsSummary summary in summaries)
            {
                // One string records both the values and their order, so a skipped or repeated
                // item fails the single assertion.
                seen += summary.SolutionID + ":" + summary.Cost + ":" + summary.Benefit + ":" + summary.Fitness + ";";
            }
            Assert.Equal("1:100.5:20.25:0.5;2:90:18:0.75;", seen);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SolutionsAreFoundPastVariableSizeEarlierOnes(bool shared)
        {
            SolutionDataList solutions = Read(shared).SolutionData;

            Assert.Equal(2, solutions.Count);
            SolutionData first = solutions[0];
            Assert.Equal(new object[] { 1, 100.5f, 20.25f, 0.125f, 0.25f, 0f },
                         new object[] { first.SolutionID, first.Cost, first.Benefit, first.MaxPressureViolation,
                                        first.MaxFlowViolation, first.MaxBudgetViolation });
            SolutionData second = solutions[1];
            Assert.Equal(new object[] { 2, 90f, 18f, 0f, 0.5f, 1.5f },
                         new object[] { second.SolutionID, second.Cost, second.Benefit, second.MaxPressureViolation,
                                        second.MaxFlowViolation, second.MaxBudgetViolation });
            // 24 bytes of fields, 131 of pipe groups and 64, 88, 52 and 52 of sections; the second
            // solution therefore begins at 92 + 411 = 503.
            Assert.Equal(411, first.Size);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void PipeGroupsAndPipesAreFoundPastNamesOfAnyLength(bool shared)
        {
            SolutionDataList solutions = Read(shared).SolutionData;

            // The second group of solution 1 lies past the first group's 3-byte name "PVC" and its
            // two 20-byte pipes.
            PipeGroup group = solutions[0].PipeGroupList[1];
            // A stored design type of 1 reads as Rehabilitation, and the stored "Ductile_Iron" is
            // expected back with a space in place of the underscore.
            Assert.Equal(new object[] { 11, 1, DesignType.Rehabilitation, 2, 200f, 800f, "Ductile Iron" },
                         new object[] { group.PipeGroupID, group.NumberOfPipes, group.DesignType, group.RehabOption,
                                        group.NewPipeSize, group.GroupCosts, group.MaterialName });
            PipeAttributes pipe = group.Pipes[0];
            Assert.Equal(new object[] { 103, 120f, 200f, 30f, 800f },
                         new object[] { pipe.PipeID, pipe.NewRoughness, pipe.NewDiameter, pipe.Length, pipe.Cost });

            // Solution 2 swaps the names, putting the 12-byte one first, so group 11 lies at a
            // different offset than in solution 1.
            group = solutions[1].PipeGroupList[1];
            // A stored design type of 0 reads as Design.
            Assert.Equal(new object[] { 11, 2, DesignType.Design, "PVC" },
                         new object[] { group.PipeGroupID, group.NumberOfPipes, group.DesignType, group.MaterialName });
            pipe = group.Pipes[1];
            Assert.Equal(new object[] { 103, 140f, 300f, 5f, 500f },
                         new object[] { pipe.PipeID, pipe.NewRoughness, pipe.NewDiameter, pipe.Length, pipe.Cost });

            string seen = "";
            foreach (PipeGroup each in solutions[0].PipeGroupList)
            {
                foreach (PipeAttributes eachPipe in each.Pipes)
                {
                    seen += each.PipeGroupID + "/" + eachPipe.PipeID + ";";
                }
            }
            // Pipes come group by group and in file order within a group, three in all, matching
            // NumberOfDesignPipes.
            Assert.Equal("10/101;10/102;11/103;", seen);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void JunctionConstraintsReadPerDemandSet(bool shared)
        {
            JunctionConstraintsList sets = Read(shared).SolutionData[0].JunctionConstraintsList;

            // The first set holds two 16-byte junctions, so the second set starts 8 + 2 × 16 = 40
            // bytes after the first.
            Assert.Equal(new[] { 1, 2 }, new[] { sets[0].DemandID, sets[0].NumberOfJunctions });
            JunctionConstraints second = sets[1];
            Assert.Equal(new[] { 2, 1 }, new[] { second.DemandID, second.NumberOfJunctions });
            JunctionDemands junction = second.JunctionDemandsList[0];
            Assert.Equal(new object[] { 203, 25f, 90f, 60f },
                         new object[] { junction.JunctionID, junction.MinPressure, junction.MaxPressure, junction.ActualPressure });

            string seen = "";
            foreach (JunctionConstraints set in sets)
            {
                foreach (JunctionDemands each in set.JunctionDemandsList)
                {
                    seen += set.DemandID + "/" + each.JunctionID + "=" + each.ActualPressure + ";";
                }
            }
            Assert.Equal("1/201=45.5;1/202=18.5;2/203=60;", seen);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void PipeConstraintsReadPerDemandSet(bool shared)
        {
            PipeConstraintsList sets = Read(shared).SolutionData[0].PipeConstraintsList;

            // Pipe-constraint entries are 24 bytes (an ID and five floats), so the second set
            // follows the first after 8 + 24 = 32 bytes.
            Assert.Equal(new[] { 1, 1 }, new[] { sets[0].DemandID, sets[0].NumberOfPipes });
            PipeConstraints second = sets[1];
            Assert.Equal(new[] { 2, 2 }, new[] { second.DemandID, second.NumberOfPipes });
            PipeDemands pipe = second.PipeDemandsList[1];
            Assert.Equal(new object[] { 103, 3f, 0.5f, 2f, 1f, 0.625f },
                         new object[] { pipe.PipeID, pipe.MaxVelocity, pipe.MinVelocity, pipe.Velocity,
                                        pipe.MaxGradient, pipe.Gradient });

            string seen = "";
            foreach (PipeConstraints set in sets)
            {
                foreach (PipeDemands each in set.PipeDemandsList)
                {
                    seen += set.DemandID + "/" + each.PipeID + "=" + each.Velocity + ";";
                }
            }
            Assert.Equal("1/101=1.25;2/102=0.75;2/103=2;", seen);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void PressureBenefitsReadPerDemandSet(bool shared)
        {
            PressureBenefitsList sets = Read(shared).SolutionData[0].PressureBenefitsList;

            // Pressure-benefit sets hold 1 then 2 entries of 12 bytes, the reverse of the junction
            // constraints, so the set boundaries differ even where the pressures match.
            Assert.Equal(new[] { 1, 1 }, new[] { sets[0].DemandID, sets[0].NumberOfPressureDemands });
            PressureBenefits second = sets[1];
            Assert.Equal(new[] { 2, 2 }, new[] { second.DemandID, second.NumberOfPressureDemands });
            PressureDemands junction = second.PressureDemandsList[1];
            Assert.Equal(new object[] { 203, 40f, 60f },
                         new object[] { junction.JunctionID, junction.ReferencePressure, junction.Pressure });

            string seen = "";
            foreach (PressureBenefits set in sets)
            {
                foreach (PressureDemands each in set.PressureDemandsList)
                {
                    seen += set.DemandID + "/" + each.JunctionID + "=" + each.Pressure + ";";
                }
            }
            Assert.Equal("1/201=45.5;2/202=18.5;2/203=60;", seen);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void FlowBenefitsReadPerDemandSet(bool shared)
        {
            FlowBenefitsList sets = Read(shared).SolutionData[0].FlowBenefitsList;

            // Flow-benefit sets hold 2 then 1 entries, so the second set starts 8 + 2 × 12 = 32
            // bytes in.
            Assert.Equal(new[] { 1, 2 }, new[] { sets[0].DemandID, sets[0].NumberOfFlowDemands });
            FlowBenefits second = sets[1];
            Assert.Equal(new[] { 2, 1 }, new[] { second.DemandID, second.NumberOfFlowDemands });
            FlowDemands pipe = second.FlowDemandsList[0];
            Assert.Equal(new object[] { 103, 8f, 9f }, new object[] { pipe.PipeID, pipe.ReferenceFlow, pipe.Flow });

            string seen = "";
            foreach (FlowBenefits set in sets)
            {
                foreach (FlowDemands each in set.FlowDemandsList)
                {
                    seen += set.DemandID + "/" + each.PipeID + "=" + each.Flow + ";";
                }
            }
            Assert.Equal("1/101=12;1/102=4;2/103=9;", seen);
        }

        [Fact]
        public void SharedReaderReopensAndReadsNothingAfterClose()
        {
            BinaryOutputFileReader reader = Read(true);
            // Read(true) has already called Open, so this second Open checks that repeating it
            // leaves the reader usable.
            reader.Open();

            // The file is gone, but the stream held since Open still reads it.
            File.Delete(m_path);
            // The header, a solution past the first one, and the very last float of the file still
            // read from the held stream.
            Assert.Equal(3, reader.HeaderData.VersionNumber);
            Assert.Equal(2, reader.SolutionData[1].SolutionID);
            // This is the final record, Record(103, 8f, 7.5f), whose Flow fills the last four
            // bytes of the file.
            Assert.Equal(7.5f, reader.SolutionData[1].FlowBenefitsList[1].FlowDemandsList[1].Flow);

            reader.Close();
            // After Close the reader does not reopen the file; the next read throws with the
            // message checked below.
            Exception e = Assert.Throws<Exception>(() => reader.HeaderData.VersionNumber);
            Assert.Equal("Cannot open file.  No file name specified.", e.Message);
        }
        #endregion

        #region Errors
        [Fact]
        public void IndexOutsideAnyListThrows()
        {
            // Per-read mode; solution is fetched once, so every lambda below indexes within
            // solution 1.
            BinaryOutputFileReader reader = Read(false);
            SolutionData solution = reader.SolutionData[0];
            Func<int, object>[] lists =
            {
                i => reader.HeaderData.SolutionResultsSummaryList[i],
                i => reader.SolutionData[i],
                i => solution.PipeGroupList[i],
                i => solution.PipeGroupList[0].Pipes[i],
                i => solution.JunctionConstraintsList[i],
                i => solution.JunctionConstraintsList[0].JunctionDemandsList[i],
                i => solution.PipeConstraintsList[i],
                i => solution.PipeConstraintsList[0].PipeDemandsList[i],
                i => solution.PressureBenefitsList[i],
                i => solution.PressureBenefitsList[0].PressureDemandsList[i],
                i => solution.FlowBenefitsList[i],
                i => solution.FlowBenefitsList[0].FlowDemandsList[i],
            };
            // Item counts of the lists above in the same order; the 1s belong to the first
            // pipe-constraint set and the first pressure-benefit set, each holding one entry.
            int[] counts = { 2, 2, 2, 2, 2, 2, 2, 1, 2, 1, 2, 2 };

            for (int n = 0; n < lists.Length; n++)
            {
                // Both -1 and the count itself are out of range and must throw exactly Exception,
                // since Assert.Throws does not accept derived types.
                Assert.Equal("Index out of bounds.", Assert.Throws<Exception>(() => lists[n](-1)).Message);
                Assert.Equal("Index out of bounds.", Assert.Throws<Exception>(() => lists[n](counts[n])).Message);
                // The last valid index, count − 1, must still return an item.
                Assert.NotNull(lists[n](counts[n] - 1));
            }
        }

        [Fact]
        public void MissingFileFailsAtConstruction()
        {
            // The exception comes from the constructor itself, before any Open or property read.
            Assert.Throws<FileNotFoundException>(() => new BinaryOutputFileReader(Path.Combine(m_folder, "none.bin")));
        }

        [Fact]
        public void FileCutShortThrows()
        {
            const string message = "The end of the stream was reached before finishing the read operation.";
            byte[] bytes = SampleBytes();

            // Thirty bytes end halfway through the 60 bytes of header ints, and the constructor
            // already fails, so construction reads the header.
            string inHeader = Save("header.bin", bytes[..30]);
            Assert.Equal(message, Assert.Throws<Exception>(() => new BinaryOutputFileReader(inHeader)).Message);

            // Dropping 2 bytes leaves the last PipeID whole (bytes 906 to 909) but cuts the final
            // Flow float to 2 of its 4 bytes.
            m_path = Save("float.bin", bytes[..^2]);
            FlowDemands last = Read(false).SolutionData[1].FlowBenefitsList[1].FlowDemandsList[1];
            Assert.Equal(103, last.PipeID);
            // PipeID still reads while Flow throws, so the Flow value is read only when it is
            // asked for, after its record has been reached.
            Assert.Equal(message, Assert.Throws<Exception>(() => last.Flow).Message);
        }

        [Fact]
        public void CountsOfZeroEnumerateNothing()
        {
            // A 60-byte header with every count at zero and no summaries; both top-level lists
            // must enumerate nothing.
            m_path = Save("none.bin", new ResultFileWriter().Ints(3, 1, 60, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0).ToArray());
            AssertEmpty(Read(false).HeaderData.SolutionResultsSummaryList);
            AssertEmpty(Read(false).SolutionData);

            // One summary and one 24-byte solution (60 + 16 + 24 = 100), with zero groups and zero
            // demand sets in the header, so every section list is empty.
            m_path = Save("sections.bin", new ResultFileWriter()
                .Ints(3, 1, 100, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0).Record(1, 1f, 1f, 1f)
                .Record(1, 1f, 1f, 0f, 0f, 0f).ToArray());
            SolutionData solution = Read(false).SolutionData[0];
            AssertEmpty(solution.PipeGroupList);
            AssertEmpty(solution.JunctionConstraintsList);
            AssertEmpty(solution.PipeConstraintsList);
            AssertEmpty(solution.PressureBenefitsList);
            AssertEmpty(solution.FlowBenefitsList);
        }

        [Fact]
        public void EmptyEntriesReadAsEmpty()
        {
            // Two groups without pipes and one set of count zero per section; 60 + 16 + 24 + 28 +
            // 30 + 4 × 8 = 190 bytes.
            m_path = Save("entries.bin", new ResultFileWriter()
                .Ints(3, 1, 190, 2, 0, 1, 1, 1, 1, 0, 0, 1, 1, 0, 0).Record(1, 1f, 1f, 1f)
                .Record(1, 1f, 1f, 0f, 0f, 0f)
                .Ints(10, 0, 0, 0).Floats(0f, 0f).Name("")
                .Ints(11, 0, 0, 0).Floats(0f, 0f).Name("PE")
                .Ints(1, 0).Ints(2, 0).Ints(3, 0).Ints(4, 0).ToArray());
            SolutionData solution = Read(false).SolutionData[0];

            // A zero-length name reads as "", and the next group is still found right after that
            // name's 4-byte length.
            Assert.Equal("", solution.PipeGroupList[0].MaterialName);
            Assert.Equal("PE", solution.PipeGroupList[1].MaterialName);
            AssertEmpty(solution.PipeGroupList[0].Pipes);
            AssertEmpty(solution.JunctionConstraintsList[0].JunctionDemandsList);
            AssertEmpty(solution.PipeConstraintsList[0].PipeDemandsList);
            AssertEmpty(solution.PressureBenefitsList[0].PressureDemandsList);
            AssertEmpty(solution.FlowBenefitsList[0].FlowDemandsList);
            // DemandID 4 confirms the flow set was found past three empty 8-byte sets.
            Assert.Equal(4, solution.FlowBenefitsList[0].DemandID);
        }
        #endregion
    }
}
