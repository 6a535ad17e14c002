  using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace QualaLor
{
  public partial class CFantoma
  {
    public static void FantomasSinteticos_PlhArrayList(Form forma, Planilha plh, CFantoma fanEntrada, string strNomeArquivoDadosTXT)
    {
      const int acao = 0; //tirar(0=puxar voxel de baixo para cima ou vice-versa, -1) ou inserir (0 = igual acima, 1)
      #region FantomaSintéticoXY do pênis sadio
      // The first two spreadsheet rows hold the start and end indices in fields 1 to 3. Both ends
      // are inclusive.
      CLinhaWF l = plh.listaSaida[0] as CLinhaWF;
      uint ibegin = Convert.ToUInt32(l.STRS[1]);
      uint jbegin = Convert.ToUInt32(l.STRS[2]);
      uint kbegin = Convert.ToUInt32(l.STRS[3]);

      l = plh.listaSaida[1] as CLinhaWF;
      uint iend = Convert.ToUInt32(l.STRS[1]);
      uint jend = Convert.ToUInt32(l.STRS[2]);
      uint kend = Convert.ToUInt32(l.STRS[3]);

      Point3D ptr3DIJKIni = new Point3D(ibegin, jbegin, kbegin);
      Point3D ptr3DIJKFim = new Point3D(iend, jend, kend);

      try
      {
        // Dimensions are given as slices, lines, columns. For example, kbegin 10 and kend 19 give
        // 10 slices.
        CFantoma fanNovo = new CFantoma(kend - kbegin + 1, jend - jbegin + 1, iend - ibegin + 1);
        for (uint k = kbegin; k <= kend; k++)
          for (uint j = jbegin; j <= jend; j++)
            for (uint i = ibegin; i <= iend; i++)
              fanNovo[k - kbegin, j - jbegin, i - ibegin] = fanEntrada[k, j, i];

        FileStream fsDados = new FileStream(strNomeArquivoDadosTXT, FileMode.Open, FileAccess.Read);
        StreamReader srDados = new StreamReader(fsDados);
        string strAux = srDados.ReadLine();
        int iValTemp;
        int iMinVoxel = 25;
        int iMaxEnergia = 230;
        int maxEnergia = 0;      //Energia máxima
        string[] strsDados = null;
        List<string> lstStr = new List<string>();
        //procura a energia máxima no arquivo de dados
        string sep = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
        forma.Text = "Obtendo a energia máxima...";
        // Reading stops at the first empty line. Any lines after it are ignored in both passes.
        while (strAux != null)
        {
          if (!string.IsNullOrEmpty(strAux))
          {
            // Runs of spaces are collapsed so that Split(' ') yields exactly the fields: energy,
            // then three indices.
            strsDados = CString.StrComApenasUmEspaco(strAux).Split(' ');
            lstStr.Add(strAux);
          }
          else break;
          iValTemp = (int)(Convert.ToDouble(strsDados[0].Replace(CString.strPonto, sep)));
          maxEnergia = Math.Max(maxEnergia, iValTemp);
          strAux = srDados.ReadLine();
        }

        srDados.Close();
        fsDados.Close();

        //constrói o fantoma sintético com voxels que representam a energia
        CFantoma fanSint2D = new CFantoma(fanNovo.Size);
        forma.Text = "Construindo o fantoma sintético transversal (XY)...";
        for (int iL = 0; iL < lstStr.Count; iL++)
        {
          strsDados = CString.StrComApenasUmEspaco(lstStr[iL]).Split(' ');
          // Same parse as the first pass. Only lines stored in lstStr are used here, so both
          // passes see the same rows.
          iValTemp = (int)(Convert.ToDouble(strsDados[0].Replace(CString.strPonto, sep)));
          // The log is taken only for positive values. Its result is kept as a double for
          // scaling.
          double dLogEnergia = iValTemp;
          if (iValTemp > 0)
            dLogEnergia = Math.Log(iValTemp);

          int icor = Convert.ToInt32(strsDados[1]);
          int ilin = Convert.ToInt32(strsDados[2]);
          int icol = Convert.ToInt32(strsDados[3]);
          // Maps the natural log of the energy into the byte range 25 to 230, so the largest
          // energy in the file gets close to 230. For example, with maxEnergia = 1000 (ln ≈ 6.91),
          // a reading of 1000 gives log 6.91 and v0 = 205*6.91/6.91 + 25 = 230.
          // A reading of 0 skips the log and gives 25.
          int v0 = (int)((iMaxEnergia - iMinVoxel) * dLogEnergia / Math.Log(maxEnergia) + iMinVoxel);

          // Upper limits are exclusive here, while the crop above includes iend, jend and kend.
          // The last row, column and slice of the crop therefore never receive a reading.
          if (icor >= ptr3DIJKIni.X && icor < ptr3DIJKFim.X && ilin >= ptr3DIJKIni.Y && ilin < ptr3DIJKFim.Y && icol >= ptr3DIJKIni.Z && icol < ptr3DIJKFim.Z)
          {
            // The file's fourth field, offset by Z, goes in the first index position, and the
            // second field, offset by X, goes in the last. This matches the [k, j, i] order used
            // for fanNovo.
            uint uiAtual = fanSint2D.VoxelAtual((uint)(icol - ptr3DIJKIni.Z), (uint)(ilin - ptr3DIJKIni.Y), (uint)(icor - ptr3DIJKIni.X));
            // When the file repeats a voxel, only the first reading is kept.
            if (fanSint2D[uiAtual] == 0)
              fanSint2D[uiAtual] = (byte)v0;
          }
        }

        // preenche os voxels do pênis com os valores b: 0 < b < 255
        for (uint ui = 0; ui < fanSint2D.NVoxels; ui++)
          if (fanSint2D[ui] == acao)
          {
            // acao is the constant 0, so only this branch runs. Every voxel still empty becomes 1,
            // which leaves 0 free to mark voxels outside the organ.
            if (acao == 0)
              fanSint2D[ui] = (byte)1;
            else if (acao == 255)
              fanSint2D[ui] = (byte)(254);
            else if (CGNA.ranu() < 0.5)
              fanSint2D[ui]--;
            else
              fanSint2D[ui]++;
          }

        // coloca o fantoma do órgão por último
        for (uint ui = 0; ui < fanSint2D.NVoxels; ui++)
          if (fanNovo[ui] == 0)
            fanSint2D[ui] = (byte)(acao);

        //cria uma tabela de conversão voxel para dose
        Point3DCollection ptr3dColecao = new Point3DCollection();
        // Each entry is matched by X against the organ voxel value. Y multiplies and Z divides the
        // energy voxel. For example, an organ voxel 10 with energy 100 gives 25*100/0.26 ≈ 9615
        // before scaling. Organ values missing from the table get 0.
        ptr3dColecao.Add(new Point3D(1, 3, 1.09));
        ptr3dColecao.Add(new Point3D(2, 1, 0.95));
        ptr3dColecao.Add(new Point3D(4, 1, 1.05));
        ptr3dColecao.Add(new Point3D(5, 1, 1.05));
        ptr3dColecao.Add(new Point3D(6, 2, 1.05));
        ptr3dColecao.Add(new Point3D(7, 2, 1.05));
        ptr3dColecao.Add(new Point3D(8, 1, 1.04));
        ptr3dColecao.Add(new Point3D(9, 2, 1.03));
        ptr3dColecao.Add(new Point3D(10, 25, 0.26));
        ptr3dColecao.Add(new Point3D(12, 2, 1.05));
        ptr3dColecao.Add(new Point3D(13, 11, 1.05));
        ptr3dColecao.Add(new Point3D(14, 2, 1.05));
        ptr3dColecao.Add(new Point3D(15, 2, 1.03));
        ptr3dColecao.Add(new Point3D(16, 2, 1.04));
        ptr3dColecao.Add(new Point3D(17, 1, 1.03));
        ptr3dColecao.Add(new Point3D(18, 1, 1.05));
        ptr3dColecao.Add(new Point3D(19, 1, 1.03));
        ptr3dColecao.Add(new Point3D(20, 1, 1.03));
        ptr3dColecao.Add(new Point3D(21, 1, 1.03));
        ptr3dColecao.Add(new Point3D(22, 1, 1.03));
        ptr3dColecao.Add(new Point3D(24, 1, 1.03));
        ptr3dColecao.Add(new Point3D(26, 11, 1.03));
        ptr3dColecao.Add(new Point3D(27, 2, 1.03));
        ptr3dColecao.Add(new Point3D(28, 11, 1.04));
        ptr3dColecao.Add(new Point3D(29, 1, 1.03));
        ptr3dColecao.Add(new Point3D(30, 1, 1.03));
        ptr3dColecao.Add(new Point3D(32, 1, 1.03));
        ptr3dColecao.Add(new Point3D(34, 1, 1.03));
        ptr3dColecao.Add(new Point3D(36, 1, 1.03));
        ptr3dColecao.Add(new Point3D(38, 1, 1.03));
        ptr3dColecao.Add(new Point3D(39, 1, 1.03));
        ptr3dColecao.Add(new Point3D(40, 41, 1.04));
        ptr3dColecao.Add(new Point3D(41, 1, 1.03));
        ptr3dColecao.Add(new Point3D(42, 1, 1.04));
        ptr3dColecao.Add(new Point3D(43, 1, 1.04));
        ptr3dColecao.Add(new Point3D(46, 1, 1.02));
        ptr3dColecao.Add(new Point3D(48, 1, 1.06));
        ptr3dColecao.Add(new Point3D(49, 1, 1.04));
        ptr3dColecao.Add(new Point3D(50, 1, 0.95));
        ptr3dColecao.Add(new Point3D(55, 1, 1.04));
        ptr3dColecao.Add(new Point3D(89, 1, 1.03));
        ptr3dColecao.Add(new Point3D(90, 41, 1.04));
        ptr3dColecao.Add(new Point3D(91, 25, 1.04));
        ptr3dColecao.Add(new Point3D(93, 2, 1.04));
        ptr3dColecao.Add(new Point3D(95, 25, 1.04));
        ptr3dColecao.Add(new Point3D(97, 11, 1.04));
        ptr3dColecao.Add(new Point3D(98, 1, 0.95));
        ptr3dColecao.Add(new Point3D(99, 1, 1.05));
        ptr3dColecao.Add(new Point3D(100, 1, 2.75));
        ptr3dColecao.Add(new Point3D(101, 1, 1.92));
        ptr3dColecao.Add(new Point3D(102, 1, 1.92));
        ptr3dColecao.Add(new Point3D(103, 1, 1.92));
        ptr3dColecao.Add(new Point3D(104, 1, 1.92));
        ptr3dColecao.Add(new Point3D(105, 1, 1.92));
        ptr3dColecao.Add(new Point3D(106, 1, 1.92));
        ptr3dColecao.Add(new Point3D(107, 1, 1.92));
        ptr3dColecao.Add(new Point3D(108, 1, 1.92));
        ptr3dColecao.Add(new Point3D(109, 1, 1.92));
        ptr3dColecao.Add(new Point3D(110, 1, 1.92));
        ptr3dColecao.Add(new Point3D(111, 1, 1.92));
        ptr3dColecao.Add(new Point3D(112, 1, 1.92));
        ptr3dColecao.Add(new Point3D(113, 1, 1.92));
        ptr3dColecao.Add(new Point3D(114, 1, 1.92));
        ptr3dColecao.Add(new Point3D(115, 1, 1.92));
        ptr3dColecao.Add(new Point3D(116, 1, 1.92));
        ptr3dColecao.Add(new Point3D(117, 1, 1.92));
        ptr3dColecao.Add(new Point3D(118, 1, 1.92));
        ptr3dColecao.Add(new Point3D(119, 1, 1.92));
        ptr3dColecao.Add(new Point3D(120, 1, 1.92));
        ptr3dColecao.Add(new Point3D(121, 1, 1.92));
        ptr3dColecao.Add(new Point3D(122, 1, 1.92));
        ptr3dColecao.Add(new Point3D(123, 1, 1.92));
        ptr3dColecao.Add(new Point3D(124, 1, 1.92));
        ptr3dColecao.Add(new Point3D(125, 1, 1.92));
        ptr3dColecao.Add(new Point3D(126, 1, 1.92));
        ptr3dColecao.Add(new Point3D(127, 1, 1.92));
        ptr3dColecao.Add(new Point3D(128, 1, 1.10));
        ptr3dColecao.Add(new Point3D(131, 25, 1.18));
        ptr3dColecao.Add(new Point3D(132, 25, 1.18));
        ptr3dColecao.Add(new Point3D(133, 25, 1.18));
        ptr3dColecao.Add(new Point3D(134, 25, 1.18));
        ptr3dColecao.Add(new Point3D(135, 25, 1.18));
        ptr3dColecao.Add(new Point3D(136, 25, 1.18));
        ptr3dColecao.Add(new Point3D(137, 25, 1.18));
        ptr3dColecao.Add(new Point3D(138, 25, 1.18));
        ptr3dColecao.Add(new Point3D(139, 25, 1.18));
        ptr3dColecao.Add(new Point3D(140, 25, 1.18));
        ptr3dColecao.Add(new Point3D(141, 25, 1.18));
        ptr3dColecao.Add(new Point3D(142, 25, 1.18));
        ptr3dColecao.Add(new Point3D(143, 25, 1.18));
        ptr3dColecao.Add(new Point3D(144, 25, 1.18));
        ptr3dColecao.Add(new Point3D(145, 25, 1.18));
        ptr3dColecao.Add(new Point3D(146, 25, 1.18));
        ptr3dColecao.Add(new Point3D(147, 25, 1.18));
        ptr3dColecao.Add(new Point3D(148, 25, 1.18));
        ptr3dColecao.Add(new Point3D(149, 25, 1.18));
        ptr3dColecao.Add(new Point3D(150, 25, 1.18));
        ptr3dColecao.Add(new Point3D(151, 25, 1.18));
        ptr3dColecao.Add(new Point3D(152, 25, 1.18));
        ptr3dColecao.Add(new Point3D(153, 25, 1.18));
        ptr3dColecao.Add(new Point3D(154, 25, 1.18));
        ptr3dColecao.Add(new Point3D(155, 25, 1.18));
        ptr3dColecao.Add(new Point3D(156, 25, 1.18));
        ptr3dColecao.Add(new Point3D(157, 25, 1.18));
        ptr3dColecao.Add(new Point3D(161, 1, 0.98));
        ptr3dColecao.Add(new Point3D(162, 1, 0.98));
        ptr3dColecao.Add(new Point3D(163, 1, 0.98));
        ptr3dColecao.Add(new Point3D(164, 1, 0.98));
        ptr3dColecao.Add(new Point3D(165, 1, 0.98));
        ptr3dColecao.Add(new Point3D(166, 1, 0.98));
        ptr3dColecao.Add(new Point3D(167, 1, 0.98));
        ptr3dColecao.Add(new Point3D(168, 1, 0.98));
        ptr3dColecao.Add(new Point3D(170, 1, 1.10));
        ptr3dColecao.Add(new Point3D(171, 1, 1.10));
        ptr3dColecao.Add(new Point3D(172, 1, 1.10));
        ptr3dColecao.Add(new Point3D(173, 1, 1.10));
        ptr3dColecao.Add(new Point3D(174, 1, 1.10));
        ptr3dColecao.Add(new Point3D(175, 1, 1.10));
        ptr3dColecao.Add(new Point3D(176, 1, 1.10));
        ptr3dColecao.Add(new Point3D(177, 1, 1.10));
        ptr3dColecao.Add(new Point3D(180, 1, 1.18));
        ptr3dColecao.Add(new Point3D(182, 1, 1.18));
        ptr3dColecao.Add(new Point3D(184, 1, 1.18));
        ptr3dColecao.Add(new Point3D(186, 1, 1.18));
        ptr3dColecao.Add(new Point3D(200, 1, 0.001205));

        // abre a caixa de diálogo para gravação no HD do fantoma sintético
        SaveFileDialog sfdSaveFileDialog = CIO.CriaSaveFileDialogSGI("Digite um nome BASE para os 9 arquivos SGI de saída...");
        strsDados = null;
        // Cancelling the dialog returns without writing any files.
        if (sfdSaveFileDialog.ShowDialog() == DialogResult.OK)
        {
          // The full path without its extension is kept as base name, and the extension without
          // its dot.
          strsDados = new string[] { Path.Combine(Path.GetDirectoryName(sfdSaveFileDialog.FileName), Path.GetFileNameWithoutExtension(sfdSaveFileDialog.FileName)), Path.GetExtension(sfdSaveFileDialog.FileName).TrimStart(CString.cPonto) };
          fanSint2D.Nome = strsDados[0] + "_energia_xy." + strsDados[1];
          CIO.WriteSGI(fanSint2D);

          forma.Text = "Construindo o fantoma sintético sagital (YZ) baseado em ENERGIA...";
          Szi3D szi3DSagital = new Szi3D(fanSint2D.Linhas, fanSint2D.Fatias, fanSint2D.Colunas);
          var fanSint2DYZ = new CFantoma(szi3DSagital);
          fanSint2DYZ = CFantoma.ToCFantoma(EnumTipoProjecao.SagitalYZ, fanSint2D);
          fanSint2DYZ.Nome = fanSint2D.Nome.Replace("_xy", "_yz");
          CIO.WriteSGI(fanSint2DYZ);

          forma.Text = "Construindo o fantoma sintético coronal (XZ)...";
          Szi3D szi3DCoronal = new Szi3D(fanSint2D.Colunas, fanSint2D.Fatias, fanSint2D.Linhas);
          var fanSint2DXZ = new CFantoma(szi3DCoronal);
          fanSint2DXZ = CFantoma.ToCFantoma(EnumTipoProjecao.CoronalXZ, fanSint2D);
          fanSint2DXZ.Nome = fanSint2D.Nome.Replace("_xy", "_xz");
          CIO.WriteSGI(fanSint2DXZ);

          forma.Text = "Construindo os fantomas sintéticos com base na DOSE EQUIVALENTE (ICRP 60)...";
          int iValor = 0;
          int iMaxDose = 0;
          // The first pass only finds the largest weighted value. The second pass then scales
          // every voxel by it, so the highest dose maps to 255.
          for (uint ui = 0; ui < fanSint2D.NVoxels; ui++)
          {
            iValor = 0;
            for (int i = 0; i < ptr3dColecao.Count; i++)
              if (fanSint2D[ui] != acao && fanNovo[ui] == ptr3dColecao[i].X)
              {
                // The break keeps only the first matching table entry for each voxel.
                iValor = (int)(ptr3dColecao[i].Y * fanSint2D[ui] / ptr3dColecao[i].Z);
                break;
              }
            iMaxDose = Math.Max(iMaxDose, iValor);
          }

          // atribui à saída cada novo voxel
          for (uint ui = 0; ui < fanSint2D.NVoxels; ui++)
            for (int i = 0; i < ptr3dColecao.Count; i++)
              if (fanSint2D[ui] != acao && fanNovo[ui] == ptr3dColecao[i].X)
              {
                iValor = (int)(ptr3dColecao[i].Y * fanSint2D[ui] / ptr3dColecao[i].Z);
                // Example: if iValor equals iMaxDose, the voxel becomes 255, and half of it
                // becomes 127. Each voxel is overwritten once because of the break, so later
                // voxels still read their own energy values.
                fanSint2D[ui] = (byte)(255 * iValor / iMaxDose);
                break;
              }

          // grava os fantomas sintéticos com base na dose
          fanSint2D.Nome = fanSint2D.Nome.Replace("energia", "dose");
          CIO.WriteSGI(fanSint2D);

          fanSint2DYZ = CFantoma.ToCFantoma(EnumTipoProjecao.SagitalYZ, fanSint2D);
          fanSint2DYZ.Nome = fanSint2D.Nome.Replace("_xy", "_yz");
          CIO.WriteSGI(fanSint2DYZ);

          fanSint2DXZ = CFantoma.ToCFantoma(EnumTipoProjecao.CoronalXZ, fanSint2D);
          fanSint2DXZ.Nome = fanSint2D.Nome.Replace("_xy", "_xz");
          CIO.WriteSGI(fanSint2DXZ);

          // constroi as 3 projeções para o cálculo da dose média
          forma.Text = "Construindo os fantomas sintéticos com base na dose MÉDIA (ICRP 60)...";
          // Each element pairs a region value (X) with its voxel count in the cropped organ (Y).
          // These are used as the divisor for the mean.
          var ptrPar = ContaVoxels(fanNovo);
          var iDoseAcumulada = new int[ptrPar.Length];    //número de voxels por região fantomática

          // acumula as doses da regiões correspondentes
          for (uint ui = 0; ui < fanNovo.NVoxels; ui++)
            for (int i = 0; i < iDoseAcumulada.Length; i++)
              if (fanNovo[ui] == ptrPar[i].X)
              {
                // Sums the scaled dose bytes of every voxel in the region, in int.
                iDoseAcumulada[i] += fanSint2D[ui];
                break;
              }

          // calcula a dose média por região fantomática
          for (int i = 0; i < iDoseAcumulada.Length; i++)
            iDoseAcumulada[i] /= ptrPar[i].Y;

          // copia as novas doses para a saída
          for (uint ui = 0; ui < fanNovo.NVoxels; ui++)
            for (int i = 0; i < iDoseAcumulada.Length; i++)
              if (fanNovo[ui] == ptrPar[i].X)
              {
                // Every voxel of a region receives the same mean. Since each source byte is at
                // most 255, the mean fits in a byte.
                fanSint2D[ui] = (byte)iDoseAcumulada[i];
                break;
              }

          iDoseAcumulada = null;
          ptrPar = null;
          // "dose" becomes "media", giving a third set of file names next to the energy and dose
          // ones.
          fanSint2D.Nome = fanSint2D.Nome.Replace("dose", "media");
          CIO.WriteSGI(fanSint2D);

          fanSint2DYZ = CFantoma.ToCFantoma(EnumTipoProjecao.SagitalYZ, fanSint2D);
          fanSint2DYZ.Nome = fanSint2D.Nome.Replace("_xy", "_yz");
          CIO.WriteSGI(fanSint2DYZ);
          fanSint2DYZ.Dispose();

          fanSint2DXZ = CFantoma.ToCFantoma(EnumTipoProjecao.CoronalXZ, fanSint2D);
          fanSint2DXZ.Nome = fanSint2D.Nome.Replace("_xy", "_xz");
          CIO.WriteSGI(fanSint2DXZ);

          fanSint2D.Dispose();
          fanSint2DXZ.Dispose();
        }
        else
          return;

        #endregion
      }
      catch (Exception e)
      {
        // Any failure above is shown to the user and not rethrown. Files already written stay on
        // disk.
        System.Windows.MessageBox.Show(e.Message);
      }
    }


    //********************************************************************************
    /// <summary>
    /// Construção de um fantoma de várias regiões de paralelepípedos. Os nomes das não 
    /// são importantrs. Apenas a ID é utilizada para construir o novo fantoma.
    /// </summary>
    /// <param name="forma">Recebe o form window que chamou a rotina</param>
    /// <param name="fclf">formulário com o número de regiões paralelepipedais a serem armazenadas no fantoma</param>
    /// <returns>O fantoma paralelepipedal solicitado</returns>
    //********************************************************************************
    public static CFantoma FantomaParalelepipedos_FclfR(Form forma, FormaCLF fclf)
    {
      CFantoma fanSaida = null;
      int iNRegioes = (int)fclf.ToDouble();

      //cria uma planilha wf
      ArrayList lstOut = new ArrayList(iNRegioes + 1);
      // Row 0 is the base block. Its position is never used when the blocks are joined.
      lstOut.Add(new CLinhaWF("FanGeo", "0", "0", "0", "0", "", "", ""));

      string[] strsTitulo = { "Nome", "ID", "X", "Y", "Z", "Nº Colunas", "Nº Linhas", "Nº Fatias" };
      string strEx = "Região {0}";
      // Capacity is iNRegioes + 1, so this adds one row per region after the base row.
      for (int i = 1; i < lstOut.Capacity; i++)
        lstOut.Add(new CLinhaWF(string.Format(strEx, i), "", "", "", "", "", "", ""));

      Planilha plh = new Planilha(forma.Icon, lstOut,
       new CSzs3D(forma.Text, "Nomes, Ids, Localizações e Dimensões"), strsTitulo);
      plh.ShowDialog();


      //constrói um fantoma com as região paralelepipedais desejadas pelo usuário
      if (plh.bCalcular)
      {
        // Index 0 is the base block and indices 1 to iNRegioes are the added regions. IDs must
        // parse as bytes, from 0 to 255.
        byte[] idPar = new byte[iNRegioes + 1];
        CFantoma[] fanArray = new CFantoma[idPar.Length];
        Point3DCollection pt3DColecao = new Point3DCollection();

        forma.Text = string.Format("Criando os {0} paralelepípedos com os dados fornecidos...", iNRegioes);
        //cria os fantomas paralelepipedais, que serão posteriormente agrupados em um único fantoma
        for (int i = 0; i < idPar.Length; i++)
        {
          var l = plh.listaSaida[i] as CLinhaWF;
          idPar[i] = Convert.ToByte(l.STRS[1]);
          pt3DColecao.Add(CConverte.ToPoint3D(l.STRS[2], l.STRS[3], l.STRS[4]));
          var szi = Szi3D.ToSzi3D(l.STRS[5], l.STRS[6], l.STRS[7]);
          fanArray[i] = new CFantoma(szi, idPar[i]);
        }

        //cria o fantoma a partir do primeiro; adiciona os demais nas localizações desejadas
        fanSaida = new CFantoma(fanArray[0]);

        for (int i = 1; i < idPar.Length; i++)
        {
          forma.Text = string.Format("Adicionando o {0}º paralelepípedo ao fantoma de saída...", i);
          fanSaida = Adiciona(pt3DColecao[i], fanSaida, fanArray[i]);
        }

      }

      return fanSaida;
    }


    //********************************************************************************
    /// <summary>
    /// Construção de um fantoma de várias regiões de paralelepípedos. Os nomes das não 
    /// são importantrs. Apenas a ID é utilizada para construir o novo fantoma.
    /// </summary>
    /// <param name="forma">Recebe o form window que chamou a rotina</param>
    /// <param name="bColarDados">cola os dados da área de transferência na planilha</param>
    /// <param name="fclf">formulário com o número de regiões paralelepipedais a serem armazenadas no fantoma</param>
    /// <returns>O fantoma paralelepipedal solicitado</returns>
    //********************************************************************************
    public static CFantoma FantomaParalelepipedos_FclfR(Form forma, bool bColarDados, FormaCLF fclf)
    {
      CFantoma fanSaida = null;
      int iNRegioes = (int)fclf.ToDouble();

      //cria uma planilha wf
      ArrayList lstOut = new ArrayList(iNRegioes + 1);
      string strEx = "Região {0}";
      // Format width based on the row count, so region numbers line up in the names.
      string strFormato = CString.StrFormato(lstOut.Capacity);
      string strNomeArq = "FanGeo";
      if (bColarDados)
      {
        string strDados = Clipboard.GetText(System.Windows.Forms.TextDataFormat.Text);
        // Splitting on both CR and LF leaves empty entries between lines. Those are skipped below.
        string[] strsLinhas = strDados.Split('\r', '\n');    //cada linha identifica uma região
        string strLinha;
        string strNome;
        string[] strs;
        int i = 0;
        foreach (string s in strsLinhas)
          if (!string.IsNullOrEmpty(s))
          {
            strLinha = s;
            strs = strLinha.Split('\t');
            try
            {
              // A line without tabs is kept whole as a single field.
              if (strs.Length < 2)
                lstOut.Add(new CLinhaWF(strLinha));
              else
              {
                // The first accepted line is named FanGeo. Later lines are numbered from 1.
                strNome = (i == 0 ? strNomeArq : string.Format(strEx, i.ToString(strFormato)));
                lstOut.Add(new CLinhaWF(strNome, strs));
              }
              i++;
            }
            catch (Exception)
            {
              // A line that fails to parse is reported and skipped. Because i is not advanced,
              // numbering continues without a gap.
              MessageBox.Show("Erro ao ler a linha: " + strLinha);
            }
          }

      }
      else
      {
        lstOut.Add(new CLinhaWF(strNomeArq, "0", "0", "0", "0", "", "", ""));

        for (int i = 1; i < lstOut.Capacity; i++)
          lstOut.Add(new CLinhaWF(string.Format(strEx, i.ToString(strFormato)), "", "", "", "", "", "", ""));
      }

      string[] strsTitulo = { "Nome", "ID", "X", "Y", "Z", "Nº Colunas", "Nº Linhas", "Nº Fatias" };
      Planilha plh = new Planilha(forma.Icon, lstOut,
       new CSzs3D(forma.Text, "Nomes, Ids, Localizações e Dimensões"), strsTitulo);
      plh.ShowDialog();

      //constrói um fantoma com as região paralelepipedais desejadas pelo usuário
      if (plh.bCalcular && plh.listaSaida.Count > 0)
      {
        // At most iNRegioes + 1 rows are read; pasted data may hold fewer.
        byte[] idPar = new byte[Math.Min(iNRegioes + 1, plh.listaSaida.Count)];
        CFantoma[] fanArray = new CFantoma[idPar.Length];
        Point3DCollection pt3DColecao = new Point3DCollection();

        forma.Text = string.Format("Criando os {0} paralelepípedos com os dados fornecidos...", iNRegioes);
        //cria os fantomas paralelepipedais, que serão posteriormente agrupados em um único fantoma
        for (int i = 0; i < idPar.Length; i++)
        {
          var l = plh.listaSaida[i] as CLinhaWF;
          idPar[i] = Convert.ToByte(l.STRS[1]);
          pt3DColecao.Add(CConverte.ToPoint3D(l.STRS[2], l.STRS[3], l.STRS[4]));
          var szi = Szi3D.ToSzi3D(l.STRS[5], l.STRS[6], l.STRS[7]);
          fanArray[i] = new CFantoma(szi, idPar[i]);
        }

        //cria o fantoma a partir do primeiro; adiciona os demais nas localizações desejadas
        fanSaida = new CFantoma(fanArray[0]);

        for (int i = 1; i < idPar.Length; i++)
        {
          forma.Text = string.Format("Adicionando o {0}º paralelepípedo ao fantoma de saída...", i);
          fanSaida = Adiciona(pt3DColecao[i], fanSaida, fanArray[i]);
        }

      }

      return fanSaida;
    }

    //*********************************************************************
    // Gera clusters 3D de voxels (valor 255) no fantoma a partir de 
    // amostragens aleatórias
    //*********************************************************************
    public static void GeraBloco3D_FV(uint NAmostras, int NMinimoVizinhosCluster,
      Point3D ptr3dProbAcumuladaCLF,
      PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta,
      PointCollection colecaoPtr2dXYorAcumColunas, PointCollection colecaoPtr2dXYorAcumLinhas,
      PointCollection colecaoPtr2dXYorAcumFatias, CFantoma fan)
    {
      int i;                //índice para a direção na geração de cluster
      int j;                //índice para geração de cluster
      int iContReduzirLimiteMinimoNVoxels = 0;
      int iMetadeFan = (int)fan.NVoxels / 2;

      uint uiAtual;                        //voxel atual a ser ajustado
      uint ui;
      uint uiLinha;                        //elemento de linha do voxel atual
      uint uiColuna;                       //elemento de coluna do voxel atual
      uint uiFatia;                        //elemento de fatia do voxel atual
      uint uiNVoxelsGerado = 0;
      uint uiNVoxelsGeradoAtual = 0;

      // The seed is taken from a new GUID, so each call gets its own sequence.
      int iSeed = Guid.NewGuid().GetHashCode();

      Random raioU = new Random(iSeed);

      while (uiNVoxelsGerado < NAmostras)
      {
        iContReduzirLimiteMinimoNVoxels++;       //conta as amostras geradas
        // One unit direction per attempt. Each cluster walks in a straight line along it.
        Point3D ptrDirecao = CossenosDiretores(ptr3dProbAcumuladaCLF);

        // Default offsets when a random draw falls outside every interval of the cumulative table.
        int i0 = 1;
        int j0 = 1;
        int k0 = 1;

        double dRand = raioU.NextDouble();
        for (int il = 0; il < colecaoPtr2dXYorAcumColunas.Count - 1; il++)
          if (dRand >= colecaoPtr2dXYorAcumColunas[il].Y && dRand < colecaoPtr2dXYorAcumColunas[il + 1].Y)
          {
            // Inverse sampling of the cumulative distribution: find the interval holding dRand,
            // interpolate, then round to the nearest integer.
            i0 = (int)(CMatematica.InterpolacaoLinear(true, dRand, colecaoPtr2dXYorAcumColunas[il], colecaoPtr2dXYorAcumColunas[il + 1]) + 0.5);
            break;
          }

        dRand = raioU.NextDouble();
        for (int jl = 0; jl < colecaoPtr2dXYorAcumLinhas.Count - 1; jl++)
          if (dRand >= colecaoPtr2dXYorAcumLinhas[jl].Y && dRand < colecaoPtr2dXYorAcumLinhas[jl + 1].Y)
          {
            j0 = (int)(CMatematica.InterpolacaoLinear(true, dRand, colecaoPtr2dXYorAcumLinhas[jl], colecaoPtr2dXYorAcumLinhas[jl + 1]) + 0.5);
            break;
          }

        dRand = raioU.NextDouble();
        for (int kl = 0; kl < colecaoPtr2dXYorAcumFatias.Count - 1; kl++)
          if (dRand >= colecaoPtr2dXYorAcumFatias[kl].Y && dRand < colecaoPtr2dXYorAcumFatias[kl + 1].Y)
          {
            k0 = (int)(CMatematica.InterpolacaoLinear(true, dRand, colecaoPtr2dXYorAcumFatias[kl], colecaoPtr2dXYorAcumFatias[kl + 1]) + 0.5);
            break;
          }

        // raio do cluster: norma do vetor 3D (i0, j0, k0)
        int ir2 = (int)Math.Sqrt(Math.Pow(i0, 2) + Math.Pow(j0, 2) + Math.Pow(k0, 2));

        // índice do voxel inicial do cluster escolhido da amostragem
        // C# recomenda não mudar o valor de um índice de loop dentro do loop for,
        // se precisar, utilize um while.
        ui = (uint)raioU.Next(0, (int)fan.NVoxels);

        // índices do voxel inicial do cluster escolhido da amostragem
        uiLinha = fan.LinhaAtual(ui);
        uiColuna = fan.ColunaAtual(ui);
        uiFatia = fan.FatiaAtual(ui);

        // gera um cluster a partir do voxel inicial se ele ainda não foi gerado
        if (fan[ui] == 0)
        {
          // ir2 is the walk length. For example, i0 = 3, j0 = 4 and k0 = 0 give 5, allowing up to
          // 6 steps. The walk stops one voxel short of every face, so the 3x3x3 neighbourhood
          // below always stays inside the volume.
          i = 0;              // controla o raio do conjunto de voxels 
          uiNVoxelsGeradoAtual = uiNVoxelsGerado;

          // gera um cluster 3D: vasos sanguíneos artificiais
          // percorre voxels com os índices incrementados pelos
          // cossenos diretores. Faz uma varredura em torno de cada 
          // novo voxel para incluir mais voxels no cluster tornando-
          // o tridimensional
          while (uiLinha > 0 && uiLinha < fan.Linhas - 1 && uiColuna > 0 && uiColuna < fan.Colunas - 1 && uiFatia > 0 && uiFatia < fan.Fatias - 1 && i <= ir2)
          {
            if (fan[ui] == 0)
            {
              // verifica se tem pelo menos NMinimoVizinhosCluster 3D no entorno do voxel central
              j = 0;
              // Counts only the 26 neighbours already marked 255. The centre voxel is excluded by
              // the ui check.
              for (int k = (int)uiFatia - 1; k <= (int)(uiFatia + 1); k++)
                for (int l = (int)uiLinha - 1; l <= (int)(uiLinha + 1); l++)
                  for (int m = (int)uiColuna - 1; m <= (int)(uiColuna + 1); m++)
                  {
                    uiAtual = fan.VoxelAtual(k, l, m);
                    if (ui != uiAtual && fan[uiAtual] == 255) j++;
                  }

              // A voxel is marked only when enough neighbours are already 255. A cluster can
              // therefore grow only next to existing 255 voxels.
              if (j >= NMinimoVizinhosCluster)
              {
                fan[ui] = (byte)(255);                         // associar este voxel a um vaso, p. ex.
                uiNVoxelsGerado += 1;                          // contador de voxels autorizados
              }
            }

            // Adding 0.5 and then casting rounds to nearest for these positive sums. For example,
            // slice 10 with Z = -0.6 gives 9.9, which becomes 9, and with Z = 0.3 it gives 10.8,
            // which becomes 10, so no move happens.
            uiFatia = (uint)(uiFatia + ptrDirecao.Z + 0.5);     // atenção às arredondagens a de cima e a de baixo
            uiLinha = (uint)(uiLinha + ptrDirecao.Y + 0.5);
            uiColuna = (uint)(uiColuna + ptrDirecao.X + 0.5);

            i++;                                 // conta elementos percorridos para elimitar o loop do while
            ui = fan.VoxelAtual(uiFatia, uiLinha, uiColuna);  // atualiza o voxel atual para a nova amostragem
          }
        }

        // After half as many attempts as there are voxels pass without any new voxel, the
        // neighbour threshold drops by one. It never goes below 2, and the attempt count restarts
        // each time it drops.
        if (uiNVoxelsGerado == uiNVoxelsGeradoAtual && iContReduzirLimiteMinimoNVoxels >= iMetadeFan && NMinimoVizinhosCluster > 2)
        {
          NMinimoVizinhosCluster--;      //Esta condiçãoo evita NAMOSTRAS loops devido ao elevado NMinimoVizinhosCluster
          iContReduzirLimiteMinimoNVoxels = 0;
        }

      }       //while (uiNVoxelsGerado < NAmostras)
    }

  }   //class CFantoma

}     //namespace QualaLor
