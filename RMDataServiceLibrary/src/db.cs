/*
 * Holds a single static string-to-int dictionary that nothing here assigns, so it is null until
 * set.
 */
using System;
using System.Collections.Generic;

internal class db
{
    internal static Dictionary<String, int> aho;
}
