using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProgramTests : IDisposable
{
    readonly string input = Path.GetTempFileName(), output = Path.GetTempFileName();

    public void Dispose() { File.Delete(input); File.Delete(output); }

    // Runs the program's Main as `ByteHex2Bin INPUT OUTPUT` and returns what it printed.
    static string Run(string input, string output)
    {
        var printed = new StringWriter();
        Console.SetOut(printed);
        // DoNotWrapExceptions makes FileNotFoundException surface directly instead of as
        // TargetInvocationException, as the missing-input test expects.
        Assembly.Load("ByteHex2Bin").EntryPoint.Invoke(null, BindingFlags.DoNotWrapExceptions, null,
            new object[] { new[] { input, output } }, null);
        return printed.ToString();
    }

    [Fact]
    public void ConvertsEachLineToOneByte()
    {
        // Blank lines and the one-character line yield no byte, while other lines give only their
        // first two hex digits, so four bytes result.
        File.WriteAllText(input, "09\nAF\n\nbc\n7\n7e and more\n\n");
        Assert.Equal("4: bytes were converted to binary file\n1048576: is  the expected file size\n", Run(input, output));
        Assert.Equal(new byte[] { 0x09, 0xAF, 0xBC, 0x7E }, File.ReadAllBytes(output));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1048576, 1048576)]
    [InlineData(1048577, 2097152)]
    public void ExpectedSizeIsCountRoundedUpToWholeMegabytes(int count, int size)
    {
        File.WriteAllLines(input, Enumerable.Repeat("00", count));
        Assert.Equal($"{count}: bytes were converted to binary file\n{size}: is  the expected file size\n", Run(input, output));
        Assert.Equal(count, new FileInfo(output).Length);
    }

    [Fact]
    public void MissingInputLeavesOutputAsItWas()
    {
        File.WriteAllBytes(output, new byte[] { 1, 2, 3 });
        Assert.Throws<FileNotFoundException>(() => Run(input + ".missing", output));
        // A failed read must leave the existing output untouched.
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(output));
    }
}
