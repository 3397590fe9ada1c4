/*
 * Covers ZipFile: archiving a directory, extracting with and without overwrite, adding single
 * files, extracting one entry, and combining enum flags. The constructor seeds src with a
 * compressible 1000-byte a.txt and a one-byte sub/b.txt. ListEntries is prepended to scripts to
 * define list, which prints each entry as name:fullName:length:compressedLength, sorted.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class ZipTests : IDisposable {
  private readonly ScriptRun run = new();

  public ZipTests() {
    Directory.CreateDirectory(run.Path("src/sub"));
    File.WriteAllText(run.Path("src/a.txt"), new string('a', 1000));
    File.WriteAllText(run.Path("src/sub/b.txt"), "b");
  }

  public void Dispose() => run.Dispose();

  /// <summary>
  /// The trailing newline makes the appended script start on its own line, and sorting makes the
  /// entry order irrelevant.
  /// </summary>
  private const string ListEntries = """
    const list = async zip => Array.from(await ZipFile.listEntriesAsync(dir + '/' + zip))
      .map(entry => [entry.name, entry.fullName, entry.length, entry.compressedLength].join(':')).sort().join(' ');

    """;

  [Fact]
  public void CreateFromDirectoryWithLevelAndBaseDirectory() {
    // noCompression with the base directory included gives entries under src/ whose compressed
    // length equals their length. With the default level, a.txt's packed size is masked by the
    // regex, and the one-byte b.txt grows to 3. Creating onto an existing archive throws.
    var output = run.Run(ListEntries + """
      await ZipFile.createFromDirectoryAsync(dir + '/src', dir + '/stored.zip', ZipCompressionLevel.noCompression, true);
      await ZipFile.createFromDirectoryAsync(dir + '/src', dir + '/packed.zip');
      Console.WriteLine(await list('stored.zip'));
      Console.WriteLine((await list('packed.zip')).replace(/:\d+ /, ':packed '));
      try { await ZipFile.createFromDirectoryAsync(dir + '/src', dir + '/packed.zip'); } catch (e) { Console.WriteLine('exists'); }
      """);
    Assert.Equal("a.txt:src/a.txt:1000:1000 b.txt:src/sub/b.txt:1:1\na.txt:a.txt:1000:packed b.txt:sub/b.txt:1:3\nexists\n", output);
  }

  [Fact]
  public void ExtractToDirectoryOverwritingOrNot() {
    // Extracting onto existing files without overwrite throws and leaves 'changed' in place; with
    // overwrite, b.txt is back to 'b'.
    var output = run.Run("""
      await ZipFile.createFromDirectoryAsync(dir + '/src', dir + '/a.zip');
      await ZipFile.extractToDirectoryAsync(dir + '/a.zip', dir + '/out');
      await File.writeAllTextAsync(dir + '/out/sub/b.txt', 'changed');
      try { await ZipFile.extractToDirectoryAsync(dir + '/a.zip', dir + '/out', false); } catch (e) { Console.WriteLine('exists'); }
      Console.WriteLine(await File.readAllTextAsync(dir + '/out/sub/b.txt'));
      await ZipFile.extractToDirectoryAsync(dir + '/a.zip', dir + '/out', true);
      Console.WriteLine(await File.readAllTextAsync(dir + '/out/sub/b.txt'));
      """);
    Assert.Equal("exists\nchanged\nb\n", output);
  }

  [Fact]
  public void CreateOrAddFromFileAndTryExtract() {
    // createOrAdd stores each file under its bare name, so b.txt sits at the root. tryExtract
    // finds 'b.txt' but returns false for 'sub/b.txt' and writes no file.
    var output = run.Run(ListEntries + """
      await ZipFile.createOrAddFromFileAsync(dir + '/src/a.txt', dir + '/files.zip', ZipCompressionLevel.noCompression);
      await ZipFile.createOrAddFromFileAsync(dir + '/src/sub/b.txt', dir + '/files.zip');
      Console.WriteLine(await list('files.zip'));
      Console.WriteLine(await ZipFile.tryExtractToFileAsync(dir + '/files.zip', 'b.txt', dir + '/b-copy.txt', false) + ' ' + await File.readAllTextAsync(dir + '/b-copy.txt'));
      Console.WriteLine(await ZipFile.tryExtractToFileAsync(dir + '/files.zip', 'sub/b.txt', dir + '/none.txt', false) + ' ' + await File.existsAsync(dir + '/none.txt'));
      """);
    Assert.Equal("a.txt:a.txt:1000:1000 b.txt:b.txt:1:3\ntrue b\nfalse false\n", output);
  }

  [Fact]
  public void FlagsCombineEnumValues() {
    // optimal (0) with noCompression (2) is 2, noCompression; fastest (1) with noCompression is 3, smallestSize.
    var output = run.Run(ListEntries + """
      await ZipFile.createOrAddFromFileAsync(dir + '/src/a.txt', dir + '/stored.zip', ZipCompressionLevel.flags(ZipCompressionLevel.optimal, ZipCompressionLevel.noCompression));
      await ZipFile.createOrAddFromFileAsync(dir + '/src/a.txt', dir + '/packed.zip', ZipCompressionLevel.Flags(ZipCompressionLevel.fastest, ZipCompressionLevel.noCompression));
      Console.WriteLine(await list('stored.zip') + ' ' + await list('packed.zip'));
      await Environment.executeAsync('/bin/true', [], true, ProcessVisibility.flags(ProcessVisibility.hidden, ProcessVisibility.minimized));
      """);
    // stored.zip must keep the full 1000 bytes, and packed.zip only one or two digits. The
    // executeAsync call only has to accept a combined ProcessVisibility without throwing.
    Assert.Matches(@"^a\.txt:a\.txt:1000:1000 a\.txt:a\.txt:1000:\d\d?\n$", output);
  }
}
