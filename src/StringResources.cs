using System.Collections.Generic;

/// <summary>
/// The app's hidden strings. A text is given as an opaque token made from its id alone: "s" and
/// the id. Where the code writes a value under one id and reads it back under another, both ids
/// hold one text, so each id of such a set gives the token of the lowest id of the set.
/// </summary>
internal static class StringResources
{
    private static readonly int[][] SameText =
    {
        // records file; settings file (and its existence check); the five overlay files
        new[] { 60327, 48413 }, new[] { 48180, 44027, 42197 },
        new[] { 35680, 48450 }, new[] { 35753, 48519 }, new[] { 33808, 48570 }, new[] { 33888, 48637 }, new[] { 33967, 48688 },
        // settings keys, written by SaveAll and read by LoadFromDisk
        new[] { 42795, 42256 }, new[] { 42796, 42347 }, new[] { 48211, 42476 }, new[] { 42817, 42424 }, new[] { 42844, 42322 },
        new[] { 42880, 42702 }, new[] { 41851, 42414 }, new[] { 41861, 42364 }, new[] { 41884, 42744 }, new[] { 41903, 42444 },
        new[] { 41923, 42492 }, new[] { 41944, 42391 }, new[] { 41971, 42691 }, new[] { 41978, 42314 }, new[] { 48130, 42251 },
        new[] { 48129, 42296 }, new[] { 48147, 42723 }, new[] { 48168, 42464 },
        // overlay keys: record id, closed flag, level or kind, item id, detail codes, check state, category
        new[] { 48490, 35670, 35743, 35797, 33878, 33949 }, new[] { 48500, 35655 }, new[] { 48509, 35660, 35733, 35795 },
        new[] { 48553, 35720, 35815, 33861, 33936 }, new[] { 48605, 35824 }, new[] { 48620, 33795 }, new[] { 48678, 33851 },
        new[] { 48726, 33925 },
        // overlay values: levels, item kinds, check states, categories
        new[] { 34639, 34603 }, new[] { 34637, 34601 }, new[] { 34643, 34607 }, new[] { 34641, 34605 },
        new[] { 34647, 34611 }, new[] { 34645, 34609 }, new[] { 34651, 34615 }, new[] { 34649, 34613 },
        new[] { 34655, 34623 }, new[] { 34653, 34621 }, new[] { 34659, 34619 }, new[] { 34657, 34617 },
        // caches written at login and checked for by another id
        new[] { 34123, 5045 }, new[] { 34192, 5085 }, new[] { 34299, 60423 },
        // remembered credentials
        new[] { 61082, 61260 },
        // vehicle checklist rows: tractor and trailer titles, and the two states a row cycles through
        new[] { 19531, 18721, 28392 }, new[] { 18521, 19023, 5397 }, new[] { 24345, 28478 }, new[] { 24402, 28480, 18337 },
        // ScanEntryFragment's saved state
        new[] { 29064, 29099 }, new[] { 29032, 29148 }, new[] { 29056, 20068 }, new[] { 28849, 20089 }, new[] { 29076, 20049 },
        new[] { 29046, 20109 },
        // TextChoiceFragment's mode, reported and then preselected
        new[] { 26280, 26284 }, new[] { 26286, 26290 },
        // the hub's item kinds, as ImageGalleryFragment and PhotoGalleryFragment tell them apart
        new[] { 299, 18267, 18427 }, new[] { 281, 18265, 58588 },
        // a photo's source, set by PhotoGalleryFragment and read by ReportSender
        new[] { 16900, 59887 }, new[] { 23798, 59905 },
    };

    private static readonly Dictionary<int, int> Lowest = BuildLowest();

    /// <summary>
    /// A text that the code uses as a format keeps the placeholders its caller fills, or every
    /// value formatted into it would give the same text: PhotoGalleryFragment names each photo's
    /// file after a new Guid.
    /// </summary>
    private static readonly Dictionary<int, string> Placeholders = new Dictionary<int, string>
    {
        { 16941, "{0}" },
    };

    private static Dictionary<int, int> BuildLowest()
    {
        Dictionary<int, int> lowest = new Dictionary<int, int>();
        foreach (int[] set in SameText)
        {
            int min = int.MaxValue;
            foreach (int id in set)
            {
                min = System.Math.Min(min, id);
            }
            foreach (int id in set)
            {
                lowest[id] = min;
            }
        }
        return lowest;
    }

    public static string Lookup(int id)
    {
        int lowest;
        string placeholders;
        return "s" + (Lowest.TryGetValue(id, out lowest) ? lowest : id) + (Placeholders.TryGetValue(id, out placeholders) ? placeholders : "");
    }
}
