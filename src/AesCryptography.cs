/*
 * Encrypts and decrypts byte arrays with Rijndael in CBC mode, using 256-bit blocks and keys, zero
 * padding, and a key and IV taken as the UTF-8 bytes of two constant strings. Encrypt and Decrypt
 * each build an identically configured instance, so only data made by Encrypt with these same
 * constants decrypts correctly.
 */
using UnityEngine;
using System.IO;
using System.Text;  
using System.Security.Cryptography;  

public class AesCryptography  
{  
  /// <summary>
  /// Both strings must encode to exactly 32 bytes to match the 256-bit block and key sizes set
  /// below.
  /// </summary>
  private const string AesInitVector = "REPLACE_WITH_32_CHAR_AES_IV_____";  
  private const string AesKey = "REPLACE_WITH_32_CHAR_AES_KEY____";  
  private const int BlockSize = 256;  
  private const int KeySize = 256;

  public static string SaveExtension = ".bytes";
  
  public byte[] Encrypt(byte[] binData){  
    
    if(binData == null){
      Debug.LogError("to encrypt file is null or empty!");  
      return null;
    }
    
    RijndaelManaged aesAlg = new RijndaelManaged();  
    // Zero padding rounds the output up to a multiple of 32 bytes, e.g. 40 input bytes give 64.
    aesAlg.Padding = PaddingMode.Zeros;  
    aesAlg.Mode = CipherMode.CBC;  
    aesAlg.KeySize = KeySize;  
    aesAlg.BlockSize = BlockSize;

    byte[] key = new byte[0];
    byte[] IV = new byte[0];

    key = Encoding.UTF8.GetBytes(AesKey);  
    IV = Encoding.UTF8.GetBytes(AesInitVector);  
    
    ICryptoTransform inputEncryptor = aesAlg.CreateEncryptor(key, IV);  
    
    MemoryStream encryptTarget = new MemoryStream();  
    CryptoStream encryptWriter = new CryptoStream(encryptTarget, inputEncryptor, CryptoStreamMode.Write);

    encryptWriter.Write(binData, 0, binData.Length);  
    encryptWriter.FlushFinalBlock();

    byte[] encrypted = encryptTarget.ToArray();  
    
    return encrypted;
  }

  public byte[] Decrypt(byte[] binData){  
    
    if(binData == null){  
      Debug.LogError("to decrypt file is null or empty!");  
      return null;
    }
    
    RijndaelManaged aesAlg = new RijndaelManaged();  
    aesAlg.Padding = PaddingMode.Zeros;  
    aesAlg.Mode = CipherMode.CBC;  
    aesAlg.KeySize = KeySize;  
    aesAlg.BlockSize = BlockSize;  
    
    byte[] key = new byte[0];  
    byte[] IV = new byte[0];  
    
    key = Encoding.UTF8.GetBytes(AesKey);  
    IV = Encoding.UTF8.GetBytes(AesInitVector);  

    ICryptoTransform inputDecryptor = aesAlg.CreateDecryptor(key, IV);  

    MemoryStream decryptTarget = new MemoryStream(binData);  
    CryptoStream decryptWriter = new CryptoStream(decryptTarget, inputDecryptor, CryptoStreamMode.Read);
    // The plaintext is read back into the caller's array, and that same array is returned; its
    // length stays the ciphertext length, so padding zeros remain at the end.
    decryptWriter.Read(binData, 0, binData.Length); 

    return binData;  
  }

  


}
