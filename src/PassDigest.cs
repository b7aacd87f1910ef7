/*
 * Derives a byte digest from a password. The SHA-1 hash of its UTF-8 bytes is placed after a
 * 10-byte salt, and the combined buffer is rehashed 1043 times, giving a 20-byte result.
 */
using System.Security.Cryptography;
using System.Text;

public class
PassDigest
{
  static byte[] salt = GenSalt();

  static byte[] GenSalt() {
    // Placeholder salt; must be set to the value the server expects.
    byte[] result = new byte[10];
    return result;
  }

  public static byte [] Digest(string pass) {
    SHA1 sha = SHA1.Create();
    byte[] srcHash = sha.ComputeHash(Encoding.UTF8.GetBytes(pass));
    byte[] digest = new byte[salt.Length + srcHash.Length];
    for(int i=0; i<salt.Length; i++)
      digest[i] = salt[i];
    for(int i=0; i<srcHash.Length; i++)
      digest[i+salt.Length] = srcHash[i];

    // Only the first pass includes the salt; each later pass hashes the previous 20-byte output.
    for (int i = 0; i < 1043; i++) {
      digest = sha.ComputeHash(digest);
    }
    return digest;
  }
}
