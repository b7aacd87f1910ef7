/*
 * Serializable list of user records, plus the highest points and your place.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class
Opponents
{
  public List<UserDataStruct> users;
  public int highestPoints, yourPlace;
}
