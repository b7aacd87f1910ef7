/*
 * Serializable container for a list of user records, handled as one object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class
Leaderboard
{
  public List<UserDataStruct> users;
}
