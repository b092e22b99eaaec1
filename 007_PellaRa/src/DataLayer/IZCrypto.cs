/*
 * Encrypts and decrypts byte arrays with TripleDES. Both methods derive the same 192-bit key from
 * the static passphrase and salt and use the same IV, so DecryptTripleDES undoes EncryptTripleDES.
 * Any failure is dumped and the method returns null.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using IZLocalization;

namespace PellaRa.DataLayer
{
  /// <summary>
  /// Summary description for IZCrypto.
  /// </summary>
  public class IZCrypto
  {
    /// <summary>
    /// Passphrase fed to Rfc2898DeriveBytes; changing it makes previously encrypted data
    /// undecryptable.
    /// </summary>
    private static string KEY = "PLACEHOLDER_ENCRYPTION_KEY";
    /// <summary>
    /// Passed to both CreateEncryptor and CreateDecryptor; the two calls must get the same IV for a
    /// round trip to work.
    /// </summary>
    private static byte[] IV = new byte[24];
    private static byte[] SALT_BYTES = new byte[11];

    public static byte[] EncryptTripleDES(byte[] _ab)
    {
      byte[] abResult = null;
      SymmetricAlgorithm algo = null;
      ICryptoTransform encryptor = null;

      try
      {
        algo = new TripleDESCryptoServiceProvider();
        algo.KeySize = 192;

        // PBKDF2 with the same passphrase, salt and five iterations yields the same 24 bytes (192
        // / 8) on every call.
        Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes (KEY, SALT_BYTES, 5);
        byte[] key = derivedBytes.GetBytes (algo.KeySize / 8);

        encryptor = algo.CreateEncryptor (key, IZCrypto.IV);
        // The whole input is processed in one call, including final-block padding with the
        // algorithm's default mode and padding.
        abResult = encryptor.TransformFinalBlock (_ab, 0, _ab.Length);
      }
      catch (Exception ex)
      {
        // The caller gets null instead of an exception and must check for it.
        IZDumpManager.DumpException (ex);
      }
      finally
      {
        // Runs on success and on failure, clearing key material and releasing the transform.
        if (algo != null)
          algo.Clear();
        if (encryptor != null)
          encryptor.Dispose();
      }
      return abResult;
    }

    public static byte[] DecryptTripleDES(byte[] _ab)
    {
      byte[] abResult = null;
      SymmetricAlgorithm algo = null;
      ICryptoTransform decryptor = null;

      try
      {
        algo = new TripleDESCryptoServiceProvider();
        algo.KeySize = 192;

        Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes (KEY, SALT_BYTES, 5);
        byte[] key = derivedBytes.GetBytes (algo.KeySize / 8);

        decryptor = algo.CreateDecryptor (key, IZCrypto.IV);
        abResult = decryptor.TransformFinalBlock (_ab, 0, _ab.Length);
      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException (ex);
      }
      finally
      {
        if (algo != null)
          algo.Clear();
        if (decryptor != null)
          decryptor.Dispose();
      }
      return abResult;
    }
  }
}
