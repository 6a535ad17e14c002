/*
 * Compresses and decompresses strings, single files, directory trees and file lists using three
 * formats: raw gzip/deflate streams of text, a custom gzip-wrapped record stream, and
 * System.IO.Packaging zip packages. ZipDirectory writes records through ZipFile(strDir,
 * strRelativePath, gzip), and UnzipToDirectory reads them back through UnzipFile until it reports
 * the end of the stream. Package archives are built by the ZipFiles overloads, which all funnel
 * into the Stream overload, and are read by UnzipFiles. Gzip text is read back as a CListString
 * with one item per line, optionally trimmed of leading lines or filtered by key. Every path taken
 * from an archive is resolved through CombineInsideBase before anything is written to disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;

namespace QualaLor
{
    public static class ZipHelper
    {
        /// <summary>
        /// Receives the relative path of each entry: ZipDirectory calls it before an entry is
        /// written and UnzipFile calls it after an entry's name is read.
        /// </summary>
        public delegate void ProgressDelegate(string strMensagem);

        /// <summary>
        /// Produces raw deflate data with no gzip header, with the text encoded by StreamWriter's
        /// default UTF-8 encoding.
        /// </summary>
        public static byte[] ZipStr(String str)
        {
            using(MemoryStream output = new MemoryStream())
            {
                using(DeflateStream gzip = new DeflateStream(output, CompressionMode.Compress))
                {
                    // Disposing the writer flushes it and closes the deflate stream, which writes
                    // the final block; only then does the buffer hold the complete compressed
                    // data.
                    using(StreamWriter writer = new StreamWriter(gzip))
                        writer.Write(str);
                }
                // MemoryStream.ToArray still works after the stream has been closed by the nested
                // disposals, so it is called outside the deflate block.
                return output.ToArray();
            }
        }

        /// <summary>
        /// Writes gzip data for the whole file to the same path with the extension changed to
        /// "zip", e.g. "c:\tmp\a.txt" becomes "c:\tmp\a.zip".
        /// </summary>
        public static void ZipFile(string strNomeArquivoASerCompactado)
        {
            FileStream originalFileStream = File.OpenRead(strNomeArquivoASerCompactado);
            byte[] bytes = new byte[originalFileStream.Length];
            originalFileStream.Read(bytes, 0, bytes.Length);
            originalFileStream.Close();
            FileStream compactedFileStream = File.Create(Path.ChangeExtension(strNomeArquivoASerCompactado, "zip"));
            GZipStream zipStream = new GZipStream(compactedFileStream, CompressionMode.Compress);
            zipStream.Write(bytes, 0, bytes.Length);
            zipStream.Close();
        }

        /// <summary>
        /// Appends one record of the custom format: a 4-byte character count, 2 bytes for each
        /// UTF-16 character of the path, a 4-byte content length, and the content. For "a\b.txt"
        /// holding 10 bytes, the record takes 4 + 14 + 4 + 10 = 32 bytes before compression.
        /// UnzipFile reads the fields back in exactly this order.
        /// </summary>
        public static void ZipFile(String strDir, String strRelativePath, GZipStream gzip)
        {
            char[] bytes = strRelativePath.ToCharArray();

            // BitConverter uses the machine's byte order, and UnzipFile decodes with BitConverter
            // as well, so both sides must agree on endianness.
            gzip.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            for(int i = 0; i< bytes.Length; ++i)
                gzip.Write(BitConverter.GetBytes(bytes[i]), 0, 2);

            // The whole file is loaded into memory, so its size must fit in one byte array and in
            // the 4-byte length field.
            byte[] content = File.ReadAllBytes(Path.Combine(strDir, strRelativePath));
            gzip.Write(BitConverter.GetBytes(content.Length), 0, 4);
            gzip.Write(content, 0, content.Length);
        }

        //
        // Summary:
        //     Creates a compressed package that contains the specified list of files.
        //
        // Parameters:
        //   path:
        //     The path of the package to create.
        //
        //   files:
        //     The file paths to add to the package.
        //
        //   compressionLevel:
        //     Indicates the level of compression to use.
        public static void ZipFiles(string path, System.Collections.Generic.IEnumerable<string> files, CompressionOption compressionLevel = CompressionOption.Normal)
        {
            // The file is opened with FileMode.Create, so an existing archive at path is replaced.
            using (FileStream destination = new FileStream(path, FileMode.Create))
            {
                ZipFiles(destination, files, compressionLevel);
            }
        }

        /// <summary>
        /// preenche um diretorio strInDir para um arquivo strOutFile
        /// </summary>
        /// <param name="strInDir"></param>
        /// <param name="strOutFile"></param>
        public static void ZipDirectory(String strInDir, String strOutFile, ProgressDelegate progress)
        {
            // Sorting fixes the entry order, so the same tree always produces records in the same
            // sequence.
            String[] files = Directory.GetFiles(strInDir, "*.*", SearchOption.AllDirectories);
            Array.Sort(files);

            // Works out where the relative part of each path begins. For "C:\data" (7 characters)
            // the offset is 8, which skips the separator, so "C:\data\x\y.txt" yields "x\y.txt";
            // for "C:\data\" the offset is also 8.
            int offset = (strInDir[strInDir.Length - 1] == Path.DirectorySeparatorChar) ?
                strInDir.Length : strInDir.Length + 1;
            using(FileStream writer = new FileStream(strOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
                using(GZipStream gzip = new GZipStream(writer, CompressionMode.Compress))
                    foreach(String fileName in files)
                    {
                        // Only the relative path is stored, which lets UnzipToDirectory rebuild
                        // the tree under any target folder.
                        String strRelativePath = fileName.Substring(offset);
                        if(progress != null)
                            progress(strRelativePath);
                        ZipFile(strInDir, strRelativePath, gzip);
                    }
        }
        //
        // Summary:
        //     Creates a compressed package that contains the specified list of files.
        //
        // Parameters:
        //   files:
        //     The file paths to add to the package.
        //
        //   compressionLevel:
        //     Indicates the level of compression to use.
        //
        // Returns:
        //     Byte array of an in-memory zip archive.
        public static byte[] ZipFiles(System.Collections.Generic.IEnumerable<string> files, CompressionOption compressionLevel = CompressionOption.Normal)
        {
            // The inner call disposes the package before returning, which completes the zip
            // structure, so ToArray afterwards returns a whole archive.
            using (MemoryStream destination = new MemoryStream())
            {
                ZipFiles(destination, files, compressionLevel);

                destination.Flush();

                return destination.ToArray();
            }
        }
        //
        // Summary:
        //     Creates a compressed package that contains the specified list of files.
        //
        // Parameters:
        //   destination:
        //     Written with the Zip archive bytes.
        //
        //   files:
        //     The file paths to add to the package.
        //
        //   compressionLevel:
        //     Indicates the level of compression to use.
        public static void ZipFiles(Stream destination, System.Collections.Generic.IEnumerable<string> files, CompressionOption compressionLevel)
        {
            // Package.Open in FileMode.Create needs a stream it can read, write and seek, as the
            // FileStream and MemoryStream callers supply.
            using (Package package = Package.Open(destination, FileMode.Create))
            {
                foreach (string path in files)
                {
                    // Only the file name becomes the part URI, so two inputs with the same name in
                    // different folders map to the same part, which CreatePart refuses.
                    Uri partUri = new Uri(@"/" + Path.GetFileName(path), UriKind.Relative);
                    // The content type is built from the extension, e.g. "report.pdf" gives
                    // "data/pdf".
                    string typeName = @"data/" + GetFileExtentionName(path);

                    using (var streamDestination = package.CreatePart(partUri, typeName, compressionLevel).GetStream())
                        using (var streamSource = new FileStream(path, FileMode.Open, FileAccess.Read))
                            CopyStream(streamSource, streamDestination);
                }
            }
        }

        /// <summary>
        /// Decompresses gzip data and returns one list item per text line, with line endings
        /// removed.
        /// </summary>
        public static CListString Unzip(Byte[] vtbDados)
        {
            CListString lstSaida = new CListString();

            using(MemoryStream mem = new MemoryStream(vtbDados))
                using(GZipStream gzip = new GZipStream(mem, CompressionMode.Decompress))
                using(StreamReader reader = new StreamReader(gzip))
                {
                    String strLinha = reader.ReadLine();
                    while(strLinha != null)
                    {
                        lstSaida.Add(strLinha);
                        strLinha = reader.ReadLine();
                    }
                }

            return lstSaida;
        }


        public static CListString Unzip(Byte[] vtbDados, String strChave, String strChaveAdiconal, bool bManterChaveAdicional)
        {
            // Wraps the single extra key in an array so the multi-key overload does the filtering.
            return Unzip(vtbDados, strChave, new String[] { strChaveAdiconal }, bManterChaveAdicional);
        }

        /// <summary>
        /// Treats each line containing strChave as the start of a block that runs until the next
        /// such line. Lines before the first key line are always kept. A block is removed, along
        /// with its key line, unless its key line passes the test on the extra keys. With an empty
        /// extra-key array, bRemover stays true, so every keyed block is removed.
        /// </summary>
        public static CListString Unzip(Byte[] vtbDados, String strChave, String[] strsChaveAdiconais, bool bManterChavesAdicionais)
        {
            CListString cListString = Unzip(vtbDados);
            bool bRemover;
            int iLinha = 0;
            while(iLinha < cListString.Count)
            {
                // Lines without the key are passed over, so only key lines can trigger a removal.
                if(cListString[iLinha].Contains(strChave))
                {
                    bRemover = true;
                    for(int iChaveAdiconal = 0; iChaveAdiconal < strsChaveAdiconais.Length; iChaveAdiconal++)
                    {
                        // When keeping, a key line survives if it contains any extra key. Example:
                        // lines "K A","x","K B","y" with key "K" and extra "A" give "K A","x".
                        if(bManterChavesAdicionais)
                        {
                            if(cListString[iLinha].Contains(strsChaveAdiconais[iChaveAdiconal]))
                            {
                                bRemover = false;
                                break;
                            }
                        }
                        else
                        {
                            // When not keeping, a key line survives if it lacks at least one extra
                            // key, so a block is removed only when its key line contains all of
                            // them. The same example then gives "K B","y".
                            if(!cListString[iLinha].Contains(strsChaveAdiconais[iChaveAdiconal]))
                            {
                                bRemover = false;
                                break;
                            }
                        }
                    }
                    if(bRemover)
                    {
                        // iLinha is not advanced after RemoveAt, because the following line has
                        // shifted into the same index.
                        cListString.RemoveAt(iLinha);
                        // excluir as linhas seguintes a serem desconsideradas;
                        while((iLinha < cListString.Count) && (!cListString[iLinha].Contains(strChave)))
                            cListString.RemoveAt(iLinha);
                    }
                    else
                        iLinha++;
                }
                else
                    iLinha++;
            }

            return cListString;
        }


        public static CListString Unzip(Byte[] vtbDados, int linhaInicial0)
        {
            CListString lstSaida = new CListString();

            using(MemoryStream mem = new MemoryStream(vtbDados))
                using(GZipStream gzip = new GZipStream(mem, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(gzip))
                    {
                        int iLinha = 0;
                        String strLinha = reader.ReadLine();
                        while(strLinha != null)
                        {
                            if(iLinha >= linhaInicial0)
                                lstSaida.Add(strLinha.StrComApenasUmEspaco());
                            strLinha = reader.ReadLine();
                            iLinha++;
                        }
                    }

            return lstSaida;
        }

        /// <summary>
        /// Reads a package archive held in memory and extracts its parts under strCaminhoPastaBase.
        /// </summary>
        public static void Unzip(Byte[] vtbDados, String strCaminhoPastaBase)
        {
            using(MemoryStream ms = new MemoryStream(vtbDados))
            {
                UnzipFiles(ms, strCaminhoPastaBase);
            }
        }

        /// <summary>
        /// Reads a gzip file from disk as text and returns its lines.
        /// </summary>
        public static CListString UnzipList(String strNomeArquivoASerDescompactado)
        {
            CListString lstSaida = new CListString();

            using(FileStream originalFileStream = File.OpenRead(strNomeArquivoASerDescompactado))
                using(GZipStream zipStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(zipStream))
                    {
                        String strAux = reader.ReadLine();
                        while(strAux != null)
                        {
                            lstSaida.Add(strAux);
                            strAux = reader.ReadLine();
                        }
                    }

            return lstSaida;
        }

        public static CListString UnzipList(Byte[] input)
        {
            CListString lstSaida = new CListString();

            using(MemoryStream mem = new MemoryStream(input))
                using(GZipStream gzip = new GZipStream(mem, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(gzip))
                    {
                        String strLinha = reader.ReadLine();
                        while(strLinha != null)
                        {
                            lstSaida.Add(strLinha);
                            strLinha = reader.ReadLine();
                        }
                    }

            return lstSaida;
        }

        /// <summary>
        /// Replaces every CStringMistas.cPonto character on every line with cSeparadorDecimais,
        /// whether or not the line holds numbers.
        /// </summary>
        public static CListString UnzipList(Byte[] input, char cSeparadorDecimais)
        {
            CListString lstListaOriginal = UnzipList(input);
            CListString lstSaida = new CListString();

            for(int iLinha = 0; iLinha < lstListaOriginal.Count; iLinha++)
                lstSaida.Add(lstListaOriginal[iLinha].Replace(CStringMistas.cPonto, cSeparadorDecimais));
            return lstSaida;
        }


        /// <summary>
        /// Does the same skipping and StrComApenasUmEspaco processing as Unzip(Byte[], int).
        /// </summary>
        public static CListString UnzipList(Byte[] input, int linhaInicial0)
        {
            CListString lstSaida = new CListString();

            using(MemoryStream mem = new MemoryStream(input))
                using(GZipStream gzip = new GZipStream(mem, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(gzip))
                    {
                        int iLinha = 0;
                        String strLinha = reader.ReadLine();
                        while(strLinha != null)
                        {
                            if(iLinha >= linhaInicial0)
                                lstSaida.Add(strLinha.StrComApenasUmEspaco());
                            strLinha = reader.ReadLine();
                            iLinha++;
                        }
                    }

            return lstSaida;
        }

        /// <summary>
        /// Decompresses a gzip file into a file with the same path and a "txt" extension, copying
        /// 4096 bytes at a time.
        /// </summary>
        public static void Unzip(String strNomeArquivoASerDescompactado)
        {
            FileStream originalFileStream = File.OpenRead(strNomeArquivoASerDescompactado);
            // The leaveOpen argument is true, so closing the gzip stream does not close
            // originalFileStream, and it is closed separately at the end.
            GZipStream zipStream = new GZipStream(originalFileStream, CompressionMode.Decompress, true);
            FileStream decompactedFileStream = File.Create(Path.ChangeExtension(strNomeArquivoASerDescompactado, "txt"));
            byte[] buffer = new byte[4096];

            while(true)
            {
                // Read returns 0 only at the end of the decompressed data, which is what ends the
                // loop.
                int iLeituraDados = zipStream.Read(buffer, 0, 4096);
                if(iLeituraDados != 0)
                {
                    decompactedFileStream.Write(buffer, 0, iLeituraDados);
                }

                if(iLeituraDados == 0)
                {
                    break;
                }
            }

            zipStream.Close();
            decompactedFileStream.Close();
            originalFileStream.Close();
        }

        /// <summary>
        /// Reads one record in the layout written by ZipFile(strDir, strRelativePath, gzip) and
        /// writes its content to disk. Returns false only when fewer than 4 header bytes remain,
        /// which is how the end of the stream is detected.
        /// </summary>
        public static bool UnzipFile(String strDir, GZipStream gzip, ProgressDelegate progress)
        {
            byte[] bytes = new byte[4];
            int count = ReadFully(gzip, bytes, 4);

            if(count < 4) return false;

            int length = BitConverter.ToInt32(bytes, 0);
            bytes = new byte[2];
            System.Text.StringBuilder filename = new System.Text.StringBuilder();
            for(int i = 0; i < length; ++i)
            {
                // Each 2-byte group is decoded as one UTF-16 character of the stored relative
                // path.
                ReadFully(gzip, bytes, 2);
                char c = BitConverter.ToChar(bytes, 0);
                filename.Append(c);
            }

            string strFileName = filename.ToString();

            if(progress != null)
                progress(strFileName);

            bytes = new byte[4];
            ReadFully(gzip, bytes, 4);
            int nFileLen = BitConverter.ToInt32(bytes, 0);
            bytes = new byte[nFileLen];
            ReadFully(gzip, bytes, bytes.Length);

            // The stored name comes from the archive, so it is resolved through CombineInsideBase,
            // which throws before any file is written if the name points outside strDir.
            string filePath = CombineInsideBase(strDir, strFileName);
            string strDirPath = Path.GetDirectoryName(filePath);
            // Missing intermediate folders are created, so nested relative paths like "x\y.txt"
            // can be restored.
            if(!Directory.Exists(strDirPath))
                Directory.CreateDirectory(strDirPath);
            using(FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                fs.Write(bytes, 0, nFileLen);

            return true;
        }


        public static void UnzipToDirectory(String strNomeArquivoZipado, String strDir, ProgressDelegate progress)
        {
            using(FileStream reader = new FileStream(strNomeArquivoZipado, FileMode.Open, FileAccess.Read,
                FileShare.None))
            {
                // UnzipFile is called repeatedly, one record per call, until it returns false.
                using(GZipStream gzip = new GZipStream(reader, CompressionMode.Decompress, true))
                    while(UnzipFile(strDir, gzip, progress)) ;
            }
        }



        public static void Unzip(String strNomeArquivoASerDescompactado, String strCaminhoPastaBase)
        {
            using (FileStream fs = new FileStream(strNomeArquivoASerDescompactado, FileMode.Open))
            {
                UnzipFiles(fs, strCaminhoPastaBase);
            }
        }

        /// <summary>
        /// Creates the base folder if it is missing, then writes each package part into it under
        /// the part's URI path.
        /// </summary>
        public static void UnzipFiles(Stream fluxoEntrada, String strCaminhoPastaBase)
        {
            if (!Directory.Exists(strCaminhoPastaBase))
            {
                Directory.CreateDirectory(strCaminhoPastaBase);
            }

            //Open Zip container (zip file)
            using (Package package = Package.Open(fluxoEntrada, FileMode.Open))
            {

                //List all files in zip container
                foreach (PackagePart part in package.GetParts())
                {
                    //Getting internal zip path to file
                    var zipPartPath = part.Uri.ToString().Substring(1);

                    //Getting zip path
                    var path = CombineInsideBase(strCaminhoPastaBase, zipPartPath);

                    // FileMode.Create replaces any existing file with the same name.
                    using (var streamSource = part.GetStream())
                    using (var streamDestination = new FileStream(path, FileMode.Create))
                    {
                        CopyStream(streamSource, streamDestination);
                    }
                }
            }
        }

        /// <summary>
        /// Decompresses gzip data and returns the whole text as one string, line endings included.
        /// </summary>
        public static String UnzipToStr(Byte[] vtbDados)
        {
            using(MemoryStream mem = new MemoryStream(vtbDados))
                using(GZipStream gzip = new GZipStream(mem, CompressionMode.Decompress))
                    using(StreamReader reader = new StreamReader(gzip))
                    {
                        return reader.ReadToEnd();
                    }
        }

        /// <summary>
        /// Returns the extension without its leading character when the extension starts with
        /// CStringMistas.strPonto, e.g. ".pdf" gives "pdf"; an empty extension is returned as it
        /// is.
        /// </summary>
        static string GetFileExtentionName(string path)
        {
            string fileExtention = Path.GetExtension(path);

            if (!string.IsNullOrWhiteSpace(fileExtention) &&
                fileExtention.StartsWith(CStringMistas.strPonto))
            {
                fileExtention = fileExtention.Substring(1);
            }

            return fileExtention;
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and requires the combined path to start with the
        /// base path. Adding the trailing separator keeps "C:\out" from matching "C:\outside\f". A
        /// rooted or ".."-escaping strRelative resolves outside the base and throws
        /// InvalidDataException. The comparison ignores case.
        /// </summary>
        private static string CombineInsideBase(string strBase, string strRelative)
        {
            string strBaseFull = Path.GetFullPath(Path.Combine(strBase, "."));
            if (!strBaseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                strBaseFull += Path.DirectorySeparatorChar;
            string strFull = Path.GetFullPath(Path.Combine(strBase, strRelative));
            if (!strFull.StartsWith(strBaseFull, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Entry path is outside the target directory: " + strRelative);
            return strFull;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than requested, so the loop keeps reading. The total
        /// is less than count only when the stream ends first.
        /// </summary>
        private static int ReadFully(Stream source, byte[] buffer, int count)
        {
            int total = 0;
            int read;
            while (total < count && (read = source.Read(buffer, total, count - total)) > 0)
                total += read;
            return total;
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, without buffering the whole content in
        /// memory.
        /// </summary>
        static void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[4096];
            int read;

            while ((read = source.Read(buffer, 0, 4096)) > 0)
            {
                destination.Write(buffer, 0, read);
            }
        }
    }
}
