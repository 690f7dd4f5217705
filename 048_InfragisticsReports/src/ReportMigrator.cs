namespace Infragistics.Reports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Linq;
    using Infragistics.Models.Data.Serialization.Migration;

    /// <summary>
    /// A tool that you can use to migrate XamReport objects saved in a version of Infragistics
    /// NetAdvantage for WPF older than the current one to the current version of the XamReport
    /// object model.
    /// </summary>
    public static class ReportMigrator
    {
        /// <summary>
        /// Migrates infile to outfile.
        /// </summary>
        /// <param name="inputStream">A stream that contains the parameter file.</param>
        /// <param name="outputStream">A stream that you will use to write the results to.</param>
        /// <returns>A collection of messages that describe migration issues.</returns>
        public static IEnumerable<string> Migrate(Stream inputStream, Stream outputStream)
        {
            DataContract.NotNull(outputStream, "outputStream");

            XDocument doc = XDocument.Load(inputStream);

            ReportVersion version = MigrationManager.FileVersion(doc);

            // Only files newer than the current version are rejected; equal or older versions go
            // on to migration.
            if (version.CompareTo(ReportVersion.CurrentVersion) > 0)
            {
                throw new MigrationException(SR.MigrationNewerVersionErrorMsg);
            }

            // Warnings are gathered before writing so the document is fully migrated before it
            // reaches the output stream.
            IEnumerable<string> warnings = MigrationManager.Migrate(
                doc, version, ReportVersion.CurrentVersion);

            // The XML declaration is left out of the migrated output.
            using (XmlWriter xmlWriter = XmlWriter.Create(outputStream, new XmlWriterSettings() { OmitXmlDeclaration = true }))
            {
                doc.WriteTo(xmlWriter);
                xmlWriter.Flush();
            }

            return ReportMigrator.CleanWarnings(warnings);
        }

        /// <summary>
        /// Folds duplicate warnings into one entry each, suffixing the repeat count when a warning
        /// occurs more than once; an empty input gives an empty list.
        /// </summary>
        internal static IEnumerable<string> CleanWarnings(IEnumerable<string> warnings)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();

            foreach (string warning in warnings)
            {
                if (!counts.ContainsKey(warning))
                {
                    counts[warning] = 1;
                }
                else
                {
                    counts[warning] = counts[warning] + 1;
                }
            }

            List<string> values = new List<string>();

            foreach (string warning in counts.Keys)
            {
                if (counts[warning] == 1)
                {
                    values.Add(warning);
                }
                else
                {
                    values.Add(warning + " " + SR.MigrationWarningManyTimes(counts[warning]));
                }
            }

            // Sorting gives a stable order, since dictionary key order is not guaranteed; the
            // count suffix is part of the sorted text.
            values.Sort();

            return values;
        }
    }
}
