/*
 * Prints time entries and cost recoveries through PrintProvider to the PDF printer, then finds the
 * new PDF in the printer's output folders, counts its pages and reads its text. A start time taken
 * before printing picks the new file out from any files left by earlier runs. A last check uses a
 * preview controller to count pages without printing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Leap.Timesheet.ObjectModel;
using Xunit;

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// Prints on the PDF printer that scripts/start-printer.sh sets up, and reads the pages back.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// Either folder may hold the output; folders that do not exist are skipped.
        /// </summary>
        private static readonly string[] OutputFolders = { "/root/PDF", "/var/spool/cups-pdf" };

        private static string[] PrintedFiles()
        {
            return OutputFolders.Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, "*.pdf", SearchOption.AllDirectories)).ToArray();
        }

        /// <summary>
        /// Polls every 200 ms, up to 100 times or about 20 seconds, for a PDF written at or after
        /// since. Once one is found, it waits another half second so a file still being written is
        /// not read early.
        /// </summary>
        private static string WaitForNewPdf(DateTime since)
        {
            for (int i = 0; i < 100; i++)
            {
                string file = PrintedFiles().FirstOrDefault(f => File.GetLastWriteTimeUtc(f) >= since);
                if (file != null)
                {
                    Thread.Sleep(500);
                    return file;
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("No PDF was printed");
        }

        /// <summary>
        /// Prints, then gives the number of pages and the text that pdftotext reads off them.
        /// </summary>
        private static int PrintAndReadBack(Action print, out string text)
        {
            DateTime since = DateTime.UtcNow;
            print();
            string file = WaitForNewPdf(since);
            // The "-" argument makes pdftotext write the text to standard output. Reading all of
            // it before WaitForExit keeps a full pipe from stalling the process.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            // Counts page objects; the [^s] keeps "/Type /Pages", the page tree node, out of the
            // count.
            return Regex.Matches(File.ReadAllText(file), @"/Type\s*/Page[^s]").Count;
        }

        [Fact]
        public void PrintMemoStyle_PrintsOnePageAnEntryWithItsDescriptionAndComment()
        {
            var matter = new Matter { FileNumber = "2024/001", ClientName = "SMITHJ", ShortDescription = "Purchase" };
            var settings = new PrinterSettings { PrinterName = "PDF" };
            var fields = new[] { "MatterNumber", "Client", "Description", "Payment", "Value", "Comment" };
            var entries = new List<TimeEntry>
            {
                new TimeEntry { Matter = matter, Description = "Attending client", Comments = "Called twice", Units = 3, UnitLength = 6, Rate = 300 },
                new TimeEntry { Matter = matter, Description = "Letter", Units = 1, UnitLength = 6, Rate = 300 }
            };
            var costs = new List<CostRecovery>
            {
                new CostRecovery { Matter = matter, Description = "Search fee", Quantity = 2, Each = 24.5m },
                new CostRecovery { Matter = matter, Description = "Courier", Comments = "Same day", Quantity = 1, Each = 18, PaymentMethod = new PaymentMethod { MethodTypeName = "Cheque" } },
                new CostRecovery { Matter = matter, Description = "Copies", Quantity = 40, Each = 0.5m }
            };

            string text;
            // Two entries give two pages, one per entry, and the text holds both the description
            // and the comment.
            Assert.Equal(2, PrintAndReadBack(() => new PrintProvider().PrintMemoStyle(entries, settings, fields), out text));
            Assert.Contains("Attending client", text);
            Assert.Contains("Called twice", text);
            // Three cost recoveries give three pages. The courier line carries both its comment
            // and a payment method.
            Assert.Equal(3, PrintAndReadBack(() => new PrintProvider().PrintMemoStyle(costs, settings, fields), out text));
            Assert.Contains("Courier", text);
            Assert.Contains("Same day", text);

            // One entry alone prints on a page of its own.
            var preview = new PreviewPrintController();
            // PreviewPrintController renders the pages in memory, so the page count for one entry
            // is read without using the printer.
            new PrintMemoStyleDocument(entries[0]) { PrintController = preview }.Print();
            Assert.Single(preview.GetPreviewPageInfo());
        }
    }
}
