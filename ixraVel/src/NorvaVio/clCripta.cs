/*
 * Reads and writes text files encrypted with Rijndael, using a key and IV taken from two string
 * fields, and checks a decrypted license text against today's date, the requested software name,
 * this machine's fingerprint and a built-in list of revoked fingerprints. leggi_licenza is the
 * main path. It picks the license file and collects processor and board identifiers through WMI.
 * It then decrypts the file's first line with DecryptTextFromFile and reads tags and
 * marker-delimited fields from that line into a 15-slot int array. The file helpers encrypt or
 * decrypt a whole file into a destination that defaults to a name inside a "temp" folder under the
 * start path, and DecryptFile_Main falls back to piece-by-piece decryption when whole-file
 * decryption fails. Many errors are caught and shown in message boxes, so callers get null, false,
 * empty strings or partly filled arrays instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using ixraVel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NorvaVio
{
    /// <summary>
    /// Every encrypt and decrypt method reads keystr and IVstr from the instance when it is called.
    /// Two instances with different key strings cannot read each other's files, and changing either
    /// field on an instance changes what that instance can decrypt afterwards.
    /// </summary>
    class clCripta
    {
        public List<string> List_licenze_disattivate_AAA = new List<string>();

        /// <summary>
        /// Built once, when the instance is created, from the folder of the running executable; the
        /// path uses a forward slash, which Windows file APIs accept.
        /// </summary>
        public string filename = Application.StartupPath + "/test.lic";
        /// <summary>
        /// The UTF-8 bytes of this string become the Rijndael key, so their count must be 16, 24 or
        /// 32 or creating the encryptor or decryptor throws. These 32 ASCII characters give 32
        /// bytes, which selects a 256-bit key.
        /// </summary>
        public string keystr = "KEY_PLACEHOLDER_0123456789ABCDEF";
        /// <summary>
        /// The UTF-8 bytes of this string are the IV. Their count has to equal the 16-byte block of
        /// the default Rijndael instance, and a non-ASCII character would add bytes and break that
        /// size.
        /// </summary>
        public string IVstr = "IV_PLACEHOLDER16"; // 16        


        /// <summary>
        /// Returns the first line of the decrypted file, or null after a message box when reading,
        /// decryption or access fails. Exceptions of other types raised while opening the file,
        /// such as a missing directory or a file locked by another process, are not caught here and
        /// reach the caller. leggi_licenza calls this inside its own try block.
        /// </summary>
        public string DecryptTextFromFile(string FileName)
        {
            // The key and IV bytes are rebuilt from the string fields on each call, so the method
            // always uses the current field values.
            UTF8Encoding encoding = new UTF8Encoding();

            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            try
            {
                // OpenOrCreate means a path that does not exist yields a new empty file instead of
                // a FileNotFoundException. The caller then gets whatever reading an empty stream
                // produces, not an error message about a missing file.
                FileStream fileStream = File.Open(FileName, FileMode.OpenOrCreate);
                Rijndael rijndael = Rijndael.Create();
                // Zero padding skips the padding check on decrypt, so the last block's bytes stay
                // in the plaintext. Files from EncryptTextToFile use the default PKCS7 padding,
                // and their pad bytes come after the newline written by WriteLine. ReadLine stops
                // at that newline, so those bytes never reach the returned string.
                rijndael.Padding = PaddingMode.Zeros;

                // In Read mode the decryptor runs as the StreamReader pulls bytes, so nothing is
                // decrypted until ReadLine is called.
                CryptoStream cryptoStream = new CryptoStream(fileStream, rijndael.CreateDecryptor(key, IV), CryptoStreamMode.Read);

                StreamReader sr = new StreamReader(cryptoStream);
                string val = null;
                try
                {
                    // Only one line is read. The whole license has to be on its first line, which
                    // matches the single WriteLine in EncryptTextToFile. Any later lines are
                    // ignored.
                    val = sr.ReadLine();
                }
                catch (Exception e1)
                {
                    // A failure during the read itself returns null from inside the try. The
                    // finally block below still closes all three streams before the method leaves.
                    MessageBox.Show("Errore nella lettura della licenza (1) \n " + e1.Message); return null;
                }
                finally
                {
                    // The reader is closed first, and that also closes the crypto stream and the
                    // file under it. The two Close calls after it act on streams that are already
                    // closed, which the stream classes allow.
                    sr.Close();
                    cryptoStream.Close();
                    fileStream.Close();
                }
                // An empty file gives null here, because ReadLine returns null at end of stream.
                return val;
            }
            catch (CryptographicException e)
            {
                MessageBox.Show("Impossibile eseguire la lettura della licenza.\n Contattare la meltania engineering per assistenza tecnica. \n" + e.Message); return null;
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Errore nella lettura della licenza. (3) \n" + e.Message); return null;
            }
        }

        /// <summary>
        /// Decrypts nothing: it reads file_orig as text, encrypts it with default CBC mode and
        /// PKCS7 padding, and writes the result to file_dest, or to tmpsa.dat in the temp folder
        /// when file_dest is "". It returns true only when the write and every close finished. It
        /// returns false when neither temp folder exists, when the source is missing, or when any
        /// exception occurs during the write.
        /// </summary>
        public bool EncryptFile(string file_orig, string file_dest, string tempdir)
        {
            UTF8Encoding encoding = new UTF8Encoding();

            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            bool flag = false;
            // A tempdir that does not exist is replaced by the "temp" folder under the start path.
            // If that folder is also missing the method returns false, even when an explicit
            // file_dest would not need it.
            if (!Directory.Exists(tempdir)) tempdir = Path.Combine(Application.StartupPath, "temp");
            if (!Directory.Exists(tempdir)) return false;
            if (!File.Exists(file_orig)) return false;

            string filedest = file_dest;
            if (file_dest == "") filedest = Path.Combine(tempdir, "tmpsa.dat");
            // The old destination is deleted before it is opened with OpenOrCreate. Without this,
            // a longer existing file would keep its bytes past the end of the new ciphertext, and
            // the result could not be decrypted.
            if (File.Exists(filedest)) File.Delete(filedest);

            try
            {
                // This reader is opened and disposed at once as a probe. If the source cannot be
                // read for lack of rights, the UnauthorizedAccessException is reported below and
                // false is returned before the destination file is created.
                using (StreamReader srtest = new StreamReader(file_orig)) { }
                FileStream fileStream = File.Open(filedest, FileMode.OpenOrCreate);
                Rijndael rijndael = Rijndael.Create();
                // The Rijndael defaults are CBC mode with PKCS7 padding. This is not the zero
                // padding that DecryptTextFromFile sets, and the decrypt methods in this class
                // that leave the default are the ones that match this output exactly.
                CryptoStream cryptoStream = new CryptoStream(fileStream, rijndael.CreateEncryptor(key, IV), CryptoStreamMode.Write);
                StreamWriter sw = new StreamWriter(cryptoStream);
                try
                {
                    // Disposing this writer flushes it, and closing the crypto stream writes the
                    // final padded block, so the ciphertext is complete once the using block ends.
                    using (sw = new StreamWriter(cryptoStream))
                    {
                        using (StreamReader sr = new StreamReader(file_orig))
                        {
                            // The source is decoded by StreamReader's default detection and
                            // written by StreamWriter's default UTF-8 without a byte order mark.
                            // The encrypted bytes are therefore the re-encoded text, not a copy of
                            // the original bytes; for example, a leading BOM is not kept.
                            sw.Write(sr.ReadToEnd());
                        }
                    }
                    sw.Close();
                    cryptoStream.Close();
                    fileStream.Close();
                    // Set only after all three streams have closed without throwing, so a failure
                    // while the last block is flushed leaves the result false.
                    flag = true;
                }
                catch (Exception)
                {

                }
                finally
                {
                    // Runs on both success and failure. Closing a stream that is already closed
                    // does nothing, so repeating the closes here is harmless.
                    sw.Close();
                    cryptoStream.Close();
                    fileStream.Close();
                }
            }
            catch (CryptographicException e)
            {
                // Only these two exception types reach the user. Other failures inside the inner
                // block are swallowed there, and the method reports them only through its false
                // result.
                MessageBox.Show(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
            return flag;
        }

        /// <summary>
        /// Decrypts file_orig into file_dest, or into tmpsa.dec in the temp folder when file_dest
        /// is "". It uses the same folder and source checks as EncryptFile and the default PKCS7
        /// padding. Every exception raised while decrypting or writing is swallowed by the inner
        /// catch, so the caller sees only false.
        /// </summary>
        public bool DecryptFile_old(string file_orig, string file_dest, string tempdir)
        {
            UTF8Encoding encoding = new UTF8Encoding();

            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            bool flag = false;
            if (!Directory.Exists(tempdir)) tempdir = Path.Combine(Application.StartupPath, "temp");
            if (!Directory.Exists(tempdir)) return false;
            if (!File.Exists(file_orig)) return false;

            string filedest = file_dest;
            if (file_dest == "") filedest = Path.Combine(tempdir, "tmpsa.dec");
            if (File.Exists(filedest)) File.Delete(filedest);

            try
            {
                // This probe opens and closes the source once, so a source that cannot be read for
                // lack of rights is reported by the outer catch before either decryption stream is
                // built.
                using (StreamReader srtest = new StreamReader(file_orig)) 
                {
                    srtest.Dispose(); 
                }
                // Open rather than OpenOrCreate: the existence check above has already rejected a
                // missing source, so this never creates an empty input.
                FileStream fileStream = File.Open(file_orig, FileMode.Open);
                Rijndael rijndael = Rijndael.Create();
                CryptoStream cryptoStream = new CryptoStream(fileStream, rijndael.CreateDecryptor(key, IV), CryptoStreamMode.Read);

                StreamWriter sw = null;
                FileStream fileStreamdest = null;
                try
                {
                    // The destination was deleted above, so OpenOrCreate here always starts a new
                    // file from zero bytes.
                    fileStreamdest = new FileStream(filedest, FileMode.OpenOrCreate);
                    using (sw = new StreamWriter(fileStreamdest))
                    {
                        // ReadToEnd decrypts to the end and removes the PKCS7 padding from the
                        // last block. A wrong key or a damaged file throws here, and the empty
                        // catch turns that into a false result.
                        using (StreamReader sr = new StreamReader(cryptoStream))
                        {
                            sw.Write(sr.ReadToEnd());
                        }
                    }
                    flag = true;
                }
                catch (Exception) { }
                finally
                {
                    // The writer is disposed first so its buffer reaches fileStreamdest while that
                    // stream is still open. The null checks cover failures that happen before the
                    // writer or the destination stream exist.
                    if (sw != null) sw.Dispose();
                    cryptoStream.Dispose();
                    if (fileStreamdest != null) fileStreamdest.Dispose();
                    fileStream.Dispose();
                }
            }
            catch (CryptographicException e)
            {
                MessageBox.Show(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
            return flag;
        }

        /// <summary>
        /// Whole-file decryption is tried first. Only when it returns false are the pieces
        /// decrypted, and those pieces are written to file_dest with 1, 2, 3 and so on appended. On
        /// the fallback path, file_dest itself is therefore not the output file.
        /// </summary>
        public bool DecryptFile_Main(string file_orig, string file_dest, string tempdir)
        {
            bool fl = DecryptFile(file_orig, file_dest, tempdir);

            if (fl) return true;
            return DecryptFile_decomp(file_orig, file_dest, tempdir);
        } 

        /// <summary>
        /// Same job as DecryptFile_old, with these differences. The tempdir argument is replaced by
        /// the "temp" folder under the start path. A failed decryption shows a "DCP-64" message and
        /// returns false, and other failures inside the write show "DCP-65". At the end, both paths
        /// are opened and closed again, and if either cannot be opened that exception leaves the
        /// method instead of a return value.
        /// </summary>
        public bool DecryptFile(string file_orig, string file_dest, string tempdir)
        {
            UTF8Encoding encoding = new UTF8Encoding();

            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            bool flag = false;

            // The caller's tempdir is overwritten before it is checked, so only StartupPath\temp
            // decides whether the method continues and where the default tmpsa.dat goes.
            tempdir = System.IO.Path.Combine(Application.StartupPath, "temp");
            if (!Directory.Exists(tempdir)) tempdir = Path.Combine(Application.StartupPath, "temp");
            if (!Directory.Exists(tempdir)) return false;
            if (!File.Exists(file_orig)) return false;

            string filedest = file_dest;
            if (file_dest == "") filedest = Path.Combine(tempdir, "tmpsa.dat");
            if (File.Exists(filedest)) File.Delete(filedest);
            // file_dest now holds the resolved name, so the default temp path is used both for the
            // output stream and for the reopen check at the end.
            file_dest = filedest;

            try
            {
                using (StreamReader srtest = new StreamReader(file_orig)) { }
                FileStream fileStream = File.Open(file_orig, FileMode.Open);
                Rijndael rijndael = Rijndael.Create();
                CryptoStream cryptoStream = new CryptoStream(fileStream, rijndael.CreateDecryptor(key, IV), CryptoStreamMode.Read);
                StreamWriter sw = null;
                StreamReader sr = null;
                FileStream fileStreamdest = null;
                // Starts true and is cleared only after the decrypted text is written. The code
                // after the inner using reads it to tell whether decryption failed.
                bool doneflag = true;
                try
                {
                    fileStreamdest = new FileStream(file_dest, FileMode.OpenOrCreate);
                    using (sw = new StreamWriter(fileStreamdest))
                    {
                        using (sr = new StreamReader(cryptoStream))
                        {
                            try 
                            {
                                // A wrong key or bad padding throws here. The local catch shows
                                // the DCP-64 message, so that CryptographicException never reaches
                                // the outer handler, and doneflag stays true.
                                sw.Write(sr.ReadToEnd());
                                doneflag = false;
                            }
                            catch (Exception eee) { MessageBox.Show("Errore DCP-64 : \n" + eee.Message); }
                        }

                        // The explicit closes release both files before the early return below.
                        // The using disposal and the finally block then close them again, which
                        // has no effect on streams already closed.
                        sw.Close();
                        cryptoStream.Close();
                        fileStreamdest.Close();
                        fileStream.Close();
                        sr.Close();
                        // After a failed decryption the destination file exists but may be empty
                        // or partial, and the method returns false without reaching the success
                        // flag.
                        if (doneflag) return false;
                    }
                    // Reached only when the text was written and every explicit close succeeded.
                    flag = true;
                }
                catch (Exception e222) { MessageBox.Show("Errore DCP-65 : \n" + e222.Message); }
                finally
                {
                    if (sw != null) sw.Close();
                    cryptoStream.Close();
                    if (fileStreamdest != null) fileStreamdest.Close();
                    fileStream.Close();
                }
            }
            catch (CryptographicException e)
            {
                MessageBox.Show(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }

            // Opening both files once more after the streams are closed checks that they can be
            // read again. A missing or locked file throws here, and that exception is not caught
            // in this method.
            using (StreamReader srchk = new StreamReader(file_dest)) { srchk.Close(); srchk.Dispose(); }
            using (StreamReader srchk = new StreamReader(file_orig)) { srchk.Close(); srchk.Dispose(); }
            return flag;
        }

        /// <summary>
        /// Splits file_orig into pieces with clFunctionsGen.SplitFile, passing 10, and decrypts
        /// each piece with DecryptFile. It returns false only when the split returns null;
        /// otherwise it returns true whatever each piece's decryption returned. Example: file_dest
        /// "out.txt" and three pieces give "out.txt1", "out.txt2" and "out.txt3".
        /// </summary>
        public  bool DecryptFile_decomp(string file_orig, string file_dest, string tempdir)
        {
            bool flag = true;
            List<string> lstFile = clFunctionsGen.SplitFile(file_orig, 10);
            if (lstFile == null) return false;
            string dr = Path.GetDirectoryName(file_orig);
            List<string> files_O = new List<string>();
            int count = 1;
            // The post-increment makes the first name end in 1. There is one output name per
            // piece, in the same order as lstFile, so index ind pairs each piece with its output.
            foreach (string fl in lstFile) files_O.Add(file_dest + count++.ToString());
            // DecryptFile ignores its tempdir argument, so passing tempdir here has no effect on
            // where defaults go. An exception from its final reopen check leaves this loop and
            // this method.
            for (int ind = 0; ind < lstFile.Count; ind++) DecryptFile(lstFile[ind], files_O[ind], tempdir);

            return flag;
        }

        /// <summary>
        /// Character substitution. Each character of data is looked up in s0 and replaced by the
        /// character at the same index in s2, and a character missing from s0 is dropped. Both
        /// strings have 63 characters. Example: 'q' is index 0 and becomes '-', 'w' is index 1 and
        /// becomes '1', 'a' is index 10 and becomes 'm'; so "qw a" gives "-1m", because the space
        /// is dropped. A null input gives "".
        /// </summary>
        public string Changed_string(string data, int traslate)
        {
            if (data == null) return "";

            string crypString = data;
            try
            {
                string s0 = "qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM123456789-_";
                string s2 = "-123456789mnbvcxzlkjhgfdsapoiuytrewqMNBVCXZLKJHGFDSAPOIUYTREWQ_";
               
                int si = s0.Length;
                if (s0.Length != si) return data;

                char[] chara = s0.ToCharArray();
                char[] chara2 = s2.ToCharArray();
                char[] chara_dat = data.ToCharArray();

                // Clamps traslate to the range 0 to 63, but a value above 63 becomes 0, not 63;
                // for example -5 gives 0 and 70 gives 0.
                if (traslate < 0) traslate = 0;
                if (traslate > s0.Length) traslate = 0;

                crypString = "";

                int len = data.Length;
                for (int n = 0; n < len; n++)
                {
                    char ch = chara_dat[n];
                    for (int i = 0; i < si; i++)
                    {
                        // The break stops at the first match in s0, so each input character adds
                        // at most one output character and the result is never longer than data.
                        if (chara[i] == ch) { crypString += chara2[i].ToString(); break; }
                    }
                }
                return crypString;
            }
            catch (Exception) { }
            // Reached only when the try block throws; the input is then returned unchanged.
            return data;
        }

        /// <summary>
        /// Builds a Rijndael transform from keystr and IVstr and reads text through a CryptoStream
        /// in Read mode over a new memory stream. Data is the fallback result: it is returned when
        /// the text read is shorter than Data.Length - 1, when the text read is empty, or when
        /// anything throws, because every exception is swallowed.
        /// </summary>
        public string EncryptText(string Data)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            string retval = "";

            try
            {

                try
                {
                    Rijndael rijndael = Rijndael.Create();
                    rijndael.Key = key;
                    rijndael.IV = IV;
                    ICryptoTransform icryptoTransform = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
                    retval = "";
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // In Read mode the transform is applied to the bytes pulled from
                        // memoryStream as streamReader reads them.
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, icryptoTransform, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                retval = streamReader.ReadToEnd();
                            }
                        }
                    }
                    // Example: with a 10-character Data, a result of 8 characters gives back Data
                    // because 8 is below 9, and a result of 9 characters is kept. A null Data
                    // throws here, and that exception is swallowed.
                    if (retval.Length < Data.Length - 1) return Data;
                }
                catch (Exception) 
                {
                    
                }
            }
            
            catch (CryptographicException e)
            {
            }
            catch (UnauthorizedAccessException e)
            {
            }
            finally
            {
                // Because this runs in finally, an empty result becomes Data on every path,
                // including after a swallowed exception. A null Data therefore comes back as null.
                if (retval == "") retval = Data;
            }

            return retval;
        }

        /// <summary>
        /// Writes Data followed by a newline, encrypted with CBC mode and PKCS7 padding, to
        /// FileName. DecryptTextFromFile reads it back as its first line. Every exception is
        /// swallowed, so the caller cannot tell whether the file was written.
        /// </summary>
        public void EncryptTextToFile(string Data, string FileName)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] key = encoding.GetBytes(keystr);
            byte[] IV = encoding.GetBytes(IVstr);
            try
            {
                FileStream fileStream = File.Open(FileName, FileMode.OpenOrCreate);

                Rijndael rijndael = Rijndael.Create();

                CryptoStream cryptoStream = new CryptoStream(fileStream, rijndael.CreateEncryptor(key, IV), CryptoStreamMode.Write);

                StreamWriter sw = new StreamWriter(cryptoStream);
                try
                {
                    // WriteLine adds the line break that lets ReadLine in DecryptTextFromFile stop
                    // before the padding bytes.
                    sw.WriteLine(Data);
                }
                catch (Exception) { }
                finally
                {
                    // Closing the writer flushes its buffer into the crypto stream, and closing
                    // the crypto stream writes the final padded block. If the streams were not
                    // closed, the last block would never reach the file.
                    sw.Close();
                    cryptoStream.Close();
                    fileStream.Close();
                }

            }
            catch (CryptographicException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Maps the CurrentBuild registry value to a Windows name. It returns null when the value
        /// cannot be read, "OV-" plus the number for builds not in the table, and "NA" when the
        /// value is not numeric. Examples: 7601 gives "Windows 7", 19045 gives "Windows 10", 22631
        /// gives "Windows 11", 7600 gives "OV-7600", and 20000, which lies between the two ranges,
        /// gives "OV-20000".
        /// </summary>
        public string GetWindowsVersion()
        {
            try
            {
                string registryPath = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion";

                string buildNumber = null;
                // Leggi il numero di build di Windows dal registro di sistema
                try
                {
                    // With a default of null, a missing value makes Registry.GetValue return null,
                    // and ToString then throws. This inner catch turns that into a null result,
                    // not "NA".
                    buildNumber = Registry.GetValue(registryPath, "CurrentBuild", null).ToString();
                }
                catch
                {
                    return null;
                }
                // Converte il numero di build di Windows in un prodotto Microsoft
                int i1 = int.Parse(buildNumber);

                if (i1 == 7601) return "Windows 7";
                if (i1 == 9200) return "Windows 8";
                if (i1 == 9600) return "Windows 8.1";
                // Both ends of the range count, so 10240 and 19045 both give "Windows 10".
                if (i1 >= 10240 && i1 <= 19045) return "Windows 10";
                if (i1 >= 22000) return "Windows 11";
                return "OV-" + i1.ToString();
            }
            catch (Exception) { }
            return "NA";
        }

        /// <summary>
        /// Returns the ProcessorID of the first Win32_Processor instance, or "" when WMI fails or
        /// the property is null, because calling ToString on a null Value throws. The baseboard
        /// query runs after the processor ID is read, so a failure there still returns the
        /// processor ID already stored in computerid.
        /// </summary>
        public string func_get_CPU_number()
        {
            string computerid = string.Empty;

            try
            {
                ManagementClass managementClass = new ManagementClass("win32_processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    if (computerid == "")
                    {
                        computerid = managementObject.Properties["ProcessorID"].Value.ToString();
                        // The loop stops after the first processor, so on a machine with several
                        // CPU sockets only the first one enumerated counts.
                        break;
                    }
                }
                ManagementObjectSearcher searcher = new
                ManagementObjectSearcher("Select * From Win32_BaseBoard");
                
                foreach (ManagementObject share in searcher.Get())
                {
                    string insideComputerid = share["SerialNumber"].ToString();
                }
            }
            catch
            {
            }

            return computerid;
        }

        /// <summary>
        /// Returns the SerialNumber of the Win32_BaseBoard instances; each one overwrites the last,
        /// so the last one enumerated wins. A failure keeps whatever was read before it, or "" when
        /// nothing was read.
        /// </summary>
        public string func_get_SerialNumber()
        {
            string computerid = "";

            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_BaseBoard");

                foreach (ManagementObject share in searcher.Get())
                {
                    computerid = share["SerialNumber"].ToString();
                }
            }
            catch
            {
            }
            return computerid;
        }

        /// <summary>
        /// CharIni is the offset of the 8-character expiry date in the decrypted license text, and
        /// the processor ID slice starts right after it at CharIni + 8. With the value 200, the
        /// date is read only when the text is longer than 208 characters.
        /// </summary>
        public int CharIni = 200;
        /// <summary>
        /// CharFin appears only in the length guard of the processor and serial read: with CharIni
        /// at 200, that read happens only when the text is longer than 308 characters.
        /// </summary>
        public int CharFin = 100;

        // i[0]: o=attivazione licenza riuscita ; lt0 = errori licenza
        // i[1]: data limite licenza
        // i[2]: 1 = licenza NLTS
        // i[3]: 1 = licenza sUS
        // i[4]: 1 = licenza sPF
        // i[5]: 1 = licenza sBH
        // i[6]: num license B
        // i[7]: num license P
        // i[8]: 1 = licenza sXL
        // i[9]: 1 = licenza checklist
        // i[10]: 1 = licenza sCP
        // i[11]: 1 = licenza MAC
        // i[12]: 1 = licenza ID (id check)
        // i[13]: 1 = licenza SU3D (upgrade su3d)
        // i[14]: 1 = licenza TA (upgrade tie anchors)
        public int [] leggi_licenza(string filelic,string soft)
        {
            // iout carries the result code stored in slot 0: it stays 0 by default, is -1 for an
            // expired license and -2 when the license does not match this machine, and becomes 1,
            // then an edition code, for a valid license. Early returns hand back the array as
            // filled so far, so slots set before a failing check keep their values.
            int iout = 0;

            int [] intOut = new int[15];

            // Updated as the method runs, so the final catch can report the last step reached as
            // "AF" plus this label. Some labels are used twice (13 to 18 and 29), so one reported
            // code can point to either of two places.
            string step = "0";

            try
            {
                // A path that does not exist, or an empty path, is replaced by the default license
                // file in the start folder; for example, soft "legno" gives licenzakip_legno.lic.
                // If that file is missing too, the whole check is skipped and every slot stays 0.
                if (!File.Exists(filelic) || filelic == "") filelic = Path.Combine(Application.StartupPath, "licenzakip_" + soft + ".lic");

                step = "1";
                string  cpuid = "";
                // Both WMI helpers already return "" on failure; these extra try blocks make sure
                // a hardware lookup never stops the check. An empty ID then simply fails the
                // hardware comparisons further down.
                try { cpuid = func_get_CPU_number(); } catch (Exception) { }
                step = "2";
                string serialid = "";
                try { serialid = func_get_SerialNumber(); } catch (Exception) { }
                step = "3";

                if (File.Exists(filelic))
                {
                    string val = "";
                    try
                    {
                        // DecryptTextFromFile shows its own messages and returns null on failure.
                        // A null val then throws at the Substring below, and the final catch
                        // reports it as AF4.
                        val = DecryptTextFromFile(filelic);
                    }
                    catch (Exception ex) { MessageBox.Show("Impossibile leggere i dati della licenza \n Err 01254c \n" + ex.Message); }

                    step = "4";
                    string filtext = "";
                    int iPF = 0;
                    int iBH = 0;
                    int iLH = 0;
                    int iLHs = 0;
                    int iLHST = 0;
                    int iLHsES = 0;                    
                    int iXL = 0;
                    int iMAC = 0;

                    // Only the first 50 characters are searched for product and feature tags. A
                    // decrypted text shorter than 50 characters throws here and is reported as
                    // AF4, with every slot still 0.
                    string testString = val.Substring(0, 50);
                    step = "5";
                    // The tags are tested in order, and each match overwrites the one before, so
                    // the last matching line decides. Example: a header containing
                    // "meccanismiAGGR" also contains "meccanismi", so filtext becomes "meccanismi"
                    // first and then "meccanismiAGGR".
                    if (testString.Contains("meccanismi")) filtext = "meccanismi";
                    if (testString.Contains("relazioni")) filtext = "relazioni";
                    if (testString.Contains("legno")) filtext = "legno";
                    if (testString.Contains("legnosPF")) filtext = "legnosPF";
                    if (testString.Contains("legnosPFsLH")) filtext = "legnosPFsLH";
                    if (testString.Contains("legnosLH")) filtext = "legnosLH";
                    if (testString.Contains("legnosXLs")) filtext = "legnosXL";
                    if (testString.Contains("legnosCPs")) filtext = "legnosCP";
                    if (testString.Contains("meccanismiAGGR")) filtext = "meccanismiAGGR";
                    // The NLTS flag is stored in the array at once, so it is also present in the
                    // arrays returned by the expiry, mismatch and revocation exits below.
                    if (testString.Contains("NLTS"))  intOut[2] = 1;
                    // This line runs after every specific legno variant, so any header that
                    // contains "legno" leaves filtext as plain "legno" from here on. The later tag
                    // checks also only ever set "legno".
                    if (testString.Contains("legno")) filtext = "legno";

                    step = "6";

                    step = "7";

                    // edizione UP
                    if (testString.Contains("legno") && testString.Contains("sUs")) { filtext = "legno"; iLHST = 1; }
                    // sU3Ds counts only after sUs has set iLHST. A header with "sU3Ds" but without
                    // "sUs" leaves iLHsES at 0.
                    if (testString.Contains("legno") && testString.Contains("sU3Ds") && iLHST == 1) { filtext = "legno"; iLHsES = 1; }

                    // edizione CN
                    step = "8";
                    // sCPs sets both iLHs and iLH, and sTAs below sets only iLH. Either tag
                    // therefore turns on slot 14, while only sCPs turns on slot 10.
                    if (testString.Contains("legno") && testString.Contains("sCPs")) 
                    { filtext = "legno"; iLHs = 1; iLH = 1; }
                    step = "9";
                    if (testString.Contains("legno") && testString.Contains("sPFs")) { filtext = "legno"; iPF = 1; }
                    if (testString.Contains("legno") && testString.Contains("sBHs")) { filtext = "legno"; iBH = 1; }                    

                    step = "10";
                    if (testString.Contains("legno") && testString.Contains("sXLs")) { filtext = "legno"; iXL = 1; }

                    if (testString.Contains("legno") && testString.Contains("sTAs")) { filtext = "legno"; iLH = 1; }

                    step = "11";
                    // sNOUs clears iLHST and iLHs after sUs and sCPs have set them, but leaves
                    // iLHsES and iLH alone. Example: a header with sUs, sU3Ds and sNOUs ends with
                    // iLHST 0 and iLHsES 1.
                    if (testString.Contains("legno") && testString.Contains("sNOUs"))
                    { filtext = "legno"; iLHST = 0; iLHs = 0; }

                    step = "12";
                    
                    if (testString.Contains("legno") && testString.Contains("MAC")) { filtext = "legno"; iMAC = 1; }

                    string szdata = "";
                    // If the text is not longer than 208 characters, szdata stays "". It then
                    // converts to 0 and the license is treated as expired at the date check.
                    if (val.Length > CharIni + 8) szdata = val.Substring(CharIni, 8);
                    step = "13";

                    string szcode = "";
                    int ndec = 0;
                    step = "14";
                    // The processor ID slice starts at CharIni + 8 and has the length of the local
                    // processor ID. One separator character follows, and then the serial slice,
                    // with the length of the local serial. Example: a 16-character processor ID is
                    // read from 208 to 223, and the serial starts at 225.
                    if (val.Length > CharIni + 8 + CharFin)
                    {
                        ndec = CharIni + 8; string testcpu = val.Substring(ndec, cpuid.Length);
                        ndec = ndec + cpuid.Length + 1; szcode = val.Substring(ndec, serialid.Length);
                    }


                    step = "15";
                    int inoggi = 0;
                    int iscadenza = 0;
                    // Dates are compared as yyyyMMdd integers. Year, month and day run from the
                    // largest to the smallest unit, so numeric order equals calendar order.
                    string today = String.Format("{0:yyyyMMdd}", DateTime.Now);

                    try
                    {
                        // convert_str_to_int returns 0 for text that is not a number, without
                        // throwing. A damaged date field therefore gives 0 and counts as expired,
                        // and does not show the d24 message.
                        iscadenza = convert_str_to_int(szdata);
                        inoggi = convert_str_to_int(today);
                        intOut[1] = iscadenza;
                    }
                    catch { MessageBox.Show("Errore nella lettura della licenza. \n Codice: d24"); }


                    step = "16";
                    // Only dates strictly before today are expired, so the license still works on
                    // its expiry day. The expiry date is already in slot 1 when this exit returns.
                    if (iscadenza < inoggi)
                    {
                        iout = -1;
                        intOut[0] = iout;
                        return intOut;
                    }

                    step = "17";
                    // For software "legno", any filtext that contains "legno" is accepted; every
                    // other software needs filtext to be exactly equal to soft. Example: soft
                    // "relazioni" with filtext "meccanismi" shows the mismatch message and returns
                    // 0. A text with no product tag leaves filtext "" and never matches.
                    if (filtext.Contains("legno") && soft == "legno") { }
                    else { if (filtext != soft) 
                        { MessageBox.Show("La licenza non corrisponde al software. \n contattare la meltania engineering per il rinnovo. \n www.brineren.example  info@brineren.example \n tel 00 0000 0000"); iout = 0; intOut[0] = iout; return intOut; } }


                    step = "18";
                    bool test_mother = false;
                    string fingerpr = "NAA";
                    step = "19";

                    // If the fingerprint helper throws, "NAA" stays in use, and the checks below
                    // then search the license for that string.
                    try { fingerpr = clFunctionsGen.fingerprint(); } catch { }

                    step = "20";
                    // The fingerprint is accepted either as it is or with every '-' replaced by
                    // '|'. For example, a fingerprint "AB-CD" also matches "AB|CD" in the license
                    // text.
                    if (val.Contains(fingerpr) && !test_mother) test_mother = true;
                    if (!test_mother && val.Contains(fingerpr.Replace("-", "|")) && !test_mother) test_mother = true;

                    string sfp = fingerpr;
                    bool test_mother_original = true;

                    step = "21";
                    // test_mother_original ends up false whenever the exact fingerprint is
                    // missing. Only the hardware match further down can set it back to true.
                    if (!val.Contains(sfp))
                        test_mother_original = false;


                    string scomputer = "";
                    string sdati = "";

                    step = "13";
                    // Text between the markers is extracted with both markers removed. Example:
                    // "...-chpsn[-ID1|ID2-]chpsn-..." gives "ID1|ID2". The i0 > 0 test rejects a
                    // marker at position 0, and only the first occurrence of each marker is used.
                    if (val.Contains("-chpsn[-") && val.Contains("-]chpsn-"))
                    {
                        int i0 = val.IndexOf("-chpsn[-", 0);
                        int i1 = val.IndexOf("-]chpsn-", 0);
                        if (i0 > 0 && i1>0)
                        {
                            sdati = val.Substring(i0, i1 - i0).Replace("-]chpsn-","").Replace("-chpsn[-","");
                        }
                    }

                    step = "14";
                    // Same extraction for the machine name field; it is compared below with
                    // Environment.MachineName.
                    if (val.Contains("-MN[-") && val.Contains("-]MN-"))
                    {
                        int i0 = val.IndexOf("-MN[-", 0);
                        int i1 = val.IndexOf("-]MN-", 0);
                        if (i0 > 0 && i1 > 0)
                        {
                            scomputer = val.Substring(i0, i1 - i0).Replace("-]MN-", "").Replace("-MN[-", "");
                        }
                    }

                    string sMachinename = System.Environment.MachineName;
                    step = "15";
                    // Hardware fallback: the machine name has to match exactly, and the data field
                    // must be longer than 20 characters and contain '|'. Its first two '|' parts
                    // must equal the local processor ID and serial, each longer than 5 characters.
                    // This sets only test_mother_original, so a match leads to the demo dialog
                    // below, not to full activation.
                    if (scomputer != "" && scomputer == sMachinename)
                        if (sdati.Length > 20 && sdati.Contains("|"))
                        {
                            string[] sjam = sdati.Split('|');
                            if (sjam[0] == cpuid && sjam[1] == serialid && serialid.Length > 5 && cpuid.Length > 5) test_mother_original = true;
                        }


                    step = "16";
                    // Every path inside this branch returns, so the revocation and sub-license
                    // checks below run only when the fingerprint was found in the license.
                    if (!test_mother)
                    { string sol = "";
                        string stesto = "Computer non abilitato. \n contattare la meltania engineering per il rinnovo. \n www.brineren.example  info@brineren.example \n tel 00 0000 0000 \n codice errore : " + fingerpr;
                        // Without an exact fingerprint and without the hardware fallback, no
                        // dialog is shown here. The message is written to datacip.kap, and the
                        // method returns -2.
                        if (!test_mother_original)
                        {
                            stesto = "Attenzione! La licenza non corrisponde a questo computer.\n ";
                            stesto += "\nNOTA:\n";
                            stesto += "- le licenze OFF-LINE sono valide SOLO sul computer dal computer dal quale sono state richieste e non ";
                            stesto += "possono essere spostate e utilizzate su un altro computer\n";
                            stesto += "Per attivare la licenza su un nuovo computer effettuare la richiesta direttamente dal software.\n\n";
                            stesto += "- se il messaggio è conseguente a un aggiornamento del sistema operativo (Windows) richiedere l'attivazione di una nuova licenza e la disattivazione di quella attualmente presente.\n\n";
                            stesto += "(NB : è possibile attivare una sessione full temporanea effettuando il login dal menu -> 'Licenza' -> 'LicenzaON-LINE - login')\n\n";
                            stesto += "Se non si è in uno dei casi precedenti contattare il servizio di assistenza per risolvere il problema:\n - info@brineren.example \n- tel 00 0000 0000 \n\n";
                            stesto += "codice errore :\n " + fingerpr;
                            step = "17";
                            // The text between the fp markers is added to the message in
                            // parentheses and is also stored as the "oldfp:" line below. It stays
                            // "" when the markers are missing.
                            if (val.Contains("-fp[-") && val.Contains("-]fp-"))
                            {
                                int i0 = val.IndexOf("-fp[-", 0);
                                int i1 = val.IndexOf("-]fp-", 0);
                                if (i0 > 0 && i1>0)
                                {
                                    sol = val.Substring(i0, i1 - i0).Replace("-]fp-", "").Replace("-fp[-", "");
                                    stesto += "\n (" + sol + ")";
                                }
                            }

                            stesto += "\n\nSeleziona l'opzione :\n\n - SI: richiedi nuova licenza e disattivazione della precedente (es. aggiornamento sistema operativo)\n\n";
                            stesto += " - NO : richiedi una nuova attivazione senza disattivare quella attuale \n (num. max licenze attivabili OFF-LINE = 2)\n";

                            step = "18";
                            try
                            {
                                // The file goes to temp\datacip.kap under the start path and
                                // replaces any earlier copy. It has two lines: "oldfp:" followed
                                // by the extracted value, and "msg:" followed by the message with
                                // each newline turned into "<br>".
                                string fileOut = Path.Combine(Application.StartupPath, "temp");
                                fileOut = Path.Combine(fileOut, "datacip.kap");
                                if (File.Exists(fileOut)) File.Delete(fileOut);
                                StreamWriter swotp;
                                using (swotp = new StreamWriter(fileOut))
                                {
                                    swotp.WriteLine("oldfp:" + sol);
                                    swotp.WriteLine("msg:" + stesto.Replace("\n", "<br>"));
                                }
                                // The using block has already closed the writer, so this Close
                                // does nothing more.
                                swotp.Close();
                            }
                            catch (Exception) { }
                            // -2 is returned even when writing the file failed, because that
                            // failure is swallowed just above.
                            iout = -2;
                            intOut[0] = iout;
                            return intOut;
                        }
                        else
                        {
                            // Reached only through the hardware fallback. The user sees a Yes/No
                            // warning, and either answer leaves the result at 0.
                            stesto += "\n\nIl software verrà aperto in versione light/demo";
                            DialogResult di = MessageBox.Show(stesto, "verifica licenza d'uso", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            step = "23";
                            iout = 0;

                            if (di == DialogResult.Yes)
                            {
                                stesto += "Codice errore licenza:\n - nl = " + fingerpr;
                                if (sol != "") stesto += "\n- vl = " + sol;
                                // Clipboard.SetText needs a single-threaded apartment thread. On
                                // another thread it throws, the final catch shows AF23, and slot 0
                                // stays 0.
                                Clipboard.SetText(stesto);
                                MessageBox.Show("Il messaggio è stato copiato negli appunti.\nInvia una mail a assistenza@brineren.example per richiedere informazioni e supporto tecnico", "verifica licenza d'uso", MessageBoxButtons.OK, MessageBoxIcon.Information);                                
                            }

                        }
                        
                        intOut[0] = iout;
                        step = "24";
                        return intOut;
                    }

                    

                    // Exact lookup of the trimmed fingerprint in the revoked list. A hit returns
                    // with slot 0 still 0, but slots 1 and 2 keep the values already set.
                    if (check_licenza_disattivata(fingerpr)) { step = "25"; return intOut; } // licenza compromessa e disattivata
                    


                    // controllo sotto-licenze
                    if (val.Contains("-ln[-") && val.Contains("-]ln-"))
                    {
                        // -ln[-levelB-levelP-base_standard-precedence-sequence-sustainable-leed-sequence_sustainable-]ln-

                        int i0 = val.IndexOf("-ln[-", 0);
                        // Only the first occurrence of each marker is used, and a start marker at
                        // position 0 is ignored.
                        int i1 = val.IndexOf("-]ln-", 0);
                        step = "26";
                        if (i0 > 0 && i1 > 0)
                        {
                            string dati_in = val.Substring(i0, i1 - i0).Replace("-]ln-", "").Replace("-ln[-", "");
                            // The field is split on '-' and only the first two parts are used:
                            // part 0 goes to slot 6 and part 1 to slot 7. Example:
                            // "-ln[-3-2-x-]ln-" gives slot 6 = 3 and slot 7 = 2, and a part that
                            // is not a number gives 0.
                            string[] pezzi = dati_in.Split('-');
                            if (pezzi.Length > 0)
                            {
                                try
                                {
                                    intOut[6] = convert_str_to_int(pezzi[0]);
                                }
                                catch { }
                            }                            
                            step = "27";
                            if (pezzi.Length > 1)
                            {
                                try
                                {
                                    intOut[7] = convert_str_to_int(pezzi[1]);
                                }
                                catch { }
                            }
                        }
                        
                    }

                    step = "28";

                    
                    if (val.Contains("-chkw[-") && val.Contains("-]chkw-"))
                    {
                        step = "29";
                        int i0 = val.IndexOf("-chkw[-", 0);
                        int i1 = val.IndexOf("-]chkw-", 0);
                        if (i0 > 0 && i1 > 0)
                        {
                            string scheck = val.Substring(i0, i1 - i0).Replace("-]chkw-", "").Replace("-chkw[-", "");
                            // int.Parse throws when the value is not an integer. The final catch
                            // then reports AF29 and returns the array with slot 0 still 0.
                            intOut[9] = int.Parse(scheck);
                        }
                    }

                    step = "29";
                    if (val.Contains("-IDU[-") && val.Contains("-]IDU-"))
                    {
                        step = "29b";
                        int i0 = val.IndexOf("-IDU[-", 0);
                        int i1 = val.IndexOf("-]IDU-", 0);
                        if (i0 > 0 && i1 > 0)
                        {
                            // An empty value between the IDU markers shows a warning and returns
                            // with slot 0 at 0. A value that is not a number throws at the parse
                            // below and is reported as AF29b.
                            string scheck = val.Substring(i0, i1 - i0).Replace("-]IDU-", "").Replace("-IDU[-", "").Trim();
                            if (scheck.Trim() == "")
                            {
                                MessageBox.Show("ATTENZIONE!\n\n File di licenza non valido (Err. ID-29).\n\nContattare il servizio di assistenza:\n\n - tel. 00 0000 0000 \n\n- email assistenza@brineren.example", "attivazione licenza", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return intOut;
                            }
                            intOut[12] = int.Parse(scheck);
                        }
                    }



                    step = "30";

                    // Both conditions hold by now for any license that got this far. test_mother
                    // is also true, because the branch above returns whenever it is false.
                    if (inoggi > 0 && inoggi <= iscadenza)
                    {
                        if (test_mother) iout = 1;
                    }

                    // The edition lines replace iout according to filtext and soft. Each line
                    // tests the value left by the lines before it, so changing their order changes
                    // the final code.
                    if (iout == 1 && filtext == "legnosPF" && soft == "legno") iout = 2;
                    if (iout == 1 && filtext == "legnosLH" && soft == "legno") iout = 30;
                    if (iout == 1 && filtext == "legnosPFsLH" && soft == "legno") iout = 23;
                    if (iout == 1 && filtext == "legno") iout = 100;
                    if (iout == 2 && filtext == "legno") iout = 120;
                    if (iout == 1 && filtext == "legno") iout = 100000 + Math.Max(0,iLHST) * 10000 + iPF * 1000 + iBH * 100 + iXL * 10 + iLHs;
                    if (iLHST == -1 && filtext == "legno") iout = -iout;
                    step = "31";
                    // The feature flags are copied to their slots whatever code iout ended with;
                    // they are written only on this path, not on the early exits.
                    intOut[3] = iLHST;
                    intOut[4] = iPF;
                    intOut[5] = iBH;

                    intOut[8] = iXL;
                    intOut[10] = iLHs;
                    intOut[11] = iMAC;

                    intOut[13] = iLHsES;
                    intOut[14] = iLH;

                    


                }
                step = "32";
                // When no license file was found, this stores 0, and every other slot is still 0.
                intOut[0] = iout;
            }
            catch (Exception ex)
            {
                // Any exception in the checks ends up here with slot 0 still 0, because iout
                // reaches the array only on the line just above. The partly filled array is still
                // returned.
                MessageBox.Show("Impossibile leggere i dati della licenza:\nerrore in fase di controllo dati (err AF"+ step +")", "lettura dati licenza", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return intOut;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for null and throws on text that is not numeric or that
        /// overflows, and each of those cases ends as 0. Examples: "123" gives 123, while "" and
        /// "99999999999" give 0. A real 0 and a failure therefore look the same.
        /// </summary>
        private int convert_str_to_int(string str)
        {
            int iout = 0;
            try
            {
                iout = Convert.ToInt32(str);
                return iout;
            }
            catch (Exception) { }
            return 0;
        }

        /// <summary>
        /// Appends a fixed set of revoked fingerprints to the list it is given. The parameter is
        /// passed by value, so when it is null the new list made inside is filled and then lost,
        /// and the caller gets nothing.
        /// </summary>
        public void compila_lista_licenze_disattivate(List<string> List_licenze_disattivate)
        {

            ///// licenze da disattivare
            if (List_licenze_disattivate == null) List_licenze_disattivate = new List<string>();
            // Matching is exact and ordinal, so each entry matches only a fingerprint with the
            // same characters, prefix and length. Some strings appear more than once, which has no
            // effect on Contains.
            List_licenze_disattivate.Add("BD8B-CF4E-5898-2134-9BB2-84F5-A407-363F");
            List_licenze_disattivate.Add("0C30-52AE-3FD3-139B-553F-5A2E-1130-0A6A");
            List_licenze_disattivate.Add("733B-E49E-4D78-9BF6-E274-28BB-E80C-8C1F");
            List_licenze_disattivate.Add("4201-7F09-7B70-7473-6446-A54C-9B12-8EF2");
            List_licenze_disattivate.Add("5BE2-BF21-A42D-F818-6ABA-9395-116F-8265");
            List_licenze_disattivate.Add("3C48-4CEE-DE51-0C73-2EEB-8B6D-24BC-8CBF");
            List_licenze_disattivate.Add("7E97-0949-EA07-4507-F32C-7030-FDB9-F85B");
            List_licenze_disattivate.Add("ADBB-03A2-9943-DECC-5D3E-AFA4-EF90-A66B");
            List_licenze_disattivate.Add("2D17-EB56-DB88-12EC-040D-71FE-A602-3598");
            List_licenze_disattivate.Add("B3DE-725B-0C68-1744-7414-6F5E-F58D-00E6");
            List_licenze_disattivate.Add("1938-A56F-0945-D675-45BC-6F16-6C87-BA27");
            List_licenze_disattivate.Add("455F-DC18-11CC-E5E9-B12E-C2A4-C624-127F");
            List_licenze_disattivate.Add("817F-FBE6-3423-D48E-6581-658F-F368-2842");
            List_licenze_disattivate.Add("7A5F-5AF1-0A5A-1E95-DD8D-2095-B9B3-58D5");
            List_licenze_disattivate.Add("8533-3EF9-06F8-D4E4-BB36-B98F-C268-0FEB");
            List_licenze_disattivate.Add("D468-8FA2-F347-04F3-973E-BCF4-85E0-FDC0");
            List_licenze_disattivate.Add("DC59-1BCA-0464-112C-613C-0B74-1D66-C5FF");
            List_licenze_disattivate.Add("08B7-4532-24FF-F72D-6E29-C835-E631-62A9");
            List_licenze_disattivate.Add("D0BD-C3F2-D900-C320-FB95-E1D5-EFBD-1CCB");
            List_licenze_disattivate.Add("D735-79F2-FE5E-BE1F-3F8C-D0E0-4B6B-67CA");
            List_licenze_disattivate.Add("BAA3-3036-81F7-CB48-8DDF-17BC-27A1-6B7C");
            List_licenze_disattivate.Add("A3E1-5761-B29A-B60B-451A-CE4D-1252-9C9F");
            List_licenze_disattivate.Add("1CB0-33E0-B967-A7B9-68C4-95B3-876E-793D");
            List_licenze_disattivate.Add("064F-33D2-F44E-DE87-DF6C-96B8-558F-F5C0");
            List_licenze_disattivate.Add("AD52-6DF4-5D35-ABE9-529F-66D2-F2DB-040D");
            List_licenze_disattivate.Add("E1E6-B37F-A18A-D293-D98F-7211-D101-787D");
            List_licenze_disattivate.Add("55C1-C7DE-4857-5BBA-7CA8-365B-2626-F298");
            List_licenze_disattivate.Add("6C05-59CD-D215-0BA6-4C2A-A820-3289-FEEA");
            List_licenze_disattivate.Add("AB27-8E5A-985B-13E8-A7E2-8CCB-5F88-C345");
            List_licenze_disattivate.Add("DEBA-175F-398F-E515-E645-C46B-0F8F-0D04");
            List_licenze_disattivate.Add("182E-9C68-7D29-BFE9-87A9-85B4-3867-19C2");
            List_licenze_disattivate.Add("5C15-DF7D-E5B5-3772-C5CF-5E69-850E-D1FE");
            List_licenze_disattivate.Add("A309-7BE9-7F11-27C5-4CD8-DFAC-21DC-52CA");
            List_licenze_disattivate.Add("667B-D9C9-6DEA-BD15-B812-880C-FA6C-BCB9");
            List_licenze_disattivate.Add("2A38-F6C7-B3F1-849A-3FB8-BCA7-AB0E-1A07");
            List_licenze_disattivate.Add("9BCA-8F6F-F310-A68C-7CB6-3F9C-AD2D-4E02");
            List_licenze_disattivate.Add("1866DA1CA17F-");
            List_licenze_disattivate.Add("6034-C503-68C8-3611-58C3-F7F1-B34E-106D");
            List_licenze_disattivate.Add("6550-6352-7DD4-B762-BA25-0358-4D72-12FB");
            List_licenze_disattivate.Add("B276-F4B2-C93F-C4B8-58DC-7260-333F-3EB6");
            List_licenze_disattivate.Add("7C81-22C7-10CE-A824-B296-336C-7F25-BA4D");
            List_licenze_disattivate.Add("34E8-1538-E3BD-D9A9-6D66-D806-6604-8ED7");
            List_licenze_disattivate.Add("8446-8346-FBC9-98C4-B968-9E0F-B396-1375");
            List_licenze_disattivate.Add("545C-3ACE-F57E-003A-F545-680C-C38D-7B8E");
            List_licenze_disattivate.Add("8F18-EDCD-6857-4682-97A8-0B88-6CD2-9FA4");
            List_licenze_disattivate.Add("C715-E6C5-A423-88B4-E4E0-91B0-6AF3-7F05");
            List_licenze_disattivate.Add("7D74-89A4-6369-001A-1D25-6DCB-634A-10A0");
            List_licenze_disattivate.Add("6D23-DB2A-A75A-8501-EF18-2971-4384-2997");
            List_licenze_disattivate.Add("7692-B073-AF3D-D3DD-99A2-1AAF-2002-272B");
            List_licenze_disattivate.Add("3DA5-1C25-C468-1E7F-A76A-89E3-81C7-CF80");
            List_licenze_disattivate.Add("5995-158E-764E-3246-2278-F0C5-7CBA-F3EF");
            List_licenze_disattivate.Add("F6C3-C140-6F34-0BBA-7AF1-40CB-23E1-08F9");
            List_licenze_disattivate.Add("0C7A-3D53-F16E-49AA-A205-DDFA-935A-770B");
            List_licenze_disattivate.Add("13CC-F7AF-A341-1849-EAFD-5E58-4779-8F9E");
            List_licenze_disattivate.Add("B820-DEE5-26AC-F01C-387E-E3D0-6575-25EB");
            List_licenze_disattivate.Add("DA48-7EAD-1BB3-9D4A-572A-7B8D-8D03-169F");
            List_licenze_disattivate.Add("08E1-0EA3-1B43-6885-D983-6491-4BE9-D6BF");
            List_licenze_disattivate.Add("3D07-416B-3842-80DC-88F6-1975-F37E-601B");
            List_licenze_disattivate.Add("45A5-912E-DF4A-F900-E16F-AE98-6C7B-AE04");
            List_licenze_disattivate.Add("571C-41D5-4EB4-1696-E6B1-BF34-D707-DB07");
            List_licenze_disattivate.Add("9862-B5A6-3199-D9C4-C3A5-DA8E-30A7-6426");
            List_licenze_disattivate.Add("45A2-51C6-6E55-3331-3CEA-57E4-BE27-01F8");
            List_licenze_disattivate.Add("F329-B363-61F6-94F3-9D9B-6DB6-0A35-A87A");
            List_licenze_disattivate.Add("7F18-55B0-1878-9995-067B-8474-34FE-9493");
            List_licenze_disattivate.Add("BB1A-E83E-BCA2-974D-F635-C46E-5EDF-D350");
            List_licenze_disattivate.Add("E3B0-E49F-E9EC-8E25-C3FD-72C0-F7A4-6A02");
            List_licenze_disattivate.Add("51BB-66E0-7C39-4E0A-DF64-534E-4145-4EA4");
            List_licenze_disattivate.Add("BD8E-DB2A-F93A-3F40-67A4-E416-34E9-5A7A");
            List_licenze_disattivate.Add("D22F-D8B6-FD5A-005C-9359-8985-F802-6208");
            List_licenze_disattivate.Add("0075-2670-0362-47F7-C3F3-B637-B776-A8BF");
            List_licenze_disattivate.Add("CBBF-9B5B-433A-921B-6499-0990-7078-C43E");
            List_licenze_disattivate.Add("04A2-0B67-DEBC-28DB-2A9B-0C09-388B-F521");
            List_licenze_disattivate.Add("5DCD-0DF0-A64A-C347-6F01-F5F5-9209-8FC4");
            List_licenze_disattivate.Add("688A-974D-E9EE-5DDC-A748-8EE2-6D27-E5E1");
            List_licenze_disattivate.Add("F555-12D3-5EBA-69CE-4A93-7967-74CC-7B65");
            List_licenze_disattivate.Add("537E-72CD-527E-CDAD-65ED-7BB6-B228-6EF0");
            List_licenze_disattivate.Add("ADDB-DF2E-6A19-AE4B-BA14-8B50-608E-8F07");
            List_licenze_disattivate.Add("2C98-ACA3-3D6C-F3CF-67FF-92A8-2906-6BC0");
            List_licenze_disattivate.Add("8C5B-FF89-EC5D-6AED-BAC3-A265-DA8F-94FA");
            List_licenze_disattivate.Add("0776-C9D8-4D00-A2D6-DF5E-F3CE-2290-04D5");
            List_licenze_disattivate.Add("2DC0-F51D-96AF-6A50-4E41-5DF0-A810-77F5");
            List_licenze_disattivate.Add("392C-1F1C-51E5-1D71-1111-7D10-3B3F-8868");
            List_licenze_disattivate.Add("54B3-E4CB-EF88-1302-5890-A145-753D-627A");
            List_licenze_disattivate.Add("6EA2-7A1F-795E-19BC-A588-C966-1FDD-AB68");
            List_licenze_disattivate.Add("3FBC-89F1-0E5B-627F-0F1F-6AB0-92F0-57AE");
            List_licenze_disattivate.Add("9762-C3A9-E78B-B34B-D5C4-9225-A284-6CE6");
            List_licenze_disattivate.Add("74E7-366E-9D78-3E6D-AC06-5F50-F53E-A6D6");
            List_licenze_disattivate.Add("F749-48AD-DBB4-FBE5-6F55-334B-9DEA-1620");
            List_licenze_disattivate.Add("855A-8BB4-3154-5F42-6EF1-B209-BEA3-E29D");
            List_licenze_disattivate.Add("ED77-72AC-8206-01C0-D1E1-4E8E-96AD-2D06");
            List_licenze_disattivate.Add("7229-085F-756B-533F-7084-5BEC-4FC6-385C");
            List_licenze_disattivate.Add("210C-2CBB-1D29-589D-0441-D955-CC12-2391");
            List_licenze_disattivate.Add("BCE92FA62A6A-F4A475863059-F6A475863058-F");
            List_licenze_disattivate.Add("5AB3-B518-A3C2-8FCB-86DD-AA79-2B91-83A8");
            List_licenze_disattivate.Add("21CD-2213-203D-5367-0CCA-65E7-15AC-519C");
            List_licenze_disattivate.Add("3D87-0B90-E9D3-5E87-A220-26F6-312F-53D0");
            List_licenze_disattivate.Add("177E-E16D-03BB-8FF7-921C-F136-50A0-0452");
            List_licenze_disattivate.Add("EDD3-FFD7-38C9-33C5-5427-49C9-1C3A-6D8F");
            List_licenze_disattivate.Add("4635-AD87-94BA-929A-1A81-8F15-F12B-8FAC");
            List_licenze_disattivate.Add("7A58-452C-EBCF-B78B-A1F7-32CD-A2C3-C97F-0");
            List_licenze_disattivate.Add("232D-A6EB-5178-40FB-76A8-BC3B-B09D-B663");
            List_licenze_disattivate.Add("8E5E-C795-1322-90C7-797A-F660-CFF3-F57C");
            List_licenze_disattivate.Add("BCC4-1B0F-6FC8-D6A0-560C-A249-5EE2-EA99");
            List_licenze_disattivate.Add("B788-42B9-402F-DE52-9C4F-CF6D-FE5B-5BA1");
            List_licenze_disattivate.Add("C312-A7B1-A796-7C7C-5165-F23E-54FC-1B9A");
            List_licenze_disattivate.Add("6D19-CCEC-2464-2B66-542F-0613-D3E7-25B2");
            List_licenze_disattivate.Add("0175-7805-E315-CC8F-34D6-AEEC-92F6-07A3");
            List_licenze_disattivate.Add("DBAF-75E1-4204-70D2-1376-0D11-7455-6A1F");
            List_licenze_disattivate.Add("03EA-AB7F-DCC2-FE93-4BAC-0411-9C29-83F3");
            List_licenze_disattivate.Add("99AB-9FDC-CAB6-8BC7-1AE4-988A-C6CD-48FD");
            List_licenze_disattivate.Add("663A-2B66-6CF1-944B-C23D-E7EF-AB5B-7CAF");
            List_licenze_disattivate.Add("B8BD-6B98-1DD4-5EAD-D690-5271-B994-2C5A");
            List_licenze_disattivate.Add("FBF7-16F1-5DEE-3CDD-60A6-8B05-56EA-21FF");
            List_licenze_disattivate.Add("45F5-1F26-BF96-3B6C-B107-B406-CAFB-7A67");
            List_licenze_disattivate.Add("6EBC-643C-9D07-7F8B-5364-F482-982D-D4AB");
            List_licenze_disattivate.Add("0A65-8AA4-064C-0031-0343-0C56-90EF-6233");
            List_licenze_disattivate.Add("2932-D2DD-578B-4EC2-D2A0-E830-C19D-9931");
            List_licenze_disattivate.Add("ED70-76A7-B6B5-51AC-2436-753D-5B58-BD55");
            List_licenze_disattivate.Add("8987-74E8-313C-1E94-93DD-E933-1DFC-A0AE");
            List_licenze_disattivate.Add("57CB-F50B-E563-F695-AA28-7B57-9E1D-13DC");
            List_licenze_disattivate.Add("F730-33F9-B87A-2535-F484-F3F6-BE34-B339");
            List_licenze_disattivate.Add("1199-5069-DE40-2534-FE24-B75B-44C8-7967");
            List_licenze_disattivate.Add("87A6-0158-27CE-71BE-96AD-4A8E-C494-D2C1");
            List_licenze_disattivate.Add("A623-1060-4FD0-85F2-6228-92AC-17ED-0BFC");
            List_licenze_disattivate.Add("1BCC-6DA7-A0C1-08BA-83E2-2B3B-5EAF-135F");
            List_licenze_disattivate.Add("E2AB-32A5-38D6-0D37-BF1B-CCCD-1EDF-3D7D");
            List_licenze_disattivate.Add("7AB1-2FB4-2744-A77A-B8A3-C4DE-14BF-B963");
            List_licenze_disattivate.Add("95EB-5304-24DF-4989-F88F-6F51-4DCA-8A3C");
            List_licenze_disattivate.Add("9B1E-F4FC-EE6F-B69B-7AB0-5177-F08F-D479");
            List_licenze_disattivate.Add("A98B-92FF-D773-CC7B-CF20-72FB-0345-AFC2");
            List_licenze_disattivate.Add("D891-35EC-2750-E115-4ED9-0616-D9A1-8BC1");
            List_licenze_disattivate.Add("8BBB-721D-9E2B-6A2F-0740-0D1D-B40C-FAB2");
            List_licenze_disattivate.Add("E7B0-9FC2-41E5-508F-D81A-4549-B5C5-A81E");
            List_licenze_disattivate.Add("3DBB-3F2D-6CD3-6426-3AFC-A67D-E1A8-4F88");
            List_licenze_disattivate.Add("C31C-FD25-DE61-4FF5-55EF-B289-5EC8-A5B2");
            List_licenze_disattivate.Add("3418-BF30-D894-37B9-D095-6E0E-89B6-7B6E");
            List_licenze_disattivate.Add("29F2-4DEA-9A8D-869E-1899-A31C-A3B8-25A4");
            List_licenze_disattivate.Add("A1F2-2E50-D653-35E0-5093-0175-FAD1-18C6");
            List_licenze_disattivate.Add("7A8F-5E9F-3C5A-E514-277B-8BD7-C4DA-5E53");
            List_licenze_disattivate.Add("68A7-12F1-4CCD-599B-2CB6-285E-245F-0A03");
            List_licenze_disattivate.Add("BAB9-FC3E-AD3C-2BC0-1D63-9483-0CDB-8F8C");
            List_licenze_disattivate.Add("21C7-55CF-0D3A-BDAB-7BA2-3718-E66C-3E58");
            List_licenze_disattivate.Add("5A18-8CAE-5D20-CC7A-4F0E-E49D-716C-6B43");
            List_licenze_disattivate.Add("CA25-B78B-2821-2D14-8929-BA52-0721-0817");
            List_licenze_disattivate.Add("23FA-4CB3-11C7-B670-438D-9816-4519-BB69");
            List_licenze_disattivate.Add("C4E2-E983-C72B-03B7-7470-7E56-9ADE-08DE");
            List_licenze_disattivate.Add("5CD2-3F64-B833-C381-9B79-9FA6-A953-51FD");
            List_licenze_disattivate.Add("1789-6D7E-02CC-EDDD-7AFF-4899-03B8-DBD9");
            List_licenze_disattivate.Add("DA58-8061-3131-EA8C-219D-9FCD-E550-3ABD");
            List_licenze_disattivate.Add("2A0A-5087-941D-2A3C-A619-D656-1FE5-4B68");
            List_licenze_disattivate.Add("E678-5204-E2C3-C4B9-92E4-7697-905C-8EC4");
            List_licenze_disattivate.Add("11B1-200B-7185-819C-9BB5-388B-167D-DAD9");
            List_licenze_disattivate.Add("F335-BCB0-609D-71CD-7EA4-C450-0BCF-06F8");
            List_licenze_disattivate.Add("63FB-A124-C841-2E0D-96FA-02F1-8EDD-9CFA");
            List_licenze_disattivate.Add("15B6-481C-850D-3D35-8EF5-E420-38D7-E6D5");
            List_licenze_disattivate.Add("76DD-0222-0EAE-A333-6FA0-EA91-2C87-DAC8");
            List_licenze_disattivate.Add("30CF-B9A8-AC97-DD00-ADE9-4404-CC3F-3208");
            List_licenze_disattivate.Add("D9BE-B8D1-361D-CCFE-EBAC-6794-CF8D-4FBD");
            List_licenze_disattivate.Add("B24D-244D-72A1-DA42-1EE7-A0BD-17B1-9708");
            List_licenze_disattivate.Add("3D39-56CB-BD26-65CF-3230-F815-403B-3802");
            List_licenze_disattivate.Add("73D6-4AF2-9F8A-7310-8E3D-B61C-20A4-2867");
            List_licenze_disattivate.Add("92A6-E2BC-A1E6-CA9A-5AC1-3EBC-9218-4A0B");
            List_licenze_disattivate.Add("29B7-F317-872B-8D5C-8F2E-EB13-D009-F0DA");
            List_licenze_disattivate.Add("8E07-9C0D-8E57-1736-72D7-4669-B666-2170");
            List_licenze_disattivate.Add("2862-6482-AD9A-A0F1-5D4D-ECC7-1E2F-3B2A");
            List_licenze_disattivate.Add("D4CA-3440-5ECB-5A9E-7810-7B93-B780-8B94");
            List_licenze_disattivate.Add("287B-ED3E-58E8-777F-6D5A-A184-3B88-BCBA");
            List_licenze_disattivate.Add("4DA5-DDC2-6345-5C6B-A067-4AB8-ECF3-F11E");
            List_licenze_disattivate.Add("4FAB-1DE7-19B0-3138-7BED-2A24-2CB2-A88E");
            List_licenze_disattivate.Add("0205-8240-78F5-4564-EE96-EFEF-EDE7-74CC");
            List_licenze_disattivate.Add("33E3-D4B9-F727-4FC7-45FB-A0C6-4A57-8C8F");
            List_licenze_disattivate.Add("144C-6EBE-1B77-7B27-5AFA-DDF4-DED3-FF8E");
            List_licenze_disattivate.Add("84C9-1EE1-03A9-D76E-AF61-4E10-0422-E8B6");
            List_licenze_disattivate.Add("F2AF-D33C-1FF5-4C10-FC8E-8E02-C82F-59B4");
            List_licenze_disattivate.Add("7B1A-2780-5067-161F-5FB5-6FFB-CDDB-6369");
            List_licenze_disattivate.Add("5F0A-D2A9-1C8D-950C-5DB8-7DCE-9C80-99CE");
            List_licenze_disattivate.Add("841F-A9B0-C651-9BAF-87B9-4038-C2BC-7F27");
            List_licenze_disattivate.Add("8124-9E1C-B65D-C22B-E21A-46BC-058E-5C8");
            List_licenze_disattivate.Add("07D0-4F69-3F7A-BB38-9022-AF04-6375-71E8");
            List_licenze_disattivate.Add("4A2A-9E53-E605-03D6-B482-7CB8-0F26-6065");
            List_licenze_disattivate.Add("4D11-3D91-280C-CE0A-AD36-797B-BED9-C9B5");
            List_licenze_disattivate.Add("A443-C68F-27B4-5D9D-252D-D04C-9E47-C353");
            List_licenze_disattivate.Add("F403-DCE9-9579-AD41-6AD1-4F06-3F92-6CE1");
            List_licenze_disattivate.Add("4A2A-9E53-E605-03D6-B482-7CB8-0F26-6065");
            List_licenze_disattivate.Add("B5BE-4074-CDDA-9AC5-AE8D-FF83-5B34-E016");
            List_licenze_disattivate.Add("595F-D29B-F377-910B-8EEC-DAC1-0B96-021E");
            List_licenze_disattivate.Add("5B13-F6F3-2EB4-E3E6-70C6-E647-5B7E-170F");
            List_licenze_disattivate.Add("C31C-773F-650C-5A49-C110-149A-9E93-3207");
            List_licenze_disattivate.Add("F8B9-858D-F9FD-96A2-4ACE-235C-EEEF-C1AE");
            List_licenze_disattivate.Add("F403-DCE9-9579-AD41-6AD1-4F06-3F92-6CE1");
            List_licenze_disattivate.Add("BAD7-2697-C7FE-D43D-CB80-D887-A098-7A7E");
            List_licenze_disattivate.Add("60F8-3AC5-46FB-BCFA-E363-A0D5-DDAB-CAD9");
            List_licenze_disattivate.Add("E294-E6C9-7419-0457-A550-1802-62AA-3682");
            List_licenze_disattivate.Add("330D-E8E9-630D-539D-609D-3525-D63E-2CD4");
            List_licenze_disattivate.Add("8DBB-ABEB-C402-A1F4-9CA9-920D-E181-9EE7");
            List_licenze_disattivate.Add("7A4D-4F43-2343-067A-6AE7-3035-5C5F-DB8F");
            List_licenze_disattivate.Add("1B36-4172-360B-3732-0043-5ECC-914E-36C7");
            List_licenze_disattivate.Add("071F-EB3E-C2B0-F3FA-B043-8F0F-67BD-EA8F");
            List_licenze_disattivate.Add("01D7-6A98-1A72-3E64-976F-B7D2-8B05-BB6F");
            List_licenze_disattivate.Add("6867-FBF1-CD39-1299-939D-D979-9407-4F10");
            List_licenze_disattivate.Add("E8D4-5642-26E4-DC6A-0BDB-2813-D725-5C9A");
            List_licenze_disattivate.Add("0028-A579-BB71-AF26-6002-89CA-325B-843A");
            List_licenze_disattivate.Add("2529-F7BF-0713-EE36-DC3C-F64C-4962-1EF9");
            List_licenze_disattivate.Add("95FC-6E3A-12B2-56A5-7711-3EC8-D300-D70C");
            List_licenze_disattivate.Add("5477-A6BC-F819-02F8-69EE-52D4-8657-C5F3");
            List_licenze_disattivate.Add("915A-D6C3-CF21-28EE-5120-936F-5751-B0CC");
            List_licenze_disattivate.Add("6BFD-306A-9ED6-72C5-4217-B1B6-77C3-4CB0");
            List_licenze_disattivate.Add("B0AD-3E34-378F-65F2-C310-6004-711F-8B84");
            List_licenze_disattivate.Add("4196-973C-1CE8-64C2-2D59-A98E-94F0-C585");
            List_licenze_disattivate.Add("8D45-FD28-FD4B-374F-1761-6DC3-76E4-C374");
            List_licenze_disattivate.Add("760E-1D19-92F8-A306-3CFA-AAC1-AA33-33BC");
            List_licenze_disattivate.Add("C94C-58D4-FD0B-2B15-04EF-CE46-AC5A-B85F");
            List_licenze_disattivate.Add("3AB6-BFB8-FED1-EC36-CACC-5452-B63A-6E62");
            List_licenze_disattivate.Add("7E95-6481-EC45-776D-8821-1834-8A5A-68F6");
            List_licenze_disattivate.Add("00C0-18D9-940D-DB9D-97BA-2F86-561E-4B22");
            List_licenze_disattivate.Add("0B62-E65A-E1B5-6750-2046-E293-CCB8-2492");
            List_licenze_disattivate.Add("425F-218B-7BA7-7EC0-86FF-51F4-0F54-07A0");
            List_licenze_disattivate.Add("A340-E4F3-3A8E-9E97-0BB0-DB59-B368-A219");
            List_licenze_disattivate.Add("E739-B230-61E2-466F-B710-7509-453E-CFC9");
            List_licenze_disattivate.Add("3DBE-7E14-74B3-1256-9C23-DC65-4D60-6055");
            List_licenze_disattivate.Add("91DC-0657-F2D9-6387-487D-E192-7D78-4C9C");
            List_licenze_disattivate.Add("2D50-3B7E-BDD2-516D-F9AF-3C95-5D4E-3982");
            List_licenze_disattivate.Add("A822-DA00-CF62-AA2F-612B-8308-F4B7-6B72");
            List_licenze_disattivate.Add("FB50-2686-E493-C6A8-9BDB-D870-E9A1-4F3C");
            List_licenze_disattivate.Add("343E-F429-05EC-A2F4-E04E-4C56-8E2F-087F");
            List_licenze_disattivate.Add("847A-2910-E1A9-92E9-A8F2-BCF3-D2AA-1E8C");
            List_licenze_disattivate.Add("A24A-31B4-F57C-D9CF-CDA5-B936-8A5B-2FFA");
            List_licenze_disattivate.Add("EFCB-4958-78E6-45F1-1C27-7F83-0FB6-338A");
            List_licenze_disattivate.Add("F99F-143E-B5BF-468D-9F4A-ADD3-E0BE-4633");
            List_licenze_disattivate.Add("8ADD-31C8-B7A2-B464-F21F-AB0C-F3C0-084A");
            List_licenze_disattivate.Add("9F7B-0800-A7DE-D067-73A4-04DC-CCDF-C6E9");
            List_licenze_disattivate.Add("84D7-0FE4-2BA5-F3B5-C381-9AE5-0C96-0C21-0");
            List_licenze_disattivate.Add("093B-8C3D-4545-A60F-DF46-D65B-679D-3189");
            List_licenze_disattivate.Add("9E18-0744-E547-860A-BE12-4465-4A6D-8ADA");
            List_licenze_disattivate.Add("8EA9-9F7A-E979-B40C-3CF6-3E34-FFCB-761E");
            List_licenze_disattivate.Add("ECA6-34C5-3930-B345-8120-85BB-FBC8-252F");
            List_licenze_disattivate.Add("FF6D-E379-C613-881D-B5EA-3DB9-7A16-E27E");
            List_licenze_disattivate.Add("4E98-6E35-783D-DAB3-4419-A407-9335-E4C6");
            List_licenze_disattivate.Add("1B14-634B-0F29-4657-6470-B926-849A-0790");
            List_licenze_disattivate.Add("43C1-5A3F-209B-5316-BFAA-62D9-80C5-7CDA");
            List_licenze_disattivate.Add("1F75-C855-C017-EF03-BEC2-1FC8-13C6-713A");
            List_licenze_disattivate.Add("6D25-7D5E-EB3E-F183-1576-806A-C2DC-EFD3");
            List_licenze_disattivate.Add("2FE8-1421-A96E-0126-F6CB-B5FE-42BA-5492");
            List_licenze_disattivate.Add("B40E-D655-BC8D-FFF1-C5A7-F59C-CAFB-5B6F");
            List_licenze_disattivate.Add("6F25-9440-39BA-8732-25C2-5C3F-27DE-21E8");
            List_licenze_disattivate.Add("D028-23C4-8A5F-49FB-E3DB-8E6A-9A4C-7E70");
            List_licenze_disattivate.Add("8EED-A8FD-67AF-4043-694F-C620-F612-EED8");
            List_licenze_disattivate.Add("D2F6-8969-8337-2315-34FF-EE64-81F0-C52B");
            List_licenze_disattivate.Add("0910D-6DFA-2E05-D1DB-D5E9-F274-D726-6DBD");
            List_licenze_disattivate.Add("44E7-E557-1F3B-2790-C729-9088-8D8A-045D");
            List_licenze_disattivate.Add("C836-C8BE-DC0D-1CE6-1C52-A62E-EAE0-BE4C");
            List_licenze_disattivate.Add("9E3C-A225-2FDA-C83A-6047-C9F0-672B-D799");
            List_licenze_disattivate.Add("61C5-6473-AF84-8E31-75EB-80EB-10C9-A932");
            List_licenze_disattivate.Add("29C0-2B47-CB90-4FDE-E6A2-BA0C-F7F4-38D");
            List_licenze_disattivate.Add("56EE-BEB4-D9E1-511F-0A83-C10F-070F-2956");
            List_licenze_disattivate.Add("46F7-EAFE-D2DC-FE5F-0F29-D83C-6AB3-B1DA");
            List_licenze_disattivate.Add("A705-64EE-3915-1919-A833-3CBE-131B-5083");
            List_licenze_disattivate.Add("633E-0496-D523-99E3-2AE1-D8E9-9A4D-7597");
            List_licenze_disattivate.Add("6A57-5FE6-234B-822E-58FD-E567-8C4B-0EEB");
            List_licenze_disattivate.Add("30AB-FCD2-FDE0-210D-47A0-A5FE-FA06-240B");
            List_licenze_disattivate.Add("10BB-A015-D54F-954B-15DE-8F07-9F90-FC6F");
            List_licenze_disattivate.Add("8FBF-BEF2-4C23-C41A-03A9-9D81-6A19-A853");
            List_licenze_disattivate.Add("438B-163D-E858-8D37-99C9-F611-E4CF-124D");
            List_licenze_disattivate.Add("347E-1FD4-E1C7-36E5-D5BF-8C69-1EE5-B851");
            List_licenze_disattivate.Add("5091-4A9C-0D82-CE52-5648-DBC3-3E3B-C334");
            List_licenze_disattivate.Add("67A9-83ED-9C05-8914-A337-CC7C-6EF8-68B7");
            List_licenze_disattivate.Add("9EA0-5664-41F5-2134-F9AD-0E25-4957-AA9D");
            List_licenze_disattivate.Add("573C-A465-B375-39EC-8D22-E875-ABD7-5161");
            List_licenze_disattivate.Add("63E3-EDBB-B50B-911F-DBAE-63EB-24FB-74C2");
            List_licenze_disattivate.Add("7D1D-54FA-60B1-E564-4CE7-0F05-74D6-F4C5");
            List_licenze_disattivate.Add("2D50-8335-C5CC-AED2-A6AB-DC72-BB44-9CD2");
            List_licenze_disattivate.Add("CB14-8962-B664-3EC9-EF47-0D35-DC0E-076C");
            List_licenze_disattivate.Add("D22E-4E46-27E6-9F43-E468-EAF4-0652-A4CD");
            List_licenze_disattivate.Add("8C5E-EBFE-0DFF-1BA5-FB6A-2201-016C-AE9B");
            List_licenze_disattivate.Add("769B-BF3E-A3DA-C774-B5B0-891E-634B-81");
            List_licenze_disattivate.Add("A998-005E-9EAD-9E41-8C04-8D80-4F23-20A9");
            List_licenze_disattivate.Add("4BEF-200E-C1C1-BAFC-72BD-B7FE-9DE6-493F");
            List_licenze_disattivate.Add("2E8F-88CD-B4F5-FC1F-E947-D246-7201-41E7");
            List_licenze_disattivate.Add("9C01-0D0A-D0BF-1D2A-A5CD-D327-7174-1C78");
            List_licenze_disattivate.Add("24BE-593C-BAEC-957C-D09F-FEC4-E881-F6AD");
            List_licenze_disattivate.Add("8A08-BD7E-3CB5-B933-DA30-9EC8-DC8F-AF2D");
            List_licenze_disattivate.Add("A6E8-3851-CEA7-8B15-0F2D-3265-77BD-6D33");
            List_licenze_disattivate.Add("045A-69F5-BD05-97AF-D5F1-8B30-8C03-85B3");
            List_licenze_disattivate.Add("A12A-CF2B-0408-84A8-017A-475F-494C-4E8C");
            List_licenze_disattivate.Add("7323-D61C-9B41-EE8A-6CBC-163B-5031-67D5");
            List_licenze_disattivate.Add("C4D3-99D2-4860-73B3-CD62-7E58-5329-3706");
            List_licenze_disattivate.Add("81C9-7C26-1995-8B01-86A4-7D87-C8DD-B193");
            List_licenze_disattivate.Add("DEC9-322A-E2B7-37D1-1080-E3D2-0299-AEC0-0");
            List_licenze_disattivate.Add("467A-9AF1-C876-9D71-3873-C8B9-1F92-897B");
            List_licenze_disattivate.Add("9577-ABC7-3183-B458-A7CD-2EBD-F4E7-1DF8");
            List_licenze_disattivate.Add("70D5-2EDB-A205-59EF-ADD1-66F2-9C1E-B791");
            List_licenze_disattivate.Add("9082-1622-E63F-5ED0-06A6-28D9-3152-211C");
            List_licenze_disattivate.Add("FBA8-3EF6-9135-0E94-FA30-0D08-4019-CFA7");
            List_licenze_disattivate.Add("A1FE-C528-6DE9-03CF-CD05-3CDA-A8C0-06D0");
            List_licenze_disattivate.Add("1D90-95AA-33CE-69F7-03EB-223D-58B5-B36E");
            List_licenze_disattivate.Add("BE0B-1497-7776-FC91-7FA1-1E02-CBFF-C725");
            List_licenze_disattivate.Add("E119-8AFD-359C-ED88-2365-DBF6-63C7-F5F6");
            List_licenze_disattivate.Add("0CB7-3573-213A-E9B5-58D3-9E31-89D6-0EA7");
            List_licenze_disattivate.Add("F4E9-8393-4F00-F9E4-DE25-233D-84D4-D8D4");
            List_licenze_disattivate.Add("C770-627D-440E-FB24-DA15-6E62-6B3F-CBB4");
            List_licenze_disattivate.Add("037B-A056-A655-255F-03AC-D0E7-A03D-596A");
            List_licenze_disattivate.Add("0161-B4BF-7942-94A1-20AF-DB1B-CF84-2D3B");
            List_licenze_disattivate.Add("74A6-4A42-A085-FBE0-CCF9-85A2-D6D5-CFB2");
            List_licenze_disattivate.Add("74AD-996D-BA9E-1547-26C3-ECB7-913F-F782");
            List_licenze_disattivate.Add("D358-1732-9B53-ACF6-FF76-B380-631A-E909");
            List_licenze_disattivate.Add("ECC4-E91C-F89B-643D-536D-3482-2BC8-D30C");
            List_licenze_disattivate.Add("A4B9-631C-C17D-D8FC-E656-C1A0-4AC4-1C01");
            List_licenze_disattivate.Add("BED7-4569-DD4C-2EA5-7B96-6942-03D8-8E58");
            List_licenze_disattivate.Add("E95E-F3B5-AB49-E264-B7D1-2E12-2E53-CD43");
            List_licenze_disattivate.Add("1436-75E9-F2B3-0D3D-6432-F2A1-51F8-17DB");
            List_licenze_disattivate.Add("181F-22DE-C055-F1CB-424A-CDA4-AF53-8D2D-0");
            List_licenze_disattivate.Add("1D3A-8111-FECB-96B0-3F20-99E4-58C8-2F67");
            List_licenze_disattivate.Add("5389-3377-B7CD-8D56-561A-57A0-2B45-5999");
            List_licenze_disattivate.Add("B7EF-5A99-939B-8EC7-E167-7D33-7415-8F5B");
            List_licenze_disattivate.Add("EFA9-EF26-517F-0627-D863-9A17-B10F-DE7C");
            List_licenze_disattivate.Add("7FE0-72F3-5F4D-5BDC-0C18-01C8-DEEB-2081");
            List_licenze_disattivate.Add("30B3-6586-CCB9-A0E5-0A63-3A2D-0E14-F2D8");
            List_licenze_disattivate.Add("8B7A-1052-1727-ADBC-D688-A39B-20D4-AFB4");
            List_licenze_disattivate.Add("2EF4-C4C4-06E9-80DA-96A3-3F3B-CAA5-8B44");
            List_licenze_disattivate.Add("07BC-CB25-10B7-264E-3DBD-FA6A-604E-E8FB");
            List_licenze_disattivate.Add("A1D7-477A-15A9-ECAB-D502-6B30-EFBC-56D1");
            List_licenze_disattivate.Add("3195-D2D0-5727-F4C3-BEA1-F5C8-96F2-5D0A");
            List_licenze_disattivate.Add("6A22-0B3E-2690-2303-A5DD-7763-AA6E-53F8");
            List_licenze_disattivate.Add("1802-8203-9265-E174-6EC6-F14C-2412-197E");
            List_licenze_disattivate.Add("D8E7-AA6C-4132-4D2E-2651-ABC8-2B2F-3C13");
            List_licenze_disattivate.Add("7F23-BDE1-AA1A-7E8E-A28B-F331-43E6-09E1");
            List_licenze_disattivate.Add("8DF7-8F0E-63D2-E3B6-BC7F-4D9F-170A-1EA7");
            List_licenze_disattivate.Add("46FA-9727-BF95-A50E-7C05-560E-ED66-6835");
            List_licenze_disattivate.Add("E8A9-95DD-865C-B8B2-CBDC-2019-E2C4-E347");
            List_licenze_disattivate.Add("8A20-23B4-216F-FB41-687A-AF08-27FD-21DF");
            List_licenze_disattivate.Add("5CC2-74F4-33B4-3060-B683-9A14-72C7-8130");
            List_licenze_disattivate.Add("CB10-D2C5-C65B-A2EE-9E94-F10D-9B9F-A1D3");
            List_licenze_disattivate.Add("E455-C619-6FA5-72E2-F7F1-D9FA-A9E2-1E61");
            List_licenze_disattivate.Add("A4C6-9ABB-77AC-2797-10B2-DFE3-7E8E-1EB6");
            List_licenze_disattivate.Add("4704-5ED2-41F2-7707-DF82-3909-10EE-CBC8");
            List_licenze_disattivate.Add("B218-34A5-64C8-7F1F-8727-EC2D-490F-6A24");
            List_licenze_disattivate.Add("B900-02F1-E645-D46D-46D6-C0EB-796E-BEAD");
            List_licenze_disattivate.Add("1DCE-EFB4-BE06-BE23-9768-B1CD-ACD5-B4B6");
            List_licenze_disattivate.Add("3939-ECA3-0057-B101-4FCA-EC2E-B9C5-E821");
            List_licenze_disattivate.Add("0914-0AE6-967F-4ED1-679E-F72B-96CD-1C01");
            List_licenze_disattivate.Add("5050-34A7-CE83-1FD1-AE8D-48EC-989B-DD4D");
            List_licenze_disattivate.Add("AD8A-B7B2-AB12-8DC3-01E2-91DD-6A0B-6E6D");
            List_licenze_disattivate.Add("0565-1979-BBB2-E969-2170-24D5-9D04-9776");
            List_licenze_disattivate.Add("3986-7883-7B28-0878-0149-5223-1EF1-D5B5");
            List_licenze_disattivate.Add("F013-798D-56C7-758B-9A3D-CB43-0BD7-3BFE");
            List_licenze_disattivate.Add("0DF3-0D2F-A0CC-3C72-4B25-101C-4972-BD63");
            List_licenze_disattivate.Add("9747-3DA3-974A-5ACD-39AB-32E1-7C0E-9C47");
            List_licenze_disattivate.Add("91E8-BD74-B59B-9929-783B-F3D1-B3FC-61E6");
            List_licenze_disattivate.Add("7E0D-1783-3E24-D3F2-9587-0435-CDF1-C653");
            List_licenze_disattivate.Add("6BD4-F524-4937-892F-6527-C20D-AF68-A6CC");
            List_licenze_disattivate.Add("8EBA-E9AB-500A-93B7-F43F-2D84-655A-F6FC");
            List_licenze_disattivate.Add("6C82-FEB0-3B98-1818-8CB6-DE22-9100-8303");
            List_licenze_disattivate.Add("F27A-B4FC-8220-F8C6-C435-0FF3-6659-2D5C");
            List_licenze_disattivate.Add("4CD5-C44A-FA0E-9060-BBB7-D2ED-707D-B761");
            List_licenze_disattivate.Add("A574-8510-17DD-026C-DC7D-85A6-959C-272F");
            List_licenze_disattivate.Add("DFC8-639F-9CC0-BC73-48F6-6D35-FF75-5D88");
            List_licenze_disattivate.Add("C0C8-32EC-1512-D4F1-9B57-F113-DC31-F549");
            List_licenze_disattivate.Add("9069-1FC0-EB4C-956B-A411-4141-2B05-F768");
            List_licenze_disattivate.Add("3A7F-5BD4-C37B-BEAC-FAA1-5D04-BF6A-5C10");
            List_licenze_disattivate.Add("C2D4-C5DB-5608-F1B4-C08E-4DBB-1129-4887");
            List_licenze_disattivate.Add("20D6-1527-3F14-B2D5-6269-DB52-BCE6-5236");
            List_licenze_disattivate.Add("0-E21A-A75E-D9FB-3265-F565-E364-B2EF-4C76");
            List_licenze_disattivate.Add("C1F4-E571-BC0D-3765-3E83-1376-C9A0-D687");
            List_licenze_disattivate.Add("C63F-ACD9-07F4-BC91-18BA-1F63-7FC5-8398");
            List_licenze_disattivate.Add("CEFB-4F69-47FC-A389-C20E-F78E-64AC-492A");
            List_licenze_disattivate.Add("7CA3-2B46-25E5-4ECE-D94E-16D7-6D13-AE25");
            List_licenze_disattivate.Add("6049-4E2D-A8F7-25EE-2F42-71F0-33C9-4F14");
            List_licenze_disattivate.Add("9132-1FD3-CD9B-2692-4FAE-15C7-4E0C-63FC");
            List_licenze_disattivate.Add("A339-A74A-0B03-F114-E4E8-3120-6750-0C14");
            List_licenze_disattivate.Add("E901-F77F-4A1B-656E-F98F-8A9F-BF7A-2ED6");
            List_licenze_disattivate.Add("5165-5F78-1892-E084-6068-BA10-51D4-3B33");
            List_licenze_disattivate.Add("3B09-0208-BCAF-5CC3-ABBD-FAAE-205A-005A");
            List_licenze_disattivate.Add("D369-CA00-02F8-23B2-2594-33FF-F819-8370");
            List_licenze_disattivate.Add("AD85-6D3F-59F2-AA23-1C9D-7761-66DA-4D37");
            List_licenze_disattivate.Add("9FB9-9400-3A76-6B80-D6F5-BB46-518E-6EB2");
            List_licenze_disattivate.Add("99E9-6273-CCBA-2B45-05F7-4D61-8372-0D80");
            List_licenze_disattivate.Add("279B-27DE-7B17-7C05-CE54-D22B-D057-02B3");
            List_licenze_disattivate.Add("7636-57ED-30BC-B78D-436E-34C8-E356-58C7");
            List_licenze_disattivate.Add("9642-5D43-7452-AD86-07D8-D19A-91BB-625A");
            List_licenze_disattivate.Add("2E03-D0A4-4E42-F1AB-B25A-69B7-519E-8145");
            List_licenze_disattivate.Add("CD3D-F884-241C-BA05-A8F9-CBE4-2050-175B");
            List_licenze_disattivate.Add("FFCC-15B1-445B-5002-350E-A470-D3B4-7040");
            List_licenze_disattivate.Add("EA4D-2F6C-7777-9349-B88F-4B2A-B11D-5C3C");
            List_licenze_disattivate.Add("62FD-1E7D-6765-3BCB-94CB-07DE-1CA1-8D9A");
            List_licenze_disattivate.Add("AF70-4434-69A0-A1D0-0B64-F19C-DFCB-9D3A");
            List_licenze_disattivate.Add("D53A-275E-C2ED-E6BD-6555-7F73-ACB3-54B1");
            List_licenze_disattivate.Add("E590-9EA5-3EE1-E520-5870-CC59-922F-1021");
            List_licenze_disattivate.Add("0F82-C009-03B9-47F3-8B3D-F2A7-F4B4-87B2");
            List_licenze_disattivate.Add("D966-459C-C167-369C-2A7D-3C2C-8189-7854");
            List_licenze_disattivate.Add("04E0-2268-13F2-9F6E-DB32-D397-FE43-72FB");
            List_licenze_disattivate.Add("72EB-2FD8-C232-2C4E-B91D-630D-EBC8-AAB0");
            List_licenze_disattivate.Add("BD3D-34F7-5A4F-06CD-D0C9-24D0-EB59-AAC1");
            List_licenze_disattivate.Add("9377-FA65-51AE-3E09-3461-36B1-D47A-6458");
            List_licenze_disattivate.Add("E5D1-433A-83A7-FA15-894E-5A9B-AAC2-11B4");
            List_licenze_disattivate.Add("6C14-9273-95CA-83B0-5EBB-7453-C4B4-CE30");
            List_licenze_disattivate.Add("DC0F-5C18-D542-3086-F55A-4B6B-CD78-6A1D");
            List_licenze_disattivate.Add("F53F-BC69-EBCC-63A9-990C-0316-B5C0-5F40");
            List_licenze_disattivate.Add("768B-90D4-3F10-0AFD-F938-DEFE-FD3A-3661");
            List_licenze_disattivate.Add("12AA-188E-F7D8-2747-DEFE-BA7B-DBEA-8AE8");
            List_licenze_disattivate.Add("0CB6-FFDA-2118-4AFE-F1E5-4ECB-C464-2096");
            List_licenze_disattivate.Add("29CD-8397-54BF-FB96-995A-4E3A-7051-4C15");
            List_licenze_disattivate.Add("D2E0-39E5-684A-34D8-4F90-961A-517A-D993");
            List_licenze_disattivate.Add("0C39-977E-4720-3201-40CB-8B22-BC46-B1E1");
            List_licenze_disattivate.Add("857B-2D0D-9FE2-4432-8C93-CCAA-F9E7-CFE5");
            List_licenze_disattivate.Add("4121-079B-9A19-9C07-F72E-E453-0E81-4F32");
            List_licenze_disattivate.Add("8E6A-F633-C50B-5107-1F95-057E-2A89-80E9");
            List_licenze_disattivate.Add("9AB9-055C-6753-D447-B9EC-A3EA-CA90-7035");
            List_licenze_disattivate.Add("5CFE-3892-5AD9-39C4-52DC-EC69-5497-1025");
            List_licenze_disattivate.Add("3CCD-BA03-F4AC-D282-37F9-5530-228C-B791");
            List_licenze_disattivate.Add("7598-B99B-312C-4CB6-A507-653D-DDBE-B25A");
            List_licenze_disattivate.Add("8256-7CEA-A354-740A-4212-18CF-12D4-ABC6");
            List_licenze_disattivate.Add("8BA7-A3FB-A678-E315-B7A2-9396-6E7A-55AC");
            List_licenze_disattivate.Add("F830-7FBD-6CAC-574F-1008-CD45-4A0E-121D");
            List_licenze_disattivate.Add("5770-9F5C-E767-D127-07C8-1B7A-E3E6-1510");
            List_licenze_disattivate.Add("0DF3-2249-EAC7-83EA-CA16-6426-EBD2-666B");
            List_licenze_disattivate.Add("49DC-3C7B-ACDE-10EF-D180-0617-0E3F-204C");
            List_licenze_disattivate.Add("B348-3E98-F4C2-26DD-E3E1-E5DA-0116-EFD2");
            List_licenze_disattivate.Add("BF3D-38D7-E340-9F9C-9E3F-3F22-87F7-B94D");
            List_licenze_disattivate.Add("0-5143-DB99-5EBA-2BB3-DEB7-A5D8-B25A-2229");
            List_licenze_disattivate.Add("0-370B-F85D-BE7F-3FFC-0DC3-4102-4FB8-379A");
            List_licenze_disattivate.Add("D5CF-BCE4-86D9-F8C8-7FBF-EE1D-885A-A27C");
            List_licenze_disattivate.Add("D37F-B6B7-D560-ABF9-0247-59AB-1834-D92F");
            List_licenze_disattivate.Add("44F1-8C18-ECE5-7473-88AD-75FE-51A2-249A");
            List_licenze_disattivate.Add("A620-ABA9-78B5-3C4C-D747-B679-CD51-BA10");
            List_licenze_disattivate.Add("2584-E8BC-C2CC-5AD8-D025-600C-D7E5-380F");
            List_licenze_disattivate.Add("48C3-80EE-3C34-8306-B211-41D4-E61D-7AAC");
            List_licenze_disattivate.Add("08D5-5F3D-026F-BD0C-8039-8EBC-F4D5-4D1B");
            List_licenze_disattivate.Add("C677-236D-53A7-9B66-4DC1-74E4-921D-4C0D");
            List_licenze_disattivate.Add("D800-90FD-B06A-3930-1EB2-38C1-BB3B-551D");
            List_licenze_disattivate.Add("7AF7-07E0-FE9F-D8F8-D724-A706-7226-7DE1");
            List_licenze_disattivate.Add("6421-317D-C4B9-ED94-E8EF-28E8-BAFC-FC38");
            List_licenze_disattivate.Add("C47C-13B0-B646-BE1D-83D2-44CB-4467-8F71");
            List_licenze_disattivate.Add("8D11-5DF8-DFD0-28F8-6A1E-86FE-09D3-8DA0");
            List_licenze_disattivate.Add("B17F-C280-F1A8-8CC7-BD3B-BC0C-57A0-5EDA");
            List_licenze_disattivate.Add("08B7-4532-24FF-F72D-6E29-C835-E631-62A9");
            List_licenze_disattivate.Add("D0BD-C3F2-D900-C320-FB95-E1D5-EFBD-1CCB");
            List_licenze_disattivate.Add("2054-6979-7F2F-9AE5-5C70-7DB1-D240-C4C9");
            List_licenze_disattivate.Add("FBA8-75F5-FF89-7436-2CA2-5213-C7E2-0000");
            List_licenze_disattivate.Add("D286-340B-16CC-3D24-6D16-9CA1-2C6F-97DE");
            List_licenze_disattivate.Add("FA0C-E6EF-4D4F-0C52-37E3-9045-C9B1-A739");
            List_licenze_disattivate.Add("F43C-5433-C732-E381-BAC8-3BC2-014E-BAC7");
            List_licenze_disattivate.Add("D468-8FA2-F347-04F3-973E-BCF4-85E0-FDC0");
            List_licenze_disattivate.Add("1CEA-6041-3068-96DF-0F85-4A84-148E-4AA6");
            List_licenze_disattivate.Add("817F-FBE6-3423-D48E-6581-658F-F368-2842");
            List_licenze_disattivate.Add("D42B-5682-6C14-48B1-398F-9462-8C89-9D0C");
            List_licenze_disattivate.Add("1C5D-BEAE-2BFD-67EE-907E-9DD5-6F10-4D1F");
            List_licenze_disattivate.Add("2B97-2137-8FFD-6837-9BE2-9765-C06C-658F");
            List_licenze_disattivate.Add("F6DB-18BA-83C2-985A-8B53-B5BF-2EB0-73B1");
            List_licenze_disattivate.Add("AB82-D267-09C2-495C-888E-6A4E-1EE2-54F4");
            List_licenze_disattivate.Add("403E-DAB6-A04B-1536-FEBE-F095-9BBF-9C19");
            List_licenze_disattivate.Add("ACCE-126B-FC6D-D1DB-3156-AC9B-12CF-243F");
            List_licenze_disattivate.Add("A766-5850-61B8-B583-D0EE-F76E-70AF-E4B8");
            List_licenze_disattivate.Add("795A-C64E-7BE3-42AC-47C7-85FA-DB79-1FB5");
            List_licenze_disattivate.Add("4126-8444-9C76-0BB6-91EB-598B-4CC6-658C");
            List_licenze_disattivate.Add("B033-0120-7774-A60C-080D-55EB-D277-249A-0");
            List_licenze_disattivate.Add("5BE2-BF21-A42D-F818-6ABA-9395-116F-8265");
            List_licenze_disattivate.Add("6B3C-DAF5-E8BA-7FAC-157A-345B-67A5-1CF6");
            List_licenze_disattivate.Add("1A83-3BDF-2C4C-AD35-B6EB-5582-AA77-0CF9");
            List_licenze_disattivate.Add("455F-DC18-11CC-E5E9-B12E-C2A4-C624-127F");
            List_licenze_disattivate.Add("ADBB-03A2-9943-DECC-5D3E-AFA4-EF90-A66B");
            List_licenze_disattivate.Add("2E8A-42A5-CEEC-4FAB-CAF2-66E1-3D5D-3807");
            List_licenze_disattivate.Add("7E97-0949-EA07-4507-F32C-7030-FDB9-F85B");
            List_licenze_disattivate.Add("0-2582-08C9-19F7-7C18-DFB2-C441-F848-B069");
            List_licenze_disattivate.Add("5C96-8E73-0F32-2D15-900B-5099-DBD3-EC34");
            List_licenze_disattivate.Add("A5C2-D058-054B-30A1-8E33-C436-2DB9-3A3A");
            List_licenze_disattivate.Add("E535-88EC-F160-BBAB-0973-D5D9-0884-AEFC");
            List_licenze_disattivate.Add("B670-8C6A-9B05-E38C-6F38-EF32-289F-F6FA");
            List_licenze_disattivate.Add("BA4B-DA76-17D0-3A8E-2DDC-FE23-A2B3-BE5D");
            List_licenze_disattivate.Add("3C48-4CEE-DE51-0C73-2EEB-8B6D-24BC-8CBF");
            List_licenze_disattivate.Add("DD6B-AB5C-A86D-048B-D00B-D348-4C63-C7FA");
            List_licenze_disattivate.Add("0C30-52AE-3FD3-139B-553F-5A2E-1130-0A6A");
            List_licenze_disattivate.Add("0A75-632B-2085-7BC3-4F6E-5C12-D642-BE95");
            List_licenze_disattivate.Add("733B-E49E-4D78-9BF6-E274-28BB-E80C-8C1F");
            List_licenze_disattivate.Add("4201-7F09-7B70-7473-6446-A54C-9B12-8EF2");
            List_licenze_disattivate.Add("000-5F0A-D2A9-1C8D-950C-5DB8-7DCE-9C80-99CE");
            List_licenze_disattivate.Add("C9D4-4F8D-4343-8B58-756E-8203-0107-CB64");
            List_licenze_disattivate.Add("0-D2EC-9E65-E7D7-354E-030D-6268-9F5F-ECDE");
            List_licenze_disattivate.Add("46FA-9727-BF95-A50E-7C05-560E-ED66-6835");
            List_licenze_disattivate.Add("63FB-A124-C841-2E0D-96FA-02F1-8EDD-9CFA");
            List_licenze_disattivate.Add("");
            List_licenze_disattivate.Add("E5D1-433A-83A7-FA15-894E-5A9B-AAC2-11B4");
            List_licenze_disattivate.Add("3580-44E3-ACC7-DF1C-234E-CF87-7C96-52F7");
            List_licenze_disattivate.Add("5547-E903-9024-FFC0-75FF-4A9F-C500-245D");
            List_licenze_disattivate.Add("7A5F-5AF1-0A5A-1E95-DD8D-2095-B9B3-58D5");
            List_licenze_disattivate.Add("D976-BE1A-7B2A-83A6-3DF5-86AC-D401-B4F0");
            List_licenze_disattivate.Add("07D0-4F69-3F7A-BB38-9022-AF04-6375-71E8");
            List_licenze_disattivate.Add("DEED-DE89-659F-0EA2-C232-2A47-003E-7B2E");
            List_licenze_disattivate.Add("EC80-8C7B-88A5-95B3-5A1A-3226-A112-536A");
            List_licenze_disattivate.Add("E46D-F280-3C0F-7234-BDFE-27FC-E186-98BA");
            List_licenze_disattivate.Add("2BEE-AF1B-7748-D60B-F193-65D5-8609-7ABC");
            List_licenze_disattivate.Add("B6E8-B4DD-7746-A38B-FAAE-1A47-9D09-E962");
            List_licenze_disattivate.Add("DC59-1BCA-0464-112C-613C-0B74-1D66-C5FF");
            List_licenze_disattivate.Add("CFE3-2FBC-E275-AC8A-EB48-4543-82FA-E42F");
            List_licenze_disattivate.Add("E4A3-49F8-C617-B289-B24A-7D3F-5789-0B6D");
            List_licenze_disattivate.Add("8267-152C-3210-67EA-8CF0-F80D-17A4-C652");
            List_licenze_disattivate.Add("8D3A-6DE2-C3C6-36A5-6C6F-7667-8C70-3551");
            List_licenze_disattivate.Add("C172-560E-2E26-2307-9CF6-1D2B-CE82-18EE");
            List_licenze_disattivate.Add("D735-79F2-FE5E-BE1F-3F8C-D0E0-4B6B-67CA");
            List_licenze_disattivate.Add("BAA3-3036-81F7-CB48-8DDF-17BC-27A1-6B7C");
            List_licenze_disattivate.Add("36C9-C89B-012D-8975-86A5-BED5-CDC7-F0DA");
            List_licenze_disattivate.Add("9D9E-F499-9C1B-AA83-9642-3C8A-F91D-12C6");
            List_licenze_disattivate.Add("3EC5-5056-1ABF-6139-8B89-2B3E-97C9-618A");
            List_licenze_disattivate.Add("88DF-87C9-3523-EC2A-EE25-6327-203A-0945");
            List_licenze_disattivate.Add("E532-A4CE-6691-9743-43BC-D441-1330-50D1");
            List_licenze_disattivate.Add("F56F-37C3-4076-B7A8-D408-88BF-331C-");
            List_licenze_disattivate.Add("0-46FA-9727-BF95-A50E-7C05-560E-ED66-6835-0000");
            List_licenze_disattivate.Add("5ADF-BBDF-B975-B671-40FE-A5AC-DADA-A450");
            List_licenze_disattivate.Add("0000-FD53-BBCF-D550-C650-12B8-4111-0833-F1DB");
            List_licenze_disattivate.Add("3BC1-3E06-5A25-05B9-FCDC-DAE7-2EFD-33AE");
            List_licenze_disattivate.Add("94B5-B6BB-7681-EDF2-59EC-A5CD-018E-82A1");
            List_licenze_disattivate.Add("C2DD-8A0A-C0D2-F359-7E17-B946-3A6C-F5E7");
            List_licenze_disattivate.Add("9780-76C8-943A-FAAC-C7A4-6225-4529-FF70");
            List_licenze_disattivate.Add("ED7F-F62E-448F-4141-8F8B-DA77-9CF6-1716");
            List_licenze_disattivate.Add("F8F4-7695-73A5-0F35-A2A0-16E4-876F-38DD");
            List_licenze_disattivate.Add("C60B-63DA-020B-867B-7C18-C730-EDDC-1FCE");
            List_licenze_disattivate.Add("DF86-CEF0-23ED-7852-C032-1E6F-E21B-4922");
            List_licenze_disattivate.Add("2366-46C8-5716-9827-5DC1-F428-447D-3611");
            List_licenze_disattivate.Add("FF44-D48D-64AE-9D2C-5C0A-6C43-65C0-21BC");
            List_licenze_disattivate.Add("F0EF-913F-F8CE-088B-3D33-AF7E-5042-6A78");
            List_licenze_disattivate.Add("0F1B-8D2E-34FA-923C-637E-F980-6021-F99A");
            List_licenze_disattivate.Add("A658-CE32-C33D-10CE-DBB1-6145-27E1-5334");
            List_licenze_disattivate.Add("77A5-F0B6-9E85-2BF1-6C95-3753-2304-7E91");
            List_licenze_disattivate.Add("379D-785F-940E-6EE1-AB30-7E91-8A2F-7A26");
            List_licenze_disattivate.Add("3853-1E94-88C5-86BE-8A14-ABAF-61CE-3974");
            List_licenze_disattivate.Add("1DF6-7C32-38DC-9386-CB25-6DF6-FD72-502F");
            List_licenze_disattivate.Add("0DF4-D528-BBEB-1EAD-9ACB-9CB8-B98B-0635");
            List_licenze_disattivate.Add("E912-1635-5776-377A-C3AF-D4DF-DF3E-623B");
            List_licenze_disattivate.Add("5CFE-3892-5AD9-39C4-52DC-EC69-5497-1025");
        }

        /// <summary>
        /// Returns true when the trimmed fingerprint is in the revoked list. A blank or
        /// whitespace-only value returns false before the list is built. A null value throws at
        /// Trim, and this method does not catch it.
        /// </summary>
        public bool check_licenza_disattivata(string finger)
        {
            bool flag = false;
            if (finger.Trim() == "") return false;

            // The list is a new local on each call, so its Count is always 0 and it is filled
            // again every time. No state is kept between calls.
            List<string> List_licenze_disattivate = new List<string>();
            if (List_licenze_disattivate.Count == 0)
            {
                compila_lista_licenze_disattivate(List_licenze_disattivate);
            }
            // Example: " AB-CD " is trimmed to "AB-CD" and matches only that exact string. "ab-cd"
            // does not match it, because List.Contains uses ordinal string equality.
            if (List_licenze_disattivate.Contains(finger.Trim())) flag = true;
            // The list is emptied after the lookup, so only the boolean result outlives the call.
            List_licenze_disattivate.Clear();
            List_licenze_disattivate = null;
            return flag;
        }
    }
}
