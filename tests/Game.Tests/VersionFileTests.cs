/*
 * Round-trips a version map through ToolsMD5's save and read on a unique temporary file, then
 * reads the deleted file.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class VersionFileTests
{
    [Fact]
    public void VersionListSavedIsReadBackAndMissingFileIsEmpty()
    {
        string path = Path.Combine(Path.GetTempPath(), "VersionNum_" + System.Guid.NewGuid() + ".xml");
        var data = new Dictionary<string, string> { { "ui.zip", "a1" }, { "config.zip", "b2" } };
        ToolsMD5.SaveVersionNumFile(data, path);
        Assert.Equal(data, ToolsMD5.ReadVersionNumFile(path));
        File.Delete(path);
        // A missing file gives an empty map, not an exception.
        Assert.Empty(ToolsMD5.ReadVersionNumFile(path));
    }
}
