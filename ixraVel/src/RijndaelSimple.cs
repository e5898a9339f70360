/*
 * Turns text into Base64 ciphertext and back with Rijndael in CBC mode, and also defines a small
 * Windows Forms window hosting two ActiveX controls. Encrypt and Decrypt share no state. Each one
 * derives the key again with PasswordDeriveBytes, so a round trip works only when both calls get
 * the same passphrase, salt, hash name, iteration count, IV string and key size. Both sides use
 * UTF-8, so non-ASCII text survives the round trip.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;




namespace ixraVel
{
    public class RijndaelSimple
    {
        /// <summary>
        /// Takes keySize in bits, so 256 gives a 32-byte key; RijndaelManaged accepts 128, 192 or
        /// 256. The UTF-8 plaintext is written through a CryptoStream into memory, and the result
        /// is returned as Base64.
        /// </summary>
        public static string Encrypt(string plainText,
                               string passPhrase,
                               string saltValue,
                               string hashAlgorithm,
                               int passwordIterations,
                               string initVector,
                               int keySize)
        {
            byte[] initVectorBytes;
            // The IV is the raw UTF-8 bytes of the string with no hashing, so it must encode to
            // exactly 16 bytes, the 128-bit block size; a 16-character ASCII string fits.
            initVectorBytes = System.Text.Encoding.UTF8.GetBytes(initVector);

            byte[] saltValueBytes;
            saltValueBytes = System.Text.Encoding.UTF8.GetBytes(saltValue);

            byte[] plainTextBytes;
            plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            System.Security.Cryptography.PasswordDeriveBytes password;
            password = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            byte[] keyBytes;
            keyBytes = password.GetBytes(keySize / 8);

            System.Security.Cryptography.RijndaelManaged symmetricKey;
            symmetricKey = new System.Security.Cryptography.RijndaelManaged();
            symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;

            System.Security.Cryptography.ICryptoTransform encryptor;
            encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

            System.IO.MemoryStream memoryStream;
            memoryStream = new System.IO.MemoryStream();

            System.Security.Cryptography.CryptoStream cryptoStream;
            cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);

            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            // Writes the padded last block into the memory stream; without this, ToArray would
            // miss the trailing bytes. With PKCS7 padding, 5 plaintext bytes become 16 and 16
            // become 32.
            cryptoStream.FlushFinalBlock();

            byte[] cipherTextBytes;
            cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();

            string cipherText;
            cipherText = System.Convert.ToBase64String(cipherTextBytes);

            return cipherText;
        }

        /// <summary>
        /// Mirrors Encrypt: it decodes Base64, rebuilds the same key and IV and reads through a
        /// CryptoStream. A wrong parameter usually shows up as a padding CryptographicException,
        /// and bad Base64 as a FormatException.
        /// </summary>
        public static string Decrypt(string cipherText,
            string passPhrase,
            string saltValue,
            string hashAlgorithm,
            int passwordIterations,
            string initVector,
            int keySize)
        {
            byte[] initVectorBytes;
            initVectorBytes = System.Text.Encoding.UTF8.GetBytes(initVector);

            byte[] saltValueBytes;
            saltValueBytes = System.Text.Encoding.UTF8.GetBytes(saltValue);

            byte[] cipherTextBytes;
            cipherTextBytes = System.Convert.FromBase64String(cipherText);

            System.Security.Cryptography.PasswordDeriveBytes password;
            password = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            byte[] keyBytes;
            keyBytes = password.GetBytes(keySize / 8);

            System.Security.Cryptography.RijndaelManaged symmetricKey;
            symmetricKey = new System.Security.Cryptography.RijndaelManaged();
            symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;

            System.Security.Cryptography.ICryptoTransform decryptor;
            decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            System.IO.MemoryStream memoryStream;
            memoryStream = new System.IO.MemoryStream(cipherTextBytes);

            System.Security.Cryptography.CryptoStream cryptoStream;
            cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);

            byte[] plainTextBytes;
            // The ciphertext length is an upper bound, because padding only adds bytes; Read
            // reports the real count.
            plainTextBytes = new byte[cipherTextBytes.Length];

            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            string plainText;
            // Decoding only decryptedByteCount bytes keeps the zeroed tail of the buffer out of
            // the string.
            plainText = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);

            return plainText;
        }
    }


    /// <summary>
    /// Window hosting two AxVDPro controls whose initial state is loaded from the form's embedded
    /// resources.
    /// </summary>
    public class Form2 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private AxVDProLib5.AxVDPro axVDPro1;
        private AxVDProLib5.AxVDPro axVDPro2;

        public Form2()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.axVDPro1 = new AxVDProLib5.AxVDPro();
            this.axVDPro2 = new AxVDProLib5.AxVDPro();
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro2)).BeginInit();
            this.SuspendLayout();
            // 
            // axVDPro1
            // 
            this.axVDPro1.Enabled = true;
            this.axVDPro1.Location = new System.Drawing.Point(40, 51);
            this.axVDPro1.Name = "axVDPro1";
            this.axVDPro1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDPro1.OcxState")));
            this.axVDPro1.Size = new System.Drawing.Size(214, 200);
            this.axVDPro1.TabIndex = 0;
            // 
            // axVDPro2
            // 
            this.axVDPro2.Enabled = true;
            this.axVDPro2.Location = new System.Drawing.Point(69, 16);
            this.axVDPro2.Name = "axVDPro2";
            this.axVDPro2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDPro2.OcxState")));
            this.axVDPro2.Size = new System.Drawing.Size(105, 26);
            this.axVDPro2.TabIndex = 1;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.axVDPro2);
            this.Controls.Add(this.axVDPro1);
            this.Name = "Form2";
            this.Text = "Form2";
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
