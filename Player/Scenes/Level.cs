// Level01..Level20: a short course made from the level number.
using System.Collections.Generic;

public static partial class Scenes
{
    static void BuildLevel(int number) { }
    public static IEnumerable<string> ShowLevel() { yield break; }
}
