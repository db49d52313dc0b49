/*
 * Sorts score entries with ScoreEntryComparer and round-trips RM's key/value text, checking ties,
 * later score changes and empty input.
 */
using System.Collections.Generic;
using A;
using Xunit;

// The score tables' order (ScoreEntryComparer) and the key/value text the score store is saved in
// (RM), where they read no table.
public class ScoresTests
{
    [Fact]
    public void ScoresSortHighestFirstThenByName()
    {
        // Austria and Brazil tie at 50, so only their names decide their order.
        ScoreEntry b = new ScoreEntry("Brazil", 50), a = new ScoreEntry("Austria", 50), c = new ScoreEntry("Chile", 80), d = new ScoreEntry("Denmark", 10);
        List<ScoreEntry> list = new List<ScoreEntry> { d, b, c, a };
        list.Sort(ScoreEntryComparer.Instance);
        Assert.Equal(new[] { "Chile", "Austria", "Brazil", "Denmark" }, list.ConvertAll(e => e.Name));

        // Add(100) lifts Denmark from 10 to 110; the list keeps its old order until sorted again.
        d.Add(100);
        list.Sort(ScoreEntryComparer.Instance);
        Assert.Equal(110, list[0].Score);
        Assert.Equal("Denmark", list[0].Name);
    }

    [Fact]
    public void KeyValueTextJoinsPairsWithOneDelimiterAndNoTrailingOne()
    {
        // The value 99 has no key, so it is left out.
        Assert.Equal("fr;3;de;12", RM.C(";", new[] { "fr", "de" }, new[] { 3, 12, 99 }));
        Assert.Equal("", RM.C(";", new string[0], new int[0]));

        // Empty text yields no pairs.
        RM.C(string.Empty, ";", out string[] keys, out string[] values);
        Assert.Empty(keys);
        Assert.Empty(values);
    }
}
