/*
 * Saved player progress: highest open stage, coin count, per-stage progress and per-doll counts
 * and present flags keyed by doll ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class cAccount {

    public int curOpen;
    public int craneCoin;
    public int[] stageDollCount;
    public Dictionary<int, bool> isDollPresent = new Dictionary<int, bool>();
    public Dictionary<int, int> dollCount = new Dictionary<int, int>();
}
