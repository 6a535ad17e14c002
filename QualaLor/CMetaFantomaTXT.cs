/*
 * Converts voxel phantoms and OBJ model files into text output, driven by a spreadsheet (Planilha)
 * whose output list supplies either keyword pairs or a bounding box. The OBJ filter reads an OBJ
 * file and keeps only the lines whose leading keyword matches a spreadsheet key. It writes those
 * lines with the keyword replaced. The SGI path loads a labelled voxel volume and hands it to
 * CriaListOBJ, which turns each label into an OBJ object made of the exposed square faces of its
 * voxels, placed inside the spreadsheet's min/max box. The two methods that write files run in the
 * same order: save the form caption and show the busy state, do the work, restore the caption and
 * cursor, then close the application through CControles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.IO;

using C1.WPF.C1Chart;

using C1.WPF.C1Chart.Extended;



namespace QualaLor
{
    public class CMetaFantomaTXT
    {
        /// <summary>
        /// Reads five string pairs from the spreadsheet and loads the selected file into a Base64
        /// string; it does not restore the caption or write any output.
        /// </summary>
        public static void Cria_E_SalvaMAX(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenMAX)
        {
            string strTxtFormerly = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            // Each CSzs2D element pairs a STRColunas value with a STRLinhas value; indexing up to
            // [4] needs at least five entries, otherwise an IndexOutOfRangeException is thrown.
            CSzs2D[] vetSz2D = CSzs2D.ToArray1DSz2(plh.listaSaida, 2, 3);
            string strVertex_Colour = vetSz2D[0].STRColunas; string strVertex_Count = vetSz2D[0].STRLinhas;
            string strTextureS = vetSz2D[1].STRColunas; string strTextureT = vetSz2D[1].STRLinhas;
            string strTextureImage = vetSz2D[2].STRColunas; string strImageName = vetSz2D[2].STRLinhas;
            string strTriangles = vetSz2D[3].STRColunas; string strTriangle_Count = vetSz2D[3].STRLinhas;
            string strMM3dimage = vetSz2D[4].STRColunas; string strVertex_Data = vetSz2D[4].STRLinhas;    

            FileStream fsEntrada = new FileStream(dlgOpenMAX.FileName, FileMode.Open, FileAccess.Read);
            BinaryReader brEntrada = new BinaryReader(fsEntrada);
            // The whole file is read in one call; Convert.ToInt32 throws OverflowException for
            // files longer than int.MaxValue bytes.
            byte[] vetEntrada = brEntrada.ReadBytes(Convert.ToInt32(fsEntrada.Length));
            string strBase64Image = Convert.ToBase64String(vetEntrada);
        }



        /// <summary>
        /// Filters an OBJ file through three keyword pairs from the spreadsheet and saves the kept
        /// lines to a text file chosen by the user.
        /// </summary>
        public static void Cria_E_SalvaOBJ(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenOBJ)
        {
            // The old caption is kept so that LiberaObjetoVoltaLegedaCursorPadroes can put it
            // back, which happens only on the save path.
            string strTxtFormerly = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            // In each pair, STRColunas is the keyword looked for in the OBJ lines and STRLinhas is
            // what is written out in its place.
            CSzs2D[] vetSz = CSzs2D.ToArray1DSz2(plh.listaSaida, 2, 3);

            string strLinhasTamanho = vetSz[0].STRColunas; string strLinhasTamanhoX = vetSz[0].STRLinhas;
            string strPontoComRotulosMin = vetSz[1].STRColunas; string strPontoComRotulosMinX = vetSz[1].STRLinhas;
            string strIdentificadorVertice = vetSz[2].STRColunas; string strIdentificadorVerticeX = vetSz[2].STRLinhas;


            FileStream fs = new FileStream(dlgOpenOBJ.FileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string strLinha = null;
            strLinha = sr.ReadLine();
            List<string> lstOut = new List<string>();
            while (strLinha != null)
            {
                if (!string.IsNullOrEmpty(strLinha))
                {
                    // The split below takes token 0 as the keyword, so spacing in the line is
                    // normalised first by CString.StrComApenasUmEspaco.
                    strLinha = CString.StrComApenasUmEspaco(strLinha);
                    // Unlike the other two keys, this one matches anywhere in the line and adds
                    // only the fixed replacement, not the line content; a line holding it twice
                    // still adds one entry.
                    if (strLinha.Contains(strLinhasTamanho)) lstOut.Add(strLinhasTamanhoX);
                    // Contains is only a prefilter; the Equals on token 0 means only lines that
                    // start with the exact key count, so a key "v" would not pick up a line
                    // starting "vt".
                    if (strLinha.Contains(strPontoComRotulosMin))
                    {
                        string[] vetStrLinha = strLinha.Split(CString.cEspacoBranco);
                        // Replace swaps every occurrence of the key in the line, not just the
                        // leading token.
                        if (vetStrLinha[0].Equals(strPontoComRotulosMin)) lstOut.Add(strLinha.Replace(strPontoComRotulosMin, strPontoComRotulosMinX));
                    }
                    if (strLinha.Contains(strIdentificadorVertice))
                    {
                        string[] vetStrLinha = strLinha.Split(CString.cEspacoBranco);
                        if (vetStrLinha[0].Equals(strIdentificadorVertice))
                        {
                            string strLinhaOut = strIdentificadorVerticeX;
                            // Each token after the keyword is split on cBarraInclinadaDireita and
                            // only its first part is kept; a token without that separator passes
                            // through whole. A keyword followed by three tokens gives the
                            // replacement plus three values.
                            for (int i = 1; i < vetStrLinha.Length; i++)
                            {
                                string[] vetStrValor = vetStrLinha[i].Split(CString.cBarraInclinadaDireita);
                                strLinhaOut += String.Format(" {0}", vetStrValor[0]);
                            }
                            lstOut.Add(strLinhaOut);
                        }
                    }
                }
                strLinha = sr.ReadLine();
            }
            // The input is closed before the save dialog opens, so the source file is not held
            // while the user picks a target.
            sr.Close();
            fs.Close();

            SaveFileDialog dlgSaveTXT = CIO.CriaSaveFileDialogTexto(EnumTextFormat.txt);
            // On cancel nothing is written, and the caption and busy cursor are left as they are
            // while the application keeps running.
            if (dlgSaveTXT.ShowDialog() == DialogResult.OK)
            {
                FileStream fsOut = new FileStream(dlgSaveTXT.FileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fsOut);
                for (int i = 0; i < lstOut.Count; i++) sw.WriteLine(lstOut[i]);
                sw.Flush();
                sw.Close();
                fsOut.Close();
                CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strTxtFormerly, dlgOpenOBJ, dlgSaveTXT);
                // The application is closed right after a successful save.
                CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
            }
            else
            {
               
            }
        }



        /// <summary>
        /// Converts an SGI phantom into an OBJ file written next to the input, without a save
        /// dialog.
        /// </summary>
        public static void CriaSGI_E_SalvaOBJ(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenSGI)
        {
            string strTxtFormerly = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            // The first two points taken from columns 2, 3 and 4 are the min and max corners of
            // the physical box, so the spreadsheet needs at least two such rows.
            Point3DCollection vetPtr3d = CConverte.ToPoint3DCollection(plh.listaSaida, 2, 3, 4);
            Point3D ptr3dMin = vetPtr3d[0];
            Point3D ptr3dMax = vetPtr3d[1];

            CFantoma fan = CFantoma.ToCFantoma(dlgOpenSGI);
            Szi3D szFan = fan.Size;

            // Voxel size per axis is the box extent divided by the voxel count; CriaListOBJ
            // computes the same value again from the same inputs.
            Point3D ptr3dVoxelResolution = new Point3D((ptr3dMax.X - ptr3dMin.X) / szFan.Colunas, (ptr3dMax.Y - ptr3dMin.Y) / szFan.Linhas, (ptr3dMax.Z - ptr3dMin.Z) / szFan.Fatias);
            List<byte> lstIdsFantoma = CFantoma.ObtemIds(false, fan);

            int intQuantidadeIds = lstIdsFantoma.Count;

            string strF4 = CString.strF4;
            string strFormato = CString.StrFormato(intQuantidadeIds);
            // The output keeps the SGI file's directory and base name and swaps in the obj
            // extension from dicionarioFormatoTexto; FileMode.Create truncates any existing file
            // with that name.
            string strPath = Path.GetDirectoryName(dlgOpenSGI.FileName);
            string strNomeBaseOBJ = CString.StrNomeBase(dlgOpenSGI.FileName) + CString.strPonto + CIO.dicionarioFormatoTexto[EnumTextFormat.obj];
            string strNomePathOBJ = strPath + CString.strBarraInclinadaEsquerda + strNomeBaseOBJ;

            // The OBJ base name is also passed as the name written in the header line.
            List<string> lstStrOutputOBJ = CriaListOBJ(strNomeBaseOBJ, ptr3dMin, ptr3dMax, fan);
            FileStream fsOut = new FileStream(strNomePathOBJ, FileMode.Create, FileAccess.Write);
            StreamWriter swOut = new StreamWriter(fsOut);
            for(int i =0; i < lstStrOutputOBJ.Count; i++) swOut.WriteLine(lstStrOutputOBJ[i]);
            swOut.Flush();
            swOut.Close();
            fsOut.Close();
            CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strTxtFormerly, dlgOpenSGI);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }
        





        /// <summary>
        /// Converts the binary phantom with CFantoma.ToCFantoma and delegates to the CFantoma
        /// overload.
        /// </summary>
        public static List<string> CriaListOBJ(string strNomeBaseMaisExtensaoSaida, Point3D ptr3dXYZmin, Point3D ptr3dXYZmax, CFantomaBin fanbitEntrada)
        {
            return CriaListOBJ(strNomeBaseMaisExtensaoSaida, ptr3dXYZmin, ptr3dXYZmax, CFantoma.ToCFantoma(fanbitEntrada));
        }
        /// <summary>
        /// For each id, scans that id's bounding box and emits one quad for every voxel face whose
        /// neighbour has a different id. Vertices are not shared: each quad writes its own four v
        /// lines, so a single isolated voxel gives 24 v lines and 6 f lines.
        /// </summary>
        public static List<string> CriaListOBJ(string strNomeBaseMaisExtensaoSaida, Point3D ptr3dXYZmin, Point3D ptr3dXYZmax, CFantoma fanEntrada)
        {
            List<byte> lstId = CFantoma.ObtemIds(false, fanEntrada);
            int intQtIds = lstId.Count;
            Szi3D szFanEntrada = fanEntrada.Size;
            // Example: X from 0 to 10 over 100 columns gives a step of 0.1, which
            // InterpolacaoLinear uses with the min corner to turn grid corner indices into
            // coordinates.
            Point3D ptr3dVoxel = new Point3D((ptr3dXYZmax.X - ptr3dXYZmin.X) / szFanEntrada.Colunas, (ptr3dXYZmax.Y - ptr3dXYZmin.Y) / szFanEntrada.Linhas, (ptr3dXYZmax.Z - ptr3dXYZmin.Z) / szFanEntrada.Fatias);
        
            List<string> lstOut = new List<string>();
            // The header is strArcoDaVelha followed by the output name, then a bare strArcoDaVelha
            // line and a blank line; with no ids, these three lines are the whole result.
            string strMtltLibMenosIds = String.Format("{0} {1}", CString.strArcoDaVelha, strNomeBaseMaisExtensaoSaida);
            lstOut.Add(strMtltLibMenosIds);
            lstOut.Add(CString.strArcoDaVelha);
            lstOut.Add(string.Empty);

            string strStartObject = "object Objeto";
            string strStartV = "v";
            string strStartF = "f";
            string strF4 = CString.strF4;
            string strFmtIntQtIds = CString.StrFormato(intQtIds);
            
            Point3D auxPnt3d;
            byte bytCorrente;
            // bytBaixo stays 0 and is passed as the first argument to ObtemIdsVizinhos7 for every
            // voxel.
            byte bytBaixo = 0;
            List<Szi3D> lstSzi3d = new List<Szi3D>();
            for (int p = 0; p < intQtIds; p++)
            {
                bytCorrente = lstId[p];
                // The box of voxels carrying this id limits the scan so the whole volume is not
                // visited for every id.
                paralelepipedo prlp = paralelepipedo.ToParalelepipedo((double)bytCorrente, fanEntrada);

                // Objects are numbered from 1, using the number format CString.StrFormato derives
                // from the id count.
                lstOut.Add(strStartObject + (p + 1).ToString(strFmtIntQtIds));
                lstOut.Add(CString.strArcoDaVelha);
                lstOut.Add(string.Empty);

                int intLIMINFx, intLIMSUPx, intLIMINFy, intLIMSUPy, intLIMINFz, intLIMSUPz;

                // The limits are inclusive, which is why every loop below uses <=.
                paralelepipedo.LimitesInclusive(prlp, out intLIMINFx, out intLIMINFy, out intLIMINFz, out intLIMSUPx, out intLIMSUPy, out intLIMSUPz);

                Szi3D[] vetFoo;
                for (int k = intLIMINFz; k <= intLIMSUPz; k++)
                {
                    for (int j = intLIMINFy; j <= intLIMSUPy; j++)
                    {
                        for (int i = intLIMINFx; i <= intLIMSUPx; i++)
                        {
                            // The phantom indexer takes slice, row, column (k, j, i), while Szi3D
                            // takes (i, j, k).
                            if (fanEntrada[k, j, i] == bytCorrente)
                            {
                                byte bytForaAcima, bytForaEsquerda, bytForaFrente, bytForaAbaixo, bytForaDireita, bytForaTras;
                                // A face is emitted only where the neighbour's id differs from the
                                // current one, so faces shared by two voxels of the same id are
                                // skipped and only the label's surface remains.
                                CFantoma.ObtemIdsVizinhos7(bytBaixo, new Szi3D(i, j, k), fanEntrada, out bytForaAcima, out bytForaAbaixo, out bytForaEsquerda, out bytForaDireita, out bytForaFrente, out bytForaTras);

                                if (bytForaAcima != bytCorrente)
                                {
                                    int kx = i;
                                    // Corners are lattice indices, so i+1, j+1 and k+1 can reach
                                    // one past the last voxel; this face lies on the plane x = i
                                    // and spans y and z.
                                    vetFoo = new Szi3D[] { new Szi3D(kx, j, k), new Szi3D(kx, j, k + 1), new Szi3D(kx, j + 1, k + 1), new Szi3D(kx, j + 1, k) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    // OBJ negative indices count back from the latest vertex, so
                                    // -4 to -1 are the four just written; the embedded \n plus
                                    // WriteLine leaves a blank line after each face.
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }
                                
                                
                                if (bytForaAbaixo != bytCorrente)
                                {
                                    // The opposite face on the plane x = i+1.
                                    int kx = i + 1;
                                    // The corners are listed in the reverse cyclic order of the x
                                    // = i face, so the two faces keep the same orientation
                                    // relative to the voxel.
                                    vetFoo = new Szi3D[] { new Szi3D(kx, j, k), new Szi3D(kx, j + 1, k), new Szi3D(kx, j + 1, k + 1), new Szi3D(kx, j, k + 1) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }


                                if (bytForaEsquerda != bytCorrente)
                                {
                                    int ky = j;
                                    // Face on the plane y = j, spanning x and z.
                                    vetFoo = new Szi3D[] { new Szi3D(i, ky, k), new Szi3D(i + 1, ky, k), new Szi3D(i + 1, ky, k + 1), new Szi3D(i, ky, k + 1) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }
 

                                if (bytForaDireita != bytCorrente)
                                {
                                    int ky = j + 1;
                                    // Face on the plane y = j+1, with corners in the reverse order
                                    // of the y = j face.
                                    vetFoo = new Szi3D[] { new Szi3D(i, ky, k), new Szi3D(i, ky, k + 1), new Szi3D(i + 1, ky, k + 1), new Szi3D(i + 1, ky, k) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }


                                if (bytForaFrente != bytCorrente)
                                {
                                    int kz = k;
                                    // Face on the plane z = k, spanning x and y.
                                    vetFoo = new Szi3D[] { new Szi3D(i, j, kz), new Szi3D(i, j + 1, kz), new Szi3D(i + 1, j + 1, kz), new Szi3D(i + 1, j, kz) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }


                                if (bytForaTras != bytCorrente)
                                {
                                    int kz = k + 1;
                                    // Face on the plane z = k+1, with corners in the reverse order
                                    // of the z = k face.
                                    vetFoo = new Szi3D[] { new Szi3D(i, j, kz), new Szi3D(i + 1, j, kz), new Szi3D(i + 1, j + 1, kz), new Szi3D(i, j + 1, kz) };
                                    for (int l = 0; l < vetFoo.Length; l++)
                                    {
                                        auxPnt3d = CMatematica.InterpolacaoLinear(vetFoo[l], ptr3dXYZmin, ptr3dVoxel, szFanEntrada);
                                        lstOut.Add(String.Format("{0} {1} {2} {3}", strStartV, auxPnt3d.X.ToString(strF4), auxPnt3d.Y.ToString(strF4), auxPnt3d.Z.ToString(strF4)));
                                    }
                                    lstOut.Add(String.Format("{0} -4 -3 -2 -1\n", strStartF));
                                }
 
                            }
                        }
                    }
                }
            }
            // The caller writes these lines in order, one per line, to the OBJ file.
            return lstOut;
        }
    }// final da classe
}
