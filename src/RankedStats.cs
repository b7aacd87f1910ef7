/*
 * Serializable wrapper around a list of integer ranked statistics.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class
RankedStats
{
  public List<int> rankedStats;
}
