/*
 * Dumps a result file to standard output as text, given its path as the only argument. It opens
 * one BinaryOutputFileReader and prints the header counts and times. Next come the per-solution
 * summaries kept in the header. It then walks each solution's pipe groups with their pipes,
 * followed by its four demand-set sections with their entries, indenting two spaces per level.
 * Open comes before any read and Close after the last one; the exit code is 0 after a full dump
 * and 1 on wrong usage.
 */
using System;
using System.Globalization;

namespace Syrofen.Water.Darwin.Designer.ResultReader.Example
{
    /// <summary>
    /// Prints every value of a result file: the header, the solution summaries, then each solution
    /// with its five sections. Usage: dotnet run --project example -- PATH
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted; none or several print the usage to standard error
            // and exit with 1 without touching any file.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: dotnet run --project example -- PATH");
                return 1;
            }
            // Fixes number formatting for the whole run, so a float such as 100.5 prints as
            // "100.5" rather than "100,5" on machines whose decimal separator is a comma.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            // A missing path already throws FileNotFoundException here, at construction, before
            // Open is reached.
            BinaryOutputFileReader reader = new BinaryOutputFileReader(args[0]);
            // Open puts the reader in shared mode, where one stream held until Close serves every
            // read below; the tests run each reading job both with and without it.
            reader.Open();

            BinaryOutputFileHeader header = reader.HeaderData;
            // reader.Size is the actual file length while header.FileSize is the value stored in
            // the file; header.Size is the bytes the header takes, 60 for its fifteen ints plus 16
            // per summary, so 92 for two solutions.
            Console.WriteLine("Version {0}, random ID {1}, file size {2}, header size {3}",
                              header.VersionNumber, header.RandomID, reader.Size, header.Size);
            Console.WriteLine("Pipe groups {0}, design pipes {1}, pressure constraints {2}, flow constraints {3}",
                              header.NumberOfPipeGroups, header.NumberOfDesignPipes,
                              header.NumberOfPressureConstraints, header.NumberOfFlowConstraints);
            Console.WriteLine("Demand sets: pressure constraints {0}, flow constraints {1}, pressure benefits {2}, flow benefits {3}",
                              header.NumberOfDemandSetsForPressureConstraints, header.NumberOfDemandSetsForFlowConstraints,
                              header.NumberOfDemandSetsForPressureBenefits, header.NumberOfDemandSetsForFlowBenefits);
            // In the tests the total time equals end minus start, 1600 − 1000 = 600.
            Console.WriteLine("Solutions {0}, optimization type {1}, start {2}, end {3}, total time {4}",
                              header.NumberOfSolutionsExported, header.OptimizationType, header.ComputationStartTime,
                              header.ComputationEndTime, header.TotalComputationTime);

            // The summaries are part of the header block, so they print before any solution body.
            foreach (SolutionResultsSummary summary in header.SolutionResultsSummaryList)
            {
                Console.WriteLine("Summary: solution {0}, cost {1}, benefit {2}, fitness {3}",
                                  summary.SolutionID, summary.Cost, summary.Benefit, summary.Fitness);
            }

            // Solutions come in file order and differ in size because of material names and
            // per-set counts, so each one lies past all earlier ones; in the tests the first spans
            // 411 bytes.
            foreach (SolutionData solution in reader.SolutionData)
            {
                Console.WriteLine("Solution {0}: cost {1}, benefit {2}, max violations: pressure {3}, flow {4}, budget {5}",
                                  solution.SolutionID, solution.Cost, solution.Benefit, solution.MaxPressureViolation,
                                  solution.MaxFlowViolation, solution.MaxBudgetViolation);

                foreach (PipeGroup group in solution.PipeGroupList)
                {
                    // DesignType prints as its enum name, Design for a stored 0 and Rehabilitation
                    // for 1; the material name is quoted so an empty name still shows as "".
                    Console.WriteLine("  Pipe group {0}: {1} pipes, {2}, rehab option {3}, new size {4}, costs {5}, material \"{6}\"",
                                      group.PipeGroupID, group.NumberOfPipes, group.DesignType, group.RehabOption,
                                      group.NewPipeSize, group.GroupCosts, group.MaterialName);
                    foreach (PipeAttributes pipe in group.Pipes)
                    {
                        Console.WriteLine("    Pipe {0}: roughness {1}, diameter {2}, length {3}, cost {4}",
                                          pipe.PipeID, pipe.NewRoughness, pipe.NewDiameter, pipe.Length, pipe.Cost);
                    }
                }

                // The four sections follow in the same order as in the file: junction constraints,
                // pipe constraints, pressure benefits, flow benefits; each set carries its own
                // entry count, which may be zero.
                foreach (JunctionConstraints set in solution.JunctionConstraintsList)
                {
                    Console.WriteLine("  Junction constraints, demand {0}: {1} junctions", set.DemandID, set.NumberOfJunctions);
                    foreach (JunctionDemands junction in set.JunctionDemandsList)
                    {
                        Console.WriteLine("    Junction {0}: min {1}, max {2}, actual {3}",
                                          junction.JunctionID, junction.MinPressure, junction.MaxPressure, junction.ActualPressure);
                    }
                }

                foreach (PipeConstraints set in solution.PipeConstraintsList)
                {
                    Console.WriteLine("  Pipe constraints, demand {0}: {1} pipes", set.DemandID, set.NumberOfPipes);
                    foreach (PipeDemands pipe in set.PipeDemandsList)
                    {
                        Console.WriteLine("    Pipe {0}: max velocity {1}, min velocity {2}, velocity {3}, max gradient {4}, gradient {5}",
                                          pipe.PipeID, pipe.MaxVelocity, pipe.MinVelocity, pipe.Velocity,
                                          pipe.MaxGradient, pipe.Gradient);
                    }
                }

                foreach (PressureBenefits set in solution.PressureBenefitsList)
                {
                    Console.WriteLine("  Pressure benefits, demand {0}: {1} junctions", set.DemandID, set.NumberOfPressureDemands);
                    foreach (PressureDemands junction in set.PressureDemandsList)
                    {
                        Console.WriteLine("    Junction {0}: reference pressure {1}, pressure {2}",
                                          junction.JunctionID, junction.ReferencePressure, junction.Pressure);
                    }
                }

                foreach (FlowBenefits set in solution.FlowBenefitsList)
                {
                    Console.WriteLine("  Flow benefits, demand {0}: {1} pipes", set.DemandID, set.NumberOfFlowDemands);
                    foreach (FlowDemands pipe in set.FlowDemandsList)
                    {
                        Console.WriteLine("    Pipe {0}: reference flow {1}, flow {2}", pipe.PipeID, pipe.ReferenceFlow, pipe.Flow);
                    }
                }
            }

            // Close ends shared mode; per the tests, any later read on this reader throws instead
            // of reopening the file.
            reader.Close();
            return 0;
        }
    }
}
