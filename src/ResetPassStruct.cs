/*
 * Serializable record carrying an email, a byte array and a code.
 */
using System;

[Serializable]
public class ResetPassStruct {
  public string email;
  public byte[] apsskwdigest9572;
  public string code;
}
