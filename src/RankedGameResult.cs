/*
 * Serializable record of a ranked game's players, races, point change and digest.
 */
using System;

[Serializable]
public class
RankedGameResult
{
  public string attackerEmail, defenderEmail;
  public byte[] attackerDigest;
  public int pointDelta;
  public int attackerRaceIndex, defenderRaceIndex;
}
