/*
 * Writes through one Logger to a fresh temporary file and checks that lines are appended in order.
 * It then checks that a file grown past the size limit is started anew.
 */
using System.IO;
using RenleNia;
using Xunit;

namespace Tests
{
    public class LoggerTests
    {
        [Fact]
        public void logIsAppendedAndRecreatedEmptyPastTenMegabytes()
        {
            string path = Path.Combine(Temp.folder(), "log.txt");
            Logger logger = new Logger(path);

            Assert.True(logger.writeLine("first"));
            Assert.True(logger.writeLine("second"));
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(path));

            // The file now holds 10,000,001 single-byte characters, one over ten million, so the
            // next writeLine replaces the file instead of appending.
            File.WriteAllText(path, new string('x', 10000001));
            Assert.True(logger.writeLine("after"));
            Assert.Equal(new[] { "after" }, File.ReadAllLines(path));
        }
    }
}
