/*
 * Exercises the script-side Directory and Path objects against real files. Each test seeds a tree
 * with System.IO through run.Path, runs a script string with run.Run, compares the captured
 * console text and then inspects the disk. xUnit builds a new instance per test, so every test has
 * its own ScriptRun, which Dispose releases.
 */
namespace calvalor.SDK.FileSystem.Tests;

public class DirectoryAndPathTests : IDisposable {
  private readonly ScriptRun run = new();

  public void Dispose() => run.Dispose();

  /// <summary>
  /// Puts a file at each depth of src, plus one file without an extension, so the pattern,
  /// recursion and extension cases each have something to keep or drop.
  /// </summary>
  private void MakeTree() {
    Directory.CreateDirectory(run.Path("src/sub/deep"));
    File.WriteAllText(run.Path("src/a.txt"), "a");
    File.WriteAllText(run.Path("src/noext"), "n");
    File.WriteAllText(run.Path("src/sub/b.log"), "b");
    File.WriteAllText(run.Path("src/sub/deep/c.txt"), "c");
  }

  [Fact]
  public void CopyMoveCreateDeleteAndExists() {
    MakeTree();
    File.WriteAllText(run.Path("src/sub/src.txt"), "s");
    // A relative source, whose name also stands in a file name below it.
    var workingDirectory = Directory.GetCurrentDirectory();
    // The working directory is process-wide, so the finally block restores it even when the script
    // throws.
    Directory.SetCurrentDirectory(run.Dir);
    string output;
    try {
      // The non-recursive delete must fail on the non-empty src and print 'not empty' before the
      // recursive delete removes it.
      output = run.Run("""
      await Directory.copyAsync('src', 'copy', false);
      await Directory.moveAsync(dir + '/copy', dir + '/moved');
      await Directory.createDirectoryAsync(dir + '/new/inner');
      try { await Directory.deleteAsync(dir + '/src', false); } catch (e) { Console.WriteLine('not empty'); }
      await Directory.deleteAsync(dir + '/src', true);
      for (const name of ['src', 'copy', 'moved', 'new/inner'])
        Console.WriteLine(name + ' ' + await Directory.existsAsync(dir + '/' + name));
      """);
    } finally {
      Directory.SetCurrentDirectory(workingDirectory);
    }
    Assert.Equal("not empty\nsrc false\ncopy false\nmoved true\nnew/inner true\n", output);
    // Sorting the paths relative to run.Dir makes the check independent of enumeration order, and
    // it covers noext and the nested src.txt.
    Assert.Equal(["moved/a.txt", "moved/noext", "moved/sub/b.log", "moved/sub/deep/c.txt", "moved/sub/src.txt"],
      Directory.GetFiles(run.Path("moved"), "*", SearchOption.AllDirectories).Select(file => Path.GetRelativePath(run.Dir, file)).Order());
  }

  [Fact]
  public void ListingWithPatternAndRecursionAndParent() {
    MakeTree();
    // Each path is cut after dir plus '/src/', which is five characters, so only the part below
    // src is printed.
    var output = run.Run("""
      const show = list => Console.WriteLine(Array.isArray(list) + ' ' + list.map(path => path.substring(dir.length + 5)).sort().join(','));
      show(await Directory.getFilesAsync(dir + '/src'));
      show(await Directory.getFilesAsync(dir + '/src', '*.txt'));
      show(await Directory.getFilesAsync(dir + '/src', '*.txt', true));
      show(await Directory.getDirectoriesAsync(dir + '/src'));
      show(await Directory.getDirectoriesAsync(dir + '/src', 'd*'));
      show(await Directory.getDirectoriesAsync(dir + '/src', 'd*', true));
      Console.WriteLine(Directory.getParent(dir + '/src/sub') === dir + '/src');
      """);
    // With MakeTree's files, '*.txt' drops noext, recursion adds sub/deep/c.txt but never
    // sub/b.log, and 'd*' matches nothing directly under src, which leaves an empty list after
    // 'true '. The last value goes to WriteLine as a boolean rather than being concatenated, so it
    // prints 'True'.
    Assert.Equal("""
      true a.txt,noext
      true a.txt
      true a.txt,sub/deep/c.txt
      true sub
      true 
      true sub/deep
      True

      """, output);
  }

  [Fact]
  public void PathHelpers() {
    var output = run.Run("""
      Console.WriteLine(Path.combine(['a', 'b', 'c.txt']));
      Console.WriteLine([Path.getExtension('x/a.b.txt'), Path.getFileName('x/a.b.txt'), Path.getFileNameWithoutExtension('x/a.b.txt')].join(' '));
      Console.WriteLine(Path.getFullPath('/base/a/../b') + ' ' + Path.getFullPath('a/../b', '/base'));
      Console.WriteLine([Path.replaceInvalidPathChars('a\0b', '_'), Path.replaceInvalidPathChars('a\0b'), Path.replaceInvalidFileNameChars('a/b', '_'),
        Path.replaceInvalidFileNameChars('a/b'), Path.replaceInvalidFileNameChars(''), Path.replaceInvalidPathChars(null)].join(' '));
      const temp = Path.getTempFileName();
      Console.WriteLine(temp.startsWith(Path.getTempPath()) + ' ' + await File.existsAsync(temp));
      await File.deleteAsync(temp);
      """);
    // getFullPath resolves '..' either inside an absolute path or against the given base, and both
    // give /base/b. Without a replacement character an invalid character is dropped, so 'a\0b'
    // becomes 'ab'. An empty string and null both give empty text, hence the two trailing spaces.
    Assert.Equal("a/b/c.txt\n.txt a.b.txt a.b\n/base/b /base/b\na_b ab a_b ab  \ntrue true\n", output);
  }
}
