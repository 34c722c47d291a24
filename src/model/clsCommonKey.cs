/*
 * Encrypts and decrypts strings and files with AES-256 in CBC mode and authenticates them with
 * HMAC-SHA256 in encrypt-then-MAC order. Both keys come from one password through GetKeys, which
 * runs PBKDF2 once per password and keeps the result in a static dictionary shared by every
 * instance. Strings become Base64 of IV + ciphertext + MAC, and files are written as identifier +
 * IV + ciphertext + MAC. Decryption checks the MAC before it decrypts anything. Failures return an
 * empty string or false instead of throwing, and file errors are also sent to clsDebugLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AnalysisMD
{
    /// <summary>
    /// 共通鍵暗号 (AES-256-CBC + HMAC-SHA256, 鍵はパスワードから PBKDF2 で作る)
    /// 文字列は Base64 (INIに書ける)、ファイルは先頭に識別子を付けた形式
    /// </summary>
    public class clsCommonKey
    {
        #region "定数"
        /// <summary>
        /// 暗号ファイルの識別子
        /// </summary>
        private static readonly byte[] FILE_MAGIC = Encoding.ASCII.GetBytes("MD8ENC01");

        /// <summary>
        /// 鍵導出のソルト
        /// </summary>
        private static readonly byte[] KEY_SALT = Encoding.ASCII.GetBytes("AnalysisMD.clsCommonKey");

        /// <summary>
        /// PBKDF2 round count; changing it, the salt or the order of the two GetBytes calls in
        /// GetKeys gives different keys, and data written before the change would no longer
        /// decrypt.
        /// </summary>
        private const int KEY_ITERATIONS = 10000;
        private const int IV_LENGTH = 16;
        private const int MAC_LENGTH = 32;
        /// <summary>
        /// Chunk size for the file copy and for the manual HMAC and decryption loops in
        /// DecryptFile; it is a multiple of 16, so every chunk except the last is block-aligned.
        /// </summary>
        private const int BUFFER_SIZE = 81920;
        #endregion

        /// <summary>
        /// パスワードごとの鍵 (導出は重いので使い回す)
        /// </summary>
        private static readonly Dictionary<string, byte[][]> m_keys = new Dictionary<string, byte[][]>();

        #region "文字列"
        /// <summary>
        /// 文字列の暗号化 ("" と null は "")
        /// </summary>
        public string EncryptString(string plain, string password)
        {
            // Null or empty input gives an empty result, and DecryptString maps empty back to
            // empty, so a blank setting round-trips without running the cipher.
            if (string.IsNullOrEmpty(plain))
            {
                return string.Empty;
            }
            byte[][] keys = GetKeys(password);
            byte[] data = Encoding.UTF8.GetBytes(plain);

            using (Aes aes = CreateAes(keys[0]))
            {
                // A fresh random IV on each call makes the same text encrypt to different Base64
                // each time; the IV is stored in front of the ciphertext so DecryptString can read
                // it back.
                aes.GenerateIV();
                byte[] cipher;
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    cipher = enc.TransformFinalBlock(data, 0, data.Length);
                }
                byte[] body = new byte[IV_LENGTH + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, body, 0, IV_LENGTH);
                Buffer.BlockCopy(cipher, 0, body, IV_LENGTH, cipher.Length);

                byte[] mac;
                using (HMACSHA256 hmac = new HMACSHA256(keys[1]))
                {
                    // The MAC covers IV plus ciphertext and uses the second derived key, so a
                    // change to either part, or a different password, fails the check in
                    // DecryptString.
                    mac = hmac.ComputeHash(body);
                }
                byte[] all = new byte[body.Length + MAC_LENGTH];
                Buffer.BlockCopy(body, 0, all, 0, body.Length);
                Buffer.BlockCopy(mac, 0, all, body.Length, MAC_LENGTH);
                // Layout example: 5 bytes of UTF-8 pad to one 16-byte block, giving 16 IV + 16
                // cipher + 32 MAC = 64 bytes, which Base64 turns into 88 characters.
                return Convert.ToBase64String(all);
            }
        }

        /// <summary>
        /// 文字列の復号 ("" と null、復号できない文字列は "")
        /// </summary>
        public string DecryptString(string cipher, string password)
        {
            if (string.IsNullOrEmpty(cipher))
            {
                return string.Empty;
            }
            try
            {
                byte[] all = Convert.FromBase64String(cipher);
                // The shortest valid value is 16 IV + one 16-byte block + 32 MAC = 64 bytes, so
                // anything shorter cannot have come from EncryptString.
                if (all.Length < IV_LENGTH + 16 + MAC_LENGTH)
                {
                    return string.Empty;
                }
                byte[][] keys = GetKeys(password);
                int bodyLength = all.Length - MAC_LENGTH;

                using (HMACSHA256 hmac = new HMACSHA256(keys[1]))
                {
                    // The MAC is recomputed over everything before the last 32 bytes and compared
                    // before decryption, so the padding check below only runs on data that carries
                    // a matching MAC.
                    byte[] mac = hmac.ComputeHash(all, 0, bodyLength);
                    if (!SameBytes(mac, 0, all, bodyLength, MAC_LENGTH))
                    {
                        return string.Empty;
                    }
                }

                using (Aes aes = CreateAes(keys[0]))
                {
                    byte[] iv = new byte[IV_LENGTH];
                    Buffer.BlockCopy(all, 0, iv, 0, IV_LENGTH);
                    aes.IV = iv;
                    using (ICryptoTransform dec = aes.CreateDecryptor())
                    {
                        // Decrypts from offset 16 up to the start of the MAC; PKCS7 padding is
                        // removed here, and bad padding raises CryptographicException, which the
                        // catch below turns into an empty result.
                        byte[] plain = dec.TransformFinalBlock(all, IV_LENGTH, bodyLength - IV_LENGTH);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (FormatException)
            {
                // Input that is not valid Base64 ends up here.
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }
        #endregion

        #region "ファイル"
        /// <summary>
        /// ファイルの暗号化
        /// </summary>
        /// <param name="src">元のファイル</param>
        /// <param name="dst">暗号化したファイル</param>
        /// <param name="password">パスワード</param>
        /// <returns>成功(true)失敗(false)</returns>
        public bool EncryptFile(string src, string dst, string password)
        {
            try
            {
                byte[][] keys = GetKeys(password);
                byte[] iv;

                //識別子 + IV + 暗号文
                using (Aes aes = CreateAes(keys[0]))
                using (FileStream fin = new FileStream(src, FileMode.Open, FileAccess.Read))
                using (FileStream fout = new FileStream(dst, FileMode.Create, FileAccess.Write))
                {
                    // The IV is created and written right after the identifier, before the
                    // CryptoStream starts writing ciphertext behind it.
                    aes.GenerateIV();
                    iv = aes.IV;
                    fout.Write(FILE_MAGIC, 0, FILE_MAGIC.Length);
                    fout.Write(iv, 0, IV_LENGTH);
                    using (CryptoStream cs = new CryptoStream(fout, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        fin.CopyTo(cs, BUFFER_SIZE);
                        // Writes the last PKCS7-padded block while fout is still open, so the
                        // ciphertext is a whole number of 16-byte blocks before the file is
                        // reopened for the MAC pass.
                        cs.FlushFinalBlock();
                    }
                }

                //IV + 暗号文 の HMAC を末尾に付ける
                byte[] mac;
                using (HMACSHA256 hmac = new HMACSHA256(keys[1]))
                using (FileStream fmac = new FileStream(dst, FileMode.Open, FileAccess.Read))
                {
                    // The MAC is computed in a second pass over the finished file, starting after
                    // the identifier, so it covers IV + ciphertext only, the same bytes
                    // DecryptFile hashes.
                    fmac.Position = FILE_MAGIC.Length;
                    mac = hmac.ComputeHash(fmac);
                }
                using (FileStream fout = new FileStream(dst, FileMode.Append, FileAccess.Write))
                {
                    // Appending the 32 MAC bytes completes the identifier + IV + ciphertext + MAC
                    // layout; if an earlier step throws, dst can be left partly written and false
                    // is returned.
                    fout.Write(mac, 0, MAC_LENGTH);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing source or a destination that cannot be written,
                // is logged under this title and reported as false.
                new clsDebugLog().DebugLog("EncryptFile", ex);
                return false;
            }
        }

        /// <summary>
        /// ファイルの復号 (暗号ファイルでない・パスワードが違うときは false)
        /// </summary>
        /// <param name="src">暗号化したファイル</param>
        /// <param name="dst">復号したファイル</param>
        /// <param name="password">パスワード</param>
        /// <returns>成功(true)失敗(false)</returns>
        public bool DecryptFile(string src, string dst, string password)
        {
            try
            {
                byte[][] keys = GetKeys(password);
                using (FileStream fin = new FileStream(src, FileMode.Open, FileAccess.Read))
                {
                    // Example: an 8-byte identifier, 16-byte IV and 32-byte MAC mean a 104-byte
                    // file has bodyEnd 72 and a 48-byte ciphertext, three whole blocks; a 100-byte
                    // file fails because 44 is not a multiple of 16.
                    long bodyEnd = fin.Length - MAC_LENGTH;
                    long head = FILE_MAGIC.Length + IV_LENGTH;
                    if (bodyEnd < head + 16 || (bodyEnd - head) % 16 != 0)
                    {
                        return false;
                    }
                    byte[] magic = new byte[FILE_MAGIC.Length];
                    ReadFully(fin, magic, magic.Length);
                    // Files without the identifier are rejected before any MAC work, so a plain
                    // file gives false without a log entry.
                    if (!SameBytes(magic, 0, FILE_MAGIC, 0, FILE_MAGIC.Length))
                    {
                        return false;
                    }

                    //改ざん・パスワード違いの確認 (IV + 暗号文の HMAC)
                    byte[] buf = new byte[BUFFER_SIZE];
                    using (HMACSHA256 hmac = new HMACSHA256(keys[1]))
                    {
                        // Hashes IV + ciphertext in chunks from just after the identifier up to
                        // bodyEnd, which leaves the stream positioned at the stored MAC.
                        long remain = bodyEnd - FILE_MAGIC.Length;
                        while (remain > 0)
                        {
                            int n = fin.Read(buf, 0, (int)Math.Min(buf.Length, remain));
                            if (n <= 0) { return false; }
                            hmac.TransformBlock(buf, 0, n, null, 0);
                            remain -= n;
                        }
                        hmac.TransformFinalBlock(new byte[0], 0, 0);
                        byte[] mac = new byte[MAC_LENGTH];
                        ReadFully(fin, mac, MAC_LENGTH);
                        // dst is only created after the MAC matches, so a wrong password or a
                        // changed file returns false without touching the output.
                        if (!SameBytes(hmac.Hash, 0, mac, 0, MAC_LENGTH))
                        {
                            return false;
                        }
                    }

                    //復号
                    fin.Position = FILE_MAGIC.Length;
                    // After seeking back past the identifier, the IV is read again to start the
                    // decryption pass.
                    byte[] iv = new byte[IV_LENGTH];
                    ReadFully(fin, iv, IV_LENGTH);
                    using (Aes aes = CreateAes(keys[0]))
                    {
                        aes.IV = iv;
                        using (ICryptoTransform dec = aes.CreateDecryptor())
                        using (FileStream fout = new FileStream(dst, FileMode.Create, FileAccess.Write))
                        {
                            long remain = bodyEnd - head;
                            // Leaves room beyond one input chunk, because the decryptor can hold
                            // back a block from one call and release it with the next.
                            byte[] outbuf = new byte[BUFFER_SIZE + 32];
                            while (remain > 0)
                            {
                                int want = (int)Math.Min(buf.Length, remain);
                                ReadFully(fin, buf, want);
                                remain -= want;
                                // Every chunk except the last goes through TransformBlock; the
                                // last one goes through TransformFinalBlock, which also removes
                                // the PKCS7 padding.
                                if (remain > 0)
                                {
                                    int m = dec.TransformBlock(buf, 0, want, outbuf, 0);
                                    fout.Write(outbuf, 0, m);
                                }
                                else
                                {
                                    byte[] last = dec.TransformFinalBlock(buf, 0, want);
                                    fout.Write(last, 0, last.Length);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Read, write or padding errors are logged here; by then dst may already hold
                // output from earlier chunks.
                new clsDebugLog().DebugLog("DecryptFile", ex);
                return false;
            }
        }
        #endregion

        #region "内部処理"
        /// <summary>
        /// パスワードから暗号鍵と認証鍵を作る
        /// </summary>
        private static byte[][] GetKeys(string password)
        {
            // A null password is treated as empty, so both share one cache entry and one key pair.
            string pass = password ?? string.Empty;
            // The lock makes the look-up, derive and store steps one unit for threads sharing the
            // static cache.
            lock (m_keys)
            {
                byte[][] keys;
                if (!m_keys.TryGetValue(pass, out keys))
                {
                    using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(pass), KEY_SALT, KEY_ITERATIONS))
                    {
                        // The first 32 bytes become the AES key (keys[0]) and the next 32 the HMAC
                        // key (keys[1]), taken in that order from one PBKDF2 output.
                        keys = new byte[][] { kdf.GetBytes(32), kdf.GetBytes(32) };
                    }
                    m_keys[pass] = keys;
                }
                return keys;
            }
        }

        /// <summary>
        /// Only sets CBC, PKCS7 and the 32-byte key, which means AES-256; each caller sets or
        /// generates the IV itself.
        /// </summary>
        private static Aes CreateAes(byte[] key)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            return aes;
        }

        /// <summary>
        /// ORs the XOR of every byte pair into diff and checks the result only at the end, so the
        /// loop always visits all length positions no matter where the first difference is.
        /// </summary>
        private static bool SameBytes(byte[] a, int aoff, byte[] b, int boff, int length)
        {
            int diff = 0;
            for (int i = 0; i < length; i++)
            {
                diff |= a[aoff + i] ^ b[boff + i];
            }
            return diff == 0;
        }

        /// <summary>
        /// Loops because Stream.Read can return fewer bytes than asked for; hitting the end early
        /// throws EndOfStreamException, which the callers' catch blocks turn into false.
        /// </summary>
        private static void ReadFully(Stream s, byte[] buf, int length)
        {
            int pos = 0;
            while (pos < length)
            {
                int n = s.Read(buf, pos, length - pos);
                if (n <= 0) { throw new EndOfStreamException(); }
                pos += n;
            }
        }
        #endregion
    }
}
